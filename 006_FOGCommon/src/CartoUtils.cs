using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;

namespace FOG.Common
{
    /// <summary>
    /// Collection of extensions methods to work on map, layers etc.
    /// </summary>
    public static class CartoUtils
    {
        #region Map methods

        /// <summary>
        /// Return EnumLayer cursor object based on the layerType, useful to enumerate map layers
        /// </summary>
        /// <param name="map">ArcMap map</param>
        /// <param name="layerType">Type of the layer to be extracted</param>
        /// <returns>Found enum layer or null if not found</returns>
        public static IEnumLayer GetLayerCursor(this IMap map, ArcMapLayerType layerType)
        {
            // test enum validity
            if (!Enum.IsDefined(typeof(ArcMapLayerType), layerType))
                throw new ArgumentException("Unknown layer type", "layerType");

            // An undefined enum value is rejected above, so a null UID here only comes from a
            // failure creating the UIDClass.
            UID layerUid = GetLayerUid(layerType);

            // The second argument asks for layers nested inside group layers as well, not only
            // top-level ones.
            IEnumLayer enumLayer = map.get_Layers(layerUid, true);
            // Reset puts the cursor before the first layer so the first Next call returns the
            // first match.
            enumLayer.Reset();

            return enumLayer;
        }

        private static UID GetLayerUid(ArcMapLayerType layerType)
        {
            string layerStringId;

            // Each case turns the interface GUID into the braced "B" form, which is the string
            // format the UID Value setter takes.
            switch (layerType)
            {
                    //IDataLayer
                case ArcMapLayerType.DataLayer:
                    layerStringId = typeof (IDataLayer).GUID.ToString("B");
                    break;
                    //IFeatureLayer
                case ArcMapLayerType.FeatureLayer:
                    layerStringId = typeof (IFeatureLayer).GUID.ToString("B");
                    break;
                    //IGeoFeatureLayer
                case ArcMapLayerType.GeoFeatureLayer:
                    layerStringId = typeof (IGeoFeatureLayer).GUID.ToString("B");
                    break;
                    //IGraphicsLayer
                case ArcMapLayerType.GraphicsLayer:
                    layerStringId = typeof (IGraphicsLayer).GUID.ToString("B");
                    break;
                    //IGroupLayer
                case ArcMapLayerType.GroupLayer:
                    layerStringId = typeof (IGroupLayer).GUID.ToString("B");
                    break;
                    //All layers
                case ArcMapLayerType.Any:
                    layerStringId = typeof (ILayer).GUID.ToString("B");
                    break;

                default:
                    layerStringId = null;
                    break;
            }

            // Only the default branch leaves the string null; callers then get a null UID.
            if (!string.IsNullOrEmpty(layerStringId))
            {
                try
                {
                    UID layerUid = new UIDClass();
                    layerUid.Value = layerStringId;
                    return layerUid;
                }
                catch (Exception)
                {
                    // A failure creating or filling the COM UID object is swallowed and reported
                    // as null rather than thrown.
                    return null;
                }
            }

            return null;
        }

        /// <summary>
        /// Iterate all map layers
        /// </summary>
        /// <param name="map">Map to iterate layers</param>
        /// <param name="layerType">Type of layers that need to be return</param>
        public static IEnumerable<ILayer> GetLayers(this IMap map, ArcMapLayerType layerType)
        {
            // This check runs only when enumeration starts, because the method is an iterator and
            // its body is deferred.
            if (map == null)
                throw new ArgumentNullException("map");

            IEnumLayer enumLayer = GetLayerCursor(map, layerType);
            if (enumLayer != null)
            {
                // The finally block releases the COM cursor even when the caller stops the foreach
                // early, because disposing the iterator runs it.
                try
                {
                    // Reset again, because GetLayerCursor may have been called and advanced by
                    // another caller before this runs.
                    enumLayer.Reset();
                    ILayer layer;

                    while ((layer = enumLayer.Next()) != null)
                        yield return layer;
                }
                finally
                {
                    CommonUtils.ReleaseComObject(enumLayer);
                }
            }
        }

        /// <summary>
        /// Get workspaces that are loaded as tables and visible on the map.
        /// </summary>
        /// <param name="map">ArcMap map instance</param>
        public static IList<IWorkspace> GetWorkspaces(this IMap map, IWorkspace workspaceToExclude)
        {
            if (map == null)
                throw new ArgumentNullException("map");

            List<IWorkspace> workspaceList = new List<IWorkspace>();
            // Workspaces are deduplicated by PathName, not by reference, since several layers can
            // return distinct COM objects for the same workspace.
            HashSet<string> workspaceSet = new HashSet<string>();

            // Seeding the set with the excluded path keeps that workspace out of the result
            // without a separate check.
            if (workspaceToExclude != null)
                workspaceSet.Add(workspaceToExclude.PathName);

            // Get the workspaces of feature classes used as layers

            IEnumerable<IFeatureLayer2> featureLayers =
                map.GetLayers(ArcMapLayerType.GeoFeatureLayer).OfType<IFeatureLayer2>();

            foreach (IFeatureLayer2 featureLayer in featureLayers)
            {
                // A layer whose FeatureClass is null, as happens with a broken data
                // source, is skipped.
                if (featureLayer.FeatureClass == null)
                    continue;
                IWorkspace workspace = featureLayer.FeatureClass.GetWorkspaceByFeatureClass();
                if (workspace != null && !workspaceSet.Contains(workspace.PathName))
                {
                    workspaceList.Add(workspace);
                    workspaceSet.Add(workspace.PathName);
                }
            }

            // Get the workspaces of tables used as layers
            IStandaloneTableCollection tables = (IStandaloneTableCollection) map;
            // The standalone tables loop adds workspaces after those from feature layers, so the
            // list keeps first-seen order across both sources.
            for (int i = 0; i < tables.StandaloneTableCount; i++)
            {
                IStandaloneTable standaloneTable = tables.get_StandaloneTable(i);
                // A table whose source is missing reports a null Table, and it is skipped.
                if (standaloneTable.Table != null)
                {
                    IWorkspace workspace = standaloneTable.Table.GetWorkspaceByTable();
                    if (workspace != null && !workspaceSet.Contains(workspace.PathName))
                    {
                        workspaceList.Add(workspace);
                        workspaceSet.Add(workspace.PathName);
                    }
                }
            }

            return workspaceList;
        }

        #endregion

        #region FeatureLayer methods

        /// <summary>
        /// Select single feature on the feature layer, see <see cref="SelectFeatures(ESRI.ArcGIS.Carto.IFeatureLayer,System.Collections.Generic.IEnumerable{int},bool)"/>
        /// </summary>
        /// <param name="featureLayer">Input feature layer</param>
        /// <param name="feature">Found single feature to select</param>
        /// <param name="addToExist">If true then add result to existing selection, otherwise clear previous selection</param>
        public static void SelectFeature(this IFeatureLayer featureLayer, IFeature feature, bool addToExist)
        {
            if (featureLayer == null)
                throw new ArgumentNullException("featureLayer");
            if (feature == null)
                throw new ArgumentNullException("feature");

            // The feature is selected by its OID alone, so it must belong to this layer's feature
            // class.
            featureLayer.SelectFeature(feature.OID, addToExist);
        }

        /// <param name="featureLayer">Input feature layer</param>
        /// <param name="oid">Found single feature to select</param>
        /// <param name="addToExist">If true then add result to existing selection, otherwise clear previous selection</param>
        /// <see cref="SelectFeatures(ESRI.ArcGIS.Carto.IFeatureLayer,System.Collections.Generic.IEnumerable{int},bool)"/>
        public static void SelectFeature(this IFeatureLayer featureLayer, int oid, bool addToExist)
        {
            if (featureLayer == null)
                throw new ArgumentNullException("featureLayer");

            featureLayer.SelectFeatures(new[] {oid}, addToExist);
        }

        /// <summary>
        /// Select features or produce error/exception if combinationMethod is not a value of <see cref="esriSelectionResultEnum"/>
        /// </summary>
        /// <param name="featureLayer">Input feature layer</param>
        /// <param name="queryFilter">Query to use</param>
        /// <param name="combinationMethod">Type of selection combination</param>
        /// <param name="justOne">If <c>True</c> then just first found feature will be selected; <c>False</c> otherwise</param>
        public static void SelectFeatures(this IFeatureLayer featureLayer, IQueryFilter queryFilter,
                                          esriSelectionResultEnum combinationMethod, bool justOne)
        {
            if (featureLayer == null)
                throw new ArgumentNullException("featureLayer");

            // A null filter does nothing at all; the existing selection is left unchanged and no
            // event is raised.
            if (queryFilter != null)
            {
                IFeatureSelection featureSelection = (IFeatureSelection) featureLayer;
                // Produce exception if the combinationMethod is not value of esriSelectionResultEnum
                try
                {
                    // SelectionChanged is not called here; callers must raise it themselves if the
                    // display should refresh.
                    featureSelection.SelectFeatures(queryFilter, combinationMethod, justOne);
                }
                catch (System.Runtime.InteropServices.COMException ex)
                {
                    //0x800436EB / -2147220985 = Wrong where clause in the Sql
                    if (ex.ErrorCode == -2147220985)
                        throw new ArgumentException("Wrong where clause in queryFilter: " + queryFilter.WhereClause);
                    else
                        throw;
                }
            }
        }

        /// <summary>
        /// Select the features on the feature layer, see <see cref="SelectFeatures(ESRI.ArcGIS.Carto.IFeatureLayer,System.Collections.Generic.IEnumerable{int},bool)"/>
        /// </summary>
        /// <param name="featureLayer">Input feature layer</param>
        /// <param name="features">Found features to select</param>
        /// <param name="addToExist">If true then add result to existing selection, otherwise clear previous selection</param>
        public static void SelectFeatures(this IFeatureLayer featureLayer,
                                          IEnumerable<IFeature> features,
                                          bool addToExist)
        {
            if (featureLayer == null)
                throw new ArgumentNullException("featureLayer");

            if (features == null)
                throw new ArgumentNullException("features");

            // Features without an OID are dropped silently rather than failing the whole
            // selection.
            IEnumerable<int> oids = features.Where(feature => feature.HasOID).Select(feature => feature.OID);
            featureLayer.SelectFeatures(oids, addToExist);
        }

        /// <summary>
        /// Select the features on the feature layer based on their IDs, see <see cref="SelectFeatures(ESRI.ArcGIS.Carto.IFeatureLayer,ESRI.ArcGIS.Geodatabase.IQueryFilter,esriSelectionResultEnum,bool)"/> for more details
        /// </summary>
        /// <param name="featureLayer">Input feature layer</param>
        /// <param name="featureOids">Found features to select</param>
        /// <param name="addToExist">If true then add result to existing selection (so empty list of <paramref name="featureOids"/> does nothing), otherwise clear previous selection (so empty list of <paramref name="featureOids"/> clears existing selection)</param>
        public static void SelectFeatures(this IFeatureLayer featureLayer, IEnumerable<int> featureOids, bool addToExist)
        {
            if (featureLayer == null)
                throw new ArgumentNullException("featureLayer");
            if (featureOids == null)
                throw new ArgumentNullException("featureOids");

            IFeatureSelection featureSelection = (IFeatureSelection) featureLayer;
            // Clearing comes before adding, so with addToExist false an empty id list leaves the
            // layer with no selection.
            if (!addToExist)
            {
                featureSelection.Clear();
            }
            // The array is materialized once because AddList takes it by ref and the sequence may
            // be lazy.
            int[] featureOidsArray = featureOids.ToArray();
            if (featureOidsArray.Length > 0)
            {
                IGeoDatabaseBridge2 geoDatabaseHelper = new GeoDatabaseHelper();
                // AddList writes the ids straight into the live selection set, so no query runs
                // and ids missing from the class are not checked.
                geoDatabaseHelper.AddList(featureSelection.SelectionSet, ref featureOidsArray);
            }
            if (!addToExist || featureOidsArray.Length > 0)
            {
                // Prevent SelectionChanged event when the featureOidsArray is empty and addToExist is true
                featureSelection.SelectionChanged();
            }
        }

        /// <summary>
        /// Restricts the current selection to the features with the given oids.
        /// In contrast to the SelectFeatures(featureLayer, featureOids) method this does not clear the existing selection first.
        /// </summary>
        /// <param name="featureLayer">Input feature layer</param>
        /// <param name="featureOids">Found features to select</param>
        public static void SelectFeaturesFromExistingSelection(this IFeatureLayer featureLayer, IEnumerable<int> featureOids)
        {
            if (featureLayer == null)
                throw new ArgumentNullException("featureLayer");
            if (featureOids == null)
                throw new ArgumentNullException("featureOids");

            IFeatureSelection featureSelection = (IFeatureSelection) featureLayer;

            // An empty id list gives an empty string, which takes the Clear branch instead of
            // building an invalid IN () clause.
            string sIdOn = FOGCursor.CreateCommaSeparatedList(featureOids, false);
            if (!string.IsNullOrEmpty(sIdOn))
            {
                //Create where clause for selecting features
                IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(String.Empty,
                                                                      String.Format("{0} IN ({1})",
                                                                                    featureLayer.FeatureClass.OIDFieldName,
                                                                                    sIdOn));
                //Select with AND so only features that were previously selected will be selected
                featureSelection.SelectFeatures(queryFilter, esriSelectionResultEnum.esriSelectionResultAnd, false);
                // The filter is released only after SelectFeatures has used it.
                CommonUtils.ReleaseComObject(queryFilter);
            }
            else
            {
                //if no features were selected then clear the selection
                featureSelection.Clear();
            }
            // The event is raised in both branches, since either one may change the selection.
            featureSelection.SelectionChanged();
        }

        /// <summary>
        /// Select the features on the feature layer based on their IDs (string only)
        /// </summary>
        /// <param name="featureLayer">Input feature layer</param>
        /// <param name="idFieldName">Name of ID field</param>
        /// <param name="featureIds">Found features to select</param>
        /// <param name="addToExist">If true then add result to existing selection, otherwise clear previous selection</param>
        public static void SelectFeatures(this IFeatureLayer featureLayer, 
            string idFieldName, 
            IEnumerable<string> featureIds, 
            bool addToExist)
        {
            if (featureLayer == null)
                throw new ArgumentNullException("featureLayer");
            if (idFieldName == null)
                throw new ArgumentNullException("idFieldName");
            if (featureIds == null)
                throw new ArgumentNullException("featureIds");

            IFeatureSelection featureSelection = (IFeatureSelection) featureLayer;
           
            if (!addToExist)
            {
                featureSelection.Clear();
            }

            // The list is materialized so the Any calls below do not enumerate a lazy source
            // twice.
            featureIds = featureIds.ToList();
            if (featureIds.Any())
            {
                // On a joined layer an unqualified name can match columns in both tables, so it is
                // prefixed with the feature class name.
                idFieldName = QualifyFieldNameIfRequired(idFieldName, featureLayer);
                IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(string.Empty,
                    FogQueryConstructor.IdFieldInList(idFieldName, featureIds));

                // After the Clear above, the New and Add methods give the same result when
                // addToExist is false.
                esriSelectionResultEnum method = addToExist ? esriSelectionResultEnum.esriSelectionResultAdd : esriSelectionResultEnum.esriSelectionResultNew;
                featureSelection.SelectFeatures(queryFilter, method, false);
                queryFilter.ReleaseComObject();
            }

            if (!addToExist || featureIds.Any())
            {
                // Prevent SelectionChanged event when featureIds is empty and addToExist is true
                featureSelection.SelectionChanged();
            }
        }

        private static string QualifyFieldNameIfRequired(string fieldName, IFeatureLayer featureLayer)
        {
            // A layer without a data source is left unqualified, because its workspace cannot be
            // queried for SQL syntax.
            if (featureLayer.FeatureClass == null)
            {
                return fieldName;
            }
            if (!featureLayer.HasJoin())
            {
                return fieldName;
            }
            ISQLSyntax sqlSyntax = (ISQLSyntax)((IDataset)featureLayer.FeatureClass).Workspace;
            string dbName;
            string ownerName;
            string tableName;
            string columnName;
            sqlSyntax.ParseColumnName(fieldName, out dbName, out ownerName, out tableName, out columnName);
            // A non-empty table part means the caller already qualified the name, and qualifying
            // it again would produce an invalid column.
            if (!string.IsNullOrEmpty(tableName))
            {
                // Assume already qualified
                return fieldName;
            }
            return sqlSyntax.QualifyColumnName(featureLayer.FeatureClass.GetFeatureClassName(), fieldName);
        }

        /// <summary>
        /// Determines whether the feature layer has a join applied.
        /// </summary>
        /// <param name="featureLayer">The feature layer.</param>
        /// <returns>
        /// <c>true</c> if the feature layer has a join; otherwise, <c>false</c>.
        /// </returns>
        public static bool HasJoin(this IFeatureLayer featureLayer)
        {
            bool isJoined = false;
            IFeatureLayerDefinition2 featureLayerDefinition2 = featureLayer as IFeatureLayerDefinition2;
            if (featureLayerDefinition2 != null)
            {
                // The layer counts as joined only when its definition carries a relationship
                // class.
                isJoined = featureLayerDefinition2.RelationshipClass != null;
            }
            return isJoined;
        }

        /// <summary>
        /// Select the features based on spatial filter. Checks if combination is compatible with 
        /// existing selection, it later invokes <see cref="SelectFeatures(ESRI.ArcGIS.Carto.IFeatureLayer,ESRI.ArcGIS.Geometry.IGeometry,esriSelectionResultEnum)"/>
        /// </summary>
        /// <param name="featureLayer">Input feature layer</param>
        /// <param name="geometry">Geometry used to select the features, could be null if just clearing selection</param>
        /// <param name="addToExist">
        /// If true then add result to existing selection.
        /// If false then clear any previous selection when <paramref name="geometry"/> is null,
        /// or clear previous selectionss.
        /// </param>
        public static void SelectFeatures(this IFeatureLayer featureLayer, IGeometry geometry, bool addToExist)
        {
            SelectFeatures(featureLayer, geometry, addToExist, esriSpatialRelEnum.esriSpatialRelIntersects);
        }

        public static void SelectFeatures(this IFeatureLayer featureLayer,
           IGeometry geometry, 
           bool addToExist, 
           esriSpatialRelEnum spatialRelation)
        {
            if (featureLayer == null)
                throw new ArgumentNullException("featureLayer");

            // The as cast gives null for a layer without selection support, and the next use then
            // throws NullReferenceException.
            IFeatureSelection featureSelection =
                featureLayer as IFeatureSelection;

            // A null geometry with addToExist true changes nothing, but SelectionChanged below
            // still fires.
            if (geometry == null && !addToExist)
            {
                featureSelection.Clear();
            }
            else if (geometry != null)
            {
                IQueryFilter qf = GdbUtils.CreateSpatialFilter(String.Empty,
                    String.Empty, geometry,
                    featureLayer.FeatureClass.ShapeFieldName,
                    spatialRelation);

                featureSelection.SelectFeatures(qf,
                    addToExist? 
                        esriSelectionResultEnum.esriSelectionResultAdd 
                        : esriSelectionResultEnum.esriSelectionResultNew, false);
                qf.ReleaseComObject();
            }
            featureSelection.SelectionChanged();
        }
            
        /// <summary>
        /// Select from inputFeatureLayer the features inside of the features of the filterFeatureClass
        /// </summary>
        /// <param name="inputFeatureLayer">The features to select</param>
        /// <param name="filterFeatureClass">The features whose shapes filter the input features</param>
        /// <param name="spatialRelation">Spatial relation used to select the input features</param>
        public static void SelectFeaturesInsideFeatureClass(this IFeatureLayer inputFeatureLayer, 
            IFeatureClass filterFeatureClass, 
            esriSpatialRelEnum spatialRelation)
        {
            IFeatureSelection inputFeatureSelection = inputFeatureLayer as IFeatureSelection;
            if (inputFeatureSelection == null) return;

            // The selection is cleared once, and each filter shape is then added with the union
            // method, so the result is every input feature related to any filter feature.
            inputFeatureSelection.Clear();

            // A recycling cursor is not used, so each Shape stays valid while its selection call
            // runs.
            IFeatureCursor featureCursor = filterFeatureClass.Search(null, false);
            IFeature filterFeature = featureCursor.NextFeature();
            while (filterFeature != null)
            {
                IGeometry filterGeom = filterFeature.Shape;
                // Each call raises SelectionChanged, once per filter feature; with no filter
                // features the selection stays cleared and no event fires.
                inputFeatureLayer.SelectFeatures(filterGeom, true, spatialRelation);
                filterFeature = featureCursor.NextFeature();
            }
            CommonUtils.ReleaseComObject(featureCursor);
        }

        /// <summary>
        /// Select the features on the feature layer that intersect the geometry
        /// </summary>
        /// <param name="featureLayer">Input feature layer</param>
        /// <param name="geometry">Geometry used to select the features</param>
        /// <param name="combinationMethod">Type of selection combination</param>
        public static void SelectFeatures(this IFeatureLayer featureLayer, IGeometry geometry,
                                          esriSelectionResultEnum combinationMethod)
        {
            if (featureLayer == null)
                throw new ArgumentNullException("featureLayer");
            if (geometry == null)
                throw new ArgumentNullException("geometry");

            IFeatureSelection featureSelection = (IFeatureSelection) featureLayer;

            IQueryFilter spatialFilter = GdbUtils.CreateSpatialFilter(String.Empty, String.Empty, geometry, featureLayer.FeatureClass.ShapeFieldName,
                                                                 esriSpatialRelEnum.esriSpatialRelIntersects);

            featureSelection.SelectFeatures(spatialFilter, combinationMethod, false);
            // The event is raised before the filter is released; the order of the two does not
            // affect the selection.
            featureSelection.SelectionChanged();

            spatialFilter.ReleaseComObject();
        }


        /// <summary>
        /// Clears the selection on the feature layer.
        /// </summary>
        /// <param name="featureLayer">The feature layer.</param>
        public static void ClearSelection(this IFeatureLayer featureLayer)
        {
            if (featureLayer == null)
                throw new ArgumentNullException("featureLayer");

            IFeatureSelection featureSelection = (IFeatureSelection) featureLayer;
            featureSelection.Clear();
            featureSelection.SelectionChanged();
        }

        /// <summary>
        /// De-selects selection on the feature (layer) - see <see cref="DeselectFeatures(ESRI.ArcGIS.Carto.IFeatureLayer,System.Collections.Generic.IEnumerable{int})"/>
        /// </summary>
        public static void DeselectFeature(this IFeatureLayer featureLayer, int oid)
        {
            if (featureLayer == null)
                throw new ArgumentNullException("featureLayer");

            featureLayer.DeselectFeatures(new[] {oid});
        }

        /// <summary>
        /// Clears selection on the features - see <see cref="DeselectFeatures(ESRI.ArcGIS.Carto.IFeatureLayer,System.Collections.Generic.IEnumerable{int})"/>
        /// </summary>
        public static void DeselectFeatures(this IFeatureLayer featureLayer, IEnumerable<IFeature> features)
        {
            if (featureLayer == null)
                throw new ArgumentNullException("featureLayer");

            if (features == null)
                throw new ArgumentNullException("features");

            IEnumerable<int> oids = features.Where(feature => feature.HasOID).Select(feature => feature.OID);
            featureLayer.DeselectFeatures(oids);
        }

        /// <summary>
        /// De-selects selection on the feature (layer) based on their OIDs
        /// </summary>
        /// <param name="featureLayer">Input feature layer</param>
        /// <param name="featureOids">Found features to deselect</param>
        public static void DeselectFeatures(this IFeatureLayer featureLayer, IEnumerable<int> featureOids)
        {
            if (featureLayer == null)
                throw new ArgumentNullException("featureLayer");
            if (featureOids == null)
                throw new ArgumentNullException("featureOids");

            // An empty list skips the event entirely, so deselecting nothing never triggers
            // listeners.
            int[] featureOidsArray = featureOids.ToArray();
            if (featureOidsArray.Length > 0)
            {
                IFeatureSelection featureSelection = (IFeatureSelection) featureLayer;

                IGeoDatabaseBridge2 geoDatabaseHelper = new GeoDatabaseHelper();
                // RemoveList changes the live set directly; ids that are not selected are passed
                // along to it as given.
                geoDatabaseHelper.RemoveList(featureSelection.SelectionSet, ref featureOidsArray);
                featureSelection.SelectionChanged();
            }
        }

        /// <summary>
        /// Check current self if has any features, if the selection is empty then return <c>False</c>.
        /// </summary>
        /// <param name="featureLayer">Input feature layer</param>
        /// <param name="queryFilter">Query that will be applied to the search</param>
        public static bool HasNotEmptySelection(this IFeatureLayer featureLayer, IQueryFilter queryFilter)
        {
            if (featureLayer == null)
                throw new ArgumentNullException("featureLayer");

            try
            {
                // The cursor is limited to the current selection and read-only; fetching one row
                // is enough to know the selection is not empty.
                using (FOGCursor fogCursor = FOGCursor.MakeSearchCursor(featureLayer, queryFilter, true, CursorOptions.ReadOnly))
                {
                    return fogCursor.GetNext();
                }
            }
            catch (Exception)
            {
                // DB / SDE connection can disappear etc.
                return false;
            }
        }

        /// <summary>
        /// Check current self if has any features, if the selection is empty then return <c>False</c>.
        /// </summary>
        /// <param name="featureLayer">Input feature layer</param>
        public static bool HasNotEmptySelection(this IFeatureLayer featureLayer)
        {
            if (featureLayer == null)
                throw new ArgumentNullException("featureLayer");

            return featureLayer.GetSelectedFeatureCount() > 0;
        }

        /// <summary>
        /// Get the number of selected features in the feature layer.
        /// </summary>
        /// <param name="featureLayer">
        /// The feature layer to use.
        /// </param>
        /// <returns>
        /// The number of selected features.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// If <paramref name="featureLayer"/> is null.
        /// </exception>
        public static int GetSelectedFeatureCount(this IFeatureLayer featureLayer)
        {
            if (featureLayer == null)
            {
                throw new ArgumentNullException("featureLayer");
            }
            IFeatureSelection featureSelection = (IFeatureSelection) featureLayer;
            // A layer that has never been selected can report a null SelectionSet, which counts as
            // zero.
            return featureSelection.SelectionSet == null ? 0 : featureSelection.SelectionSet.Count;
        }

        /// <summary>
        /// Get the object IDs (as ints) of the selected features in the specified feature layer.
        /// </summary>
        /// <param name="featureLayer">
        /// The feature layer to use.
        /// </param>
        /// <returns>
        /// The object IDs of the selected features.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// If <paramref name="featureLayer"/> is null.
        /// </exception>
        public static IEnumerable<int> GetSelectedOids(this IFeatureLayer featureLayer)
        {
            if (featureLayer == null)
            {
                throw new ArgumentNullException("featureLayer");
            }
            // The null start lets finally release safely if getting the SelectionSet throws before
            // the enumerator exists.
            IEnumIDs enumSelection = null;
            try
            {
                ISelectionSet selection = ((IFeatureSelection) featureLayer).SelectionSet;
                enumSelection = selection.IDs;
                enumSelection.Reset();
                // Enumeration ends at the first negative id, which is how the IDs enumerator
                // reports the end of the set.
                for (int oid = enumSelection.Next(); oid >= 0; oid = enumSelection.Next())
                {
                    yield return oid;
                }
            }
            finally
            {
                CommonUtils.ReleaseComObject(enumSelection);
            }
        }

        #endregion

        /// <summary>
        /// Determines whether this instance has the same name and Datasource.
        /// </summary>
        /// <param name="featureLayer1">The object to compare with.</param>
        /// <param name="featureLayer2">The object to compare to.</param>
        /// <returns>
        ///   <c>true</c> if the specified <paramref name="featureLayer2"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public static bool Equals(IFeatureLayer featureLayer1, IFeatureLayer featureLayer2)
        {
            // Either argument being null gives false, so two nulls are not equal.
            return featureLayer1 != null && featureLayer2 != null && featureLayer1.Name == featureLayer2.Name &&
                   GdbUtils.Equals(featureLayer1.FeatureClass, featureLayer2.FeatureClass);
        }

        /// <summary>
        /// Return the display field name of the layer
        /// </summary>
        /// <param name="featureLayer">Input feature layer</param>
        /// <returns>Display field name</returns>
        public static string GetDisplayFieldName(this IFeatureLayer featureLayer)
        {
            if (featureLayer == null)
                throw new ArgumentNullException("featureLayer");
            return ((IFeatureLayer2) featureLayer).DisplayField;
        }

        /// <summary>
        /// The visible and expanded values only set the initial state; the layer is not added to
        /// any map.
        /// </summary>
        public static IGroupLayer CreateGroupLayer(string groupLayerName, bool visible, bool expanded)
        {
            if (groupLayerName == null)
                throw new ArgumentNullException("groupLayerName");

            IGroupLayer groupLayer = new GroupLayer
                {
                    Name = groupLayerName,
                    Visible = visible,
                    Expanded = expanded
                };

            return groupLayer;
        }

        /// <summary>
        /// Creates a new feature layer with the given name for the specified feature class
        /// </summary>
        /// <param name="featureClass">feature class instance
        /// The name of the new feature layer is set to the alias name of the feature class</param>
        /// <returns>
        /// A new feature layer.
        /// </returns>
        public static IFeatureLayer CreateFeatureLayer(IFeatureClass featureClass)
        {
            return CreateFeatureLayer(featureClass.AliasName, featureClass);
        }

        /// <summary>
        /// Creates a new feature layer with the given name for the specified feature class
        /// </summary>
        /// <param name="featureLayerName">Desirable name of created feature layer</param>
        /// <param name="featureClass">feature class instance</param>
        /// <returns>A new feature layer.</returns>
        public static IFeatureLayer CreateFeatureLayer(string featureLayerName, IFeatureClass featureClass)
        {
            if (featureLayerName == null)
                throw new ArgumentNullException("featureLayerName");

            IFeatureLayer featureLayer;
            try
            {
                // The renderer is set before FeatureClass is assigned; both only need the shape
                // type, which comes from the class passed in.
                featureLayer = new FeatureLayer();
                // A null featureClass throws here, and the catch turns that into a null return.
                featureLayer.SetDefaultRenderer(featureClass.ShapeType);

                featureLayer.FeatureClass = featureClass;
                featureLayer.Name = featureLayerName;
            }
            catch (Exception)
            {
                // Any failure returns null instead of a partly built layer, so callers must check
                // for null.
                featureLayer = null;
            }
            return featureLayer;
        }

        public static void SetDefaultRenderer(this IFeatureLayer featureLayer, esriGeometryType shapeType)
        {
            if (featureLayer == null)
                throw new ArgumentNullException("featureLayer");

            ISimpleRenderer simpleRenderer = new SimpleRenderer();

            // Points and multipoints share a marker symbol; any other geometry type keeps the
            // renderer's own default symbol.
            if (shapeType == esriGeometryType.esriGeometryPoint ||
                shapeType == esriGeometryType.esriGeometryMultipoint)
            {
                simpleRenderer.Symbol = GraphicalUtils.CreateSimpleMarkerSymbol(
                    esriSimpleMarkerStyle.esriSMSCircle, 5, 0, 0, 0);
            }
            else if (shapeType == esriGeometryType.esriGeometryPolyline)
            {
                simpleRenderer.Symbol = GraphicalUtils.CreateSimpleLineSymbol(esriSimpleLineStyle.esriSLSSolid, 1,
                                                                           0);
            }
            else if (shapeType == esriGeometryType.esriGeometryPolygon)
            {
                simpleRenderer.Symbol = GraphicalUtils.CreateSimpleFillSymbol(esriSimpleFillStyle.esriSFSHollow,
                    0, GraphicalUtils.CreateSimpleLineSymbol(esriSimpleLineStyle.esriSLSSolid, 1,
                                                             0));
            }

            ((IGeoFeatureLayer) featureLayer).Renderer = (IFeatureRenderer) simpleRenderer;
        }
    }
}
