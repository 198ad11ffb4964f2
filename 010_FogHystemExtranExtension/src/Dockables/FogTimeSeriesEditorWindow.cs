using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Dockables
{
    /// <summary>
    /// COM-visible dockable time series editor window; the extension environment registers it for the
    /// dataset type its window shows.
    /// </summary>
    [Guid("8b663331-c933-4f95-b30d-ec1af1f9e11d")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Fog.HystemExtran.Extension.Dockables.FogTimeSeriesEditorWindow")]
    [ComVisible(true)]
    public sealed class FogTimeSeriesEditorWindow : Fog.Extension.Dockables.FogTimeSeriesEditorWindow
    {
        /// <summary>
        /// A public parameterless constructor is needed for COM creation.
        /// </summary>
        public FogTimeSeriesEditorWindow(){}
    }
}
