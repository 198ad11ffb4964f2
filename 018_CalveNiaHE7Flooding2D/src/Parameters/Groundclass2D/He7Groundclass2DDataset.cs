namespace CalveNia.HE7Flooding2D.Parameters.Groundclass2D
{
    using FOG.Interfaces;
    using CalveNia.HE7Flooding2D.Structure;
    using FOG.Project.HystemExtran7.SpecificObjects;

    /// <summary>
    /// A dataset to contains a list of Groundclass2d parameters.
    /// </summary>
    internal sealed class He7Groundclass2DDataset :
        He7IndependentSpecificObjectDataset<IHe7Groundclass2D>
    {
       /// <summary>
        /// Initializes a new instance of the <see cref="He7Groundclass2DDataset"/> class.
        /// </summary>
        /// <param name="structure">The structure.</param>
        public He7Groundclass2DDataset(IFogStructure structure)
            : base(structure)
        {

        }

        #region FogCloneableRowProviderDataset<IHe7Groundclass2D> Members

        /// <summary>
        /// Gets the row providers element name.
        /// </summary>
        protected override string ElementName
        {
            // Must match the element name set on the parameter set so both read and write the same
            // stored element.
            get { return Flooding2DStructureConstants.Groundclasses.ELEMENT_NAME; }
        }

        /// <summary>
        /// Called when [saving].
        /// </summary>
        protected override void OnSaving()
        {            
        }

        /// <summary>
        /// Called when [saved].
        /// </summary>
        protected override void OnSaved()
        {            
        }

        /// <summary>
        /// Creates the new item.
        /// </summary>
        /// <param name="newItemFogRow">The new item fog row.</param>
        /// <returns></returns>
        protected override IHe7Groundclass2D CreateNewItem(IFogRow newItemFogRow)
        {
            // Each row the dataset creates is wrapped as a ground class, so every item exposes the
            // integer ClassID identifier.
            return new He7Groundclass2D(newItemFogRow);
        }

        #endregion
    }
}
