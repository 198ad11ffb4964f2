using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Network.Design
{
    /// <summary>
    /// Registers the shared cross-section viewer tool under this extension's own COM identity and command name.
    /// </summary>
    [Guid("cf673bd7-9c4e-4033-a775-2209c90d2c4a")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Network.Design.CrossingSectionViewerTool")]
    public sealed class CrossingSectionViewerTool : Fog.Extension.Network.Design.CrossingSectionViewerTool
    {
        public CrossingSectionViewerTool()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_Network_Design_CrossingSectionViewerTool";
        }
    }
}
