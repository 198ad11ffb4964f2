/*
 * Holds only the COM ProgID string of the import-selected-data command.
 */
namespace FOG.Extension.ImportExport
{
    internal class ImportSelectedDataCommandProxy
    {
        public const string PROG_ID = "FOG.Project.FOG4Mouse.Commands.ImportSelectedDataCommand";
    }
}
