/*
 * Turns connection table rows into a runoff source assignment collection, one assignment for each
 * row. Each row's area dataset database name is mapped through Structure to the element's internal
 * name, and each row's flags set IsAssigned, IsLocked and a status. Structure must be set before
 * ReadAssignments is called.
 */
using FOG.Interfaces;
using FOG.Project.Catchment.Assignment.Manual;
using FOG.Project.Objects;

namespace FOG.Project.DorneTia.Catchment.Assign.Manual
{
    public class HeConnectionToAssignmentConverter
    {
        public IFogStructure Structure { get; set; }

        public IFogRunoffSourceAssignmentCollection ReadAssignments(IFogConnectionTableRowCollection rows)
        {
            var assignments = new FogRunoffSourceAssignmentCollection();

            FogRunoffSourceAssignment assignmentPart;
            // The foreach casts each row, so every row must be an HeConnectionVisualizationRow or
            // an InvalidCastException is thrown.
            foreach (HeConnectionVisualizationRow row in rows)
            {
                assignmentPart = new FogRunoffSourceAssignment(
                                                   row.ConnectionPointID,
                                                   Structure.GetElementByDatabaseName(row.AreaDatasetName).InternalName,
                                                   row.CatchmentID)
                                                   {
                                                       IsAssigned = row.Assigned,
                                                       IsLocked = row.Locked,
                                                       Status = GetRowStatus(row)
                                                   };
                assignments.Add(assignmentPart);
            }

            return assignments;
        }

        /// <summary>
        /// The order of the checks sets the priority. An unassigned row is NotCalculated whatever
        /// its other flags are, and Created wins over Changed. For example, a row that is Assigned,
        /// Created and Changed gets CreatedByUser.
        /// </summary>
        private FogRowStatuses GetRowStatus(HeConnectionVisualizationRow row)
        {
            if (!row.Assigned)
            {
                return FogRowStatuses.NotCalculated;
            }

            if (row.Created)
            {
                return FogRowStatuses.CreatedByUser;
            }

            if (row.Changed)
            {
                return FogRowStatuses.ChangedByUser;
            }

            return FogRowStatuses.Calculated;
        }
    }
}
