using System;
using System.Collections.Generic;
using System.Linq;
using FOG.Interfaces;

namespace FOG.Project.Catchment.Assignment.Manual.Model
{
    /// <summary>
    /// Collection of <see cref="IManualAssignmentSource"/> objects.
    /// </summary>
    public class ManualAssignmentSourceComponentCollection : BaseManualAssignmentComponentCollection
        <IManualAssignmentSource>, IManualAssignmentSourceComponentCollection
    {
        /// <summary>
        /// Add-All method for manual assignment components.
        /// </summary>
        /// <param name="items">
        /// Items containing manual assignment target components to add to collection.
        /// </param>
        public void AddRange(IEnumerable<IManualAssignmentSource> items)
        {
            // The input is materialized once, so a lazy sequence is not enumerated twice and the
            // event lists exactly the items that were added.
            var itemArray = items.ToArray();
            foreach (var item in itemArray)
            {
                // Items are added silently, and one AddRange event is raised for the whole batch
                // instead of one event per item.
                this.AddNoEvents(item);
            }

            // An empty batch raises no event.
            if (itemArray.Any())
            {
                var args =
                    new ManualAssignmentChangedEventArgs(
                        NotifyCollectionChangeAction.AddRange,
                        itemArray);
                this.OnChanged(args);
            }
        }

        /// <summary>
        /// Sets up the changed event set for target and source event components.
        /// </summary>
        /// <param name="item">
        /// Manual assignment component.
        /// </param>
        protected override void SetupChangedEvent(IManualAssignmentComponent item)
        {
            base.SetupChangedEvent(item);

            // A source's targets are hooked too, so edits to a nested target also reach listeners
            // of this collection.
            foreach (var asgn in ((IManualAssignmentSource)item).AssignmentTargets)
            {
                base.SetupChangedEvent(asgn);
            }
        }

        /// <summary>
        /// Sets up the revocation change event set for target and source components.
        /// </summary>
        /// <param name="item">Manual assignment component.</param>
        protected override void CancelChangedEvent(IManualAssignmentComponent item)
        {
            base.CancelChangedEvent(item);

            foreach (var asgn in ((IManualAssignmentSource)item).AssignmentTargets)
            {
                base.CancelChangedEvent(asgn);
            }
        }
        
        /// <summary>
        /// Removes anything from the children of the given component.
        /// </summary>
        /// <param name="sourceComponent">Source component.</param>
        /// <param name="condition">Condition to remove.</param>
        protected override void RemoveFromChildrenIfAny(IManualAssignmentComponent sourceComponent, Predicate<IManualAssignmentComponent> condition)
        {
            ((IManualAssignmentSource)sourceComponent)
                .AssignmentTargets.RemoveAllWhere(condition);
        }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        public void Clear()
        {
            // Handlers are detached from every item before the list is emptied. Items cleared away
            // would otherwise keep raising events here.
            foreach (var asgn in this)
            {
                this.CancelChangedEvent(asgn);
            }

            // A single Clear event follows, with no per-item removal events.
            this.ClearWithoutEvents();

            var args = 
                new ManualAssignmentChangedEventArgs(NotifyCollectionChangeAction.Clear);
            this.OnChanged(args);
        }
    }
}
