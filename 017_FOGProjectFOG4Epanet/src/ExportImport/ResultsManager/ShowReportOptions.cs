/*
 * Flags choosing which of the status, energy and reaction reports to show.
 */
namespace FOG.Project.FOG4Epanet.ExportImport.ResultsManager
{
    internal class ShowReportOptions
    {
        #region Public Properties

        public bool ShowStatusReport { get; set; }

        public bool ShowEnergyReport { get; set; }

        public bool ShowReactionReport { get; set; }

        #endregion
    }
}
