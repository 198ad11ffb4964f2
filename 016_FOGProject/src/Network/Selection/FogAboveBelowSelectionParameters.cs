/*
 * Settings for an above or below selection: direction, whether to stop on structures, and the OID
 * of the starting pipe.
 */
namespace FOG.Project.Network.Selection
{
    public sealed class FogAboveBelowSelectionParameters
    {
        public bool IsAboveDirectionSelected { get; set; }
        public bool StopOnStructure { get; set; }
        public int StartPipeOid { get; set; }
    }
}
