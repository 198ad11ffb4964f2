/*
 * Abstract base for a project's data structure: it owns the elements, one per database table or
 * feature class, the engines exposed as properties, and shared resources such as menus, the raster
 * layer and the calculation spatial reference. Derived classes fill many of these through
 * protected setters, choose which tables are permanent and decide through InitNew what a new or
 * cleared structure receives. Substructures are merged in by propagating relationships before
 * their elements are created. The raster layer is loaded on demand and reloaded after Update.
 * Destroy releases COM objects and clears collections and references, after which the structure is
 * not meant to be used.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using FOG.Common;
using FOG.Interfaces;
using FOG.Project.DataTransfer;
using FOG.Project.ProjectManagement;
using FOG.Project.Structure.Core;
using FOG.Project.Simulation;
using FOG.Project.Objects;
using FOG.Project.Network.Construction.Naming;

using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.DataSourcesRaster;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

using System.IO;
using System.Diagnostics;
using FOG.Project.Objects.GroupEditing;

namespace FOG.Project.Structure
{
    /// <summary>
    /// Class for establishing project structure. It is an abstract class.
    /// </summary>
    public abstract class FogStructure : FogDataLayerContext<IFogElement>, IFogStructure, IFogStructureInitialize
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FogStructure"/> class.
        /// </summary>
        protected FogStructure(ICalveNia project)
        {
            // Collections are created before anything else so derived constructors can fill them;
            // project must be non-null because its configuration manager supplies Extension.
            DefaultPermanentTableNames = new List<string>();
            SelectableLayerCases = new FOGNamedListsContainer<string>();
            IdentifiableLayerCases = new FOGNamedListsContainer<string>();
            RunoffAreaTypes = new ConnectableAreaTypesCollection();
            SimulationTimeSeriesTypes = new FogTimeSeriesDescriptions();
            Project = project;
            Extension = project.ConfigurationManager.Extension;
            // Created last, once Project and Extension are set, because it receives this
            // structure.
            NamingPolitics = new FogNamingPolitics(this);
        }

        public override void OpenDatabaseWorkspace()
        {
            // The model database path is derived from the project, so Project must still be set.
            Workspace = OpenWorkspaceFromDatabase(CalveNiaFileStructureHelper.GetModelDatabasePath(Project));
        }

        public void AddSubstructure(StructureDescription structureDescription)
        {
            // Relationships are propagated before the child's elements are created from its
            // description.
            MaintainIntegrityBetweenMainAndChildStructures(structureDescription);
            CreateStructureByDescription(structureDescription);
        }

        /// <summary>
        /// Implemented by derived classes, which hold the main structure description.
        /// </summary>
        protected abstract void MaintainIntegrityBetweenMainAndChildStructures(StructureDescription childStructureDescription);

        protected void MaintainIntegrityBetweenMainAndChildStructures(StructureDescription mainStructureDescription, StructureDescription childStructureDescription)
        {
            RelationshipsPropagatorToElements relations = new RelationshipsPropagatorToElements();
            // The element list joins main and child elements so the child's relationships can
            // reach elements on either side; only the child's relationships are propagated.
            relations.Elements = mainStructureDescription.Elements.Concat(childStructureDescription.Elements).ToList();
            relations.Relationships = childStructureDescription.Relationships;
            relations.Propagate();
        }

        public void InitializeNewlyCreatedStructure()
        {
            // Passes false where ClearDatabase passes true, letting InitNew tell a fresh structure
            // from a cleared one.
            InitNew(false);
        }

        /// <summary>
        /// Empty by default; derived classes put initial content here.
        /// </summary>
        protected virtual void InitNew(bool useEditor)
        {
        }

        protected override IFogElement CreateElementByDescription(FogDbSetDefinitionContext elementDefinitionContext)
        {
            // Every element created by this structure shares the single m_initializer instance.
            return new FogElement(elementDefinitionContext, this, m_initializer);
        }

        protected void AddDefaultPermanentTableNames(params string[] names)
        {
            // Duplicates are kept; ClearDatabase only tests membership, so they change nothing.
            foreach (string name in names)
            {
                DefaultPermanentTableNames.Add(name);
            }
        }

        protected void SetCalculationSpatialReference(int type)
        {
            // The integer is handed straight to GeometryUtils.CreateSpatialReference and the
            // result replaces the current reference.
            CalculationSpatialReference = GeometryUtils.CreateSpatialReference(type);
        }

        /// <summary>
        /// Gets back extensions object.
        /// </summary>
        /// <value>The extension obgect.</value>
        public IFogExtension Extension
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets back project object.
        /// </summary>
        /// <value>The project object.</value>
        public ICalveNia Project
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets back application.
        /// </summary>
        /// <value>The application.</value>
        public IApplication Application
        {
            get
            {
                // Null once Destroy has cleared Extension.
                return Extension == null ? null : Extension.Application;
            }
        }

        /// <summary>
        /// Gets back parameters set manager.
        /// </summary>
        /// <value>The parameter set manager.</value>
        public IFogParameterSetManager ParameterSetManager
        {
            get;
            protected set;
        }

        public override void Destroy()
        {
            // The base teardown runs first, then COM objects are released and references cleared;
            // afterwards GetMenu and ClearDatabase() must not be called, since the menu dictionary
            // and DefaultPermanentTableNames are null.
            base.Destroy();

            CommonUtils.ReleaseComObject(CalculationSpatialReference);
            CalculationSpatialReference = null;

            Project = null;
            Extension = null;
            
            if (m_menuDictionary != null)
            {
                m_menuDictionary.Clear();
            }
            m_menuDictionary = null;

            if (ObjectGroupFactory != null)
            {
                // The group factory is disposable and is disposed before the reference is dropped.
                ObjectGroupFactory.Dispose();
                ObjectGroupFactory = null;
            }

            CommonUtils.ReleaseComObject(m_rasterLayer);
            m_rasterLayer = null;
            Network = null;
            Catchment = null;
            RunoffDataset = null;
            Simulation = null;
            CrossingSections = null;
            TabularData = null;
            TimeSeriesSet = null;
            LongitudinalSections = null;
            m_externalDBFieldNames = null;
            ProfileValuesProvider = null;
            m_rasterLayer = null;
            SelectableLayerCases = null;
            SimulationTimeSeriesTypes = null;
            IdentifiableLayerCases = null;
            DefaultPermanentTableNames.Clear();
            DefaultPermanentTableNames = null;
        }

        /// <summary>
        /// Creates and returns menu by descritpion (associated with structure).
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>The menu (associated with structure).</returns>
        public IFOGMenu GetMenu(string name)
        {
            IFOGMenu menu;
            // Returns null for an unknown name.
            if (m_menuDictionary.TryGetValue(name, out menu))
            {
                return menu;
            }
            return null;
        }

        /// <summary>
        /// Gets the object group factory.
        /// </summary>
        /// <value>The object group factory.</value>
        public IFogObjectGroupFactory ObjectGroupFactory
        {
            get;
            protected set;
        }

        /// <summary>
        /// Starts the group editing.
        /// </summary>
        /// <returns>The group editing context.</returns>
        public IFogGroupEditingContext StartGroupEditing()
        {
            // Each call returns a new context, given the factory from CreateEditedObjectFactory
            // before Initialize is called.
            FogGroupEditingContext context = new FogGroupEditingContext(this);
            context.EditedObjectFactory = CreateEditedObjectFactory();
            context.Initialize();
            return context;
        }

        /// <summary>
        /// Overridable hook; the default is a plain FogGroupEditedObjectFactory.
        /// </summary>
        protected virtual IFogGroupEditedObjectFactory CreateEditedObjectFactory()
        {
            return new FogGroupEditedObjectFactory();
        }

        /// <summary>
        /// Gets the network.
        /// </summary>
        /// <value>The network.</value>
        public IFogNetwork Network
        {
            get;
            protected set;
        }

        /// <summary>
        /// Gets the catchment.
        /// </summary>
        /// <value>The catchment.</value>
        public IFogSourceOrConsumerAreasEngine Catchment
        {
            get;
            protected set;
        }

        /// <summary>
        /// Gets the runoff dataset.
        /// </summary>
        /// <value>The runoff dataset.</value>
        public IFogRunoffDataset RunoffDataset
        {
            get;
            protected set;
        }

        /// <summary>
        /// Gets the simulation.
        /// </summary>
        /// <value>The simulation.</value>
        public IFogSimulation Simulation
        {
            get;
            protected set;
        }

        /// <summary>
        /// Gets the topology.
        /// </summary>
        /// <value>The topology.</value>
        public IFogTopology Topology
        {
            get;
            protected set;
        }

        /// <summary>
        /// Gets the crossing sections.
        /// </summary>
        /// <value>The crossing sections.</value>
        public IFOGSpecificObjectsCollection CrossingSections
        {
            get;
            protected set;
        }

        /// <summary>
        /// Gets the time series set.
        /// </summary>
        /// <value>The time series set.</value>
        public IFOGTimeSeriesSet TimeSeriesSet
        {
            get;
            protected set;
        }

        /// <summary>
        /// Gets the longitudinal sections collection.
        /// </summary>
        /// <value>The longitudinal sections collection.</value>
        public IFOGLongitudinalSectionCollection LongitudinalSections
        {
            get;
            protected set;
        }

        /// <summary>
        /// Gets the base values manager.
        /// </summary>
        public IFOGBaseValuesManager ValuesManager
        {
            get
            {
                // A new manager is built on every read; nothing is cached.
                return new FOGBaseValuesManager();
            }
        }

        /// <summary>
        /// Gets the profile values provider.
        /// </summary>
        /// <value>The profile values provider.</value>
        public ILongitudinalProfileValuesProvider ProfileValuesProvider
        {
            get;
            protected set;
        }

        /// <summary>
        /// Gets the validators.
        /// </summary>
        /// <value>The validators.</value>
        public IFogValidators Validators
        {
            get;
            protected set;
        }

        /// <summary>
        /// Gets the tabular data.
        /// </summary>
        /// <value>The tabular data.</value>
        public IFOGSpecificObjectsCollection TabularData
        {
            get;
            protected set;
        }

        /// <summary>
        /// Clears the database.
        /// </summary>
        public void ClearDatabase()
        {
            // Keeps the default permanent tables and clears all other element tables.
            ClearDatabase(DefaultPermanentTableNames, true);
        }

        /// <summary>
        /// Filled through AddDefaultPermanentTableNames; the names are matched against element keys
        /// in ClearDatabase.
        /// </summary>
        public IList<string> DefaultPermanentTableNames { get; private set;}

        /// <summary>
        /// Clears the database.
        /// </summary>
        /// <param name="tables">The tables.</param>
        /// <param name="isKeep">if set to <c>true</c> [is keep].</param>
        public void ClearDatabase(IList<string> tables, bool isKeep)
        {
            foreach (KeyValuePair<string, IFogElement> item in m_elements)
            {
                // isKeep makes the list either a keep list or a clear list: a table is skipped
                // when its membership equals isKeep. With tables {A} and elements A, B, isKeep
                // true clears only B and isKeep false clears only A.
                if (tables.Contains(item.Key) == isKeep)
                {
                    continue;
                }
                GdbUtils.ClearTable(item.Value.ESRITable);
            }
            // After the tables are emptied, the map selection is dropped and the map redrawn so
            // cleared features are no longer shown, then InitNew runs with true.
            ApplicationContext.Current.DefaultMapContext.ClearMapSelection();
            ApplicationContext.Current.DefaultMapContext.Refresh();
            InitNew(true);
        }

        /// <summary>
        /// Gets the raster layer.
        /// </summary>
        /// <value>The raster layer.</value>
        public IRasterLayer RasterLayer
        {
            get
            {
                // Loads on first read, after Update resets the flag, or whenever the previous load
                // left no layer, so a failed load is retried on the next read.
                if (!m_rasterLoaded || m_rasterLayer == null)
                {
                    LoadRaster();
                }
                return m_rasterLayer;
            }
        }

        /// <summary>
        /// Gets or sets the calculation SR.
        /// </summary>
        /// <value>The calculation SR.</value>
        public ISpatialReference CalculationSpatialReference
        {
            get;
            set;
        }

        public IFOGNamedListsContainer<string> SelectableLayerCases
        {
            get;
            private set;
        }

        public IFOGNamedListsContainer<string> IdentifiableLayerCases
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the runoff area types.
        /// </summary>
        /// <value>The runoff area types.</value>
        public IFogConnectableAreaTypesCollection RunoffAreaTypes
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the simulation time series types.
        /// </summary>
        /// <value>The simulation time series types.</value>
        public IFogTimeSeriesDescriptions SimulationTimeSeriesTypes
        {
            get;
            private set;
        }

        private IRasterLayer m_rasterLayer;
        private void LoadRaster()
        {
            // Tries the raster named in project metadata first; only when that name or path is
            // missing does it search the project's raster folder.
            try
            {
                // With a metadata raster, failures are rethrown inside but swallowed by the outer
                // catch, so the next read tries again.
                if (!string.IsNullOrEmpty(Project.Metadata.RasterDatasetName) && !string.IsNullOrEmpty(Project.Metadata.RasterDatasetWorkspacePath))
                {
                    // Any previous layer is released before opening, since this branch runs again
                    // on every reload.
                    CommonUtils.ReleaseComObject(m_rasterLayer);
                    m_rasterLayer = null;
                    try
                    {
                        // A plain raster workspace is tried first; if that gives null, the same
                        // path is opened as a geodatabase raster workspace.
                        IRasterWorkspace workspace = GdbUtils.OpenRasterWorkspace(Project.Metadata.RasterDatasetWorkspacePath);
                        if (workspace != null)
                        {
                            m_rasterLayer = OpenRasterLayer(workspace, Project.Metadata.RasterDatasetName);
                        }
                        else
                        {
                            IRasterWorkspaceEx workspace2 = GdbUtils.OpenGeodatabaseBasedRaterWorkspace(Project.Metadata.RasterDatasetWorkspacePath);
                            m_rasterLayer = OpenRasterLayer(workspace2, Project.Metadata.RasterDatasetName);
                        }
                    }
                    catch (Exception)
                    {
                        m_rasterLayer = null;
                        throw;
                    }
                    // Set even when neither workspace opened; the layer is then null and the
                    // getter calls LoadRaster again on the next read.
                    m_rasterLoaded = true;
                    return;
                }

                if (!m_rasterLoaded || m_rasterLayer == null)
                {
                    CommonUtils.ReleaseComObject(m_rasterLayer);
                    m_rasterLayer = null;
                    // A missing path or directory returns with no layer, so the next read tries
                    // again.
                    string rasterPath = CalveNiaFileStructureHelper.GetRasterLocationPath(Project);
                    if (string.IsNullOrEmpty(rasterPath))
                    {
                        return;
                    }
                    if (!FileSystemContext.Default.DirectoryExists(rasterPath))
                    {
                        return;
                    }
                    DirectoryInfo rasterPathDirectoryInfo = new DirectoryInfo(rasterPath);
                    DirectoryInfo[] dirCollection = rasterPathDirectoryInfo.GetDirectories();

                    // With subfolders, a first pass tries only the one named as the repository's
                    // default raster folder and a second pass tries every subfolder in order;
                    // loose files are considered only when there are no subfolders at all.
                    if (dirCollection.Length > 0)
                    {
                        foreach (DirectoryInfo dirInfo in dirCollection)
                        {
                            if (dirInfo.Name == this.Extension.ConfigurationManager.RepositoryDescription.DefaultRasterFolderName)
                            {
                                if ((m_rasterLayer = TryToObtainRasterLayer(dirInfo)) != null)
                                {
                                    m_rasterLoaded = true;
                                    return;
                                }
                            }
                        }

                        foreach (DirectoryInfo dirInfo in dirCollection)
                        {
                            if ((m_rasterLayer = TryToObtainRasterLayer(dirInfo)) != null)
                            {
                                m_rasterLoaded = true;
                                return;
                            }
                        }
                    }
                    else
                    {
                        // Each file is tried as a raster dataset until one opens.
                        FileInfo[] filesInfo = rasterPathDirectoryInfo.GetFiles();
                        if (filesInfo.Length > 0)
                        {
                            foreach (FileInfo fileInfo in filesInfo)
                            {
                                if ((m_rasterLayer = TryToObtainRasterLayer(fileInfo)) != null)
                                {
                                    m_rasterLoaded = true;
                                    return;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                m_rasterLayer = null;
            }
        }

        /// <summary>
        /// Opens the folder as a dataset inside its parent directory; a folder named info in any
        /// letter case is skipped. Errors are traced and give null, so the caller moves on to the
        /// next candidate.
        /// </summary>
        private IRasterLayer TryToObtainRasterLayer(DirectoryInfo directoryInfo)
        {
            try
            {
                string directory = Path.GetDirectoryName(directoryInfo.FullName);
                IRasterWorkspace workspace = GdbUtils.OpenRasterWorkspace(directory);
                string name = directoryInfo.Name;
                if (name.ToLower() != "info")
                {
                    return OpenRasterLayer(workspace, directoryInfo.Name);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString()); 
            }
            return null;
        }

        /// <summary>
        /// Opens the file by name within its own directory; errors are traced and give null.
        /// </summary>
        private IRasterLayer TryToObtainRasterLayer(FileInfo fileInfo)
        {
            try
            {
                string directory = Path.GetDirectoryName(fileInfo.FullName);
                IRasterWorkspace workspace = GdbUtils.OpenRasterWorkspace(directory);
                return OpenRasterLayer(workspace, fileInfo.Name);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
            return null;
        }

        /// <summary>
        /// A null workspace gives null; a dataset that fails to open throws to the caller, whose
        /// catch handles it.
        /// </summary>
        private IRasterLayer OpenRasterLayer(IRasterWorkspace rasterWorkspace, string name)
        {
            if (rasterWorkspace == null)
            {
                return null;
            }
            IRasterDataset rasterDataset = rasterWorkspace.OpenRasterDataset(name);
            IRasterLayer rasterLayer = new RasterLayerClass();
            rasterLayer.CreateFromDataset(rasterDataset);
            return rasterLayer;
        }

        /// <summary>
        /// Same steps for a geodatabase raster workspace.
        /// </summary>
        private IRasterLayer OpenRasterLayer(IRasterWorkspaceEx rasterWorkspaceEx, string name)
        {
            if (rasterWorkspaceEx == null)
            {
                return null;
            }
            IRasterDataset rasterDataset = rasterWorkspaceEx.OpenRasterDataset(name);
            IRasterLayer rasterLayer = new RasterLayerClass();
            rasterLayer.CreateFromDataset(rasterDataset);
            return rasterLayer;
        }

        public IExternalDbFieldNames ExternalDBFieldNames
        {
            get
            {
                return m_externalDBFieldNames;
            }
        }

        public IFogItemEditors Editors
        {
            get;
            protected set;
        }

        /// <summary>
        /// Marks the raster stale so the next RasterLayer read reloads it; derived classes can
        /// extend this.
        /// </summary>
        public virtual void Update()
        {
            m_rasterLoaded = false;
        }

        public IList<string> GetElementNamesByClassType(ObjectClassType classType)
        {
            // Returns a new list on each call, empty when no element has the class type.
            return Elements
                .Where(element => element.ClassType == classType)
                .Select(element => element.InternalName)
                .ToList();
        }

        public IFogNamingPolitics NamingPolitics { get; protected set; }

        protected bool m_areSiteLayersEmbedded;
        /// <summary>
        /// Menus by name for GetMenu; Destroy clears this and sets it to null.
        /// </summary>
        protected IDictionary<string, IFOGMenu> m_menuDictionary = new Dictionary<string, IFOGMenu>();
        protected FieldNamesAssociations m_externalDBFieldNames;
        /// <summary>
        /// Set by LoadRaster when a load finishes; Update clears it.
        /// </summary>
        private bool m_rasterLoaded;

        /// <summary>
        /// Gets if the plugin "Flooding2D" activated.
        /// </summary>
        public bool IsPluginFlooding2DEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// One initializer shared by every element created through CreateElementByDescription.
        /// </summary>
        private IFogDataLayerInitializer m_initializer = new ProjectElementTableInitializer();

    }
}
