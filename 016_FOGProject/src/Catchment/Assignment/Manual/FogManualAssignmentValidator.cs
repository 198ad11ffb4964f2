/*
 * Recomputes the errors for each assignment source. For every source it clears the error list and
 * gathers its targets' assignments that have IsAssigned set. It runs
 * CurrentAssignmentStrategy.Check on them and adds each error it gets back. Both properties must
 * be set before ValidateNewAssignments runs.
 */
using System.Collections.Generic;
using System.Linq;
using FOG.Interfaces;

namespace FOG.Project.Catchment.Assignment.Manual
{
    public class FogManualAssignmentValidator
    {
        public IManualAssignmentSourceComponentCollection AssignmentSources { get; set; }

        public IFogManualAssignmentStrategy CurrentAssignmentStrategy { get; set; }

        public void ValidateNewAssignments()
        {
            foreach (var assignmentSource in AssignmentSources)
            {
                assignmentSource.Errors.Clear();
                var connection = CollectCurrentConnections(assignmentSource);
                var errorsFound = CurrentAssignmentStrategy.Check(connection);
                foreach (var error in errorsFound)
                {
                    assignmentSource.Errors.Add(error);
                }
            }
        }

        /// <summary>
        /// Targets whose Assignment has IsAssigned false are dropped; ToArray hands the strategy a
        /// fixed snapshot instead of a lazy query over the targets.
        /// </summary>
        IEnumerable<IFogRunoffSourceAssignment> CollectCurrentConnections(IManualAssignmentSource assignmentSource)
        {
            var collection =
                from assignmentTarget in assignmentSource.AssignmentTargets
                select new
                {
                    assignmentTarget,
                    connection = assignmentTarget.Assignment
                };
            var connection =
                from uph in collection
                where uph.connection.IsAssigned
                select uph.connection;

            return connection.ToArray();
        }
    }
}
