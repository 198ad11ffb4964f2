/*
 * Holds the parameter sets and shows them for an owner window, with or without an item editor
 * filter.
 */
using System.Windows.Forms;

namespace FOG.Interfaces
{
    public interface IFogParameterSetManager
    {
        IFogParameterSets ParameterSets { get; }
        void Show(IWin32Window owner, IFogItemEditorFilter filter);
        void Show(IWin32Window owner);
    }
}
