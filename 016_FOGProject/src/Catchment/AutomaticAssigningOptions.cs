using FOG.Interfaces;

namespace FOG.Project.Catchment
{
    /// <summary>
    /// Basic implementation of <see cref="IAutomaticAssigningOptions"/>.
    /// </summary>
    public abstract class AutomaticAssigningOptions : IAutomaticAssigningOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AutomaticAssigningOptions"/> class.
        /// </summary>
        protected AutomaticAssigningOptions()
        {
            // Defaults: replace existing connections and search up to 100 map units;
            // SelectedConnectionPoints and OverrideLockedConnections start false.
            RemoveExistingConnections = true;
            MaximumDistance = 100;
        }

        /// <summary>
        /// Gets or sets a value indicating whether selected connection points only.
        /// </summary>
        /// <value>
        /// <c>true</c> if selected connection points only otherwise, <c>false</c>, that process all connection points.
        /// </value>
        public bool SelectedConnectionPoints { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether override locked connections or not.
        /// </summary>
        /// <value>
        /// <c>true</c> if override locked connections; otherwise, <c>false</c> do not assign them;
        /// </value>
        public bool OverrideLockedConnections { get; set; }

        /// <summary>
        /// Gets or sets the value that indicates whether this instance should remove existing connections for all
        /// new runoff sources or not.
        /// </summary>
        public bool RemoveExistingConnections { get; set; }

        /// <summary>
        /// Gets or sets the value that indicates the maximum assigning distance.
        /// </summary>
        public double MaximumDistance { get; set; }

        /// <summary>
        /// Gets the value that indicates whether this instance should break previously
        /// created runoff source connectios for each selected runoff source-target-assignment.
        /// </summary>
        /// <value>
        /// <c>true</c> if selected is false; otherwise, <c>false</c>.
        /// </value>
        public virtual bool BreakEachRunoffSourceConnectionsOfScope
        {
            // Per-source breaking applies only when existing connections are removed and all
            // connection points are processed; working on a selection turns it off.
            get { return RemoveExistingConnections && !SelectedConnectionPoints; }
        }
    }
}
