using System.Collections.Generic;

using FOG.Interfaces;

using ESRI.ArcGIS.Geometry;

namespace FOG.Project.DorneTia
{
    /// <summary>
    /// Provides methods to create default <see cref="IAssociationsFactory"/> for PersonalGdb-based workspaces
    /// </summary>
    public abstract class HeMdbAssociationsFactory : HeAssociationsFactory
    {
        #region Protected Methods

        /// <summary>
        /// Creates <see cref="ITableAssociations"/> for <see cref="HeStructureConstants.Pipes.ELEMENT_NAME">pipes</see> table.
        /// </summary>
        protected abstract void CreatePipeTableRules();

        /// <summary>
        /// Creates <see cref="ITableAssociations"/> for <see cref="HeStructureConstants.Manholes.ELEMENT_NAME">manholes</see> table.
        /// </summary>
        protected abstract void CreateManholeTableRules();

        /// <summary>
        /// Creates <see cref="ITableAssociations"/> for <see cref="HeStructureConstants.Weirs.ELEMENT_NAME">weirs</see> table.
        /// </summary>
        protected abstract void CreateWeirTableRules();

        /// <summary>
        /// Creates <see cref="ITableAssociations"/> for <see cref="HeStructureConstants.Pumps.ELEMENT_NAME">pumps</see> table.
        /// </summary>
        protected abstract void CreatePumpTableRules();

        /// <summary>
        /// Creates <see cref="ITableAssociations"/> for <see cref="HeStructureConstants.Orifices.ELEMENT_NAME">orifices</see> table.
        /// </summary>
        protected abstract void CreateOrificeTableRules();

        /// <summary>
        /// Creates <see cref="ITableAssociations"/> for <see cref="HeStructureConstants.Storages.ELEMENT_NAME">basins</see> table.
        /// </summary>
        protected abstract void CreateBasinTableRules();

        /// <summary>
        /// Creates <see cref="ITableAssociations"/> for <see cref="HeStructureConstants.Outlets.ELEMENT_NAME">outlets</see> table.
        /// </summary>
        protected void CreateOutletTableRules()
        {
            // Outlet rules for personal geodatabases use German source table and column names.
            HeTableAssociations outletAssTmp =
              new HeTableAssociations(HeStructureConstants.Outlets.ELEMENT_NAME, Structure);

            // Content type given as a bare number here, where the file geodatabase version uses an
            // enumeration value.
            outletAssTmp.ContentType = 11;

            var fieldAssTmp =
                  new TableFieldAssociations(HeStructureConstants.Outlets.ELEMENT_NAME, "Auslaß", Structure);

            fieldAssTmp.Add(HeStructureConstants.Outlets.OUTLET_ID, "Name");
            // One-way has no direct source column; it is derived from the type column through a
            // converter.
            var oneWayDataConverter = fieldAssTmp.Add(HeStructureConstants.Outlets.ONE_WAY);
            // Type code 1 (no selection) converts to false and 2 (one-way flap) to true; the
            // mapping lists no other type values.
            oneWayDataConverter.AddField("Typ", new Dictionary<short, bool>() { { 1, false }, { 2, true } });
            fieldAssTmp.Add(HeStructureConstants.Outlets.TYPE, "Außenwasserstandskennziffer");
            fieldAssTmp.Add(HeStructureConstants.Outlets.WATER_LEVEL, "Außenwasserstand");

            // Table name must match the one given to the field associations above.
            outletAssTmp.AddMainTable("Auslaß", fieldAssTmp);

            // Registering twice under the outlet element name throws on the duplicate key.
            m_tableAssotiations.Add(HeStructureConstants.Outlets.ELEMENT_NAME, outletAssTmp);
        }

        /// <summary>
        /// Creates <see cref="ITableAssociations"/> for <see cref="HeStructureConstants.Subcatchments.ELEMENT_NAME">subcatchments</see> table.
        /// </summary>
        protected void CreateSubcatchmentTableRules()
        {
            // Same structure fields as the file geodatabase version, read from German column
            // names.
            HeTableAssociations subcatchmentAssTmp =
             new HeTableAssociations(HeStructureConstants.Subcatchments.ELEMENT_NAME, Structure);

            subcatchmentAssTmp.ContentType = (short)HeSubcatchmentSpecialContent.Subcatchment;

            var fieldAssTmp =
                  new TableFieldAssociations(HeStructureConstants.Subcatchments.ELEMENT_NAME, "Teileinzugsgebiet", Structure);

            fieldAssTmp.Add(HeStructureConstants.Subcatchments.NAME, "Name");
            fieldAssTmp.Add(HeStructureConstants.Subcatchments.POPULATION_DENSITY, "Einwohnerdichte");
            fieldAssTmp.Add(HeStructureConstants.Subcatchments.WATER_CONSUMPTION, "Wasserverbrauch");
            fieldAssTmp.Add(HeStructureConstants.Subcatchments.AVG_HOURLY_USAGE, "Stundenmittel");
            fieldAssTmp.Add(HeStructureConstants.Subcatchments.INFILTRATION_WATER, "Fremdwasserzuschlag");

            subcatchmentAssTmp.AddMainTable("Teileinzugsgebiet", fieldAssTmp);

            // Registering twice under the subcatchment element name throws on the duplicate key.
            m_tableAssotiations.Add(HeStructureConstants.Subcatchments.ELEMENT_NAME, subcatchmentAssTmp);
        }

        /// <summary>
        /// Creates <see cref="ITableAssociations"/> for <see cref="StructureConstants.ConnectionPoints.ELEMENT_NAME">ConnectionPoints</see> table.
        /// </summary>
        protected abstract void CreateConnectionPointTableRules();

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="HeMdbAssociationsFactory"/> class.
        /// </summary>
        /// <param name="structure">The structure the associations are created for.</param>
        protected HeMdbAssociationsFactory(IFogStructure structure)
            : base(structure)
        {
        }

        #endregion
    }
}
