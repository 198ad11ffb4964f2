using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;

namespace FOG.Interfaces
{
    /// <summary>
    /// Contains a manual assigment change informations.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("Action = {Action}")]
    public class ManualAssignmentChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Only Action and Owner are set here, so NewItems, OldItem and NewItem stay null.
        /// </summary>
        public ManualAssignmentChangedEventArgs(NotifyCollectionChangeAction action, IManualAssignmentComponent owner)
        {
            Action = action;
            Owner = owner;
        }

        /// <summary>
        /// A change without items, such as clearing a collection.
        /// </summary>
        public ManualAssignmentChangedEventArgs(NotifyCollectionChangeAction action)
        {
            Action = action;
        }

        /// <summary>
        /// NewItems wraps the given list read-only, so later changes to that list show through and
        /// a null list throws.
        /// </summary>
        public ManualAssignmentChangedEventArgs(NotifyCollectionChangeAction action, IList<IManualAssignmentComponent> newItems)
        {
            Action = action;
            NewItems = new ReadOnlyCollection<IManualAssignmentComponent>(newItems);
        }

        /// <summary>
        /// A single item added (old item null) or removed (new item null).
        /// </summary>
        public ManualAssignmentChangedEventArgs(NotifyCollectionChangeAction action, IManualAssignmentComponent oldItem,
                                                IManualAssignmentComponent newItem)
        {
            Action = action;
            OldItem = oldItem;
            NewItem = newItem;
        }

        /// <summary>
        /// Replace-style change: it chains to the two-argument constructor, so NewItems stays null.
        /// </summary>
        public ManualAssignmentChangedEventArgs(NotifyCollectionChangeAction action, IManualAssignmentComponent owner,
                                                IManualAssignmentComponent oldItem, IManualAssignmentComponent newItem)
            : this(action, owner)
        {
            OldItem = oldItem;
            NewItem = newItem;
        }

        /// <summary>
        /// The action that has occured.
        /// </summary>
        public NotifyCollectionChangeAction Action { get; private set; }

        /// <summary>
        /// Sender.
        /// </summary>
        public IManualAssignmentComponent Owner { get; private set; }

        /// <summary>
        /// New items in the collection.
        /// </summary>
        public IList<IManualAssignmentComponent> NewItems { get; private set; }

        /// <summary>
        /// Item that was replaced.
        /// </summary>
        public IManualAssignmentComponent OldItem { get; private set; }

        /// <summary>
        /// Replacement item.
        /// </summary>
        public IManualAssignmentComponent NewItem { get; private set; }
    }
}
