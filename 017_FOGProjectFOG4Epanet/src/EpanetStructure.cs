/*
 * Sets up the EPANET flavour of a project structure and seeds a new project with default rows.
 * Init builds the structure description once, through the factory, and keeps it in a static field
 * that every instance shares. It then creates the physical structure from it and attaches menus,
 * engines, collections, layer groups and simulation result types. InitNew runs inside one
 * workspace editing operation and fills empty tables in a fixed order: main demand zone, demand
 * types, the simulation settings row, then a default pattern. Last, it writes that pattern's ID
 * into the simulation row, which therefore has to exist first.
 */
using System.Diagnostics;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.Catchment;
using FOG.Project.FOG4Epanet.DataTransferWizard;
using FOG.Project.FOG4Epanet.Network;
using FOG.Project.FOG4Epanet.Objects;
using FOG.Project.FOG4Epanet.Properties;
using FOG.Project.FOG4Epanet.Structure;
using FOG.Project.FOG4Epanet.SpecificObjects.Profile;
using FOG.Project.Structure;

namespace FOG.Project.FOG4Epanet
{
    /// <summary>
    /// The debugger shows this fixed text for every instance instead of the object's members.
    /// </summary>
    [DebuggerDisplay("Epanet structure")]
    internal class EpanetStructure : FogStructure
    {
        #region Déclarations

        /// <summary>
        /// Static, so the description built by the first Init is reused by every later instance and
        /// by MaintainIntegrityBetweenMainAndChildStructures.
        /// </summary>
        private static StructureDescription m_structureDescription;

        /// <summary>
        /// Each instance gets its own factory, but Init uses it only while the shared description
        /// is still null.
        /// </summary>
        protected FogStructureFactory m_structureFactory = new FogEpanetStructureFactory();

        #endregion // Fin Déclarations.

        #region Constructeurs

        public EpanetStructure(ICalveNia project)
            : base(project)
        {
            // Sets the inherited embedded-site-layers flag in the constructor, so every instance
            // carries it before any other member runs.
            m_areSiteLayersEmbedded = true;
        }

        #endregion // Fin Constructeurs.

        public override void Init()
        {
            // Création d'une description de la structure si cela n'a pas déjà été fait.
            if (m_structureDescription == null)
                m_structureDescription = m_structureFactory.CreateStuctureDescription();
            // Création de la structure physique.
            CreateStructureByDescription();
            // The menus are stored under the fixed keys "Demand" and "Control".
            m_menuDictionary.Add("Demand", new FOGEpanetDemandMenu(Project));
            m_menuDictionary.Add("Control", new FOGEpanetControlsMenu(Project));
            // These components are created after CreateStructureByDescription, so the structure's
            // elements already exist when each one receives the project or structure.
            ObjectGroupFactory = new EpanetObjectGroupFactory(Project);
            Network = new FOGEpanetNetwork(Extension);
            Catchment = new EpanetCatchmentEngine(Project);
            RunoffDataset = new EpanetRunoffDataset(Extension);
			Simulation = new EpanetSimulation(Project);
            // Crossing sections are cleared explicitly.
            CrossingSections = null;
            TabularData = new EpanetTabularDataCollection(Project);
            TimeSeriesSet = new FOGEpanetTimeSeriesSet(Project);
            LongitudinalSections = new FogLongitudinalSectionCollection(Project);           
            // Initialisation des champs d'associations pour le module de transfert de données.
            m_externalDBFieldNames = new EpanetFieldNamesAssociations(this);
            // The profile values provider receives this structure.
            ProfileValuesProvider = new EpanetProfileValuesProvider(this);

            // The item editors are built from this structure.
            Editors = new FogItemEditors(this);
            // Each group pairs a resource title with the element names that are selectable
            // together; the node and link groups are combined in the third list.
            SelectableLayerCases.AddNewList(Resources.SELECTABLE_LAYERS_GROUP_NODE, new[] { StructureConstants.Manholes.ELEMENT_NAME });
            SelectableLayerCases.AddNewList(Resources.SELECTABLE_LAYERS_GROUP_LINK, new[] { StructureConstants.Pipes.ELEMENT_NAME });
            SelectableLayerCases.AddNewList(Resources.SELECTABLE_LAYERS_GROUP_NODE_AND_LINK, new[] { StructureConstants.Manholes.ELEMENT_NAME, StructureConstants.Pipes.ELEMENT_NAME });
            // The structure group gathers the node-like and link-like network elements, and the
            // consumer group holds meters, industries and populations.
            SelectableLayerCases.AddNewList(Resources.SELECTABLE_LAYERS_GROUP_STRUCTURE, new[] { StructureConstants.Manholes.ELEMENT_NAME, EpanetStructureConstants.Tanks.ELEMENT_NAME, StructureConstants.Reservoirs.ELEMENT_NAME, EpanetStructureConstants.Hydrants.ELEMENT_NAME, StructureConstants.Pipes.ELEMENT_NAME, StructureConstants.Pumps.ELEMENT_NAME, EpanetStructureConstants.ControlValves.ELEMENT_NAME, EpanetStructureConstants.Valves.ELEMENT_NAME });
            SelectableLayerCases.AddNewList(Resources.SELECTABLE_LAYERS_GROUP_CONSUMER, new[] { EpanetStructureConstants.Meters.ELEMENT_NAME, EpanetStructureConstants.Industries.ELEMENT_NAME, EpanetStructureConstants.Populations.ELEMENT_NAME });
            // Identifiable groups work the same way: the combined group is the union of the
            // network list and the demand list that follow.
            IdentifiableLayerCases.AddNewList(Resources.IDENTIFIABLE_GROUP_NETWORK_AND_DEMAND, new[] { StructureConstants.Manholes.ELEMENT_NAME, StructureConstants.Pipes.ELEMENT_NAME, EpanetStructureConstants.Tanks.ELEMENT_NAME, StructureConstants.Reservoirs.ELEMENT_NAME, EpanetStructureConstants.Hydrants.ELEMENT_NAME, StructureConstants.Pipes.ELEMENT_NAME, StructureConstants.Pumps.ELEMENT_NAME, EpanetStructureConstants.ControlValves.ELEMENT_NAME, EpanetStructureConstants.Valves.ELEMENT_NAME, StructureConstants.Catchments.ELEMENT_NAME, EpanetStructureConstants.PressureZones.ELEMENT_NAME, EpanetStructureConstants.Meters.ELEMENT_NAME, EpanetStructureConstants.Industries.ELEMENT_NAME, EpanetStructureConstants.Populations.ELEMENT_NAME });
            IdentifiableLayerCases.AddNewList(Resources.IDENTIFIABLE_GROUP_NETWORK, new[] { StructureConstants.Manholes.ELEMENT_NAME, StructureConstants.Pipes.ELEMENT_NAME, EpanetStructureConstants.Tanks.ELEMENT_NAME, StructureConstants.Reservoirs.ELEMENT_NAME, EpanetStructureConstants.Hydrants.ELEMENT_NAME, StructureConstants.Pipes.ELEMENT_NAME, StructureConstants.Pumps.ELEMENT_NAME, EpanetStructureConstants.ControlValves.ELEMENT_NAME, EpanetStructureConstants.Valves.ELEMENT_NAME });
            IdentifiableLayerCases.AddNewList(Resources.IDENTIFIABLE_GROUP_DEMAND, new[] { StructureConstants.Catchments.ELEMENT_NAME, EpanetStructureConstants.PressureZones.ELEMENT_NAME, EpanetStructureConstants.Meters.ELEMENT_NAME, EpanetStructureConstants.Industries.ELEMENT_NAME, EpanetStructureConstants.Populations.ELEMENT_NAME });
            // AddAreaTypes reads this[Catchments], so it must run after the structure has been
            // created.
            AddAreaTypes();	
			// Each result type is registered with two numbers, the element it applies to and a
			// long and short resource label: pipes for link results, manholes for node results,
			// catchments for zone flows.
			SimulationTimeSeriesTypes.AddDescription(8, 11, StructureConstants.Pipes.ELEMENT_NAME , Resources.LINK_FLOW, Resources.LINK_FLOW_SHORT);
			SimulationTimeSeriesTypes.AddDescription(16, 10, StructureConstants.Pipes.ELEMENT_NAME , Resources.LINK_FRICTION_FACTOR, Resources.LINK_FRICTION_FACTOR_SHORT);
			SimulationTimeSeriesTypes.AddDescription(24, 12, StructureConstants.Pipes.ELEMENT_NAME , Resources.LINK_QUALITY, Resources.LINK_QUALITY_SHORT);
			SimulationTimeSeriesTypes.AddDescription(32, 10, StructureConstants.Pipes.ELEMENT_NAME , Resources.LINK_REACTION_RATE, Resources.LINK_REACTION_RATE_SHORT);
			SimulationTimeSeriesTypes.AddDescription(40, 10, StructureConstants.Pipes.ELEMENT_NAME , Resources.LINK_SETTING, Resources.LINK_SETTING_SHORT);
			SimulationTimeSeriesTypes.AddDescription(64, 14, StructureConstants.Pipes.ELEMENT_NAME , Resources.LINK_UNIT_HEADLOSS, Resources.LINK_UNIT_HEADLOSS_SHORT);
			SimulationTimeSeriesTypes.AddDescription(56, 13, StructureConstants.Pipes.ELEMENT_NAME , Resources.LINK_VELOCITY, Resources.LINK_VELOCITY_SHORT);
			SimulationTimeSeriesTypes.AddDescription(72, 15, StructureConstants.Manholes.ELEMENT_NAME , Resources.NODE_DEMAND, Resources.NODE_DEMAND_SHORT);
			SimulationTimeSeriesTypes.AddDescription(88, 17, StructureConstants.Manholes.ELEMENT_NAME , Resources.NODE_PRESSURE, Resources.NODE_PRESSURE_SHORT);
			SimulationTimeSeriesTypes.AddDescription(96, 18, StructureConstants.Manholes.ELEMENT_NAME , Resources.NODE_QUALITY, Resources.NODE_QUALITY_SHORT);
			SimulationTimeSeriesTypes.AddDescription(80, 16, StructureConstants.Manholes.ELEMENT_NAME , Resources.NODE_TOTAL_HEAD, Resources.NODE_TOTAL_HEAD_SHORT);
			SimulationTimeSeriesTypes.AddDescription(128, 19, StructureConstants.Catchments.ELEMENT_NAME , Resources.ZONE_PRODUCED_FLOW, Resources.ZONE_PRODUCED_FLOW_SHORT);
			SimulationTimeSeriesTypes.AddDescription(136, 20, StructureConstants.Catchments.ELEMENT_NAME , Resources.ZONE_CONSUMED_FLOW, Resources.ZONE_CONSUMED_FLOW_SHORT);
                        // Default permanent table names are added after all element-dependent
                        // registrations.
                        AddDefaultPermanentTableNames();
            // The calculation spatial reference is set last in Init, from a fixed code.
            SetCalculationSpatialReference(54027);
        }

        /// <summary>
        /// Passes the shared static description to the base overload, so a child structure is
        /// checked against the EPANET description. This relies on Init having created that
        /// description first.
        /// </summary>
        protected override void MaintainIntegrityBetweenMainAndChildStructures(
            StructureDescription childStructureDescription)
        {
            base.MaintainIntegrityBetweenMainAndChildStructures(m_structureDescription, childStructureDescription);
        }

        #region Other Methodes

        /// <summary>
        /// Registers one runoff area type under the demand-zone resource name. It is a catchment of
        /// the predefined-area kind, bound to the Catchments element.
        /// </summary>
        private void AddAreaTypes()
        {
            RunoffAreaTypes.Add(
                Resources.CATCHMENT_TYPE_DEMAND_ZONE,
                new FogRunoffSourceAreaType()
                {
                    IsCatchment = true,
                    CatchmentType = (int)CatchmentEngineConstants.CatchmentType.PreDefinedArea,
                    Element = this[StructureConstants.Catchments.ELEMENT_NAME],
                    Name = Resources.CATCHMENT_TYPE_DEMAND_ZONE
                });
        }

        /// <summary>
        /// The useEditor flag decides whether the editing operation is created through the editor
        /// or without it. Every step that follows writes only when the target is empty, so existing
        /// project data is kept.
        /// </summary>
        protected override void InitNew(bool useEditor)
        {
            // Veiller à envelopper l'appel d'une commande undo/redo puisqu'en cas de problème,
            // cela peut automatiquement être annulé par le système comme cela doit être le cas
            // pour toute action d'initialisation de nouveau projet.

            FogWorkspaceEditingOperation editOperation = useEditor
                ? FogWorkspaceEditingOperation.Create(Workspace)
                : FogWorkspaceEditingOperation.CreateWithoutEditor(Workspace);
            // If any step throws, the whole edit is aborted and the exception is rethrown, so no
            // partial defaults stay in the workspace.
            try
            {
                editOperation.StartEditing();
                // The order matters: the simulation row must be inserted before
                // UpdateSimulationSettingsWithTimeSeries, which updates the first existing row and
                // does nothing when the table is empty.
                InsertMainDemandZoneIfAny();
                InsertDefaultDemandTypesIfRequired();
                AddDefaultSimulationSettingsIfAny();
                var defaultTimeSerieId = AddDefaultTimeSerieIfAny();
                UpdateSimulationSettingsWithTimeSeries(defaultTimeSerieId);
                // After the new rows are written, the time series type object and the result list
                // are refreshed, each only when it exists.
                if (TimeSeriesSet != null && TimeSeriesSet.TypeObject != null)
                    TimeSeriesSet.TypeObject.Update();
                if (Simulation != null && Simulation.ResultManager != null)
                {
                    Simulation.ResultManager.UpdateResultsList();
                }
		        // Closing the operation records the whole initialization under the shared
		        // undo/redo label.
		        editOperation.StopEditing(FOG.Common.Properties.Resources.UNDO_REDO_INITIALIZING_PROJECT_DEFAULTS);
            }
            catch
            {
                editOperation.AbortEditing();
                throw;
            }
        }        

        /// <summary>
        /// Opens an update cursor with no filter and changes only the first row, since that row
        /// holds the settings. A null ID is written as is, which happens when the pattern lookup
        /// finds nothing.
        /// </summary>
        private void UpdateSimulationSettingsWithTimeSeries(string defaulPatternId)
        {
            IFogElement element = this[EpanetStructureConstants.Simulation.ELEMENT_NAME];
            var esriTable = element.ESRITable;
            using (FOGCursor c = FOGCursor.MakeUpdateCursor(esriTable, null))
            {
                if (c.GetNext())
                {
                    var buffer = c.CurrentRow;
                    GdbUtils.SetRowValue(buffer, element.Fields.FindESRIIndex(EpanetStructureConstants.Simulation.PATTERN), defaulPatternId);
                    // The row is saved first; the same updated buffer is then passed to
                    // EpanetSimulation.ReadDecimals with the element.
                    c.UpdateCurrent();
                    EpanetSimulation.ReadDecimals(buffer, element);
                }
            }
        }

        /// <summary>
        /// Returns null when there is no time series set. Otherwise it loads the set and prefers
        /// "Pattern_default", then "1". For example, a set holding "A" and "1" yields "1", and a
        /// set holding only "A" yields null.
        /// </summary>
        private string AddDefaultTimeSerieIfAny()
        {
            string defaultTimeSeriesId = null;
            if (TimeSeriesSet != null)
            {
                TimeSeriesSet.Load();
                if (TimeSeriesSet.Count > 0)
                {
                    if (TimeSeriesSet.IsExistID("Pattern_default"))
                    {
                        defaultTimeSeriesId = "Pattern_default";
                    }
                    else if (TimeSeriesSet.IsExistID("1"))
                    {
                        defaultTimeSeriesId = "1";
                    }
                }
                else//cas du pattern par défaut.
                {
                    // The default pattern is created only when the set is empty. It has the pattern
                    // type, is given the ID "Pattern_default" and is saved at once so that its
                    // ID can be written into the simulation settings.
                    var defaultPattern = TimeSeriesSet.Get(TimeSeriesSet.Add((short) TypeEpanetTimeSeries.Pattern));
                    defaultPattern.ID = "Pattern_default";
                    TimeSeriesSet.Save();
                    defaultTimeSeriesId = defaultPattern.ID;
                }
            }
            return defaultTimeSeriesId;
        }

        /// <summary>
        /// Inserts a single settings row only when the simulation table is empty, so repeating the
        /// call does not duplicate it.
        /// </summary>
        private void AddDefaultSimulationSettingsIfAny()
        {
            IFogElement element = this[EpanetStructureConstants.Simulation.ELEMENT_NAME];
            var esriTable = element.ESRITable;
            if (element.IsEmpty)
            {
                using (FOGCursor c = FOGCursor.MakeInsertCursor(esriTable))
                {
                    var buffer = GdbUtils.CreateRowBuffer(esriTable);
                    // The new row gets the default decimal counts before it is inserted.
                    InitializeNewSimulationRowBuffer(buffer);
                    c.InsertRow(buffer);
                }
            }
        }

        /// <summary>
        /// Seeds six demand types only when the table is empty. Note that type.ID goes into the
        /// demand group field and type.Group into the demand type ID field, so the names in the
        /// array act as the type identifiers.
        /// </summary>
        private void InsertDefaultDemandTypesIfRequired()
        {
            IFogElement element = this[EpanetStructureConstants.DemandTypes.ELEMENT_NAME];
            if (element.IsEmpty)
            {
                // The numbers are the demand groups (EpanetDemandGroup): Population, Industry and
                // Meter are all allocated (1). The "New demand" type has an empty comment.
                var types = new[]
                {
                    new { Group = "Population", ID = (short) 1, Comment = Resources.COMMENT_FROM_POPULATION_CONSUMER_FEATURE },
                    new { Group = "Industry", ID = (short) 1, Comment = Resources.COMMENT_FROM_INDUSTRY_PUBLIC_CONSUMER_FEATURE },
                    new { Group = "Meter", ID = (short) 1, Comment = Resources.COMMENT_FROM_METER_MEASUREMENT_CONSUMER_FEATURE },
                    new { Group = "Unaccounted", ID = (short) 3, Comment = Resources.COMMENT_UNACCOUNTED_DEMAND_TO_BE_DISTRIBUTED },
                    new { Group = "Leak", ID = (short) 3, Comment = Resources.COMMENT_LEAK_TO_BE_DISTRIBUTED_TO_DEMAND_NODES }, 
                    new { Group = "New demand", ID = (short) 2, Comment = string.Empty }, 
                };

                var esriTable = element.ESRITable;
                using (FOGCursor c = FOGCursor.MakeInsertCursor(esriTable, true))
                {
                    // One buffer is reused for all six rows. Each pass overwrites all three fields
                    // before InsertRow, so no value carries over from the previous type.
                    var buffer = GdbUtils.CreateRowBuffer(esriTable);
                    foreach (var type in types)
                    {
                        GdbUtils.SetRowValue(
                            buffer, element.Fields.FindESRIIndex(EpanetStructureConstants.DemandTypes.DEMAND_GROUP),
                            type.ID);
                        GdbUtils.SetRowValue(
                            buffer,
                            element.Fields.FindESRIIndex(EpanetStructureConstants.DemandTypes.DEMAND_TYPE_ID), type.Group);
                        GdbUtils.SetRowValue(
                            buffer, element.Fields.FindESRIIndex(EpanetStructureConstants.DemandTypes.COMMENT),
                            type.Comment);
                        c.InsertRow(buffer);
                    }
                    // The shared buffer is released once, after the last row has been inserted.
                    CommonUtils.ReleaseComObject(buffer);
                }
            }
        }

        /// <summary>
        /// Inserts one catchment with ID "MainD" only when the Catchments feature class is empty.
        /// </summary>
        private void InsertMainDemandZoneIfAny()
        {
            IFogElement element = this[StructureConstants.Catchments.ELEMENT_NAME];
            if (element.IsEmpty)
            {
                var esriFeatureClass = element.ESRIFeatureClass;
                using (FOGCursor c = FOGCursor.MakeInsertCursor(esriFeatureClass))
                {
                    var buffer = GdbUtils.CreateFeatureBuffer(esriFeatureClass);
                    // ID="MainD",
                    GdbUtils.SetRowValue(
                        buffer,
                        element.Fields.FindESRIIndex(StructureConstants.Catchments.CATCHMENT_ID), "MainD");
                    // The main zone gets an empty polygon in the element's own spatial reference,
                    // so it exists as a feature without any area.
                    buffer.Shape = GeometryUtils.CreateEmptyGeometry(esriGeometryType.esriGeometryPolygon, element.ESRISpatialReference);                    
                    c.InsertFeature(buffer);
                    // The feature buffer is released after the single insert.
                    CommonUtils.ReleaseComObject(buffer);
                }
            }
        }
                   
        /// <summary>
        /// Fills only the decimal fields: demand 3, flow 2, velocity 2, unit head loss 3. Other
        /// fields keep the buffer's defaults.
        /// </summary>
        private void InitializeNewSimulationRowBuffer(ESRI.ArcGIS.Geodatabase.IRowBuffer rowBuffer)
        {
            IFogElement element = this[EpanetStructureConstants.Simulation.ELEMENT_NAME];

            GdbUtils.SetRowValue(rowBuffer, element, EpanetStructureConstants.Simulation.DEMAND_DECIMALS, 3);
            GdbUtils.SetRowValue(rowBuffer, element, EpanetStructureConstants.Simulation.FLOW_DECIMALS, 2);
            GdbUtils.SetRowValue(rowBuffer, element, EpanetStructureConstants.Simulation.VELOCITY_DECIMALS, 2);
            GdbUtils.SetRowValue(rowBuffer, element, EpanetStructureConstants.Simulation.UNIT_HEAD_LOSS_DECIMALS, 3);
        }

        /// <summary>
        /// Crée tous les objets de la structure définis dans la description de la structure.
        /// </summary>
        private void CreateStructureByDescription()
        {
            // Hands the shared static description to the base overload, which creates the objects.
            CreateStructureByDescription(m_structureDescription);
        }

        #endregion // Fin Other methodes

        /// <summary>
        /// Returns a new EPANET edited-object factory on each call.
        /// </summary>
        protected override IFogGroupEditedObjectFactory CreateEditedObjectFactory()
        {
            return new EpanetGroupEditedObjectFactory();
        }
    }
}
