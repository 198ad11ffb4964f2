/*
 * Imports the 2D simulation parameter set from native HE7 data into the Simulation2DParameterSet
 * element of the structure. The base importer calls Assign with an Extran2DParametersatzDO and the
 * row buffer to fill, and this class only maps the object's properties onto the element's columns.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;
using CalveNia.HE7Flooding2D.Structure;
using FOG.Project.HystemExtran7.ExportImport.HeNative.Importers;
using Evdania.Extran.Data.DataObjects;

namespace CalveNia.HE7Flooding2D.Import
{
    internal class He7Simulation2DImporter:He7SingleElementCenteredSectionImporter<Extran2DParametersatzDO>
    {
        public He7Simulation2DImporter(IFogStructure structure):
        base(structure)
        {
            // Assign writes every value through ElementToImportInto, so it must be set here. The
            // lookup uses the element name from Flooding2DStructureConstants.
            ElementToImportInto = Structure[Flooding2DStructureConstants.Simulation2DParameterSet.ELEMENT_NAME];
        }

        #region Overrides of He7ElementImporter<IEntity>

        /// <summary>
        /// Each SetRowValue copies one property into the column named by the matching constant. The
        /// model and result names go into the directory columns.
        /// </summary>
        protected override void Assign(Extran2DParametersatzDO entity, IRowBuffer row)
        {
            ElementToImportInto.SetRowValue(row, Flooding2DStructureConstants.Simulation2DParameterSet.NAME,
                entity.Name);

            ElementToImportInto.SetRowValue(row, Flooding2DStructureConstants.Simulation2DParameterSet.MODEL_DIRECTORY,
                entity.ModelName);

            ElementToImportInto
                .SetRowValue(row, Flooding2DStructureConstants.Simulation2DParameterSet.RESULT_DIRECTORY,
                    entity.ResultName);

            ElementToImportInto
                .SetRowValue(row, Flooding2DStructureConstants.Simulation2DParameterSet.EXTRAN_PARAMETER_SET,
                    entity.ExtranParametersatz);

            ElementToImportInto.SetRowValue(row,Flooding2DStructureConstants.Simulation2DParameterSet.SIMULATION_2D_START,
                entity.SimulationAnfang);

            ElementToImportInto.SetRowValue(row, Flooding2DStructureConstants.Simulation2DParameterSet.MAXIMUM_EXCHANGE_TIMESTEP,
                entity.TimeStepMax);

            ElementToImportInto.SetRowValue(row, Flooding2DStructureConstants.Simulation2DParameterSet.MINIMUM_EXCHANGE_TIMESTEP,
                entity.TimeStepMin);

            ElementToImportInto.SetRowValue(row, Flooding2DStructureConstants.Simulation2DParameterSet.START_2D_LATER,
                entity.Starte2DSpaeter);

            ElementToImportInto.SetRowValue(row, Flooding2DStructureConstants.Simulation2DParameterSet.COMMENT,
                entity.Kommentar);

            ElementToImportInto.SetRowValue(row, Flooding2DStructureConstants.Simulation2DParameterSet.OUTPUT_TIMESTEPS_ACTIVE,
                entity.Zeitschrittausgabe);

            // The output time step is stored as a number of minutes rather than as a time span: a
            // step of 1 h 30 min is written as 90, and a step of 30 s as 0.5.
            ElementToImportInto.SetRowValue(row, Flooding2DStructureConstants.Simulation2DParameterSet.OUTPUT_TIMESTEP,
                entity.Ausgabezeitschritt.TotalMinutes);
        }
        #endregion
    }
}
