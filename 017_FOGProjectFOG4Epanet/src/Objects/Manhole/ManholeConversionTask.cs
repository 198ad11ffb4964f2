/*
 * Applies queued manhole conversions to the geodatabase. Callers register manhole IDs that should
 * gain or lose a reservoir or tank, along with the manhole geometry for each new structure.
 * Convert then deletes rows, inserts rows and, if asked, retypes the manhole rows. The four ID
 * sets and the ManholesById lookup are the shared state: every step reads them and none of them
 * clears them. Deletion runs before creation, and the manhole type update runs last so that it
 * derives each manhole's type from the same sets that drove the structure changes.
 */
using System.Collections.Generic;
using System.Linq;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using FOG.Project.Network;

namespace FOG.Project.FOG4Epanet.Objects.Manhole
{
    internal class ManholeConversionTask
    {
        public ManholeConversionTask(IFogStructure structure)
        {
            this.Structure = structure;

            // HashSets make registering the same ID again harmless, so each ID is inserted or
            // deleted at most once per Convert.
            NewReservoirsToCreate = new HashSet<string>();
            NewTanksToCreate = new HashSet<string>();
            ReservoirsToDelete = new HashSet<string>();
            TanksToDelete = new HashSet<string>();
            // Supplies the point geometry for new tanks and reservoirs. Every ID in
            // NewTanksToCreate or NewReservoirsToCreate needs an entry here, or the insert loop
            // throws KeyNotFoundException.
            ManholesById = new Dictionary<string, ManholeForStructureConstruction>();
        }

        public IFogStructure Structure { get; private set; }
        /// <summary>
        /// When false, Convert changes only the reservoir and tank tables and leaves the manhole
        /// TYPE and its related fields as they are.
        /// </summary>
        public bool IsManholeTypeUpdateRequired {get; set; }

        private Dictionary<string, ManholeForStructureConstruction> ManholesById { get; set; }

        private HashSet<string> NewReservoirsToCreate { get; set; }
        private HashSet<string> NewTanksToCreate { get; set; }
        private HashSet<string> ReservoirsToDelete { get; set; }
        private HashSet<string> TanksToDelete { get; set; }
        
        public void AddNewReservoirId(string id)
        {
            NewReservoirsToCreate.Add(id);
        }

        public void AddNewTankId(string id)
        {
            NewTanksToCreate.Add(id);
        }

        public void AddReservoirIdToDelete(string id)
        {
            ReservoirsToDelete.Add(id);
        }

        public void AddTankIdToDelete(string id)
        {
            TanksToDelete.Add(id);
        }

        public void AddManholeForStructureConstruction(ManholeForStructureConstruction manhole)
        {
            // Dictionary.Add throws ArgumentException if a manhole with the same ID was already
            // registered.
            ManholesById.Add(manhole.ID, manhole);
        }
        
        public void Convert()
        {
            // With all four sets empty nothing runs, not even the type update, even when
            // IsManholeTypeUpdateRequired is set.
            if (IsEmpty) { return; }

            // Deleting first lets one ID sit in both TanksToDelete and NewTanksToCreate. The old
            // tank row is removed and then the new one is inserted, so only the new row remains;
            // in the opposite order the delete filter would also catch the new row.
            RemoveStructures();
            CreateStructures();

            if (IsManholeTypeUpdateRequired){ UpdateManholeType(); }
        }

        private bool IsEmpty 
        {
            get
            {
                return
                   NewReservoirsToCreate.Count == 0
                   && NewTanksToCreate.Count == 0
                   && ReservoirsToDelete.Count == 0
                   && TanksToDelete.Count == 0;
            }
        }

        private void RemoveStructures()
        {
            RemoveReservoirs();
            RemoveTanks();
        }

        private void RemoveReservoirs()
        {
            if (!ReservoirsToDelete.Any()){ return; }

            var elementDescription = this.Structure[StructureConstants.Reservoirs.ELEMENT_NAME];
            // Selects every reservoir row whose RESERVOIR_ID is one of the queued IDs, and
            // ClearTable then removes those rows.
            var filter = GdbUtils.CreateQueryFilter(string.Empty,
                FogQueryConstructor.IdFieldInList(elementDescription, StructureConstants.Reservoirs.RESERVOIR_ID,
                    ReservoirsToDelete));

            GdbUtils.ClearTable(elementDescription.ESRITable, filter);
        }

        private void RemoveTanks()
        {
            if (!TanksToDelete.Any()){ return; }

            var elementDescription = this.Structure[EpanetStructureConstants.Tanks.ELEMENT_NAME];
            var filter = GdbUtils.CreateQueryFilter(string.Empty, 
                FogQueryConstructor.IdFieldInList(elementDescription, EpanetStructureConstants.Tanks.TANK_ID, TanksToDelete));

            GdbUtils.ClearTable(elementDescription.ESRITable, filter);
        }

        private void CreateStructures()
        {
            CreateTanks();
            CreateReservoirs();
        }

        private void CreateTanks()
        {
            if (!NewTanksToCreate.Any()){ return; }

            var elementDescription = this.Structure[EpanetStructureConstants.Tanks.ELEMENT_NAME];
            // One insert cursor serves all new tanks. Each feature buffer gets the manhole ID as
            // TANK_ID and the manhole point passed through GeometryUtils.Project for the tank
            // feature class.
            using (var cursor = FOGCursor.MakeInsertCursor(elementDescription.ESRIFeatureClass, true))
            {
                foreach (var manholeId in NewTanksToCreate)
                {
                    var row = GdbUtils.CreateFeatureBuffer(elementDescription.ESRIFeatureClass);

                    elementDescription.SetRowValue(row, EpanetStructureConstants.Tanks.TANK_ID, manholeId);
                    row.Shape = GeometryUtils.Project(ManholesById[manholeId].Point, elementDescription.ESRIFeatureClass);

                    cursor.InsertFeature(row);
                }
            }
        }

        private void CreateReservoirs()
        {
            if (!NewReservoirsToCreate.Any()) { return; }

            var elementDescription = this.Structure[StructureConstants.Reservoirs.ELEMENT_NAME];
            using (var cursor = FOGCursor.MakeInsertCursor(elementDescription.ESRIFeatureClass, true))
            {
                foreach (var manholeId in NewReservoirsToCreate)
                {
                    var row = GdbUtils.CreateFeatureBuffer(elementDescription.ESRIFeatureClass);

                    elementDescription.SetRowValue(row, StructureConstants.Reservoirs.RESERVOIR_ID, manholeId);
                    // Same pattern as tanks: the reservoir is keyed by the manhole ID and placed
                    // at that manhole's point.
                    row.Shape = GeometryUtils.Project(ManholesById[manholeId].Point, elementDescription.ESRIFeatureClass);

                    cursor.InsertFeature(row);
                }
            }
        }
        
        private void UpdateManholeType()
        {
            // The delete sets are included because losing a structure also changes a manhole's
            // type, back to Junction. An ID present in several sets only repeats an entry in the
            // ID filter.
            var ids = NewReservoirsToCreate.Concat(NewTanksToCreate).Concat(ReservoirsToDelete).Concat(TanksToDelete).ToList();
            if (!ids.Any()){ return; }

            var elementDescription = this.Structure[StructureConstants.Manholes.ELEMENT_NAME];

            // The query is limited to these fields, and each one is read or written in the loop
            // below.
            var fieldNames = new []
                                 {
                                     StructureConstants.Manholes.MANHOLE_ID,
                                     EpanetStructureConstants.Manholes.TYPE,
                                     EpanetStructureConstants.Manholes.DEMAND_ALLOWED,
                                     StructureConstants.Manholes.TOP_LEVEL,
                                     StructureConstants.Manholes.TOP_STATUS,
                                     EpanetStructureConstants.Manholes.ELEVATION,
                                     EpanetStructureConstants.Manholes.ELEVATION_STATUS
                                 };
            var filter = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(elementDescription, true, false, fieldNames),
                FogQueryConstructor.IdFieldInList(elementDescription, StructureConstants.Manholes.MANHOLE_ID, ids));

            using (var cursor = FOGCursor.MakeUpdateCursor(elementDescription.ESRIFeatureClass, filter))
            {
                foreach (var row in cursor.Rows)
                {
                    var id = elementDescription.GetRowValue<string>(row, StructureConstants.Manholes.MANHOLE_ID);
                    var currentManholeType = elementDescription.GetNullableRowValue<EpanetManholeStructureType>(row, EpanetStructureConstants.Manholes.TYPE);
                    var newManholeType = GetManholeType(id);

                    // A null current type differs from every new type, so untyped rows are always
                    // written. Rows already of the right type are left untouched and get no
                    // UpdateCurrent.
                    if (currentManholeType != newManholeType)
                    {
                        elementDescription.SetRowValue(row, EpanetStructureConstants.Manholes.TYPE, newManholeType);
                        // Only junctions allow demand, so a manhole becoming a reservoir or tank
                        // gets false and one reverting to a junction gets true.
                        elementDescription.SetRowValue(row, EpanetStructureConstants.Manholes.DEMAND_ALLOWED,
                                                       newManholeType == EpanetManholeStructureType.Junction);

                        if (newManholeType == EpanetManholeStructureType.Reservoir)
                        {
                            // A new reservoir takes its top level and top status from the
                            // manhole's elevation and elevation status. Tanks and junctions keep
                            // their existing TOP_LEVEL values.
                            elementDescription.SetRowValue(row, StructureConstants.Manholes.TOP_LEVEL,
                                                           elementDescription.GetNullableRowValue<double>(row, EpanetStructureConstants.Manholes.ELEVATION));
                            
                            elementDescription.SetRowValue(row, StructureConstants.Manholes.TOP_STATUS,
                                                           elementDescription.GetNullableRowValue<fogMeasurementTypes>(row, EpanetStructureConstants.Manholes.ELEVATION_STATUS));
                        }

                        cursor.UpdateCurrent();
                    }
                }
            }
        }

        /// <summary>
        /// Reservoir is tested first, so an ID queued as both a new reservoir and a new tank
        /// becomes a Reservoir, and IDs found only in a delete set fall through to Junction.
        /// Example: an ID only in TanksToDelete yields Junction, and its row gets DEMAND_ALLOWED
        /// true.
        /// </summary>
        private EpanetManholeStructureType GetManholeType(string manholeId)
        {
            if (NewReservoirsToCreate.Contains(manholeId)) { return EpanetManholeStructureType.Reservoir; }
            if (NewTanksToCreate.Contains(manholeId)) { return EpanetManholeStructureType.Tank; }
            return EpanetManholeStructureType.Junction;
        }
    }
}
