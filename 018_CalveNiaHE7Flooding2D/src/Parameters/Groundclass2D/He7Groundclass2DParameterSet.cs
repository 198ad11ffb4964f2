namespace CalveNia.HE7Flooding2D.Parameters.Groundclass2D
{
    using FOG.Interfaces;
    using CalveNia.HE7Flooding2D.Properties;
    using CalveNia.HE7Flooding2D.Structure;
    using FOG.Project.SpecificObjects.Parameters;

    /// <summary>
    /// A parameterset to contain Groundclass2d Parameters.
    /// </summary>
    internal sealed class He7Groundclass2DParameterSet :
        FogSingleDatasetParameterSet<IHe7Groundclass2D>,
        IHe7Groundclass2DParameterSet
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="He7Groundclass2DParameterSet"/> class.
        /// </summary>
        public He7Groundclass2DParameterSet()
        {
            // Same element name as the dataset uses; the two must stay in step or the set and its
            // rows would point at different stored data.
            ElementName = Flooding2DStructureConstants.Groundclasses.ELEMENT_NAME;
            Category = Resources.PARAMETERS_CATEGORY_MODELGENERATION;
            DisplayName = Resources.PARAMETERS_GROUNDCLASS;
        }

        /// <summary>
        /// Creates the essential components.
        /// </summary>
        protected override void CreateEssentialComponents()
        {
            base.CreateEssentialComponents();
            // The base components are created first because the dataset is built from Structure,
            // which has to exist before this line runs.
            Dataset = new He7Groundclass2DDataset(Structure);
        }

        /// <summary>
        /// Creates the control.
        /// </summary>
        /// <returns>The parameter control.</returns>
        public override IFogParameterControl CreateControl()
        {
            return new He7Groundclass2DControl();
        }

        #region IHe7Groundclass2DParameterSet Members

        /// <summary>
        /// Gets the dataset.
        /// </summary>
        IFogUniqueIdRowProviderDataset<IHe7Groundclass2D> IHe7Groundclass2DParameterSet.Dataset
        {
            // Explicit implementation hands out the base dataset through the typed interface that
            // the editor control casts to.
            get { return base.Dataset; }
        }

        #endregion
    }
}
