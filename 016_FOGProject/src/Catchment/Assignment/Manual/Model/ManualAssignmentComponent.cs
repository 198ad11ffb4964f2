using System;
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project.Catchment.Assignment.Manual.Model
{
    /// <summary>
    /// A base manual assignment component.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("ID = {ID} | Name = {Element.InternalName} | Count = {Children.Count}")]
    public abstract class ManualAssignmentComponent : IManualAssignmentComponent
    {
        /// <summary>
        /// Describes the 'ObjectId' of a composite without a 
        /// true database link.
        /// </summary>
        public const int DEFAULT_OBJECT_ID = -1;

        /// <summary>
        /// Initializes a new instance of the <see cref="ManualAssignmentComponent" /> class.
        /// </summary>
        /// <param name="element">
        /// The element.
        /// </param>
        /// <param name="id">
        /// The ID.
        /// </param>
        protected ManualAssignmentComponent(IFogElement element, string id) 
            : this(element, DEFAULT_OBJECT_ID, id)
        { 
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ManualAssignmentComponent" /> class.
        /// </summary>
        /// <param name="element">
        /// The element.
        /// </param>
        /// <param name="name">
        /// The name.
        /// </param>
        protected ManualAssignmentComponent(IFogElement element, ISimplifiedRowName name)
            : this(element, name.Oid, name.Id)
        {
            // This overrides the name built by the private constructor from oid and id, so the
            // caller's own name instance is kept.
            this.Name = name;
        }

        /// <summary>
        /// Both public constructors funnel through here. A component made from an ID alone gets
        /// DEFAULT_OBJECT_ID as its ObjectId.
        /// </summary>
        private ManualAssignmentComponent(IFogElement element, int oid, string id)
        {
            this.Element = element;
            this.ObjectId = oid;
            this.ID = id;
            // Errors is always a non-null list, so callers can append to it without checking.
            this.Errors = new List<IAreaAssignmentError>();
            this.Name = new SimplifiedRowName(oid, id);
        }

        #region Properties

        /// <summary>
        /// Gets or sets the ObjectId of the catchment assignment component.
        /// </summary>
        public int ObjectId { get; private set; }

        /// <summary>
        /// Gets or sets the ID of the catchment.
        /// </summary>
        public string ID { get; private set; }

        /// <summary>
        /// Gets or sets the element.
        /// </summary>
        public IFogElement Element { get; private set; }

        /// <summary>
        /// Gets the simplified row name of the target component.
        /// </summary>
        public ISimplifiedRowName Name { get; private set; }

        /// <summary>
        /// Gets a collection of errors attached to this component.
        /// </summary>
        public IList<IAreaAssignmentError> Errors { get; private set; }

        #endregion

        /// <summary>
        /// Represents an event raised when the component changes.
        /// </summary>
        /// <remarks>
        /// This event is triggered any time collections that are children of this component
        /// are modified.
        /// 
        /// Note: Use this event to set a 'dirty' flag for when the component has been changed by anything.
        /// How to access the change action, which is represented through the 
        /// <see cref="ManualAssignmentChangedEventArgs" />.
        /// </remarks>
        public event EventHandler<ManualAssignmentChangedEventArgs> Changed;

        /// <summary>
        /// Event that is raised when the target is changed.
        /// </summary>
        /// <param name="e">
        /// The event arguments that are bound to the event.
        /// </param>
        protected void OnChanged(ManualAssignmentChangedEventArgs e)
        {
            // Raised synchronously on the caller's thread, and only when someone has subscribed.
            if (Changed != null)
            {
                Changed(this, e);
            }
        }
    }
}
