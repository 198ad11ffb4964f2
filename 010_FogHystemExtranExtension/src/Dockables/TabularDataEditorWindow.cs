using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Dockables
{
    /// <summary>
    /// COM-visible dockable tabular data editor window; the extension environment registers it for the
    /// dataset type its window shows.
    /// </summary>
    [Guid("1de5e565-6b20-4dc3-be45-17a313cfb613")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Fog.HystemExtran.Extension.Dockables.TabularDataEditorWindow")]
    [ComVisible(true)]
    public sealed class TabularDataEditorWindow : Fog.Extension.Dockables.TabularDataEditorWindow
    {
        /// <summary>
        /// A public parameterless constructor is needed for COM creation.
        /// </summary>
        public TabularDataEditorWindow(){}
    }
}
