/*
 * Defines the HystemExtran 7 project structure by overriding the hooks of HeCoreStructure. These
 * hooks supply the dataset description, the engines, the time series types, the identifiable and
 * selectable layer cases, the permanent tables and the runoff area types. The structure
 * description is built once by HystemExtran7StructureFactory and kept in a static field that all
 * instances share. Installed plug-ins are reached through the configuration manager. They are
 * instantiated before the engines, and then each step takes in their layer cases, area types,
 * validation groups and default data. Every plug-in step is skipped when no plug-ins are offered.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using FOG.Interfaces;
using FOG.Project.DorneTia;
using FOG.Project.DorneTia.Structure;
using FOG.Project.DorneTia.Topology;
using FOG.Project.HystemExtran7.Catchment;
using FOG.Project.Structure;
using DorneTiaResources = FOG.Project.DorneTia.Properties.Resources;

namespace FOG.Project.HystemExtran7.Structure
{
    /// <summary>
    /// The datasets of a HystemExtran 7 project and the engines working on them.
    /// </summary>
    [DebuggerDisplay("HystemExtran 7 structure")]
    public class HystemExtran7Structure : HeCoreStructure
    {
        /// <summary>
        /// Shared by all instances and null until the first call of InitializeStructureIfNecessary.
        /// </summary>
        private static StructureDescription s_structureDescription;

        private readonly FogStructureFactory m_structureFactory = new HystemExtran7StructureFactory();

        public HystemExtran7Structure(ICalveNia project)
            : base(project)
        {
        }

        protected override StructureDescription StructureDescription
        {
            get { return s_structureDescription; }
        }

        /// <summary>
        /// Only the first instance builds the description; later instances reuse the cached one.
        /// </summary>
        protected override void InitializeStructureIfNecessary()
        {
            if (s_structureDescription == null)
            {
                s_structureDescription = m_structureFactory.CreateStuctureDescription();
            }
        }

        /// <summary>
        /// The plug-ins of the installation (the 2D flooding), or null where the configuration
        /// offers none.
        /// </summary>
        private IFogPluginFactories PluginFactories
        {
            get
            {
                // A configuration manager that does not implement the provider interface gives
                // null, and every plug-in step then does nothing. The property is evaluated again
                // on each access.
                var provider = Extension.ConfigurationManager as IFogPluginFactoriesProvider;
                return provider == null ? null : provider.PluginFactories;
            }
        }

        /// <summary>
        /// The engines are created after the datasets, as they look their elements up by name.
        /// </summary>
        protected override void InitMainDependentObjects()
        {
            // The plug-ins attach to this structure first; their object groups, layer cases and
            // area types join those of the project type below.
            if (PluginFactories != null)
            {
                // The plug-ins receive this structure before any engine or validator is created.
                PluginFactories.InstantiatePlugins(this);
            }
            ObjectGroupFactory = new He7ObjectGroupFactory(Project);
            Network = new He7Network(Extension);
            Catchment = new He7CatchmentEngine(Project);
            RunoffDataset = new He7RunoffDataset(Extension);
            Simulation = new He7Simulation(Project);
            Topology = new FogHystemExtranTopology(Project);
            CrossingSections = new FOG.Project.HystemExtran7.SpecificObjects.He7CrossSections(Project);
            TabularData = new FOGHystemExtranTabularDatas(Project);
            TimeSeriesSet = new FOGHystemExtranTimeSeriesSet(Project);
            LongitudinalSections = new FogLongitudinalSectionCollection(Project);
            ParameterSetManager = new He7ParameterSetManager(this);
            ProfileValuesProvider = new He7LongitudinalProfileValuesProvider(this);
            Editors = new HeItemEditors(this);
            // The validators get the same plug-in factories, so the plug-ins' validation groups
            // join the built-in ones.
            Validators = new He7Validators(Project, PluginFactories);
            m_externalDBFieldNames = new FOG.Project.HystemExtran7.DataTransfer.He7FieldNamesAssociations(this);
        }

        /// <summary>
        /// A new project gets the plug-ins' default data besides (the 2D ground and segment classes).
        /// </summary>
        protected override void InitNew(bool useEditor)
        {
            // The base initialization of a new project runs first, and the plug-ins' default data
            // is inserted after it.
            base.InitNew(useEditor);
            if (PluginFactories != null)
            {
                PluginFactories.ExecuteInsertDefaultData();
            }
        }

        /// <summary>
        /// The series an Extran result holds: the water levels of the manholes and the flows of the pipes.
        /// </summary>
        protected override void InitSimulationTimeSerieTypes()
        {
            // Each description maps a HeTypeTimeSeries value to a base series type, the element it
            // belongs to, and a long and a short caption.
            SimulationTimeSeriesTypes.AddDescription((int)HeTypeTimeSeries.tsLevel, BaseTimeSeriesType.Levels, StructureConstants.Manholes.ELEMENT_NAME, DorneTiaResources.MANHOLE_LEVEL, DorneTiaResources.MANHOLE_LEVEL_SHORT);
            SimulationTimeSeriesTypes.AddDescription((int)HeTypeTimeSeries.tsFlow, BaseTimeSeriesType.Flows, StructureConstants.Pipes.ELEMENT_NAME, DorneTiaResources.PIPE_FLOW, DorneTiaResources.PIPE_FLOW_SHORT);
        }

        protected override void InitIdentifiableLayer()
        {
            // The first case joins all three lists in order: 7 network, 2 catchment and 5 site
            // names, so 14 element names.
            IdentifiableLayerCases.AddNewList(DorneTiaResources.IDENTIFIABLE_GROUP_NETWORK_AND_AREAS, Concat(NetworkElementNames, CatchmentElementNames, SiteElementNames));
            IdentifiableLayerCases.AddNewList(DorneTiaResources.IDENTIFIABLE_GROUP_NETWORK, NetworkElementNames);
            IdentifiableLayerCases.AddNewList(DorneTiaResources.IDENTIFIABLE_GROUP_CATCHMENT, CatchmentElementNames);
            IdentifiableLayerCases.AddNewList(DorneTiaResources.IDENTIFIABLE_GROUP_SITE, SiteElementNames);
            // Plug-in cases are added after the built-in ones, each under its own key.
            if (PluginFactories != null)
            {
                foreach (KeyValuePair<string, string[]> pluginCase in PluginFactories.GetIdentifiableLayerCases())
                {
                    IdentifiableLayerCases.AddNewList(pluginCase.Key, pluginCase.Value);
                }
            }
        }

        protected override void InitSelectableLayers()
        {
            // Catchments plus the 5 site elements give 6 area names. The last case puts connection
            // points in front of them, giving 7.
            string[] areas = Concat(new[] { StructureConstants.Catchments.ELEMENT_NAME }, SiteElementNames);
            SelectableLayerCases.AddNewList(DorneTiaResources.SELECTABLE_LAYER_GROUP_MANHOLE, new[] { StructureConstants.Manholes.ELEMENT_NAME });
            SelectableLayerCases.AddNewList(DorneTiaResources.SELECTABLE_LAYER_GROUP_PIPE, new[] { StructureConstants.Pipes.ELEMENT_NAME });
            SelectableLayerCases.AddNewList(DorneTiaResources.SELECTABLE_LAYER_GROUP_PIPE_AND_MANHOLE, new[] { StructureConstants.Manholes.ELEMENT_NAME, StructureConstants.Pipes.ELEMENT_NAME });
            SelectableLayerCases.AddNewList(DorneTiaResources.SELECTABLE_LAYER_GROUP_CONNECTION_POINT, new[] { StructureConstants.ConnectionPoints.ELEMENT_NAME });
            SelectableLayerCases.AddNewList(DorneTiaResources.SELECTABLE_LAYER_GROUP_AREAS, areas);
            SelectableLayerCases.AddNewList(DorneTiaResources.SELECTABLE_LAYER_GROUP_CONNECTION_POINT_AND_AREAS, Concat(new[] { StructureConstants.ConnectionPoints.ELEMENT_NAME }, areas));
        }

        /// <summary>
        /// Flattens the lists in their order and keeps duplicates; for example, lists {A} and {B,
        /// C} give {A, B, C}.
        /// </summary>
        private static string[] Concat(params string[][] lists)
        {
            return lists.SelectMany(list => list).ToArray();
        }

        /// <summary>
        /// A new array is built on each access, so callers cannot change a shared list.
        /// </summary>
        private static string[] NetworkElementNames
        {
            get
            {
                return new[]
                       {
                           StructureConstants.Manholes.ELEMENT_NAME, StructureConstants.Pipes.ELEMENT_NAME,
                           He7StructureConstants.Weirs.ELEMENT_NAME, StructureConstants.Pumps.ELEMENT_NAME,
                           He7StructureConstants.Orifices.ELEMENT_NAME, He7StructureConstants.Outlets.ELEMENT_NAME,
                           He7StructureConstants.Basins.ELEMENT_NAME
                       };
            }
        }

        private static string[] CatchmentElementNames
        {
            get { return new[] { StructureConstants.Catchments.ELEMENT_NAME, StructureConstants.ConnectionPoints.ELEMENT_NAME }; }
        }

        /// <summary>
        /// Point sources are a site element here, but AddAreaTypes adds no area type for them.
        /// </summary>
        private static string[] SiteElementNames
        {
            get
            {
                return new[]
                       {
                           He7StructureConstants.Buildings.ELEMENT_NAME, He7StructureConstants.Roads.ELEMENT_NAME,
                           He7StructureConstants.Greens.ELEMENT_NAME, He7StructureConstants.Waters.ELEMENT_NAME,
                           He7StructureConstants.PointSources.ELEMENT_NAME
                       };
            }
        }

        /// <summary>
        /// Parameter tables, curves, series, selections and profiles survive a clearing of the
        /// database; network, areas and results do not.
        /// </summary>
        protected override void SpecifyNamesOfPermanentTables()
        {
            // These element names are registered as permanent tables.
            AddDefaultPermanentTableNames(
                He7StructureConstants.RunoffParameters.ELEMENT_NAME,
                He7StructureConstants.SoilTypes.ELEMENT_NAME,
                He7StructureConstants.Pollutants.ELEMENT_NAME,
                He7StructureConstants.Streets.ELEMENT_NAME,
                He7StructureConstants.Subcatchments.ELEMENT_NAME,
                He7StructureConstants.ExtranParameterSets.ELEMENT_NAME,
                StructureConstants.TabularData.ELEMENT_NAME,
                StructureConstants.CrossSections.ELEMENT_NAME,
                StructureConstants.TimeSeries.ELEMENT_NAME,
                StructureConstants.ResultManager.ELEMENT_NAME,
                StructureConstants.Selections.ELEMENT_NAME,
                StructureConstants.SelectionFeatures.ELEMENT_NAME,
                StructureConstants.LongitudinalSections.ELEMENT_NAME);
        }

        /// <summary>
        /// Catchments of the three sewer types, then the four kinds of site area; each type is a
        /// group of its own.
        /// </summary>
        protected override void AddAreaTypes()
        {
            // The three catchment types all use the Catchments element and differ only in the
            // sewer type stored as CatchmentType. Site types follow, one per site element.
            AddCatchmentType(DorneTiaResources.CATCHMENT_TYPE_COMBINED, HeSewerType.Combined);
            AddCatchmentType(DorneTiaResources.CATCHMENT_TYPE_STORM, HeSewerType.Storm);
            AddCatchmentType(DorneTiaResources.CATCHMENT_TYPE_SEPARATE, HeSewerType.Sanitary);
            AddSiteType(DorneTiaResources.AREA_TYPE_BUILDING, He7StructureConstants.Buildings.ELEMENT_NAME);
            AddSiteType(DorneTiaResources.AREA_TYPE_ROAD, He7StructureConstants.Roads.ELEMENT_NAME);
            AddSiteType(DorneTiaResources.AREA_TYPE_GREEN, He7StructureConstants.Greens.ELEMENT_NAME);
            AddSiteType(DorneTiaResources.AREA_TYPE_WATER, He7StructureConstants.Waters.ELEMENT_NAME);
            // Each plug-in key adds a group that can hold several area types.
            if (PluginFactories != null)
            {
                foreach (KeyValuePair<string, List<IFogRunoffSourceAreaType>> pluginTypes in PluginFactories.GetAreaTypes())
                {
                    RunoffAreaTypes.Add(pluginTypes.Key, pluginTypes.Value.ToArray());
                }
            }
        }

        /// <summary>
        /// this[...] looks the element up by name in this structure, so the description must
        /// already name it.
        /// </summary>
        private void AddCatchmentType(string name, HeSewerType sewerType)
        {
            RunoffAreaTypes.Add(name, new FogRunoffSourceAreaType
                                      {
                                          IsCatchment = true,
                                          CatchmentType = (int)sewerType,
                                          Element = this[StructureConstants.Catchments.ELEMENT_NAME],
                                          Name = name
                                      });
        }

        /// <summary>
        /// Site types carry no catchment type; only IsSite and the element tell them apart.
        /// </summary>
        private void AddSiteType(string name, string elementName)
        {
            RunoffAreaTypes.Add(name, new FogRunoffSourceAreaType
                                      {
                                          IsSite = true,
                                          Element = this[elementName],
                                          Name = name
                                      });
        }
    }
}
