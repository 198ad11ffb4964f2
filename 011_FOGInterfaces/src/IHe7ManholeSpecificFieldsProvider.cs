/*
 * Plugin method provider that supplies a Windows Forms panel of plugin-specific He7 manhole
 * fields, along with the fields' group name and their descriptions.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace FOG.Interfaces
{
    public interface IHe7ManholeSpecificFieldsProvider : IPluginMethodProvider
    {
        string FieldsGroupName { get; }
        Panel GetPluginSpecificHe7ManholeFieldsContainer();
        List<IFogObjectFieldDescription> FieldDescriptions { get; }
    }
}
