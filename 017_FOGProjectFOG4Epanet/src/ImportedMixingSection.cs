/*
 * Describes the tank mixing input section. It maps a tank id (text, length 32), a mixing model
 * (text, length 15) and a mixing fraction (double) onto the tanks element. Parsing and import come
 * from the base section. The section reports zero processor steps.
 */
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.ExportImport.InpFile;

namespace FOG.Project.FOG4Epanet
{
    /// <summary>
    /// Input section with tank mixing evaluation data
    /// </summary>
    internal sealed class ImportedMixingSection : EpanetInpImportSection
    {
        #region	Constructor
        public ImportedMixingSection(ICalveNia project)
                :
                base(project,
                new[] {
					new EpanetInpImportField(
                        EpanetStructureConstants.Tanks.TANK_ID, 32,
                        StructureFieldType.FGDBTextType),
                    new EpanetInpImportField(
                        EpanetStructureConstants.Tanks.MIXING_MODEL, 15,
                        StructureFieldType.FGDBTextType),
                    new EpanetInpImportField(
                        EpanetStructureConstants.Tanks.MIXING_FRACTION, -1,
                        StructureFieldType.FGDBDoubleType),
                })
        {
            FogElementName = EpanetStructureConstants.Tanks.ELEMENT_NAME;
            SectionType = InputSections.Mixing;
        }
        #endregion

        #region EpanetInpImportSection Members
		/// <summary>
		/// Zero here means the section adds no steps to the processor count.
		/// </summary>
		public override int ProcessorStepsRequired
		{
		    get { return 0; }
		}
        #endregion
    }
}
