using FOG.Project.Catchment.Construction;
using System;

namespace FOG.Project.DorneTia.Catchment.Construction {
    /// <summary>
    ///     Represents the construction specifications for the connection point.
    /// </summary>
    public class HeConnectionPointConstructionParameters : FogConnectionPointConstructionParameters {
        #region properties

        /// <summary>
        /// Gets or sets the type of the sewer.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public Nullable<HeSewerType> Type { get; set; }

        #endregion
    }
}
