namespace FOG.Project.FOG4Epanet.Catchment
{
    using System;

    /// <summary>
    /// Demand type row.
    /// </summary>
    internal sealed class EpanetDemandTypeRow : EpanetControlRow
    {
        /// <summary>
        /// Initializes a new instance of the EpanetDemandTypeRow class.
        /// </summary>
        public EpanetDemandTypeRow()
        {
            // The group starts as None rather than the enum's default value, so a new row carries
            // no group until one is assigned; the ID, demand type ID and comment strings stay null
            // until set.
            this.DemandGroup = EpanetDemandGroup.None;
        }

        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        public string Guid { get; set; }

        /// <summary>
        /// Gets or sets the demand group.
        /// </summary>
        public EpanetDemandGroup DemandGroup { get; set; }

        /// <summary>
        /// Gets or sets the demand type id.
        /// </summary>
        public string DemandTypeID { get; set; }

        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        public string Comment { get; set; }
    }
}
