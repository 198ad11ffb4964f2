/*
 * UI side of a parameter set: it is initialized with the set and exposed as a WinForms Control. A
 * help code is offered through a separate interface.
 */
using System.Windows.Forms;
namespace FOG.Interfaces
{
    public interface IFogParameterControl
    {
        void Initialize(IFogParameterSet parameterSet);
        bool IsInitialized { get; }
        void SelectItemById(string id);
        Control AsControl();
        void OnActivated();
        void UnbindFromItems();
    }

    public interface IFogParameterControlHelpCode
    {
        FogHelpCodes HelpCode { get; }
    }
}
