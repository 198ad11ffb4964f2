namespace FOG.Project.FOG4Epanet.Objects.Manhole
{
    using System.Collections.Generic;
    using System.Linq;
    using FOG.Interfaces;
    using FOG.Project.FOG4Epanet.ExportImport;

    /// <content>
    /// Represents ManholeConversionTaskConstructor
    /// </content>
    internal class ManholeConversionTaskConstructor
    {
        /// <summary>
        /// Gets or sets the structure the conversion works on.
        /// </summary>
        public IFogStructure Structure { get; set; }

        /// <summary>
        /// Constructs ManholeConversionTask
        /// </summary>
        /// <param name="objectsRequestingConversion">
        /// List of manholes requesting conversion into structures
        /// </param>
        /// <returns>
        /// ManholeConversionTask containing the instructions for the conversion
        /// </returns>
        /// <remarks>
        /// Checks if an object has an existing associated object and includes instructions to delete existing objects
        /// </remarks>
        public ManholeConversionTask Construct(
            IEnumerable<IEpanetGroupEditedObject> objectsRequestingConversion)
        {
            var conversionTask = new ManholeConversionTask(this.Structure);

            // The request sequence is materialised once so the emptiness test, the cache fill and
            // the loop all see the same items.
            var requests = objectsRequestingConversion.ToList();
            if (!requests.Any())
            {
                // With no requests the cache is never built and an empty task is returned.
                return conversionTask;
            }

            var cachedManholes = new EpanetManholeGeodatabaseCache(this.Structure);
            // All ids are cached in one pass so the loop below does not query the geodatabase per
            // request.
            cachedManholes.CacheAll(requests.Select(o => GetId(o)));

            string manholeId;
            foreach (var request in requests)
            {
                manholeId = GetId(request);

                // Ids not found as nodes in the cache are skipped without any instruction.
                if (!cachedManholes.IsManhole(manholeId))
                {
                    continue;
                }

                var typeRequest = request.Parameters.ConvertToPointStructureType;
                // Converting to a junction only removes linked tank or reservoir records; the node
                // itself stays.
                if (typeRequest == EpanetManholeStructureType.Junction
                    && typeRequest != null)
                {
                    if (cachedManholes.IsTank(manholeId))
                    {
                        conversionTask.AddTankIdToDelete(manholeId);
                    }

                    if (cachedManholes.IsReservoir(manholeId))
                    {
                        conversionTask.AddReservoirIdToDelete(manholeId);
                    }
                }
                else if (typeRequest == EpanetManholeStructureType.Tank && typeRequest != null)
                {
                    // A tank record is added only when missing, so repeating the request adds no
                    // duplicate, and any reservoir record is removed because a node keeps one kind
                    // only.
                    if (!cachedManholes.IsTank(manholeId))
                    {
                        conversionTask.AddNewTankId(manholeId);
                    }

                    if (cachedManholes.IsReservoir(manholeId))
                    {
                        conversionTask.AddReservoirIdToDelete(manholeId);
                    }
                }
                else if (typeRequest == EpanetManholeStructureType.Reservoir && typeRequest != null)
                {
                    // Mirror of the tank branch: drop a tank record, add a reservoir record only
                    // when none exists.
                    if (cachedManholes.IsTank(manholeId))
                    {
                        conversionTask.AddTankIdToDelete(manholeId);
                    }

                    if (!cachedManholes.IsReservoir(manholeId))
                    {
                        conversionTask.AddNewReservoirId(manholeId);
                    }
                }
            }

            // Nodes the cache reports as carrying structures are passed on so the task can build
            // those structures too.
            foreach (var structureOnManhole in cachedManholes.GetManholesForStructures())
            {
                conversionTask.AddManholeForStructureConstruction(structureOnManhole);
            }

            return conversionTask;
        }

        /// <summary>
        /// Gets manhole object id
        /// </summary>
        /// <param name="editedObject">
        /// Edited object value source
        /// </param>
        /// <returns>
        /// Manhole object id as string
        /// </returns>
        private static string GetId(IEpanetGroupEditedObject editedObject)
        {
            // The id field value is cast straight to string; a non-string value throws here.
            return (string)editedObject.Values[editedObject.Element.Fields.IDField.ESRIIndex];
        }
    }
}
