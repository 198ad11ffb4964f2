/*
 * Registers the sources section without any field definitions (null is passed to the base). All
 * parsing and import behaviour comes from the base section, and the section reports zero processor
 * steps.
 */
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.ExportImport.InpFile;
using static FOG.Project.FOG4Epanet.ExportImport.InpFile.ParsedImportSections;

namespace FOG.Project.FOG4Epanet
{
    /// <summary>
    /// Input section with source quality evaluation data
    /// </summary>
    internal sealed class ImportedSourceSection : EpanetInpImportSection
    {
        #region	Constructor
        public ImportedSourceSection(ICalveNia project)
                :
                base(project,
                null)
        {
            SectionType = InputSections.Sources;           
        }
        #endregion

        #region EpanetInpImportSection Members
        public override int ProcessorStepsRequired
        {
            get { return 0; }
        }
        #endregion
    }
}
