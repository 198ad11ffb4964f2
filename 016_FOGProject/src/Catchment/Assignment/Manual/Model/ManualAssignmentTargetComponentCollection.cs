using FOG.Interfaces;

namespace FOG.Project.Catchment.Assignment.Manual.Model
{
    /// <summary>
    /// Collection of <see cref="IManualAssignmentTarget"/> objects.
    /// </summary>
    public class ManualAssignmentTargetComponentCollection : 
        BaseManualAssignmentComponentCollection<IManualAssignmentTarget>, IManualAssignmentTargetComponentCollection
    {
        public ManualAssignmentTargetComponentCollection(IManualAssignmentSource assignmentSource)
        {
            this.AssignmentSource = assignmentSource;
        }

        /// <summary>
        /// Gets a reference to the parent manual assignment source 
        /// that this target component list is bound to.
        /// </summary>
        public IManualAssignmentSource AssignmentSource { get; private set; }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        /// <param name="item">
        /// <inheritdoc />
        /// </param>
        protected override void AddNoEvents(IManualAssignmentTarget item)
        {
            // Each target is pointed at its owning source before it is stored, so the
            // back-reference always matches the collection it sits in.
            item.AssignmentSource = this.AssignmentSource;
            base.AddNoEvents(item);
        }
        
        /// <summary>
        /// Removes anything from the children of the given component.
        /// </summary>
        /// <param name="sourceComponent">Source component.</param>
        /// <param name="condition">Condition to remove.</param>
        protected override void RemoveFromChildrenIfAny(IManualAssignmentComponent sourceComponent, System.Predicate<IManualAssignmentComponent> condition)
        {
        }
    }
}
