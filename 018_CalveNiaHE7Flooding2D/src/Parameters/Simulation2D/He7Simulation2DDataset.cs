/*
 * Binds the 2D simulation parameter element to a dataset whose rows are wrapped as He7Simulation2D
 * items; its saving hooks do nothing.
 */
using FOG.Project.HystemExtran7.SpecificObjects;
using FOG.Interfaces;
using CalveNia.HE7Flooding2D.Structure;

namespace CalveNia.HE7Flooding2D.Parameters.Simulation2D
{
    class He7Simulation2DDataset : He7IndependentSpecificObjectDataset<IHe7Simulation2D>
    {
        public He7Simulation2DDataset(IFogStructure structure) : base(structure) { }
        protected override string ElementName 
        {
            get 
            {
                return Flooding2DStructureConstants.Simulation2DParameterSet.ELEMENT_NAME; 
            }
        }
        protected override void OnSaving() { }

        protected override void OnSaved() { }

        /// <summary>
        /// The base dataset uses this override to turn a row into an item; each call makes a new
        /// wrapper around the given row.
        /// </summary>
        protected override IHe7Simulation2D CreateNewItem(IFogRow newItemFogRow)
        {
            return new He7Simulation2D(newItemFogRow);
        }
    }
}
