using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.DorneTia.Catchment.Assign
{
    /// <summary>
    /// FOG4.2 structure specific implementation of the <see cref="IHeCatchmentAssignmentDataset"/>.
    /// You probably will need to create FOG4.2 version specific implementation that binds to the layer in the model being used.
    /// </summary>
    public abstract class HeCatchmentAssignmentDataset : HeAssignableDataset, IHeCatchmentAssignmentDataset
    {
        #region Constructors

        /// <summary>Initializes a new instance of the <see cref="HeCatchmentAssignmentDataset"/> class.</summary>
        protected HeCatchmentAssignmentDataset(IFogElement catchmentElement)
            : base(catchmentElement)
        {}

        #endregion

        #region IHeCatchmentAssignmentDataset

        /// <summary>
        /// Builds the filter subclasses use to select valid catchments of one sewer type.
        /// </summary>
        public abstract IQueryFilter CreateValidCatchmentsOfTypeQuery(HeSewerType sewerType);

        #endregion

        #region Protected methods

        /// <summary>
        /// Makes catchment field list.
        /// </summary>
        /// <returns>Returns the catchment field list.</returns>
        protected string MakeCatchmentFieldList()
        {
            // Always empty here.
            return string.Empty;
        }
        #endregion
    }
}
