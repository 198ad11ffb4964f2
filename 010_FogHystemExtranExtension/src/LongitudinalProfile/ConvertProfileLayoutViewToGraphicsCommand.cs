/*
 * Gives the shared command that converts a profile layout view to graphics this extension's COM
 * identity and command name. Unlike the neighbouring wrappers, this class is not sealed.
 */
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.LongitudinalProfile
{
    [Guid("cfcf9a5c-9dff-418f-b635-e60d6e5d4740")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Fog.HystemExtran.Extension.LongitudinalProfile.ConvertProfileLayoutViewToGraphicsCommand")]
    [ComVisible(true)]
    public class ConvertProfileLayoutViewToGraphicsCommand : Fog.Extension.LongitudinalProfile.ConvertProfileLayoutViewToGraphicsCommand
    {
        public ConvertProfileLayoutViewToGraphicsCommand()
        {
            // The name is the namespace and class name with dots replaced by underscores.
            CommandName = "Fog_HystemExtran_Extension_LongitudinalProfile_ConvertProfileLayoutViewToGraphicsCommand";
        }
	}
}
