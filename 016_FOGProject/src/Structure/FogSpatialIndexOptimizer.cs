/*
 * Rebuilds the spatial index of each feature class in a structure's workspace, with the grid size
 * worked out from the sizes of its feature envelopes. Each update entry point walks the feature
 * classes in the same way. It drops the index of multipoint classes, which are classed as tabular
 * data, and skips classes with an empty extent. For the others it drops the index and adds a
 * one-level grid sized from a FeatureClassExtentAnalysisResult. Before that loop, every ArcMap
 * layer bound to the workspace has its state captured, and afterwards each layer is reopened by
 * name with that state put back. Each entry point stores the structure in a shared property that
 * the helpers then read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Common.ProgressBars;
using FOG.Common.Utilities;
using FOG.Interfaces;
using ESRI.ArcGIS.Geoprocessor;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.DataManagementTools;

namespace FOG.Project.Structure
{
    /// <summary>
    /// Entry points follow the same order: set Structure, init the progress bar with the class
    /// count, capture layer bindings, process each class with one Step, rebind layers, then
    /// CoverRest.
    /// </summary>
    public class FogSpatialIndexOptimizer
    {
        public int ExtentCalculationSampleDatasetSize { get; set; }

        #region Constructors

        public FogSpatialIndexOptimizer()
        {
            ExtentCalculationSampleDatasetSize = 40000;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Can be left null; every entry point that reports progress puts in a DummyProgressBar
        /// first, so the loops never check for null.
        /// </summary>
        [IoCImport(IoCImportAttribute.EmptyStringKey, IoCImportAttribute.FogContextKey)]
        public IFogProgressBar ProgressBar { get; set; }

        /// <summary>
        /// When null, no map layers are captured, so rebinding has nothing to do.
        /// </summary>
        [IoCImport(IoCImportAttribute.EmptyStringKey, IoCImportAttribute.FogContextKey)]
        public ApplicationContext Context { get; set; }
        
        /// <summary>
        /// Set by each public entry point before any helper runs; GetModelDatabaseFeautureClasses
        /// reads its Workspace.
        /// </summary>
        private IFogStructure Structure { get; set; }

        #endregion Properties

        #region Update spatial index

        /// <summary>
        /// Same loop as the one-argument overload, but each grid size also takes in
        /// additionalExtent; that argument must not be null, because Append reads its Extent.
        /// </summary>
        public void UpdateModelSpatialIndex(IFogStructure structure, FeatureClassExtentAnalysisResult additionalExtent)
        {
            if (structure == null) throw new ArgumentNullException("structure");
            Structure = structure;

            IWorkspace workspace = Structure.Workspace;
            if (workspace == null) return;
            // From here on ProgressBar is never null, so the loop and the helpers call it freely.
            if (ProgressBar == null) ProgressBar = new DummyProgressBar();

            IEnumDataset featureClassDatasets = workspace.get_Datasets(esriDatasetType.esriDTFeatureClass);
            // Counting walks the enumeration to its end, so Reset below is needed before the real
            // pass, or that pass would see no classes.
            PrepareProgressDialogForSpatialIndex(featureClassDatasets);

            IEnumerable<MapBinding> mapBindings = CollectExistingMapBindings(workspace);
            featureClassDatasets.Reset();
            IFeatureClass featureClass;

            while ((featureClass = featureClassDatasets.Next() as IFeatureClass) != null)
            {
                string featureClassName = featureClass.GetFeatureClassName();
                // The progress text shows the structure element's layer name when there is one and
                // it is not empty, or else the database name.
                IFogElement element = Structure.GetElementByDatabaseName(featureClassName);
                ProgressBar.Message = string.Format(Resources.CREATING_SPATIAL_INDEX_TEMPLATE, 
                    element != null && !string.IsNullOrEmpty(element.LayerName)
                    ? element.LayerName 
                    : featureClassName);

                // Multipoint classes count as tabular data: they only lose their index, and no new
                // grid is computed for them.
                if (FogTabularDataDestinctor.Default.IsTabularDataClass(featureClass))
                {
                    DropSpatialIndex(featureClass);
                    ProgressBar.Step();
                    continue;
                }

                IGeoDataset geoDataset = (IGeoDataset)featureClass;
                // A class with a null or empty stored extent keeps its current index; only the
                // progress step is taken.
                if (geoDataset.Extent == null || geoDataset.Extent.IsEmpty)
                {
                    ProgressBar.Step();
                    continue;
                }

                featureClass.UpdateFeatureClassExtent();

                double gridSize = CalculateOptimalIndexGridSize(featureClass, additionalExtent);
                // A grid size of zero or less (possible only if the spatial reference minimum is
                // not positive) leaves the existing index in place.
                if (gridSize > 0)
                {
                    DropSpatialIndex(featureClass);
                    ChangeSpatialIndex(featureClass, gridSize);
                }

                ProgressBar.Step();
            }

            // Runs after all schema changes, so that layers get freshly opened feature classes.
            RebindLayersToDatasets(mapBindings, (IFeatureWorkspace)workspace);

            CommonUtils.ReleaseComObject(featureClassDatasets);

            // Fills whatever remains of the progress range, since the initial count and the steps
            // taken may differ.
            ProgressBar.CoverRest();

        }

        /// <summary>
        /// Удаляет spatial индексы таблиц типа FOGTABULARDATA.
        /// </summary>
        public void DropSpatialIndexForTabularData(IFogStructure structure)
        {
            // Unlike the update methods, this pass leaves ProgressBar and the map layer bindings
            // alone.
            if (structure == null) throw new ArgumentNullException("structure");
            Structure = structure;

            IWorkspace workspace = Structure.Workspace;
            if (workspace == null) return;

            IEnumDataset featureClassDatasets = workspace.get_Datasets(esriDatasetType.esriDTFeatureClass);
            featureClassDatasets.Reset();
            IFeatureClass featureClass;

            while ((featureClass = featureClassDatasets.Next() as IFeatureClass) != null)
            {
                if (FogTabularDataDestinctor.Default.IsTabularDataClass(featureClass))
                {
                    DropSpatialIndex(featureClass);
                }
            }
        }
        

        /// <summary>
        /// Copies the enumeration into a list and releases the COM enumerator, so callers hold only
        /// the feature class references.
        /// </summary>
        private IList<IFeatureClass> GetModelDatabaseFeautureClasses()
        {
            IEnumDataset featureClassDatasets = Structure.Workspace.get_Datasets(esriDatasetType.esriDTFeatureClass);
            featureClassDatasets.Reset();

            List<IFeatureClass> featureClasses = new List<IFeatureClass>();
            IFeatureClass featureClass;
            while ((featureClass = featureClassDatasets.Next() as IFeatureClass) != null)
            {
                featureClasses.Add(featureClass);
            }
            CommonUtils.ReleaseComObject(featureClassDatasets);
            return featureClasses;
        }

        /// <summary>
        /// Works on the given classes, or on every feature class in the workspace when the list is
        /// null; grids come from the classes' own features alone.
        /// </summary>
        public void UpdateModelSpatialIndex2(IFogStructure structure, IList<IFeatureClass> featureClasses = null)
        {
            if (structure == null) throw new ArgumentNullException("structure");
            Structure = structure;

            IWorkspace workspace = Structure.Workspace;
            if (workspace == null) return;

            if (ProgressBar == null) ProgressBar = new DummyProgressBar();

            if (featureClasses == null)
                featureClasses = GetModelDatabaseFeautureClasses();

            PrepareProgressDialogForSpatialIndex(featureClasses);            

            IEnumerable<MapBinding> mapBindings = CollectExistingMapBindings(workspace);
            
            foreach (IFeatureClass featureClass in featureClasses)
            {
                string featureClassName = featureClass.GetFeatureClassName();
                IFogElement element = Structure.GetElementByDatabaseName(featureClassName);
                ProgressBar.Message = string.Format(Resources.CREATING_SPATIAL_INDEX_TEMPLATE, 
                    element != null && !string.IsNullOrEmpty(element.LayerName) 
                    ? element.LayerName 
                    : featureClassName);

                if (FogTabularDataDestinctor.Default.IsTabularDataClass(featureClass))
                {
                    DropSpatialIndex(featureClass);
                    ProgressBar.Step();
                    continue;
                }

                IGeoDataset geoDataset = (IGeoDataset)featureClass;
                if (geoDataset.Extent == null || geoDataset.Extent.IsEmpty)
                {
                    ProgressBar.Step();
                    continue;
                }

                featureClass.UpdateFeatureClassExtent();

                // Uses the whole-extent rule of the two-argument version, but with no added
                // extent.
                double gridSize = CalculateOptimalIndexGridSize2(featureClass);                
                
                if (gridSize > 0)
                {
                    DropSpatialIndex(featureClass);
                    ChangeSpatialIndex(featureClass, gridSize);
                }

                ProgressBar.Step();
            }

            RebindLayersToDatasets(mapBindings, (IFeatureWorkspace)workspace);
            ProgressBar.CoverRest();
        }

        /// <summary>
        /// Grid size here rests only on the largest envelope side; the overall extent is not
        /// considered.
        /// </summary>
        public void UpdateModelSpatialIndex(IFogStructure structure)
        {
            if (structure == null) throw new ArgumentNullException("structure");
            Structure = structure;

            IWorkspace workspace = Structure.Workspace;
            if (workspace == null) return;
            if (ProgressBar == null) ProgressBar = new DummyProgressBar();

            IEnumDataset featureClassDatasets = workspace.get_Datasets(esriDatasetType.esriDTFeatureClass);
            PrepareProgressDialogForSpatialIndex(featureClassDatasets);

            IEnumerable<MapBinding> mapBindings = CollectExistingMapBindings(workspace);
            featureClassDatasets.Reset();
            IFeatureClass featureClass;

            while ((featureClass = featureClassDatasets.Next() as IFeatureClass) != null)
            {
                string featureClassName = featureClass.GetFeatureClassName();
                IFogElement element = Structure.GetElementByDatabaseName(featureClassName);
                ProgressBar.Message = string.Format(Resources.CREATING_SPATIAL_INDEX_TEMPLATE,
                    element != null && !string.IsNullOrEmpty(element.LayerName)
                    ? element.LayerName
                    : featureClassName);

                if (FogTabularDataDestinctor.Default.IsTabularDataClass(featureClass))
                {
                    DropSpatialIndex(featureClass);
                    ProgressBar.Step();
                    continue;
                }

                IGeoDataset geoDataset = (IGeoDataset)featureClass;
                if (geoDataset.Extent == null || geoDataset.Extent.IsEmpty)
                {
                    ProgressBar.Step();
                    continue;
                }

                featureClass.UpdateFeatureClassExtent();

                double gridSize = CalculateOptimalIndexGridSize(featureClass);
                if (gridSize > 0)
                {
                    DropSpatialIndex(featureClass);
                    ChangeSpatialIndex(featureClass, gridSize);
                }

                ProgressBar.Step();
            }

            RebindLayersToDatasets(mapBindings, (IFeatureWorkspace)workspace);
            CommonUtils.ReleaseComObject(featureClassDatasets);

            ProgressBar.CoverRest();
        }

        /// <summary>
        /// Drops the shape index of each listed class, tabular or not, and adds none back.
        /// </summary>
        public void DropModelSpatialIndex(IFogStructure structure, IList<IFeatureClass> featureClasses = null)
        {
            if (structure == null) throw new ArgumentNullException("structure");
            Structure = structure;

            IWorkspace workspace = Structure.Workspace;
            if (workspace == null) return;
            if (ProgressBar == null) ProgressBar = new DummyProgressBar();

            if (featureClasses == null)
                featureClasses = GetModelDatabaseFeautureClasses();

            PrepareProgressDialogForSpatialIndex(featureClasses);
            
            IEnumerable<MapBinding> mapBindings = CollectExistingMapBindings(workspace);

            foreach (IFeatureClass featureClass in featureClasses)
            {
                string featureClassName = featureClass.GetFeatureClassName();
                IFogElement element = Structure.GetElementByDatabaseName(featureClassName);
                ProgressBar.Message = string.Format(Resources.RESETING_SPATIAL_INDEX_TEMPLATE, 
                    element != null && !string.IsNullOrEmpty(element.LayerName) 
                    ? element.LayerName 
                    : featureClassName);

                // Classes with no index on the shape field return early inside DropSpatialIndex,
                // so they cost only a lookup.
                DropSpatialIndex(featureClass);
                ProgressBar.Step();
            }

            RebindLayersToDatasets(mapBindings, (IFeatureWorkspace)workspace);
            ProgressBar.CoverRest();
        }

        /// <summary>
        /// The exclusive schema lock is held for the whole call, including the early return when
        /// the shape field has no index.
        /// </summary>
        public void DropSpatialIndex(IFeatureClass featureClass)
        {
            using (FogExclusiveSchemaLocker schemaLocker = new FogExclusiveSchemaLocker(featureClass))
            {
                IEnumIndex enumIndex =
                    featureClass.Indexes.FindIndexesByFieldName(featureClass.ShapeFieldName);
                // Only whether the enumerator yields any index matters; the index itself is not
                // used.
                if (enumIndex.Next() == null)
                {
                    return;
                }

                IDataset dataset = (IDataset)featureClass;

                // AddOutputsToMap is off so the tool run leaves the map untouched; the workspace
                // environment points at the class's own workspace path.
                Geoprocessor gp = new Geoprocessor
                                      {
                                          AddOutputsToMap = false,
                                      };
                gp.SetEnvironmentValue("workspace", dataset.Workspace.PathName);

                RemoveSpatialIndex removeSpatialIndex = new RemoveSpatialIndex
                                                            {
                                                                in_features = featureClass
                                                            };

                gp.Execute(removeSpatialIndex, null);
            }
        }

        /// <summary>
        /// Builds a one-level grid: grid1 is the only level, and grids 2 and 3 are sent as 0.
        /// Callers drop the old index first.
        /// </summary>
        public void ChangeSpatialIndex(IFeatureClass featureClass, double grid1)
        {
            using (FogExclusiveSchemaLocker schemaLocker = new FogExclusiveSchemaLocker(featureClass))
            {
                IDataset dataset = (IDataset)featureClass;

                Geoprocessor geoprocessor = new Geoprocessor
                {
                    AddOutputsToMap = false,
                };
                geoprocessor.SetEnvironmentValue("workspace", dataset.Workspace.PathName);

                AddSpatialIndex addSpatialIndex = new AddSpatialIndex
                {
                    in_features = featureClass,
                    spatial_grid_1 = grid1,
                    spatial_grid_2 = 0,
                    spatial_grid_3 = 0
                };

                geoprocessor.Execute(addSpatialIndex, null);
            }
        }


        /// <summary>
        /// Example: a largest envelope side of 500 gives 500 / 10 = 50, unless the spatial
        /// reference minimum is larger. With no usable shapes MaxExtentSize stays at -1, and the
        /// max of -0.1 and the minimum returns the minimum.
        /// </summary>
        private double CalculateOptimalIndexGridSize(IFeatureClass featureClass)
        {
            double minimumSpatialIndexGridSize = featureClass.GetSpatialReference().GetMinimumIndexGridSize();
            FeatureClassExtentAnalysisResult extentCalculationResult = AnalyzeFeatureExtent(featureClass);

            if (extentCalculationResult.MaxExtentSize == double.MaxValue)
            {
                return minimumSpatialIndexGridSize;
            }
            return Math.Max(extentCalculationResult.MaxExtentSize / 10, minimumSpatialIndexGridSize);
        }

        

        /// <summary>
        /// Example: after the merge, max side 400 and min side 100 give (400 + 100) / 10 = 50. An
        /// extent of 20000 wide by 8000 high gives max(80, 200) = 200. The result is 200, so on
        /// widely spread data the overall extent wins.
        /// </summary>
        private double CalculateOptimalIndexGridSize(IFeatureClass featureClass, FeatureClassExtentAnalysisResult additionalExtent)
        {
            double minimumSpatialIndexGridSize = featureClass.GetSpatialReference().GetMinimumIndexGridSize();
            FeatureClassExtentAnalysisResult extentCalculationResult = AnalyzeFeatureExtent(featureClass);
            // The merge happens after AnalyzeFeatureExtent has called UpdateExtent; otherwise the
            // union would be overwritten.
            extentCalculationResult.Append(additionalExtent);

            // MinExtentSize still at its MaxValue start means neither source registered an
            // envelope, so the spatial reference minimum is used.
            if (extentCalculationResult.MinExtentSize == double.MaxValue || extentCalculationResult.Extent.IsNullOrEmpty())
            {
                return minimumSpatialIndexGridSize;
            }

            // The size term is floored at the minimum grid; the extent term below is not, and the
            // final Max keeps the larger of the two.
            double gridSizeByLargestGeometryExtent = Math.Max(
                (extentCalculationResult.MaxExtentSize + extentCalculationResult.MinExtentSize) / 10, 
                minimumSpatialIndexGridSize);

            double gridSizeByExtentGeometryExtent = Math.Max(
                extentCalculationResult.Extent.Height / 100, 
                extentCalculationResult.Extent.Width / 100);

            return Math.Max(gridSizeByLargestGeometryExtent, gridSizeByExtentGeometryExtent);
        }

        /// <summary>
        /// Same formula as the overload with an added extent, minus the merge: a tenth of (largest
        /// side + smallest side), against a hundredth of the larger side of the whole extent.
        /// </summary>
        private double CalculateOptimalIndexGridSize2(IFeatureClass featureClass)
        {
            double minimumSpatialIndexGridSize = featureClass.GetSpatialReference().GetMinimumIndexGridSize();
            FeatureClassExtentAnalysisResult extentCalculationResult = AnalyzeFeatureExtent(featureClass);

            if (extentCalculationResult.MinExtentSize == double.MaxValue || extentCalculationResult.Extent.IsNullOrEmpty())
            {
                return minimumSpatialIndexGridSize;
            }

            double gridSizeByLargestGeometryExtent = Math.Max(
                (extentCalculationResult.MaxExtentSize + extentCalculationResult.MinExtentSize) / 10, 
                minimumSpatialIndexGridSize);

            double gridSizeByExtentGeometryExtent = Math.Max(
                extentCalculationResult.Extent.Height / 100, 
                extentCalculationResult.Extent.Width / 100);

            return Math.Max(gridSizeByLargestGeometryExtent, gridSizeByExtentGeometryExtent);
        }

        /// <summary>
        /// Reads every feature's shape through a search cursor and collects envelope bounds and
        /// side sizes; Extent is filled only at the end by UpdateExtent.
        /// </summary>
        private static FeatureClassExtentAnalysisResult AnalyzeFeatureExtent(IFeatureClass featureClass)
        {
            FeatureClassExtentAnalysisResult extentCalculationResult = new FeatureClassExtentAnalysisResult();            

            // Only the OID and shape fields are fetched, which keeps the full scan lighter.
            IQueryFilter queryFilter = new QueryFilterClass();
            queryFilter.AddField(featureClass.OIDFieldName);
            queryFilter.AddField(featureClass.ShapeFieldName);

            int featureCount = featureClass.GetFeatureCount();            
            using (FOGCursor cursor = FOGCursor.MakeSearchCursor(featureClass, queryFilter, true))
            {
                foreach (IFeature feature in cursor.Features)
                {
                    if (featureCount > Int32.MaxValue) break;

                    // Null or empty shapes add nothing to the bounds or to the size stats.
                    if (feature.Shape.IsNullOrEmpty()) continue;

                    IEnvelope envelope = feature.Shape.Envelope;
                    extentCalculationResult.AddExtent(envelope);
                }
            }            
            CommonUtils.ReleaseComObject(queryFilter);
            // Turns the gathered bounds into Extent; if no shape was added, Extent stays null.
            extentCalculationResult.UpdateExtent();
            return extentCalculationResult;
        }


        /// <summary>
        /// Leaves the enumeration at its end; callers that go on using it must Reset it.
        /// </summary>
        private void PrepareProgressDialogForSpatialIndex(IEnumDataset datasetEnumeration)
        {
            int nFeatureClassCount = 0;
            datasetEnumeration.Reset();
            while ((datasetEnumeration.Next() as IFeatureClass) != null)
            {
                nFeatureClassCount++;
            }
            ProgressBar.Initialize(Resources.ADJUSTING_SPATIAL_INDEX, nFeatureClassCount);
        }

        /// <summary>
        /// The list overload needs no walk: the progress range is just the list count.
        /// </summary>
        private void PrepareProgressDialogForSpatialIndex(IList<IFeatureClass> featureClasses)
        {
            ProgressBar.Initialize(Resources.ADJUSTING_SPATIAL_INDEX, featureClasses.Count);
        }

        #endregion Update spatial index

        #region Supporting classes
        
        /// <summary>
        /// Layer state captured before the index change and put back after rebinding.
        /// </summary>
        private class LayerToDatasetBinding
        {
            public IFeatureLayer Layer { get; set; }
            public string DatasetName { get; set; }
            public bool Selectable { get; set; }

            public IRelationshipClass RelationshipClass { get; set; }
            public esriJoinType JoinType { get; set; }

            public string DefinitionExpression { get; set; }
            public IFeatureRenderer Renderer { get; set; }
        }

        /// <summary>
        /// Groups the captured layer bindings by the map that holds them.
        /// </summary>
        private class MapBinding
        {
            public MapBinding()
            {
                LayerBindings = new List<LayerToDatasetBinding>();
            }

            public IMap Map { get; set; }

            public IList<LayerToDatasetBinding> LayerBindings { get; private set; }
        }
        #endregion Supporting classes


        #region Layer bindings

        /// <summary>
        /// Returns one MapBinding per map in the document, including maps with no matching layers;
        /// it is empty when Context is null.
        /// </summary>
        private IEnumerable<MapBinding> CollectExistingMapBindings(IWorkspace bindingWorkspace)
        {
            List<MapBinding> binding = new List<MapBinding>();
            if (Context == null) return binding;

            for (int mapIdx = 0; mapIdx < Context.MxDocument.Maps.Count; mapIdx++)
            {
                IMap map = Context.MxDocument.Maps[mapIdx];
                MapBinding mapBinding = new MapBinding { Map = map };
                binding.Add(mapBinding);

                IEnumerable<IFeatureLayer> layers = map
                    .GetLayers(ArcMapLayerType.Feature)
                    .OfType<IFeatureLayer>()
                    .Where(layer => layer.Valid && layer.FeatureClass != null);

                foreach (IFeatureLayer layer in layers)
                {
                    IDataset layerDataset = (IDataset)layer.FeatureClass;

                    // Layers whose data comes from any other workspace are not recorded, so
                    // rebinding never touches them.
                    if (!GdbUtils.Equals(layerDataset.Workspace, bindingWorkspace)) continue;

                    
                    LayerToDatasetBinding datasetBinding = new LayerToDatasetBinding
                    {
                        Layer = layer,
                        DatasetName = layerDataset.Name,
                        Selectable = layer.Selectable,
                    };

                    // Each optional interface is tested on its own, so a layer lacking one still
                    // records the other settings.
                    IDisplayRelationshipClass displayRelationshipClassLayer = layer as IDisplayRelationshipClass;
                    if (displayRelationshipClassLayer != null)
                    {
                        datasetBinding.JoinType = displayRelationshipClassLayer.JoinType;
                        datasetBinding.RelationshipClass = displayRelationshipClassLayer.RelationshipClass;
                    }

                    IFeatureLayerDefinition featureLayerDefinition = layer as IFeatureLayerDefinition;
                    if (featureLayerDefinition != null)
                    {
                        datasetBinding.DefinitionExpression = featureLayerDefinition.DefinitionExpression;
                    }

                    IGeoFeatureLayer geoFeatureLayer = layer as IGeoFeatureLayer;
                    if (geoFeatureLayer != null)
                    {
                        datasetBinding.Renderer = geoFeatureLayer.Renderer;
                    }
                    mapBinding.LayerBindings.Add(datasetBinding);
                }
            }
            return binding;
        }

        /// <summary>
        /// Reopens each recorded class by its saved name from the workspace, assigns it to the
        /// layer, then reapplies selectability, join, definition query and renderer.
        /// </summary>
        private void RebindLayersToDatasets(IEnumerable<MapBinding> documentBinding,
            IFeatureWorkspace bindingWorkspace)
        {
            foreach (MapBinding mapBinding in documentBinding)
            {
                foreach (LayerToDatasetBinding datasetBinding in mapBinding.LayerBindings)
                {
                    datasetBinding.Layer.FeatureClass =
                        bindingWorkspace.OpenFeatureClass(datasetBinding.DatasetName);

                    datasetBinding.Layer.Selectable = datasetBinding.Selectable;

                    if (datasetBinding.RelationshipClass != null)
                    {
                        IDisplayRelationshipClass displayRelationshipClassLayer = datasetBinding.Layer as IDisplayRelationshipClass;
                        if (displayRelationshipClassLayer != null)
                        {
                            displayRelationshipClassLayer.DisplayRelationshipClass(datasetBinding.RelationshipClass, datasetBinding.JoinType);
                        }
                    }

                    IFeatureLayerDefinition featureLayerDefinition = datasetBinding.Layer as IFeatureLayerDefinition;
                    if (featureLayerDefinition != null)
                    {
                        if (datasetBinding.RelationshipClass != null)
                        {
                            featureLayerDefinition.RelationshipClass = datasetBinding.RelationshipClass;
                        }
                        // Written back even when the saved value is null, so the layer ends with
                        // exactly the query it had when captured.
                        featureLayerDefinition.DefinitionExpression = datasetBinding.DefinitionExpression;
                    }
                    IGeoFeatureLayer geoFeatureLayer = datasetBinding.Layer as IGeoFeatureLayer;
                    // A null saved renderer leaves whatever renderer the layer has after
                    // rebinding.
                    if (geoFeatureLayer != null && datasetBinding.Renderer != null)
                    {
                        geoFeatureLayer.Renderer = datasetBinding.Renderer;
                    }
                }
            }
        }

        #endregion Layer bindings
    }


    /// <summary>
    /// Gathers the overall bounds of many envelopes plus the largest longer side and the smallest
    /// shorter side among them.
    /// </summary>
    public class FeatureClassExtentAnalysisResult
    {
        /// <summary>
        /// Start values (MaxValue for mins, most negative double for maxes) make the first Math.Min
        /// or Math.Max take the real coordinate.
        /// </summary>
        private double m_xMin = Double.MaxValue;
        private double m_xMax = Double.MinValue;
        private double m_yMin = Double.MaxValue;
        private double m_yMax = Double.MinValue;

        /// <summary>
        /// MaxExtentSize starts at -1 and MinExtentSize at MaxValue, so callers can tell that no
        /// envelope was registered.
        /// </summary>
        public FeatureClassExtentAnalysisResult()
        {
            MaxExtentSize = -1;
            MinExtentSize = Double.MaxValue;
        }

        public double MaxExtentSize { get; set; }
        public double MinExtentSize { get; set; }
        public IEnvelope Extent { get; private set; }

        /// <summary>
        /// Updates only the private bounds and size stats; Extent holds no coordinates until
        /// UpdateExtent.
        /// </summary>
        public void AddExtent(IEnvelope extent)
        {
            if (extent.IsNullOrEmpty()) return;
            // The first envelope fixes the spatial reference of Extent; later envelopes are not
            // projected to it.
            if (Extent == null) Extent = new EnvelopeClass { SpatialReference = extent.SpatialReference };
            m_xMin = Math.Min(m_xMin, extent.XMin);
            m_xMax = Math.Max(m_xMax, extent.XMax);
            m_yMin = Math.Min(m_yMin, extent.YMin);
            m_yMax = Math.Max(m_yMax, extent.YMax);

            RegisterFeatureExtent(extent.Width, extent.Height);
        }
        
        /// <summary>
        /// Example: a width of 30 and a height of 10 give 30 as a candidate for MaxExtentSize and
        /// 10 as a candidate for MinExtentSize.
        /// </summary>
        private void RegisterFeatureExtent(double width, double height)
        {
            double maxEnvelopeSize = Math.Max(width, height);
            double minEnvelopeSize = Math.Min(width, height);

            if (maxEnvelopeSize > MaxExtentSize)
            {
                MaxExtentSize = maxEnvelopeSize;
            }

            if (minEnvelopeSize < MinExtentSize)
            {
                MinExtentSize = minEnvelopeSize;
            }
        }

        /// <summary>
        /// Corners may come in any order: x1 = 5 and x2 = 2 give bounds 2 to 5 and a width of 3.
        /// Extent is created with no spatial reference.
        /// </summary>
        public void AddExtent(double x1, double y1, double x2, double y2)
        {
            if (Extent == null) Extent = new EnvelopeClass();

            m_xMin = Math.Min(m_xMin, Math.Min(x1, x2));
            m_xMax = Math.Max(m_xMax, Math.Max(x1, x2));
            m_yMin = Math.Min(m_yMin, Math.Min(y1, y2));
            m_yMax = Math.Max(m_yMax, Math.Max(y1, y2));

            // Absolute differences keep the sizes non-negative whatever the order of the corners.
            RegisterFeatureExtent(Math.Abs(x2 - x1), Math.Abs(y2 - y1));
        }

        /// <summary>
        /// Must follow the last AddExtent call before Extent is read; when nothing was added the
        /// call does nothing.
        /// </summary>
        public void UpdateExtent()
        {
            if (m_xMin != Double.MaxValue)
            {
                Extent.PutCoords(m_xMin, m_yMin, m_xMax, m_yMax);
            }
        }

        /// <summary>
        /// Merges on Extent directly, not the private bounds, so a later UpdateExtent would replace
        /// the union with this instance's own bounds.
        /// </summary>
        public void Append(FeatureClassExtentAnalysisResult otherExtent)
        {
            if (otherExtent.Extent.IsNullOrEmpty()) return;

            // When this result has no extent yet, it takes a copy of the other's extent, so the
            // two never share one envelope.
            if (Extent.IsNullOrEmpty())
            {
                Extent = otherExtent.Extent.CreateCopy();
            }
            else
            {
                // The other extent is projected into this extent's spatial reference before the
                // union, so the merged bounds stay in one coordinate system.
                Extent.Union(otherExtent.Extent.CopyAndProject(Extent.SpatialReference));    
            }
            // The size stats merge only when the other extent is non-empty; the early return above
            // skips them too.
            MaxExtentSize = Math.Max(MaxExtentSize, otherExtent.MaxExtentSize);
            MinExtentSize = Math.Min(MinExtentSize, otherExtent.MinExtentSize);
        }
    }

    /// <summary>
    /// Tells tabular-data feature classes apart by their geometry type alone.
    /// </summary>
    public class FogTabularDataDestinctor
    {
        private static FogTabularDataDestinctor m_destinctorSingleton;

        /// <summary>
        /// Created lazily on first access and reused after that.
        /// </summary>
        public static FogTabularDataDestinctor Default
        {
            get
            {
                if (m_destinctorSingleton == null)
                {
                    m_destinctorSingleton = new FogTabularDataDestinctor();
                }
                return m_destinctorSingleton;
            }
        }

        private FogTabularDataDestinctor()
        {
        }

        #region Methods

        /// <summary>
        /// Any dataset that is not a feature class gives false.
        /// </summary>
        public bool IsTabularDataDataset(IDataset dataset)
        {
            return dataset is IFeatureClass && ((IFeatureClass)dataset).ShapeType == esriGeometryType.esriGeometryMultipoint;
        }

        /// <summary>
        /// A null feature class gives false; otherwise the result is true only for the multipoint
        /// shape type.
        /// </summary>
        public bool IsTabularDataClass(IFeatureClass featureClass)
        {
            return featureClass != null && featureClass.ShapeType == esriGeometryType.esriGeometryMultipoint;
        }

        #endregion Methods
    }
}
