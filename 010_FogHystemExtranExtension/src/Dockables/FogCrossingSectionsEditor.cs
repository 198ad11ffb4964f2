using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Dockables
{
    /// <summary>
    /// COM-visible dockable cross-section editor window; the extension environment registers it for the
    /// dataset type its window shows.
    /// </summary>
    [Guid("388e2afa-98b2-44f9-ba81-06328529f5c7")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Fog.HystemExtran.Extension.Dockables.FogCrossingSectionsEditor")]
    [ComVisible(true)]
    public sealed class FogCrossingSectionsEditor : Fog.Extension.Dockables.FogCrossingSectionsEditor
    {
        /// <summary>
        /// A public parameterless constructor is needed for COM creation.
        /// </summary>
        public FogCrossingSectionsEditor(){}
    }
}
