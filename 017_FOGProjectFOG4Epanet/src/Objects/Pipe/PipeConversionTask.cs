/*
 * Applies queued pipe conversions to the geodatabase. Callers register pipe IDs that should gain
 * or lose a pump or control valve, along with the pipe geometry for new structures, and Convert
 * then deletes rows, inserts rows and, if asked, retypes pipe rows. Before deleting pumps, it
 * reads their rows to collect the pressure-lift curve IDs of constant-pressure-lift pumps. It then
 * removes the pump rows, the pumps' system control statements and those curves. Valves are handled
 * before pumps in both the delete and create steps, and the pipe TYPE update runs last, deriving
 * each type from the same ID sets.
 */
using System.Collections.Generic;
using System.Linq;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.Objects.Pump;
using FOG.Project.Network;

namespace FOG.Project.FOG4Epanet.Objects.Pipe
{
    internal class PipeConversionTask
    {
        public PipeConversionTask(IFogStructure structure)
        {
            this.Structure = structure;

            NewPumpsToCreate = new HashSet<string>();
            NewValvesToCreate = new HashSet<string>();
            PumpsToDelete = new HashSet<string>();
            PumpCurvesToDelete = new HashSet<string>();
            ValvesToDelete = new HashSet<string>();
            // Holds the pipe whose MiddlePoint locates each new pump or valve. Every ID in
            // NewPumpsToCreate or NewValvesToCreate needs an entry here, or the insert loop throws
            // KeyNotFoundException.
            PipesById = new Dictionary<string, PipeForStructureConstruction>();
        }

        public IFogStructure Structure { get; private set; }
        public bool IsPipeTypeUpdateRequired { get; set; }

        private Dictionary<string, PipeForStructureConstruction> PipesById { get; set; }

        private HashSet<string> NewPumpsToCreate { get; set; }
        private HashSet<string> NewValvesToCreate { get; set; }
        private HashSet<string> PumpsToDelete { get; set; }
        private HashSet<string> ValvesToDelete { get; set; }
        /// <summary>
        /// Filled only inside Convert, from PumpsToDelete, which is why IsEmpty does not look at
        /// it.
        /// </summary>
        private HashSet<string> PumpCurvesToDelete { get; set; }

        public void AddNewPumpId(string id)
        {
            NewPumpsToCreate.Add(id);
        }

        public void AddNewControlValveId(string id)
        {
            NewValvesToCreate.Add(id);
        }

        public void AddPumpIdToDelete(string id)
        {
            PumpsToDelete.Add(id);
        }

        public void AddControlValveIdToDelete(string id)
        {
            ValvesToDelete.Add(id);
        }

        public void AddPipeForStructureConstruction(PipeForStructureConstruction pipe)
        {
            // Dictionary.Add throws ArgumentException when a pipe with the same ID is registered
            // twice.
            PipesById.Add(pipe.ID, pipe);
        }

        public void Convert()
        {
            if (IsEmpty) { return; }

            // Must run before RemoveStructures. The curve IDs are read from the pump rows that
            // RemovePumpObjects deletes, so afterwards they could no longer be found.
            CollectAdditionalItemsToDelete();

            // Deleting before creating lets an ID sit in both a delete set and a create set of the
            // same kind: the old row is removed and the freshly inserted one remains.
            RemoveStructures();
            CreateStructures();

            if (IsPipeTypeUpdateRequired) { UpdatePipeType(); }
        }

        private bool IsEmpty
        {
            get
            {
                return
                   NewPumpsToCreate.Count == 0
                   && NewValvesToCreate.Count == 0
                   && PumpsToDelete.Count == 0
                   && ValvesToDelete.Count == 0;
            }
        }

        private void CollectAdditionalItemsToDelete()
        {
            foreach (var id in CollectDependentPumpCurves(PumpsToDelete))
            {
                PumpCurvesToDelete.Add(id);
            }
        }

        private IEnumerable<string> CollectDependentPumpCurves(IEnumerable<string> pumpIds)
        {
            var result = new HashSet<string>();
            if (!pumpIds.Any()) { return result; }

            var fogElement = this.Structure[StructureConstants.Pumps.ELEMENT_NAME];
            // Matches pumps on the element's configured ID field, whereas RemovePumpObjects
            // matches on PUMP_ID.
            var filter = GdbUtils.CreateQueryFilter(string.Empty,
                                                    FogQueryConstructor.IdFieldInList(fogElement, fogElement.Fields.IDFieldName,
                                                                                      pumpIds));

            using (var cursor = FOGCursor.MakeSearchCursor(fogElement.ESRIFeatureClass, filter, true))
            {
                foreach (var row in cursor.Rows)
                {
                    var curveId = fogElement.GetRowValue<string>(row, EpanetStructureConstants.Pumps.PRESSURE_LIFT_CURVE);
                    var pumpType = fogElement.GetNullableRowValue<EpanetPumpType>(row, EpanetStructureConstants.Pumps.TYPE);

                    // Only constant-pressure-lift pumps contribute a curve, and each curve ID is
                    // kept once. Example: two such pumps sharing curve C, plus one pump of another
                    // type, yield {C}.
                    if (pumpType == EpanetPumpType.ConstantPressureLift 
                        && !result.Contains(curveId))
                    {
                        result.Add(curveId);
                    }
                }
            }

            // The filter is released as a COM object once the cursor block has ended.
            CommonUtils.ReleaseComObject(filter);
            return result;
        }

        private void RemoveStructures() 
        { 
            RemoveControlValves();
            RemovePumps();
        }

        private void RemoveControlValves()
        {
            if (!ValvesToDelete.Any()) { return; }

            var elementDescription = this.Structure[EpanetStructureConstants.ControlValves.ELEMENT_NAME];
            var filter = GdbUtils.CreateQueryFilter(string.Empty,
                                                    FogQueryConstructor.IdFieldInList(elementDescription, EpanetStructureConstants.ControlValves.CONTROL_VALVE_ID, ValvesToDelete));

            GdbUtils.ClearTable(elementDescription.ESRITable, filter);
        }

        private void RemovePumps()
        {
            if (!PumpsToDelete.Any()) { return; }

            // Pump rows go first, then the control statements for these pump IDs, then the curves
            // collected before any deletion.
            RemovePumpObjects();

            RemovePumpRules();
            RemovePumpDependentCurves();
        }

        private void RemovePumpObjects()
        {
            var elementDescription = this.Structure[StructureConstants.Pumps.ELEMENT_NAME];
            var filter = GdbUtils.CreateQueryFilter(string.Empty,
                                                    FogQueryConstructor.IdFieldInList(elementDescription, StructureConstants.Pumps.PUMP_ID, PumpsToDelete));

            GdbUtils.ClearTable(elementDescription.ESRITable, filter);
        }

        private void RemovePumpRules()
        {
            FOGEpanetControlStatement.DeleteSystemControlStatements(this.Structure, PumpsToDelete);
        }

        private void RemovePumpDependentCurves()
        {
            if (!PumpCurvesToDelete.Any()) { return; }

            var systemCurveDataset = new EpanetSystemCurveDataset(this.Structure.Project);
            systemCurveDataset.DeleteSystemCurves(PumpCurvesToDelete);
        }

        private void CreateStructures()
        {
            CreateControlValves();
            CreatePumps();
        }

        private void CreateControlValves()
        {
            if (!NewValvesToCreate.Any()) { return; }

            var elementDescription = this.Structure[EpanetStructureConstants.ControlValves.ELEMENT_NAME];
            using (var cursor = FOGCursor.MakeInsertCursor(elementDescription.ESRIFeatureClass, true))
            {
                foreach (var pipeId in NewValvesToCreate)
                {
                    var row = GdbUtils.CreateFeatureBuffer(elementDescription.ESRIFeatureClass);

                    elementDescription.SetRowValue(row, EpanetStructureConstants.ControlValves.CONTROL_VALVE_ID, pipeId);
                    // Each new valve is keyed by the pipe ID and placed at the pipe's middle
                    // point, passed through GeometryUtils.Project for the valve feature class.
                    row.Shape = GeometryUtils.Project(PipesById[pipeId].MiddlePoint, elementDescription.ESRIFeatureClass);

                    cursor.InsertFeature(row);
                }
            }
        }

        private void CreatePumps()
        {
            if (!NewPumpsToCreate.Any()) { return; }

            var elementDescription = this.Structure[StructureConstants.Pumps.ELEMENT_NAME];
            using (var cursor = FOGCursor.MakeInsertCursor(elementDescription.ESRIFeatureClass, true))
            {
                foreach (var pipeId in NewPumpsToCreate)
                {
                    var row = GdbUtils.CreateFeatureBuffer(elementDescription.ESRIFeatureClass);

                    elementDescription.SetRowValue(row, StructureConstants.Pumps.PUMP_ID, pipeId);
                    // Pumps follow the same pattern, keyed by the pipe ID at the pipe's middle
                    // point.
                    row.Shape = GeometryUtils.Project(PipesById[pipeId].MiddlePoint, elementDescription.ESRIFeatureClass);

                    cursor.InsertFeature(row);
                }
            }
        }

        private void UpdatePipeType()
        {
            // Deleted pumps and valves are included so that their pipes revert to Pipe through
            // GetPipeType.
            var ids = NewPumpsToCreate.Concat(NewValvesToCreate).Concat(PumpsToDelete).Concat(ValvesToDelete).ToList();
            if (!ids.Any()) { return; }

            var elementDescription = this.Structure[StructureConstants.Pipes.ELEMENT_NAME];

            // The update query fetches only the ID and TYPE fields, the two that the loop reads
            // and writes.
            var fieldNames = new[]
                                 {
                                     StructureConstants.Pipes.PIPE_ID, StructureConstants.Pipes.TYPE
                                 };

            var filter = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(elementDescription, true, false, fieldNames),
                                                    FogQueryConstructor.IdFieldInList(elementDescription, StructureConstants.Pipes.PIPE_ID, ids));

            using (var cursor = FOGCursor.MakeUpdateCursor(elementDescription.ESRIFeatureClass, filter))
            {
                foreach (var row in cursor.Rows)
                {
                    var id = elementDescription.GetRowValue<string>(row, StructureConstants.Pipes.PIPE_ID);
                    var currentPipeType = elementDescription.GetNullableRowValue<EpanetPipeStructureType>(row, StructureConstants.Pipes.TYPE);
                    var newPipeType = GetPipeType(id);

                    // A null TYPE counts as different, so untyped rows are written; rows that
                    // already match get no UpdateCurrent.
                    if (currentPipeType != newPipeType)
                    {
                        elementDescription.SetRowValue(row, StructureConstants.Pipes.TYPE, newPipeType);
                        cursor.UpdateCurrent();
                    }
                }
            }
        }

        /// <summary>
        /// Pump is tested before ControlValve, so an ID queued for both becomes a Pump, and IDs
        /// found only in a delete set resolve to Pipe. Example: an ID only in ValvesToDelete turns
        /// a ControlValve pipe back into a Pipe.
        /// </summary>
        private EpanetPipeStructureType GetPipeType(string pipeId)
        {
            if (NewPumpsToCreate.Contains(pipeId)) { return EpanetPipeStructureType.Pump; }
            if (NewValvesToCreate.Contains(pipeId)) { return EpanetPipeStructureType.ControlValve; }
            return EpanetPipeStructureType.Pipe;
        }
    }
}
