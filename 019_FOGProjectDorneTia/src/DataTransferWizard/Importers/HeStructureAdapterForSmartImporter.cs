/*
 * Defines the abstract adapter that a smart importer uses to read network structures and remove
 * old ones. Subclasses supply pipe-structure reading from a feature buffer, deletion of manhole,
 * pipe-structure and controller records, layer name lookup and basin level adjustment. Structure
 * must be assigned before GetNecessaryFieldsForResetPipeValues runs, or any code that uses it.
 * DeleteElementOldStructures is the shared helper that removes an element's rows by ID.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.DorneTia.DataTransfer;
using FOG.Project.DorneTia.DataTransfer.Importers;
using System.Collections.Generic;

namespace FOG.Project.DorneTia.DataTransferWizard.Importers
{
    public abstract class HeStructureAdapterForSmartImporter
    {
        
        public abstract HeSmartImporter.PipeStructure ReadPipeStructure(IFogElement fogElement, IFeatureBuffer featureBuffer);
        
        public abstract void DeleteManholeStructures(Dictionary<HeManholeType, HashSet<string>> structuresToDelete);
        public abstract void DeletePipeStructures(Dictionary<HePipeStructureType, HashSet<string>> structuresToDelete);
        public abstract void DeleteQControllers(HashSet<string> qControllersToDelete);
        public abstract void DeleteHControllers(HashSet<string> hControllersToDelete);
        public abstract string GetLayerNameIfExists(HePipeStructureType structureType,
            IDictionary<string, ICalveNiaTableImportInfo> m_sourceTables);
        public abstract void AdjustBasinLevels(IFogElement basinElement, IFeatureBuffer featureBuffer);

        public IFogStructure Structure { get; set; }

        /// <summary>
        /// Builds a filter of the form "IDField IN (list)" from the given IDs and clears the
        /// matching rows of the element's table. The filter is a COM object and is released in
        /// finally even when ClearTable throws.
        /// </summary>
        protected void DeleteElementOldStructures(IFogElement element, ICollection<string> ids)
        {
            string conditions = FOGCursor.CreateCommaSeparatedList(ids, true);
            IQueryFilter filter = GdbUtils.CreateQueryFilter("", string.Format("{0} IN ({1})", element.Fields.IDField.ESRIName, conditions));
            try 
            {
                GdbUtils.ClearTable(element.ESRITable, filter);
            }
            finally 
            {
                CommonUtils.ReleaseComObject(filter);
            }
        }
        
        /// <summary>
        /// Maps pipe fields to the values used when pipe values are reset: both status fields get
        /// fogMeasText, and every other listed field gets null. The method is virtual so subclasses
        /// can change the set.
        /// </summary>
        public virtual Dictionary<IFogField, object> GetNecessaryFieldsForResetPipeValues()
        {
            IFogElement elementPipe = Structure[StructureConstants.Pipes.ELEMENT_NAME];
            return new Dictionary<IFogField, object>
            {
                {
                    elementPipe.Fields[StructureConstants.Pipes.FROM_STATUS],
                    fogMeasurementTypes.fogMeasText
                },
                {
                    elementPipe.Fields[StructureConstants.Pipes.FROM_LEVEL],
                    null
                },
                {
                    elementPipe.Fields[StructureConstants.Pipes.TO_STATUS],
                    fogMeasurementTypes.fogMeasText
                },
                {
                    elementPipe.Fields[StructureConstants.Pipes.TO_LEVEL],
                    null
                },
                {
                    elementPipe.Fields[HeStructureConstants.Pipes.CROSS_SECTION_TYPE],
                    null
                },
                {
                    elementPipe.Fields[StructureConstants.Pipes.TYPE],
                    null
                },
                {
                  elementPipe.Fields[StructureConstants.Pipes.DIAMETER],
                  null
                },
                {
                    elementPipe.Fields[HeStructureConstants.Pipes.WIDTH],
                    null
                },
                {
                    elementPipe.Fields[HeStructureConstants.Pipes.CROSS_SECTION_AREA],
                    null
                },
                {
                    elementPipe.Fields[HeStructureConstants.Pipes.ROUGHNESS_TYPE],
                    null
                },
                {
                    elementPipe.Fields[HeStructureConstants.Pipes.ROUGHNESS],
                    null
                }
            };
        }
    }
}
