using FOG.Interfaces;
using FOG.Project.DorneTia.Properties;
using System.Collections.Generic;

namespace FOG.Project.DorneTia.DataTransfer.AssotiationsFactories
{
    /// <summary>
    /// Association factory for Cad projects
    /// </summary>
    public abstract class HeCadAssociationsFactory : HeAssociationsFactory
    {
        /// <summary>
        /// Pipe yes/no values
        /// </summary>
        protected List<IDisplayedValue> m_lstYesNo;

        /// <summary>The generated</summary>
        protected string m_generated;

        /// <summary>The calculated</summary>
        protected string m_calculated;
        #region Protected
        /// <summary>
        /// Generates connection point table rules
        /// </summary>
        protected abstract void CreateConnectionPointTableRules();
        /// <summary>
        /// Generates sanitary table rules
        /// </summary>
        protected abstract void CreateSanitaryTableRules();
        /// <summary>
        /// Generates water table rules
        /// </summary>
        protected abstract void CreateWaterTableRules();
        /// <summary>
        /// Generates grid table rules
        /// </summary>
        protected abstract void CreateGridTableRules();
        /// <summary>
        /// Generates road table rules
        /// </summary>
        protected abstract void CreateRoadTableRules();
        /// <summary>
        /// Generates building table rules
        /// </summary>
        protected abstract void CreateBuildingTableRules();
        /// <summary>
        /// Generates sanitary catchment table rules
        /// </summary>
        protected abstract void CreateSanitaryCatchmentTableRules();
        /// <summary>
        /// Generates catchment table rules
        /// </summary>
        protected abstract void CreateCatchmentTableRules();
        /// <summary>Initializes a new instance of the HeCadAssociationFactory class</summary>
        /// <param name="structure">network polygon structure</param>
        protected HeCadAssociationsFactory(IFogStructure structure)
            : base(structure)
        {
            // These texts are set before CreateRules runs, so overrides called from it can already
            // use them.
            m_generated = Resources.TEXT_GENERATED;
            m_calculated = Resources.TEXT_CALCULATED;
            m_lstYesNo = new List<IDisplayedValue>()
            { 
                new DisplayedValue(true, Resources.TEXT_YES), 
                new DisplayedValue(false, Resources.TEXT_NO) 
            };

            // CreateRules calls abstract members from the base constructor, so derived overrides
            // run before the derived class's own constructor body and field initializers have run.
            this.CreateRules();
        }

        /// <summary>
        /// Generates rules
        /// </summary>
        protected void CreateRules()
        {
            // Rules are created in this fixed order; each call adds its own associations, so
            // reordering changes the order in which associations are registered.
            this.CreateCatchmentTableRules();
            this.CreateSanitaryCatchmentTableRules();
            this.CreateBuildingTableRules();

            this.CreateRoadTableRules();
            this.CreateGridTableRules();

            this.CreateWaterTableRules();
            this.CreateSanitaryTableRules();
            this.CreateConnectionTableTableRules();
            this.CreateConnectionPointTableRules();
        }

        /// <summary>
        /// Intentionally has no body, so the connection table step adds no rules.
        /// </summary>
        private void CreateConnectionTableTableRules()
        {
        }
        #endregion
    }
}
