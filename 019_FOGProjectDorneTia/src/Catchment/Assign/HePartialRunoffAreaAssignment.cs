namespace FOG.Project.DorneTia.Catchment.Assign {
    using System;

    using FOG.Interfaces;

    /// <summary>
    /// Hystem Extran catchment model specific runoff area partial assignment.
    /// </summary>
    public sealed class HePartialRunoffAreaAssignment : IHePartialAreaAssignment {
        /// <summary>
        /// Default initialization by runoff area Id.
        /// </summary>
        /// <param name="areaId">The area id.</param>
        public HePartialRunoffAreaAssignment(string areaId) {
            // Every other property starts at its default, with no inlet, an unlocked state and the
            // default sewer type.
            this.AreaId = areaId;
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="HePartialRunoffAreaAssignment"/> class completely copying
        /// properties of assignment.
        /// </summary>
        /// <param name="assignment">assignment to copy properties</param>
        public HePartialRunoffAreaAssignment(IHePartialAreaAssignment assignment)
            : this(((IFogRunoffAreaAssignment)assignment).AreaId) {
            // Assign copies AreaId again, so the value passed to the chained constructor is only a
            // starting point.
            this.Assign(assignment);
        }

        /// <summary>
        /// Id of associated sub-catchment.
        /// </summary>
        public string AreaId { get; private set; }

        /// <summary>
        /// lock of partial assignment
        /// </summary>
        public bool Locked { get; set; }

        /// <summary>
        /// Method of creating copy of the assignment
        /// </summary>
        /// <param name="newAreaId">Id of new area to assign</param>
        /// <returns>copy of assignment with specified area id</returns>
        public IFogRunoffAreaAssignment ChangeAreaId(string newAreaId) {
            // The copy keeps the lock flags, inlet and type; only the area id is replaced.
            return new HePartialRunoffAreaAssignment(this) { AreaId = newAreaId };
        }

        /// <summary>
        /// Id of inlet the runoff area is assigned to.
        /// </summary>
        public string InletId { get; set; }

        /// <summary>
        /// Type of inlet the runoff area is assigned to.
        /// </summary>
        public HeSewerType ConnectionPointType { get; set; }

        /// <summary>
        /// Should this area be locked for snapping or assignment processes.
        /// </summary>
        public bool IsLocked { get; set; }

        /// <summary>
        /// Copies properties of the hystem extran specific assignment model
        /// </summary>
        /// <param name="originalObject">the object, <c>HePartialRunoffAreaAssignment</c> type is expected</param>
        public void Assign(IFogClone originalObject) {
            // Any IHePartialAreaAssignment is accepted, not only this class, and every other input
            // is rejected.
            var partialAssignment = originalObject as IHePartialAreaAssignment;
            if (partialAssignment == null) {
                // Locked and IsLocked are separate properties, and each one is copied on its own.
                throw new ArgumentOutOfRangeException("originalObject");
            }
            this.AreaId            = partialAssignment.AreaId;
            this.Locked            = partialAssignment.Locked;
            this.IsLocked          = partialAssignment.IsLocked;
            this.InletId           = partialAssignment.InletId;
            this.ConnectionPointType = partialAssignment.ConnectionPointType;
        }

        /// <summary>
        /// Creates copy of the object
        /// </summary>
        /// <returns><c>HePartialRunoffAreaAssignment</c> object with the same properties</returns>
        public IFogClone Clone() {
            // The clone is a separate object holding the same values; the ids are strings, so
            // nothing is shared that could change.
            return new HePartialRunoffAreaAssignment(this);
        }
    }
}
