/*
 * Exposes the inherited pipe invert level interpolation command to COM under this extension's GUID
 * and ProgId, adding its own command name.
 */
using System;
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Network.Interpolate
{
    [Guid("2faee483-8ad5-4bc0-8ee8-1615c844fa0a")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Network.Interpolate.PipeInvertLevelCommand")]
    public sealed class PipeInvertLevelCommand : Fog.Extension.Network.Interpolate.PipeInvertLevelCommand
    {
        public PipeInvertLevelCommand()
            : base()
        {
            // Set after base(), replacing any name the base constructor assigned.
            CommandName = "Fog_HystemExtran_Extension_Network_Interpolate_PipeInvertLevelCommand";
        }
    }
}
