using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;

namespace FOG.Project.Catchment.Assignment.Manual.Model
{
    /// <summary>
    /// Represents a specific component.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("ID = {ID} | Name = {Element.InternalName} | Count = {AssignmentTargets.Count}")]
    public sealed class ManualAssignmentSourceComponent : ManualAssignmentComponent,
        IManualAssignmentSource
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ManualAssignmentSourceComponent" /> class.
        /// </summary>
        /// <param name="element">
        /// The element with which to reference.
        /// </param>
        /// <param name="id">
        /// The ID with which to reference.
        /// </param>
        public ManualAssignmentSourceComponent(IFogElement element, string id)
            : base(element, id)
        {
            this.Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ManualAssignmentSourceComponent" /> class.
        /// </summary>
        /// <param name="element">
        /// The element with which to reference.
        /// </param>
        /// <param name="name">
        /// The simplified name with which to reference.
        /// </param>
        public ManualAssignmentSourceComponent(IFogElement element, ISimplifiedRowName name)
            : base(element, name)
        {
            this.Initialize();
        }

        private void Initialize()
        {
            // The target collection is built before the Changed handler is attached, so changes to
            // the children bubble up through this component's own Changed event.
            this.AssignmentTargets = new ManualAssignmentTargetComponentCollection(this);

            this.AssignmentTargets.Changed += this.Children_Changed;
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        ~ManualAssignmentSourceComponent()
        {
            // The finalizer only runs once the collection is unreachable too, so detaching here
            // does not affect the finalized object.
            this.AssignmentTargets.Changed -= this.Children_Changed;
        }

        private void Children_Changed(object sender, ManualAssignmentChangedEventArgs e)
        {
            this.OnChanged(e);
        }

        /// <summary>
        /// Gets or sets the children.
        /// </summary>
        public IManualAssignmentTargetComponentCollection AssignmentTargets { get; private set; }

        /// <summary>
        /// Gets or sets the shape.
        /// </summary>
        public IGeometry Shape { get; set; }
    }
}
