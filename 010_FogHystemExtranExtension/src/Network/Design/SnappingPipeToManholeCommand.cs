/*
 * Publishes the inherited pipe-to-manhole snapping command through COM with a GUID and ProgId of
 * this extension, changing only the command name.
 */
using System;
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Network.Design
{
    [Guid("2a835c42-16a7-4791-92d0-0cddc9d7cf72")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Network.Design.SnappingPipeToManholeCommand")]
    public sealed class SnappingPipeToManholeCommand : Fog.Extension.Network.Design.SnappingPipeToManholeCommand
    {
        public SnappingPipeToManholeCommand()
            : base()
        {
            // Mirrors the ProgId, with each dot replaced by an underscore.
            CommandName = "Fog_HystemExtran_Extension_Network_Design_SnappingPipeToManholeCommand";
        }
    }
}
