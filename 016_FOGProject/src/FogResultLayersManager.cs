/*
 * Builds and maintains one named group layer in the ArcMap map that holds the result layers
 * described by a collection of layer infos. CreateLayers records the group's current children by
 * name and deletes the group. If any visible info has data behind it, it then builds a fresh
 * group, asks the standard or dynamic constructor for each visible info (passing the old child of
 * the same name so it can be reused), and adds the group to the map. SynchronizeWithTOC works the
 * other way and sets each info's IsVisible from what the group currently holds. All three
 * constructors share the project's Structure.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Carto;
using FOG.Common;
using FOG.Common.ProgressBars;
using FOG.Interfaces;
using FOG.Project.Results.ResultLayers;

namespace FOG.Project
{
    public class FogResultLayersManager : IFOGResultLayerManager
    {
        /// <summary>
        /// Project whose Structure supplies the application, the result tables checked for data and
        /// the constructors' context.
        /// </summary>
        protected ICalveNia m_project;
        protected ApplicationContext m_appContext;

        public FogResultLayersManager(ICalveNia project)
        {
            // Every lookup reads the current value of this name, so changing it between calls
            // makes RefreshMap, SynchronizeWithTOC and RemoveResultGroupLayer look for a different
            // group.
            ResultGroupLayerName = DEFAULT_RESULT_GROUP_LAYER_NAME;
            m_project = project;
            m_appContext = new ApplicationContext(project.Structure.Application);
            ResultLayers = new FogResultLayerCollection();
            HistogramConstructor = new FogHystogramConstructor() { Structure = project.Structure };
            StandardLayerConstructor = new FogStandardResultLayerConstructor() { Structure = project.Structure };
            DynamicLayerConstructor = new FogDynamicResultLayerConstructor() { Structure = project.Structure };
        }

        public string ResultGroupLayerName
        {
            get;
            set;
        }

        private static string DEFAULT_RESULT_GROUP_LAYER_NAME
        {
            get { return FOG.Common.Properties.Resources.DEFAULT_RESULT_GROUP_LAYER_NAME; }
        }

        protected FogHystogramConstructor HistogramConstructor
        {
            get;
            set;
        }

        protected FogStandardResultLayerConstructor StandardLayerConstructor
        {
            get;
            set;
        }

        protected FogDynamicResultLayerConstructor DynamicLayerConstructor
        {
            get;
            set;
        }

        protected void CreateLayers(IFogResultLayerCollection resultLayerCollection)
        {
            // This must run before RemoveResultGroupLayer, because once the group is deleted its
            // children can no longer be found and handed to the constructors for reuse.
            Dictionary<string, ILayer> existingLayers = CollectExistingLayers();

            // The group is removed even when nothing visible remains, so clearing every check
            // leaves the map with no result group at all.
            RemoveResultGroupLayer();
            if (HasVisibleResultLayers(resultLayerCollection))
            {
                IGroupLayer resultGroupLayer = CartoUtils.CreateGroupLayer(ResultGroupLayerName, true, true);
                using (var progressBar = new ArcMapStatusBarProgressBar(m_appContext.Application.StatusBar))
                {
                    // The range is LayersCount and Step runs once per entry, including invisible
                    // and null ones, because AddResultLayerToGroup is called for each entry.
                    progressBar.Initialize(FOG.Common.Properties.Resources.CONSTRUCTING_RESULT_LAYERS, resultLayerCollection.LayersCount);
                    foreach (var resultLayer in resultLayerCollection.Values)
                    {
                        AddResultLayerToGroup(resultGroupLayer, resultLayer, existingLayers);
                        progressBar.Step();
                    }
                }
                // The group is added only when at least one child was added. For example, if every
                // constructor returned null, nothing is added, but the map refresh and the
                // contents update still run.
                if (resultGroupLayer != null && ((ICompositeLayer)resultGroupLayer).Count > 0)
                    m_appContext.DefaultMapContext.Map.AddLayer(resultGroupLayer);
                RefreshMap();
                m_appContext.MxDocument.UpdateContents();
            }
        }

        public void CreateLayers()
        {
            // The public entry point rebuilds from the manager's own collection.
            CreateLayers(ResultLayers);
        }
        
        /// <summary>
        /// The refresh is aimed at the group's last child (index Count - 1), and it happens only
        /// when the group exists, is visible and has at least one child.
        /// </summary>
        public virtual void RefreshMap()
        {
            var group = m_appContext.DefaultMapContext.FindGroupLayer(ResultGroupLayerName);
            if ((group != null) && group.Visible)
            {
                var composite = group as ICompositeLayer;
                if ((composite != null) && (composite.Count > 0))
                {
                    ILayer layerToActivate = composite.get_Layer(composite.Count - 1);
                    m_appContext.DefaultMapContext.Refresh(layerToActivate);
                }
            }
        }

        /// <summary>
        /// The map is refreshed right after the delete so the removal shows even when no new group
        /// is built.
        /// </summary>
        public void RemoveResultGroupLayer()
        {
            m_appContext.DefaultMapContext.DeleteGroupLayer(ResultGroupLayerName);
            m_appContext.DefaultMapContext.Refresh();
        }

        /// <summary>
        /// Maps each child's name to the layer. If two children share a name, the later one
        /// overwrites the earlier, because the indexer assigns instead of adding.
        /// </summary>
        private Dictionary<string, ILayer> CollectExistingLayers()
        {
            var existingLayers = new Dictionary<string, ILayer>();
            IGroupLayer resultGroupLayer = m_appContext.DefaultMapContext.FindGroupLayer(ResultGroupLayerName);
            if (resultGroupLayer != null)
            {
                for (int idx = 0; idx < ((ICompositeLayer)resultGroupLayer).Count; ++idx)
                {
                    ILayer existingLayer = ((ICompositeLayer)resultGroupLayer).get_Layer(idx);
                    existingLayers[existingLayer.Name] = existingLayer;
                }
            }
            return existingLayers;
        }

        /// <summary>
        /// When the group exists, an info is marked visible only if a child with its name is in the
        /// group. When the group is absent, every non-null info is marked hidden.
        /// </summary>
        public void SynchronizeWithTOC()
        {
            var resultGroupLayer = m_appContext.DefaultMapContext.FindGroupLayer(ResultGroupLayerName) as ICompositeLayer;
            if (resultGroupLayer !=  null)
            {
                var groupContentNames = new Dictionary<string, string>();
                for (int idx = 0; idx < resultGroupLayer.Count; ++idx)
                {
                    ILayer childLayer = resultGroupLayer.get_Layer(idx);
                    var name = childLayer.Name;
                    // Children whose names are not keys in ResultLayers are ignored, so layers the
                    // user added by hand to the group do not affect any info.
                    if (!string.IsNullOrEmpty(name) && ResultLayers.ContainsKey(name))
                    {
                        groupContentNames.Add(name, name);
                    }
                }
                foreach (var layerInfo in ResultLayers.Values)
                {
                    layerInfo.IsVisible = groupContentNames.ContainsKey(layerInfo.Name);
                }
            }
            else
            {
                foreach (var layerInfo in ResultLayers.Values)
                {
                    if (layerInfo != null)
                        layerInfo.IsVisible = false;
                }
            }
        }

        public void Add(IFogResultLayerInfo layerDescription)
        {
            ResultLayers.Add(layerDescription);
        }

        public IFogResultLayerCollection ResultLayers
        {
            get;
            protected set;
        }

        /// <summary>
        /// Returns true as soon as one non-null visible info has data. A null or empty collection
        /// gives false, and so does a collection whose visible infos are all empty.
        /// </summary>
        protected bool HasVisibleResultLayers(IFogResultLayerCollection layerCollection)
        {
            if ((layerCollection == null) || (layerCollection.LayersCount == 0))
                return false;

            // One cache is shared by all infos, so each Structure element is fetched once even
            // when several layers read the same table.
            var resultTablesCache = new Dictionary<string, IFogElement>();
            foreach (var resultLayer in layerCollection.Values)
            {
                if ((resultLayer != null) && resultLayer.IsVisible && CheckIfLayerIsNotEmpty(resultLayer, resultTablesCache))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A standard layer uses TableName, or FeatureClassName when TableName is empty, and counts
        /// as non-empty when that Structure element is not IsEmpty. A dynamic layer defers to
        /// CheckIfDynamicValuesExist. Any other type, or a standard layer with neither name set,
        /// gives false.
        /// </summary>
        private bool CheckIfLayerIsNotEmpty(IFogResultLayerInfo resultLayer, Dictionary<string, IFogElement> resultElementsCache)
        {
            if (resultLayer is IFogStandardResultLayerInfo)
            {
                var standardLayer = (IFogStandardResultLayerInfo)resultLayer;
                string resultTableName = standardLayer.TableName;
                if (string.IsNullOrEmpty(standardLayer.TableName))
                {
                    resultTableName = standardLayer.FeatureClassName;
                }
                if (!string.IsNullOrEmpty(resultTableName))
                {
                    if (!resultElementsCache.ContainsKey(resultTableName))
                        resultElementsCache.Add(resultTableName, m_project.Structure[resultTableName]);
                    // The cached element is cast directly, so the named element must be an
                    // IFogDataLayerSet.
                    var resultTable = (IFogDataLayerSet)resultElementsCache[resultTableName];
                    if (!resultTable.IsEmpty)
                        return true;
                }
            }
            else if (resultLayer is IFOGDynamicResultLayerInfo)
            {
                return CheckIfDynamicValuesExist((IFOGDynamicResultLayerInfo)resultLayer);
            }
            return false;
        }

        /// <summary>
        /// The base class returns false, so here dynamic layers alone never cause the group to be
        /// built. A derived manager overrides this to report dynamic data.
        /// </summary>
        protected virtual bool CheckIfDynamicValuesExist(IFOGDynamicResultLayerInfo resultLayer)
        {
            return false;
        }

        /// <summary>
        /// A visible info is constructed, with the old layer offered for reuse, and added to the
        /// group. An invisible info whose name matched an old child is deleted by name from the
        /// result group.
        /// </summary>
        protected virtual void AddResultLayerToGroup(IGroupLayer resultGroupLayer, IFogResultLayerInfo resultLayer, Dictionary<string, ILayer> existingLayers)
        {
            if (resultLayer == null)
                return;

            try
            {
                ILayer existingLayer;
                // existingLayer stays null when no old child had this name. The 'as' casts below
                // also turn an old layer of the wrong kind into null.
                existingLayers.TryGetValue(resultLayer.Name, out existingLayer);
                if (resultLayer.IsVisible)
                {
                    ILayer resultLayerToAdd = null;
                    if (resultLayer is IFogStandardResultLayerInfo)
                        resultLayerToAdd = ConstructStandardLayer((IFogStandardResultLayerInfo)resultLayer, existingLayer as IFeatureLayer);
                    else if (resultLayer is IFOGDynamicResultLayerInfo)
                        resultLayerToAdd = ConstructDynamicLayer((IFOGDynamicResultLayerInfo)resultLayer, existingLayer as IDynamicResultLayer);
                    if (resultLayerToAdd != null)
                        m_appContext.DefaultMapContext.AddLayerIfNotPresent(resultGroupLayer, resultLayerToAdd);
                }
                else if (existingLayer != null)
                {
                    m_appContext.DefaultMapContext.DeleteLayer(ResultGroupLayerName, resultLayer.Name);
                }
            }
            catch (Exception ex)
            {
                // Any failure is rethrown with the layer's name filled into the resource template
                // and the original exception kept as the inner exception.
                throw new Exception(string.Format(FOG.Common.Properties.Resources.CAN_T_CREATE_RESULT_LAYER_TEMPLATE, resultLayer.Name), ex);
            }
        }

        private ILayer ConstructStandardLayer(IFogStandardResultLayerInfo standardResultLayer, IFeatureLayer existingLayer)
        {
            // The histogram constructor is handed over before every build, so the standard
            // constructor always uses the manager's current instance.
            StandardLayerConstructor.HistogramConstructor = HistogramConstructor;
            return StandardLayerConstructor.Construct(standardResultLayer, existingLayer);
        }

        private ILayer ConstructDynamicLayer(IFOGDynamicResultLayerInfo dynamicResultLayerInfo, IDynamicResultLayer existingLayer)
        {
            return DynamicLayerConstructor.Construct(dynamicResultLayerInfo, existingLayer);
        }
        
        public void AddDynamicDataToResultLayer(IDynamicResultLayer dynamicResultLayer)
        {
            DynamicLayerConstructor.AddDynamicDataToResultLayer(dynamicResultLayer);
        }

        /// <summary>
        /// Element names for derived managers, read once from StructureConstants when the type is
        /// initialised.
        /// </summary>
        protected static readonly string MANHOLE_ELEMENT_NAME = StructureConstants.Manholes.ELEMENT_NAME;
        protected static readonly string PIPE_ELEMENT_NAME = StructureConstants.Pipes.ELEMENT_NAME;
        protected static readonly string PUMP_ELEMENT_NAME = StructureConstants.Pumps.ELEMENT_NAME;
    }
}
