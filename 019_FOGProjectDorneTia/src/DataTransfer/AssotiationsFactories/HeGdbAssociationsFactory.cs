using FOG.Interfaces;

namespace FOG.Project.DorneTia.DataTransfer.AssotiationsFactories
{
    /// <summary>
    /// Association factory for Gdb projects
    /// </summary>
    public abstract class HeGdbAssociationsFactory : HeAssociationsFactory
    {
        /// <summary>
        /// Generates sanitary table rules
        /// </summary>
        protected abstract void CreateSanitaryTableRules();
        /// <summary>
        /// Generates water table rules
        /// </summary>
        protected abstract void CreateWaterTableRules();
        /// <summary>
        /// Generates green table rules
        /// </summary>
        protected abstract void CreateGreenTableRules();
        /// <summary>
        /// Generates road table rules
        /// </summary>
        protected abstract void CreateRoadTableRules();
        /// <summary>
        /// Generates buildings table rules
        /// </summary>
        protected abstract void CreateBuildingsTableRules();
        /// <summary>
        /// Generates connection point table rules
        /// </summary>
        protected abstract void CreateConnectionPointTableRules();
        /// <summary>
        /// Generates catchment table rules
        /// </summary>
        protected abstract void CreateCatchmentTableRules();
        /// <summary>
        /// Generates orifice table rules
        /// </summary>
        protected abstract void CreateOrificeTableRules();
        /// <summary>
        /// Generates pump table rules
        /// </summary>
        protected abstract void CreatePumpTableRules();
        /// <summary>
        /// Generates weir table rules
        /// </summary>
        protected abstract void CreateWeirTableRules();
        /// <summary>
        /// Generates q controller rules
        /// </summary>
        protected abstract void CreateQControllerRules();
        /// <summary>
        /// Generates h controller rules
        /// </summary>
        protected abstract void CreateHControllerRules();
        /// <summary>
        /// Generates raingauge rules
        /// </summary>
        protected abstract void CreateRaingaugeRules();
        /// <summary>
        /// Generates basin table rules
        /// </summary>
        protected abstract void CreateBasinTableRules();
        /// <summary>
        /// Generates pipe table rules
        /// </summary>
        protected abstract void CreatePipeTableRules();
        /// <summary>
        /// Generates manhole table rules
        /// </summary>
        protected abstract void CreateManholeTableRules();

        /// <summary>Initializes a new instance of the HeGdbAssociationsFactory class</summary>
        /// <param name="structure">network polygon structure</param>
        protected HeGdbAssociationsFactory(IFogStructure structure) : base(structure) { }
        /// <summary>
		/// Generates subcatchment table rules
		/// </summary>

        protected void CreateSubcatchmentTableRules()
        { 
            // The subcatchment set is tagged as precipitation content, which sets how the
            // association set is classified.
            var setAssociations = new HeTableAssociations(
                 HeStructureConstants.Subcatchments.ELEMENT_NAME, 
                 this.Structure)
                 {
                     ContentType = (short)enumContentType.fogPrecipitation
                 };

            // Other
            var otherFieldsAssotiations = new TableFieldAssociations(
                HeStructureConstants.Subcatchments.ELEMENT_NAME, 
                "Subcatchments", 
                this.Structure);

            // Each Add maps one structure field to a list of candidate source field names; here
            // every field has a single candidate that matches the constant's own spelling.
            otherFieldsAssotiations.Add(
                HeStructureConstants.Subcatchments.NAME, 
                new string[] { "NAME", });

            otherFieldsAssotiations.Add(
                HeStructureConstants.Subcatchments.POPULATION_DENSITY, 
                new string[] { "POPULATION_DENSITY", });

            otherFieldsAssotiations.Add(
                HeStructureConstants.Subcatchments.WATER_CONSUMPTION, 
                new string[] { "WATER_CONSUMPTION", });

            otherFieldsAssotiations.Add(
                HeStructureConstants.Subcatchments.AVG_HOURLY_USAGE, 
                new string[] { "AVG_HOURLY_USAGE", });

            otherFieldsAssotiations.Add(
                HeStructureConstants.Subcatchments.INFILTRATION_WATER, 
                new string[] { "INFILTRATION_WATER", });
            // The main table name must match the table name given to the TableFieldAssociations
            // above, "Subcatchments".
            setAssociations.AddMainTable("Subcatchments", otherFieldsAssotiations);
            this.AddAssociation(setAssociations);
        }

        /// <summary>
        /// Generates outlet table rules
        /// </summary>
        protected void CreateOutletTableRules()
        {
            // Outlets are tagged as outfall outlet content.
            var setAssociations = new HeTableAssociations(
                HeStructureConstants.Outlets.ELEMENT_NAME, 
                this.Structure)
                    {
                        ContentType = (short)enumContentType.fogOutfallOutLet
                    };

            // Other
            var otherFieldsAssotiations = new TableFieldAssociations(
                HeStructureConstants.Outlets.ELEMENT_NAME, 
                "Outlet", 
                this.Structure);

            otherFieldsAssotiations.Add(
                HeStructureConstants.Outlets.OUTLET_ID, 
                new string[] { "ID" });

            otherFieldsAssotiations.Add(
                HeStructureConstants.Outlets.ONE_WAY, 
                new string[] { "ONEWAY" });

            // Several candidate source names are listed so that tables using either the English or
            // the German column names can map onto the same field.
            otherFieldsAssotiations.Add(
                HeStructureConstants.Outlets.TYPE,
                new string[] { "TYPE", "Auslasstyp", "Außenwasserstandskennziffer" });

            // Like TYPE, the water level accepts an English or a German source column name.
            otherFieldsAssotiations.Add(
                HeStructureConstants.Outlets.WATER_LEVEL, 
                new string[] { "WATERLEVEL", "Außenwasserstand" });

            otherFieldsAssotiations.Add(
                HeStructureConstants.Outlets.WATER_CURVE, 
                new string[] { "WATERCURVE" });

            // The main table name must match the "Outlet" name passed to the
            // TableFieldAssociations above.
            setAssociations.AddMainTable("Outlet", otherFieldsAssotiations);
            this.AddAssociation(setAssociations);
        }
    }
}
