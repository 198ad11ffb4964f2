using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using FOG.Interfaces;

namespace FOG.Project.Catchment.Assignment.Manual
{
    /// <summary>
    /// Implementation of the <see cref="IManualAssignmentComponentCollection"/> interface
    /// </summary>
    [DebuggerDisplay("Count = {Count}")]
    public sealed class ManualAssignmentComponentCollection
        :
            System.Collections.ObjectModel.Collection<IManualAssignmentComponent>,
            IManualAssignmentComponentCollection
    {
        /// <inheritdoc cref="ManualAssignmentComponentCollection" />
        /// <summary>
        /// Initializes a new instance of the <see cref="T:FOG.Project.Catchment.Assignment.Manual.ManualAssignmentComponentCollection" />
        /// class.
        /// </summary>
        public ManualAssignmentComponentCollection()
        {

        }

        /// <inheritdoc cref="ManualAssignmentComponentCollection" />
        /// <summary>
        /// Initializes a new instance of the <see cref="T:FOG.Project.Catchment.Assignment.Manual.ManualAssignmentComponentCollection" />
        /// class.
        /// </summary>
        /// <param name="assignmentSource">The assignment source.</param>
        public ManualAssignmentComponentCollection(IManualAssignmentComponent assignmentSource)
            : this()
        {
            // Every item added or replaced in this collection gets this value as its
            // AssignmentSource; with the parameterless constructor it stays null.
            AssignmentSource = assignmentSource;
        }

        #region IManualAssignmentComponentCollection Members


        /// <inheritdoc cref="IManualAssignmentComponentCollection"/>
        /// <summary>
        /// Gets the parent element from where the assignment originates..
        /// </summary>
        /// <value>The parent element from where the assignment originates..</value>
        public IManualAssignmentComponent AssignmentSource { get; private set; }

        /// <inheritdoc cref="IManualAssignmentComponentCollection"/>
        /// <summary>
        /// Occurs when changed.
        /// </summary>
        public event EventHandler<ManualAssignmentChangedEventArgs> Changed;


        /// <summary>
        /// Determines whether this instance contains the specified element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="id">The identifier.</param>
        /// <returns><c>true</c> if the specified element contains id; otherwise, <c>false</c>.</returns>
        public bool Contains(IFogElement element, string id)
        {
            // Matches by element reference and exact ID, so an equal but distinct element object
            // is not found.
            return IndexOf(element, id) > -1;
        }

        /// <inheritdoc cref="IManualAssignmentComponentCollection"/>
        /// <summary>
        /// Returns the index of an element
        /// </summary>
        /// <param name="element">Element to add</param>
        /// <param name="id">The identifier.</param>
        /// <returns>Index of the element or -1 if it is not found</returns>
        public int IndexOf(IFogElement element, string id)
        {
            for (var i = 0; i < Items.Count; i++)
            {
                // Element is compared by reference, while ID uses ordinal string equality; both
                // must match.
                if (ReferenceEquals(Items[i].Element, element) && Items[i].ID == id) return i;
            }
            return -1;
        }

        /// <summary>
        /// Adds the range.
        /// </summary>
        /// <param name="items">The items.</param>
        public void AddRange(IEnumerable<IManualAssignmentComponent> items)
        {
            // Remembers where the appended block starts so the event can report just the new
            // items.
            var index = Count;
            var cnt = 0;

            foreach (var item in items)
            {
                SetupChangedEvent(item);
                // Inserting straight into Items bypasses InsertItem, so no per-item Add event
                // fires; a single AddRange event is raised at the end instead.
                Items.Insert(Count, item);
                item.AssignmentSource = AssignmentSource;
                cnt++;
            }

            // An empty input raises no event.
            if (cnt > 0)
            {
                // For example, with 3 existing items and 2 added, index is 3 and Skip(3) yields
                // exactly the 2 new items.
                var newItems = Items.Skip(index).ToArray();
                var args = new ManualAssignmentChangedEventArgs(NotifyCollectionChangeAction.AddRange,
                    AssignmentSource, newItems);
                OnChanged(args);
            }
        }
        #endregion

        #region Collection Members
        /// <inheritdoc cref="System.Collections.ObjectModel.Collection{T}"/>
        /// <summary>
        /// Called when [clear items].
        /// </summary>
        protected override void ClearItems()
        {
            int i;
            for (i = 0; i < Items.Count; i++)
            {
                // Handlers are detached from every item and its descendants before clearing, so
                // removed trees stop forwarding events here.
                CancelChangedEvent(Items[i]);
            }

            base.ClearItems();

            // Reset is raised even when the collection was already empty.
            var gmt = new ManualAssignmentChangedEventArgs(NotifyCollectionChangeAction.Reset,
                AssignmentSource);
            OnChanged(gmt);
        }

        /// <inheritdoc cref="System.Collections.ObjectModel.Collection{T}"/>
        /// <summary>
        /// Inserts an element into the <see cref="T:System.Collections.ObjectModel.Collection`1" /> at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which <paramref name="item" /> should be inserted.</param>
        /// <param name="item">The object to insert. The value can be null for reference types.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">index
        /// or
        /// item</exception>
        /// <exception cref="System.ArgumentNullException">item</exception>
        protected override void InsertItem(int index, IManualAssignmentComponent item)
        {
            // Unlike SetupChangedEvent, a null item throws on the AssignmentSource assignment
            // below, after base.InsertItem has already stored it, so the null stays in the list.
            SetupChangedEvent(item);
            base.InsertItem(index, item);
            // The item is reparented to this collection's source, overwriting any source it had in
            // another collection.
            item.AssignmentSource = AssignmentSource;
            var gmt = new ManualAssignmentChangedEventArgs(NotifyCollectionChangeAction.Add,
                AssignmentSource, null, item);
            OnChanged(gmt);
        }

        /// <inheritdoc cref="System.Collections.ObjectModel.Collection{T}"/>
        /// <summary>
        /// Removes the element at the specified index of the <see cref="T:System.Collections.ObjectModel.Collection`1" />.
        /// </summary>
        /// <param name="index">The zero-based index of the element to remove.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">index</exception>
        protected override void RemoveItem(int index)
        {
            var previousItem = Items[index];
            // The removed tree is unsubscribed before removal so later changes inside it no longer
            // reach this collection.
            CancelChangedEvent(previousItem);
            base.RemoveItem(index);
            var gmt = new ManualAssignmentChangedEventArgs(NotifyCollectionChangeAction.Remove,
                AssignmentSource, previousItem, null);
            OnChanged(gmt);
        }

        /// <inheritdoc cref="System.Collections.ObjectModel.Collection{T}"/>
        /// <summary>
        /// Replaces the element at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the element to replace.</param>
        /// <param name="item">The new value for the element at the specified index. The value can be null for reference types.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">index</exception>
        protected override void SetItem(int index, IManualAssignmentComponent item)
        {
            var previousItem = Items[index];
            CancelChangedEvent(previousItem);
            base.SetItem(index, item);
            // A null replacement throws here after the old item was already unsubscribed and
            // replaced, and no Replace event is raised.
            item.AssignmentSource = AssignmentSource;
            SetupChangedEvent(item);
            var gmt = new ManualAssignmentChangedEventArgs(NotifyCollectionChangeAction.Replace,
                AssignmentSource, previousItem, item);
            OnChanged(gmt);
        }

        #endregion

        /// <summary>
        /// Called when [changed].
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnChanged(ManualAssignmentChangedEventArgs e)
        {
            var handler = Changed;
            handler?.Invoke(this, e);
        }

        /// <summary>
        /// Setups the changed event.
        /// </summary>
        /// <param name="group">The group.</param>
        private void SetupChangedEvent(IManualAssignmentComponent group)
        {
            if (group == null) return;
            // The handler is attached to the item and, recursively, to each descendant that exists
            // at this moment; a component's own Changed already forwards its children's changes,
            // so deeper changes can arrive more than once.
            group.Changed += Group_Changed;
            for (var i = 0; i < group.AssignmentTargets.Count; i++)
            {
                // Descendants added later are not subscribed here; their changes reach this
                // collection only through their parent's forwarded event.
                SetupChangedEvent(group.AssignmentTargets[i]);
            }
        }

        /// <summary>
        /// Cancels the changed event.
        /// </summary>
        /// <param name="group">The group.</param>
        private void CancelChangedEvent(IManualAssignmentComponent group)
        {
            if (group == null) return;
            group.Changed -= Group_Changed;
            for (var i = 0; i < group.AssignmentTargets.Count; i++)
            {
                // Mirrors SetupChangedEvent over the current descendants; ones added after
                // subscribing were never attached, and removing an absent handler is harmless.
                CancelChangedEvent(group.AssignmentTargets[i]);
            }
        }

        /// <summary>
        /// Handles the Changed event of the Group control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ManualAssignmentChangedEventArgs"/> instance containing the event data.</param>
        private void Group_Changed(object sender, ManualAssignmentChangedEventArgs e)
        {
            // The original args are forwarded unchanged, so subscribers see the action and source
            // of the level where the change happened.
            OnChanged(e);
        }
    }
}
