using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.LongitudinalProfile
{
    /// <summary>
    /// Registers the shared profile options command under this extension's own COM identity and command name.
    /// </summary>
    [Guid("6514d87a-832e-49e5-bb34-fcd842bb7c97")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.LongitudinalProfile.OptionProfileCommand")]
    public sealed class OptionProfileCommand : Fog.Extension.LongitudinalProfile.OptionProfileCommand
    {
        public OptionProfileCommand()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_LongitudinalProfile_OptionProfileCommand";
        }
    }
}
