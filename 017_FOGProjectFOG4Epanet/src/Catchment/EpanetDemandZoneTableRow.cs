namespace FOG.Project.FOG4Epanet.Catchment
{

    /// <summary>
    /// Demand zone row.
    /// </summary>
    internal sealed class EpanetDemandZoneTableRow : EpanetControlRow
    {
        /// <summary>
        /// Initializes a new instance of the EpanetDemandZoneTableRow class.
        /// </summary>
        public EpanetDemandZoneTableRow()
        {
            // A new zone row counts as allocated or user-entered until the flag is cleared.
            this.IsAllocatedOrUser = true;
            // NaN marks the demand, coefficient and adjusted demand as not yet set, unlike zero,
            // which is a real demand; NaN fails every comparison, including with itself, so test
            // these with double.IsNaN.
            this.Demand = double.NaN;
            this.DemandTypeCoefficient = double.NaN;
            this.DemandAdjusted = double.NaN;
            // No distribution method is chosen at first, and the pattern string stays null until
            // set.
            this.DistributedDemandMethod = EpanetDemandDistributionMethod.None;
        }

        /// <summary>
        /// Gets or sets the demand zone id.
        /// </summary>
        public string DemandZoneID { get; set; }

        /// <summary>
        /// Gets or sets whether allocated or user.
        /// </summary>
        public bool IsAllocatedOrUser { get; set; }

        /// <summary>
        /// Gets or sets the demand type.
        /// </summary>
        public string DemandType { get; set; }

        /// <summary>
        /// Gets or sets the demand.
        /// </summary>
        public double Demand { get; set; }

        /// <summary>
        /// Gets or sets the demand type coefficient.
        /// </summary>
        public double DemandTypeCoefficient { get; set; }

        /// <summary>
        /// Gets or sets the demand adjusted.
        /// </summary>
        public double DemandAdjusted { get; set; }

        /// <summary>
        /// Gets or sets the distributed demand pattern.
        /// </summary>
        public string DistributedDemandPattern { get; set; }

        /// <summary>
        /// Gets or sets the distributed demand method.
        /// </summary>
        public EpanetDemandDistributionMethod DistributedDemandMethod { get; set; }
    }
}
