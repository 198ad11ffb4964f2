using FOG.Interfaces;

namespace FOG.Project.Catchment.Assignment.Manual.Model
{
    /// <summary>
    /// Represents a specific component.
    /// </summary>
    public sealed class ManualAssignmentTargetComponent : ManualAssignmentComponent,
        IManualAssignmentTarget
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ManualAssignmentTargetComponent" /> class.
        /// </summary>
        /// <param name="element">
        /// The element with which to reference.
        /// </param>
        /// <param name="id">
        /// The ID with which to reference.
        /// </param>
        /// <param name="connection">
        /// The connection of assigned ID's
        /// </param>
        public ManualAssignmentTargetComponent(IFogElement element, string id, IFogRunoffSourceAssignment connection)
            : base(element, id)
        {
            this.Assignment = connection;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ManualAssignmentTargetComponent" /> class.
        /// </summary>
        /// <param name="element">
        /// The element with which to reference.
        /// </param>
        /// <param name="name">
        /// The name with which to reference.
        /// </param>
        /// <param name="connection">
        /// The connection of assigned ID's
        /// </param>
        public ManualAssignmentTargetComponent(IFogElement element, ISimplifiedRowName name, IFogRunoffSourceAssignment connection)
            : base(element, name)
        {
            this.Assignment = connection;
        }

        /// <summary>
        /// Gets or sets the parent.
        /// </summary>
        public IManualAssignmentComponent AssignmentSource { get; set; }

        /// <summary>
        /// Gets the overall RunoffSourceAssignment object that this target object is associated with.
        /// </summary>
        public IFogRunoffSourceAssignment Assignment { get; private set; }
    }
}
