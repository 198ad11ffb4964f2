namespace FOG.Project.DorneTia.Catchment.Assign.Manual {
    using System.Linq;

    using FOG.Interfaces;
    using FOG.Project.Catchment.Assignment.Manual;
    using FOG.Project.Catchment.Assignment.Manual.Model;

    /// <summary>
    /// The Hystem extran catchment assignment manual assignment component constructor.
    /// </summary>
    public sealed class HeManualAssignmentComponentConstructor : IManualAssignmentSourceConstructor {
        /// <summary>
        /// Constructs collection of assignments for <paramref name="sourceName "/>
        /// </summary>
        /// <param name="assignmentStrategy">assignment class</param>
        /// <param name="sourceName">description to query from source asset</param>
        /// <param name="existingConnections">existing assignments</param>
        /// <returns>collection of source assignments</returns>
        public IManualAssignmentSource ConstructAssignmentSource(
            IFogManualAssignmentStrategy assignmentStrategy, ISimplifiedRowName sourceName, IFogRunoffSourceAssignmentDomain existingConnections) {
            var sourceAssignments =
                existingConnections.AssignmentCollection.GetAssignmentsForParticipant(
                    assignmentStrategy.Element.InternalName, sourceName.Id).ToArray();

            var assignmentComponent = new ManualAssignmentSourceComponent(
                assignmentStrategy.Element, sourceName);
            // A source with no assignments gets a bare component, with no shape and no checks.
            if (sourceAssignments.Length == 0) {
                return assignmentComponent;
            }
            // Only manual strategies of this model pass the source shape through, and only when
            // the name actually carries a geometry.
            if (assignmentStrategy is IHeManualAssignmentStrategy &&
                sourceName is SimplifiedRowNameWithGeometry) {
                assignmentComponent.Shape = ((SimplifiedRowNameWithGeometry)sourceName).Geometry;
            }
            // perform checks for source runoff sources
            foreach (var error in assignmentStrategy.Check(sourceAssignments)) {
                assignmentComponent.Errors.Add(error);
            }
            foreach (var targetClass in assignmentStrategy.Targets) {
                // pickup valid for target class
                var validTargets = targetClass.ChooseAssociatedAssignments(sourceAssignments).ToArray();
                // perform check only for the selection
                var errors = targetClass.Check(validTargets).ToList();
                foreach (var validAssignment in validTargets) {
                    // Assignments that are not valid still count toward errors but never become
                    // targets.
                    if (!validAssignment.IsValidAssignment) {
                        continue;
                    }
                    var targetId = targetClass.GetIdFrom(validAssignment);
                    // add unique assignments
                    if (assignmentComponent.AssignmentTargets.Contains(targetClass.Element, targetId)) {
                        continue;
                    }
                    // create new target
                    var assignmentTarget =
                        new ManualAssignmentTargetComponent(
                            targetClass.Element,
                            targetId,
                            validAssignment);
                    // add all assignment errors
                    foreach (var error in errors.Where(er => er.FeatureId == targetId)) {
                        assignmentTarget.Errors.Add(error);
                    }
                    assignmentComponent.AssignmentTargets.Add(assignmentTarget);
                }
            }
            return assignmentComponent;
        }

        /// <summary>
        /// Creates component target on the basis of name and assignment target
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="newTarget">The new target.</param>
        /// <returns>The <see cref="IManualAssignmentTarget"/>.</returns>
        public IManualAssignmentTarget CreateNewTargetAssignment(
            IManualAssignmentSource source, IFogManualAssignmentNewTarget newTarget) {
            var targetClass = newTarget.TargetClass;
            var targetName = newTarget.TargetName;
            var assignmentTarget =
                targetClass.CreateNewAssignmentToInsert(source, newTarget);
            // The new target is named after the requested name, not an id read back from the
            // created assignment.
            return new ManualAssignmentTargetComponent(targetClass.Element, targetName, assignmentTarget);
        }
    }
}
