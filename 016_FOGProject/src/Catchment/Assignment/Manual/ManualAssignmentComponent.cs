using System;
using System.Collections.Generic;
using System.Diagnostics;
using FOG.Interfaces;

namespace FOG.Project.Catchment.Assignment.Manual
{
    /// <inheritdoc cref="IManualAssignmentComponent" />
    /// <summary>
    /// Implements a <see cref="T:FOG.Interfaces.IManualAssignmentComponent" />.
    /// </summary>
    /// <seealso cref="T:FOG.Interfaces.IManualAssignmentComponent" />
    [DebuggerDisplay("ID = {ID} | Name = {Element.InternalName} | Count = {Children.Count}")]
    public sealed class ManualAssignmentComponent : IManualAssignmentComponent
    {
        #region FIELDS

        /// <summary>
        /// The default object identifier
        /// </summary>
        public const int DEFAULT_OBJECT_ID = -1;

        #endregion

        #region PROPERTIES

        /// <inheritdoc cref="IManualAssignmentComponent" />
        /// <summary>
        /// Gets the object's identifier
        /// </summary>
        public int ObjectId { get; private set; }

        /// <inheritdoc cref="IManualAssignmentComponent" />
        /// <summary>
        /// Gets the object identifier of the row.
        /// </summary>
        public string ID { get; private set; }

        /// <inheritdoc cref="IManualAssignmentComponent" />
        /// <summary>
        /// Gets the internal name.
        /// </summary>
        public IFogElement Element { get; private set; }

        /// <inheritdoc cref="IManualAssignmentComponent" />
        /// <summary>
        /// The name (in the class table)
        /// </summary>
        public ISimplifiedRowName Name { get; private set; }

        /// <inheritdoc cref="IManualAssignmentComponent" />
        /// <summary>
        /// The parent element from where the assignment originates..
        /// </summary>
        /// <value>The parent element from where the assignment originates..</value>
        public IManualAssignmentComponent AssignmentSource { get; set; }

        /// <inheritdoc cref="IManualAssignmentComponent" />
        /// <summary>
        /// Gets the FOG connection row.
        /// </summary>
        public IFogConnectionTableRow ConnectionRow { get; private set; }

        /// <inheritdoc cref="IManualAssignmentComponent" />
        /// <summary>
        /// Gets the errors found.
        /// </summary>
        public IList<IAreaAssignmentError> Errors { get; private set; }

        /// <inheritdoc cref="IManualAssignmentComponent" />
        /// <summary>
        /// Gets the children of this item. An element cannot exist twice in this list... Is the responsability
        /// of this collection for its consistency.
        /// </summary>
        /// <value>The children.</value>
        public IManualAssignmentComponentCollection AssignmentTargets { get; private set; }

        #endregion

        #region Events

        /// <inheritdoc cref="IManualAssignmentComponent" />
        /// <summary>
        /// Occurs when changed.
        /// </summary>
        public event EventHandler<ManualAssignmentChangedEventArgs> Changed;
        #endregion

        #region CTOR / DTOR
        /// <summary>
        /// Initializes a new instance of the <see cref="T:FOG.Project.Catchment.Assignment.Manual.ManualAssignmentComponent" /> class.
        /// </summary>
        /// <param name="element">The FIG element.</param>
        /// <param name="id">Name of the field containing the identifier.</param>
        /// <param name="connection">The connection.</param>
        public ManualAssignmentComponent(IFogElement element, string id, IFogConnectionTableRow connection)
            :
                this(element, DEFAULT_OBJECT_ID, id, connection)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:FOG.Project.Catchment.Assignment.Manual.ManualAssignmentComponent" /> class.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="name">Name of the field containing the identifier.</param>
        /// <param name="connection">The connection.</param>
        public ManualAssignmentComponent(IFogElement element,
                                         ISimplifiedRowName name,
                                         IFogConnectionTableRow connection)
            : this(element, name.Oid, name.Id, connection)
        {
            // Overrides the SimplifiedRowName built by the private constructor so the caller's own
            // name instance is kept.
            Name = name;
        }

        /// <summary>
        /// All public constructors funnel here; the element-and-id overload passes
        /// DEFAULT_OBJECT_ID, so such components report ObjectId -1.
        /// </summary>
        private ManualAssignmentComponent(IFogElement element, int oid, string id, IFogConnectionTableRow connection)
        {
            Element = element;
            ObjectId = oid;
            ID = id;
            ConnectionRow = connection;

            // The child collection gets this component as its AssignmentSource, so every target
            // added to it is pointed back at this component.
            AssignmentTargets = new ManualAssignmentComponentCollection(this);
            Errors = new List<IAreaAssignmentError>();
            // Subscribing bubbles every change from the children, and through them from all
            // descendants, up to this component's own Changed event.
            AssignmentTargets.Changed += Children_Changed;

            // Always builds a fresh name from oid and id; the public name-taking constructor
            // replaces it afterwards.
            Name = new SimplifiedRowName(oid, id);
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="ManualAssignmentComponent"/> class.
        /// </summary>
        ~ManualAssignmentComponent()
        {
            // A finalizer runs only once nothing references this object, so this unsubscribe has
            // no effect on event delivery; the collection is referenced only by this component.
            AssignmentTargets.Changed -= Children_Changed;
        }
        #endregion

        /// <summary>
        /// Called when [changed].
        /// </summary>
        /// <param name="e">The <see cref="ManualAssignmentChangedEventArgs"/> instance containing the event data.</param>
        private void OnChanged(ManualAssignmentChangedEventArgs e)
        {
            var handler = Changed;
            // Copying the delegate first avoids a race where the last handler is removed between
            // the null check and the call.
            handler?.Invoke(this, e);
        }

        /// <summary>
        /// Handles the Changed event of the Children control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ManualAssignmentChangedEventArgs"/> instance containing the event data.</param>
        private void Children_Changed(object sender, ManualAssignmentChangedEventArgs e)
        {
            OnChanged(e);
        }
    }
}
