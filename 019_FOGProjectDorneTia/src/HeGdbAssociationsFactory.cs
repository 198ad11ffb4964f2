using FOG.Interfaces;

namespace FOG.Project.DorneTia
{
    /// <summary>
    /// Provides methods to create default <see cref="IAssociationsFactory"/> for FileGdb-based workspaces
    /// </summary>
    public abstract class HeGdbAssociationsFactory : HeAssociationsFactory
    {
        #region Protected Methods

        /// <summary>
        /// Creates <see cref="ITableAssociations"/> for the sanitary table.
        /// </summary>
        protected abstract void CreateSanitaryTableRules();

        /// <summary>
        /// Creates <see cref="ITableAssociations"/> for the water table.
        /// </summary>
        protected abstract void CreateWaterTableRules();

        /// <summary>
        /// Creates <see cref="ITableAssociations"/> for the green table.
        /// </summary>
        protected abstract void CreateGreenTableRules();

        /// <summary>
        /// Creates <see cref="ITableAssociations"/> for the road table.
        /// </summary>
        protected abstract void CreateRoadTableRules();

        /// <summary>
        /// Creates <see cref="ITableAssociations"/> for the buildings table.
        /// </summary>
        protected abstract void CreateBuildingsTableRules();

        /// <summary>
        /// Creates <see cref="ITableAssociations"/> for <see cref="StructureConstants.ConnectionPoints.ELEMENT_NAME">ConnectionPoints</see> table.
        /// </summary>
        protected abstract void CreateConnectionPointTableRules();

        /// <summary>
        /// Creates <see cref="ITableAssociations"/> for <see cref="StructureConstants.SanitaryCatchments.ELEMENT_NAME">SanitaryCatchments</see> table.
        /// </summary>
        protected abstract void CreateSanitaryCatchmentTableRules();

        /// <summary>
        /// Creates <see cref="ITableAssociations"/> for <see cref="StructureConstants.Catchments.ELEMENT_NAME">Catchments</see> table.
        /// </summary>
        protected abstract void CreateCatchmentTableRules();

        /// <summary>
        /// Creates <see cref="ITableAssociations"/> for <see cref="HeStructureConstants.Orifices.ELEMENT_NAME">orifices</see> table.
        /// </summary>
        protected abstract void CreateOrificeTableRules();

        /// <summary>
        /// Creates <see cref="ITableAssociations"/> for <see cref="HeStructureConstants.Outlets.ELEMENT_NAME">outlets</see> table.
        /// </summary>
        protected void CreateOutletTableRules()
        {
            // The outlet rules are built whole here and registered once under the outlet element
            // name; the other element rules are left to derived factories.
            HeTableAssociations outletAssTmp =
              new HeTableAssociations(HeStructureConstants.Outlets.ELEMENT_NAME, Structure);

            // The content type marks these rules as outlet content; the subcatchment rules use the
            // subcatchment value of the same enumeration.
            outletAssTmp.ContentType = (short)HeSubcatchmentSpecialContent.Outlet;

            // Source table "Outlet" is the name this mapping reads from; it must match the table
            // name passed to AddMainTable below.
            var fieldAssTmp =
                  new TableFieldAssociations(HeStructureConstants.Outlets.ELEMENT_NAME, "Outlet", Structure);

            fieldAssTmp.Add(HeStructureConstants.Outlets.OUTLET_ID, "ID");
            fieldAssTmp.Add(HeStructureConstants.Outlets.ONE_WAY, "ONEWAY");
            // The type and water level fields take further source names, so a source table that
            // uses any of them can still be mapped.
            fieldAssTmp.Add(HeStructureConstants.Outlets.TYPE, "TYPE", "Auslasstyp", "Außenwasserstandskennziffer");
            fieldAssTmp.Add(HeStructureConstants.Outlets.WATER_LEVEL, "WATERLEVEL", "Außenwasserstand");
            fieldAssTmp.Add(HeStructureConstants.Outlets.WATER_CURVE, "WATERCURVE");
            // Each Add pairs a structure field with the source column of the same meaning; a
            // column absent from the source only leaves that field unmapped if the association
            // allows it.
            fieldAssTmp.Add(HeStructureConstants.Outlets.SELECTION_ID, "Selection");

            // The field associations only take effect once attached as the main table of the
            // outlet rules.
            outletAssTmp.AddMainTable("Outlet", fieldAssTmp);

            // Registering under an element name that is already present makes the dictionary add
            // throw, so this method must run at most once per factory.
            m_tableAssotiations.Add(HeStructureConstants.Outlets.ELEMENT_NAME, outletAssTmp);
        }

        /// <summary>
        /// Creates <see cref="ITableAssociations"/> for <see cref="HeStructureConstants.Pumps.ELEMENT_NAME">pumps</see> table.
        /// </summary>
        protected abstract void CreatePumpTableRules();

        /// <summary>
        /// Creates <see cref="ITableAssociations"/> for <see cref="HeStructureConstants.Weirs.ELEMENT_NAME">weirs</see> table.
        /// </summary>
        protected abstract void CreateWeirTableRules();

        /// <summary>
        /// Creates <see cref="ITableAssociations"/> for <see cref="HeStructureConstants.Storages.ELEMENT_NAME">basins</see> table.
        /// </summary>
        protected abstract void CreateBasinTableRules();

        /// <summary>
        /// Creates <see cref="ITableAssociations"/> for <see cref="HeStructureConstants.Pipes.ELEMENT_NAME">pipes</see> table.
        /// </summary>
        protected abstract void CreatePipeTableRules();

        /// <summary>
        /// Creates <see cref="ITableAssociations"/> for <see cref="HeStructureConstants.Manholes.ELEMENT_NAME">manholes</see> table.
        /// </summary>
        protected abstract void CreateManholeTableRules();

        /// <summary>
        /// Creates <see cref="ITableAssociations"/> for <see cref="HeStructureConstants.Subcatchments.ELEMENT_NAME">subcatchments</see> table.
        /// </summary>
        protected void CreateSubcatchmentTableRules()
        {
            // Subcatchment rules follow the same pattern as the outlet rules: content type, field
            // map, main table, registration.
            HeTableAssociations subcatchmentAssTmp =
             new HeTableAssociations(HeStructureConstants.Subcatchments.ELEMENT_NAME, Structure);

            subcatchmentAssTmp.ContentType = (short)HeSubcatchmentSpecialContent.Subcatchment;

            // The source table name "Subcatchments" must equal the name given to AddMainTable
            // below.
            var fieldAssTmp =
                  new TableFieldAssociations(HeStructureConstants.Subcatchments.ELEMENT_NAME, "Subcatchments", Structure);

            fieldAssTmp.Add(HeStructureConstants.Subcatchments.NAME, "NAME");
            fieldAssTmp.Add(HeStructureConstants.Subcatchments.POPULATION_DENSITY, "POPULATION_DENSITY");
            fieldAssTmp.Add(HeStructureConstants.Subcatchments.WATER_CONSUMPTION, "WATER_CONSUMPTION");
            fieldAssTmp.Add(HeStructureConstants.Subcatchments.AVG_HOURLY_USAGE, "AVG_HOURLY_USAGE");
            fieldAssTmp.Add(HeStructureConstants.Subcatchments.INFILTRATION_WATER, "INFILTRATION_WATER");

            subcatchmentAssTmp.AddMainTable("Subcatchments", fieldAssTmp);

            // A second call would throw on the duplicate element name key.
            m_tableAssotiations.Add(HeStructureConstants.Subcatchments.ELEMENT_NAME, subcatchmentAssTmp);
        }

        /// <summary>
        /// Adds the main table to the <see cref="ITableAssociations"/> of <see cref="StructureConstants.ConnectionTable.ELEMENT_NAME">ConnectionTable</see> table.
        /// </summary>
        protected void CreateConnectionTableTableRules()
        {
            // The connection table rules must already be registered before this runs; the indexer
            // finds no entry otherwise. This method only adds the main table to them.
            ITableAssociations connectionTableAss = m_tableAssotiations[StructureConstants.ConnectionTable.ELEMENT_NAME];

            TableFieldAssociations fieldAss =
                  new TableFieldAssociations(StructureConstants.ConnectionTable.ELEMENT_NAME, "Connection", Structure);

            fieldAss.Add(StructureConstants.ConnectionTable.CONNECTION_POINT_ID, "ConnPointID");
            fieldAss.Add(StructureConstants.ConnectionTable.CATCHMENT_ID, "AreaID");
            // The area dataset name is kept next to the area ID so a connection can tell which
            // catchment dataset the area belongs to.
            fieldAss.Add(HeStructureConstants.ConnectionTable.AREA_DATASET_NAME, "AreaDatasetName");
            fieldAss.Add(StructureConstants.ConnectionTable.LOCKED, "Locked");

            ((HeTableAssociations)connectionTableAss).AddMainTable("Connection", fieldAss);
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="HeGdbAssociationsFactory"/> class.
        /// </summary>
        /// <param name="structure">The structure the associations are created for.</param>
        protected HeGdbAssociationsFactory(IFogStructure structure)
            : base(structure)
        {
        }

        #endregion
    }
}
