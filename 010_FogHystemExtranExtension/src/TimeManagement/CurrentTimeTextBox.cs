using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.TimeManagement
{
    /// <summary>
    /// Registers the shared current time text box under this extension's own COM identity and command name.
    /// </summary>
    [Guid("9f4ecf68-a65a-4bdb-b1e0-5af7df3d0ecc")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.TimeManagement.CurrentTimeTextBox")]
    public sealed class CurrentTimeTextBox : Fog.Extension.TimeManagement.CurrentTimeTextBox
    {
        public CurrentTimeTextBox()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_TimeManagement_CurrentTimeTextBox";
        }
    }
}
