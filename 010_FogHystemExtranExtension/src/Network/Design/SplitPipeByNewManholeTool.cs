/*
 * Registers the shared tool that splits a pipe with a new manhole with COM under this extension's
 * own GUID and ProgId, so the host can load it separately.
 */
using System;
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Network.Design
{
    /// <summary>
    /// Summary description for SplitPipeByNewManholeTool.
    /// </summary>
    [Guid("81ee92d6-830f-4026-91ac-a29d72a2cc64")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Network.Design.SplitPipeByNewManholeTool")]
    public sealed class SplitPipeByNewManholeTool : Fog.Extension.Network.Design.SplitPipeByNewManholeTool
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public SplitPipeByNewManholeTool()
        {
            // The name follows the same pattern: the full type name with underscores instead of
            // dots, so each extension's tool gets its own name.
            CommandName = "Fog_HystemExtran_Extension_Network_Design_SplitPipeByNewManholeTool";
        }
    }
}
