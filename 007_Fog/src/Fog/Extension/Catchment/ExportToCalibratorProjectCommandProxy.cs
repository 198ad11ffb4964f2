/*
 * Holds only the COM ProgID string of the export-to-calibrator-project command.
 */
namespace FOG.Extension.Catchment
{
    internal class ExportToCalibratorProjectCommandProxy
    {

        public const string PROG_ID = "FOG.Project.FOG4Mouse.Commands.ExportToCalibratorProjectCommand";
    }
}
