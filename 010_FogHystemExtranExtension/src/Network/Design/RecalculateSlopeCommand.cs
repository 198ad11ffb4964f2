/*
 * Registers the shared slope-recalculation command with COM under this extension's own GUID and
 * ProgId, so the host can load it as a separate command.
 */
using System;
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Network.Design
{
    /// <summary>
    /// Summary description for RecalculateSlopeCommand.
    /// </summary>
    [Guid("65be114d-7b6c-4a31-94f2-5a4230aa671c")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Network.Design.RecalculateSlopeCommand")]
    public sealed class RecalculateSlopeCommand : Fog.Extension.Network.Design.RecalculateSlopeCommand
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public RecalculateSlopeCommand()
        {
            // The name is the full type name with dots replaced by underscores, which keeps it
            // distinct from commands in other namespaces.
            CommandName = "Fog_HystemExtran_Extension_Network_Design_RecalculateSlopeCommand";
        }
    }
}
