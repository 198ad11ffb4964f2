namespace FOG.Project.DorneTia.Catchment.Assign {
    using System.Collections.Generic;

    using ESRI.ArcGIS.Geodatabase;

    using FOG.Interfaces;

    /// <summary>
    /// The collection of runoff areas 
    /// </summary>
    public abstract class HeRunoffSourceAssignmentDataset : HeAssignableDataset, IHeRunoffSourceAssignmentDataset {
        /// <summary>
        /// Gets site layer type by analyzing <paramref name="feature"/>
        /// </summary>
        /// <param name="feature">feature from assignment table</param>
        /// <returns>site layer type</returns>
        public abstract SiteLayerType GetSiteLayerType(IFeature feature);

        /// <summary>
        /// Builds filter for accessing assignable records
        /// </summary>
        /// <returns>filter with unassigned records and records with assignment that can be shared between another runoff areas</returns>
        public abstract IQueryFilter CreateAllAssignableQuery();

        /// <summary>
        /// Builds filter for accessing records that are possibly related to changed catchment areas
        /// </summary>
        /// <returns>filter for records to check if some assignment could be corrupted after changes for catchments</returns>
        public abstract IQueryFilter CreateAllPossiblyCatchmentDependentQuery();

        /// <summary>
        /// Gets filter for all runoff sources connected to connection points
        /// </summary>
        /// <param name="connectionPointIds">assignable connection point ids</param>
        /// <returns>filter for records with assignments to given connection points</returns>
        public abstract IQueryFilter CreateAllConnectedToConnectionPointsQuery(
            IEnumerable<string> connectionPointIds);

        /// <summary>
        /// Returns true if site has "walk-in" assignment
        /// </summary>
        /// <param name="feature">site area feature from the dataset</param>
        /// <returns>true, if it has catchment independent assignment</returns>
        public abstract bool IsCatchmentIndependentAssignment(IFeature feature);

        /// <summary>
        /// Returns true if site area has stormwater inlet reference
        /// </summary>
        /// <param name="feature">site area feature from the dataset</param>
        /// <returns>true, if site area is connected with inlet</returns>
        public abstract bool IsContainingConnectionPointReference(IFeature feature);

        /// <summary>
        /// Gets if the runoff source is arbitrary assignable.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if runoff source is arbitrary assignable; otherwise, <c>false</c>.
        /// </returns>
        public abstract bool IsArbitrarilyAssignable();

        /// <summary>
        /// Initializes a new instance of the <see cref="HeRunoffSourceAssignmentDataset"/> class.
        /// </summary>
        /// <param name="siteLayer">The site layer.</param>
        protected HeRunoffSourceAssignmentDataset(IFogSiteLayer siteLayer)
            : this(siteLayer.Element, siteLayer.LayerType) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HeRunoffSourceAssignmentDataset"/> class.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="predefinedLayerType">Type of the predefined layer.</param>
        protected HeRunoffSourceAssignmentDataset(
            IFogElement element, SiteLayerType predefinedLayerType)
            : base(element) {
            // The predefined type comes from the constructor, while GetSiteLayerType works it out
            // for each feature.
            this.PredefinedSiteLayerType = predefinedLayerType;
            // IdField is taken from the base element, so base(element) has to set Element before
            // this line.
            this.IdField = this.Element.Fields.IDField;
        }

        /// <summary>
        /// Gets the type of the site layer.
        /// </summary>
        /// <value>
        /// The site predefined layer type.
        /// </value>
        public SiteLayerType PredefinedSiteLayerType { get; private set; }
    }
}
