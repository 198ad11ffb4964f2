/*
 * Builds a PipeConversionTask from a set of edited objects, using the Structure property, which
 * must be set before Construct is called. It reads each object's ID, loads geodatabase facts for
 * all IDs in one cache pass, and then checks each pipe's requested target type against whether it
 * is already a pump or control valve. From that check it records pumps and control valves to
 * create or delete, and it finally adds the cache's pipes for structure construction.
 */
using System.Collections.Generic;
using System.Linq;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.ExportImport;
using FOG.Project.Network;

namespace FOG.Project.FOG4Epanet.Objects.Pipe
{
    internal class PipeConversionTaskConstructor
    {
        public IFogStructure Structure { get; set; }

        public PipeConversionTask Construct(IEnumerable<IEpanetGroupEditedObject> objectsRequestingConversion)
        {
            // The task is created before the empty check, so an empty input still returns an empty
            // task rather than null.
            var conversionTask = new PipeConversionTask(this.Structure);

            // The input is turned into a list once because it is walked three times: by Any, by
            // Select and by foreach.
            IList<IEpanetGroupEditedObject> editedObjects = objectsRequestingConversion.ToList();
            if (!editedObjects.Any())
            {
                return conversionTask;
            }
            var geodatabaseCache = new EpanetPipeGeodatabaseCache(this.Structure);
            // All IDs are cached in one call before the loop, so the IsPipe, IsPump and
            // IsControlValve checks below read from the cache.
            geodatabaseCache.CacheAll(editedObjects.Select(o => GetId(o)));
            foreach (IEpanetGroupEditedObject editedObject in editedObjects)
            {
                string id = GetId(editedObject);
                // Objects whose ID is not a pipe in the cache are skipped and add nothing to the
                // task.
                if (geodatabaseCache.IsPipe(id))
                {
                    // A target of Pipe removes any existing pump and control valve for the ID, and
                    // both can be scheduled for the same ID.
                    if (editedObject.Parameters.ConvertToLinearStructureType == EpanetPipeStructureType.Pipe)
                    {
                        if (geodatabaseCache.IsPump(id))
                        {
                            conversionTask.AddPumpIdToDelete(id);
                        }
                        if (geodatabaseCache.IsControlValve(id))
                        {
                            conversionTask.AddControlValveIdToDelete(id);
                        }
                    }
                    else if (editedObject.Parameters.ConvertToLinearStructureType == EpanetPipeStructureType.Pump)
                    {
                        // A pump is added only if one is not already there, so converting a pump
                        // to Pump adds nothing. For example, a current control valve converted to
                        // Pump gets both AddNewPumpId and AddControlValveIdToDelete.
                        if (!geodatabaseCache.IsPump(id))
                        {
                            conversionTask.AddNewPumpId(id);
                        }
                        if (geodatabaseCache.IsControlValve(id))
                        {
                            conversionTask.AddControlValveIdToDelete(id);
                        }
                    }
                    else if (editedObject.Parameters.ConvertToLinearStructureType == EpanetPipeStructureType.ControlValve)
                    {
                        if (geodatabaseCache.IsPump(id))
                        {
                            conversionTask.AddPumpIdToDelete(id);
                        }
                        if (!geodatabaseCache.IsControlValve(id))
                        {
                            conversionTask.AddNewControlValveId(id);
                        }
                    }
                }
            }
            // The pipes for structure construction come from the cache after the loop, whatever
            // each object's outcome was.
            foreach (PipeForStructureConstruction structurePipe in geodatabaseCache.GetPipesForStructures())
            {
                conversionTask.AddPipeForStructureConstruction(structurePipe);
            }

            return conversionTask;
        }

        private static string GetId(IEpanetGroupEditedObject editedObject)
        {
            // A non-string ID value makes the cast throw InvalidCastException, while a null value
            // passes through as null.
            return (string) editedObject.Values[editedObject.Element.Fields.IDField.ESRIIndex];
        }
    }
}
