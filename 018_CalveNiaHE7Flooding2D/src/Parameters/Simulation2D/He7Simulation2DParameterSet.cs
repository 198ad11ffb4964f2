/*
 * Describes the 2D simulation parameter set. The constructor sets its element name, category and
 * display name, CreateEssentialComponents attaches a He7Simulation2DDataset over the structure,
 * and CreateControl supplies the editing control. The explicit interface property exposes the same
 * dataset the base class holds.
 */
using FOG.Project.SpecificObjects.Parameters;
using FOG.Interfaces;
using FOG.Project.HystemExtran7.Properties;
using CalveNia.HE7Flooding2D.Structure;
using System.Windows.Forms;
using System.Data.OleDb;
using CalveNia.HE7Flooding2D.Properties;

namespace CalveNia.HE7Flooding2D.Parameters.Simulation2D
{
    class He7Simulation2DParameterSet : FogSingleDatasetParameterSet<IHe7Simulation2D>, IHe7Simulation2DParameterSet
    {
        public He7Simulation2DParameterSet() {
            // This is the same element name as He7Simulation2DDataset.ElementName, so the set and
            // its dataset address one element.
            ElementName = Flooding2DStructureConstants.Simulation2DParameterSet.ELEMENT_NAME;
            Category = FOG.Project.HystemExtran7.Properties.Resources.PARAMETERS_CATEGORY_SIMULATION_PARAMETERS;
            DisplayName = CalveNia.HE7Flooding2D.Properties.Resources.PARAMETERS_SIMULATION_2D;
        }

        protected override void CreateEssentialComponents()
        {
            base.CreateEssentialComponents();
            Dataset = (FOG.Interfaces.IFogUniqueIdRowProviderDataset<IHe7Simulation2D>)new He7Simulation2DDataset(Structure);
        }

        #region IHe7Simulation2DParameterSet

        public override FOG.Interfaces.IFogParameterControl CreateControl()
        {
            return new He7Simulation2DControl();
        }
        #endregion
        #region Datasets
        /// <summary>
        /// The explicit implementation lets interface callers get the dataset typed over
        /// IHe7Simulation2D rows.
        /// </summary>
        FOG.Interfaces.IFogUniqueIdRowProviderDataset<IHe7Simulation2D> IHe7Simulation2DParameterSet.Dataset
        {
            get { return base.Dataset; }
        }

        #endregion
    }
}
