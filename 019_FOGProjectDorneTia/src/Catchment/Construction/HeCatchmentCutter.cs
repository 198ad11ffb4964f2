using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using FOG.Project.Catchment.Construction;
using FOG.Project.Catchment.Split;
using FOG.Project.ExportImport.Core;
using FOG.Project.Objects.Row;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FOG.Project.DorneTia.Catchment.Construction {
    /// <summary>
    ///     Provides functionalities for cutting catchments.
    /// </summary>
    public abstract class HeCatchmentCutter : FogCatchmentCutter {
        /// <summary>
        ///     This is the key in a constant dictionary instance which determines whether the end user wishes to choose the custom attribute values.
        /// </summary>
        public const string SHOW_DIALOG_PARAMETER_NAME = "ShowDialog";

        /// <summary>
        ///     Specifies an object which can create naming strategies which do not change the original encapsulating naming politics of the underlying structure.
        /// </summary>
        private IFogNamingStrategyFactory m_namingFactory;

        #region properties

        /// <summary>
        ///     Gets a value indicating whether the object can cut catchments for the current item (the runoff area type).
        /// </summary>
        public override bool CanCutOut {
            // With an item selected only that type is checked; otherwise the property is true when
            // any type in the selected group qualifies, and false for an empty group.
            get {
                IFogRunoffSourceAreaType currentAreaType = Structure.RunoffAreaTypes.SelectedItem;
                return currentAreaType != null ? CutAreaTypeCheck(currentAreaType) : Structure.RunoffAreaTypes.SelectedGroupContent.Any(CutAreaTypeCheck);
            }
        }

        #endregion

        #region overrides

        /// <summary>
        ///     Gets the current runoff source area type object.
        /// </summary>
        /// <returns>The current runoff source area type object.</returns>
        protected override IEnumerable<IFogRunoffSourceAreaType> GetCurrentRunoffSourceTypes() {
            // Mirrors CanCutOut: a single selected type wins, otherwise every type of the selected
            // group is cut.
            return Structure.RunoffAreaTypes.SelectedItem != null ? Enumerable.Repeat(Structure.RunoffAreaTypes.SelectedItem, 1) : Structure.RunoffAreaTypes.SelectedGroupContent;
        }

        /// <summary>
        ///     Cuts out the areas in the current runoff source area type which intersect the specified selection.
        /// </summary>
        /// <param name="selection">The cutting polygon.</param>
        /// <param name="areaTypes">The area types.</param>
        protected override void DoCutOut(IGeometry selection, IEnumerable<IFogRunoffSourceAreaType> areaTypes) {
            // A fresh isolated naming factory is created for each cut operation.
            m_namingFactory = Structure.NamingPolitics.CreateIsolatedNamingFactory();
            foreach (IFogRunoffSourceAreaType areaType in areaTypes) {
                IFogElement element = areaType.Element;
                // Each type gets its own copy because projecting changes the geometry in place,
                // and the next type may use another spatial reference.
                IGeometry projectedCuttingGeometry = selection.CreateCopy();
                GeometryUtils.Project(projectedCuttingGeometry, element.ESRISpatialReference);
                // Order matters: all results are computed before any write, then whole deletions,
                // then in-place updates, then new areas, so the search cursor never sees rows
                // changed by the same cut.
                CutAreaContext context = LocateAreaToCut(areaType, projectedCuttingGeometry);
                Structure.Catchment.DeleteCatchments(context.NamesToDelete);
                UpdateCutAreas(areaType, context);
                AddNewAreasToDataset(areaType, context);
                // Refresh runs once per type after all edits, not per feature.
                element.Refresh(true);
            }
        }

        #endregion

        #region helpers

        /// <summary>
        ///     Determines whether the given item can participate in the area cutting process with Hystem-Extran engine.
        /// </summary>
        /// <param name="areaType">The tested area type.</param>
        /// <returns>
        ///     True if the area type has an element initialized and its data can be changed. False otherwise.
        /// </returns>
        private static bool CutAreaTypeCheck(IFogRunoffSourceAreaType areaType) {
            // Only types backed by a feature class shown in a layer can be cut; a missing element
            // makes the type ineligible instead of failing.
            return areaType.Element != null && areaType.Element.IsFeatureClass && areaType.Element.ESRIFeatureLayer != null;
        }

        #region catchment search

        /// <summary>
        ///     Locates the areas to cut.
        /// </summary>
        /// <param name="areaType">The area type.</param>
        /// <param name="projectedCuttingGeometry">The projected cutting geometry.</param>
        /// <returns>The object which stores information about searched areas.</returns>
        private CutAreaContext LocateAreaToCut(IFogRunoffSourceAreaType areaType, IGeometry projectedCuttingGeometry) {
            var context = new CutAreaContext(projectedCuttingGeometry);
            IFogElement element = areaType.Element;
            // The split naming strategy is seeded with the ids already in the element, so
            // generated ids can be checked against them.
            IFogSplitNamingStrategy namingStrategy = new FogSplitNamingStrategy(Structure.NamingPolitics.CreateIsolatedNamingFactory());
            namingStrategy.InitializeWithExistingIds(element);
            // perform an intersect query against the feature class returned by the area type
            IQueryFilter queryFilter = GdbUtils.CreateSpatialFilter(projectedCuttingGeometry, element.ESRIFeatureClass);
            IFogField idField = element.Fields.IDField;
            // The subclass may widen or narrow the spatial filter before the search runs.
            UpdateCutAreaSearchFilter(queryFilter, areaType);
            using (FOGCursor cursor = FOGCursor.MakeSearchCursor(element.ESRIFeatureClass, queryFilter, true))
                foreach (IFeature intersectFeature in cursor.Features) {
                    // for each intersected polygon, new adequate polygons are created
                    string id = intersectFeature.GetRowValue(idField.ESRIIndex).ToString();
                    // Features without geometry are skipped; they cannot be cut and are neither
                    // deleted nor updated.
                    if (intersectFeature.Shape.IsNullOrEmpty()) {
                        continue;
                    }
                    // ShapeCopy is used so that the difference is computed without touching the
                    // stored shape.
                    IGeometry keepPart = intersectFeature.ShapeCopy.GetDifference(projectedCuttingGeometry);
                    // Nothing left means the cut covers the whole feature, so the feature is only
                    // deleted and no replacement is created.
                    if (keepPart.IsNullOrEmpty()) {
                        // if the whole feature is to be cut out
                        context.NamesToDelete.Add(element.FogObjectGroup.CreateObjectName(id, intersectFeature.OID));
                    } else if (!GeometryUtils.Equals(keepPart, intersectFeature.Shape)) {
                        // if a part of the feature is to be cut out
                        IGeometry[] keepParts = keepPart.SplitMultipartGeometry();
                        // Example: a cut through the middle of an area leaves two parts, so the
                        // original is deleted and both parts are created anew with generated ids.
                        if (keepParts.Count() > 1) {
                            // if more than one part remains, the original feature is deleted and a new feature is created for each of the parts
                            context.NamesToDelete.Add(element.FogObjectGroup.CreateObjectName(id, intersectFeature.OID));
                            // The generator restarts from the original id, so split results are
                            // named after their source feature.
                            namingStrategy.ResetGenerator(id);
                            foreach (IGeometry multipartComponent in keepParts) {
                                string newId = namingStrategy.GetIdForSplittingResult();
                                var areaData = new CutAreaContext.AreaData {
                                    Shape = multipartComponent,
                                    Parameters = Structure.Catchment.GetCatchmentParameters(intersectFeature)
                                };
                                // Add throws on a duplicate key, so generated ids must be unique
                                // within one cut.
                                context.AreasToCreate.Add(newId, areaData);
                            }
                        }
                        // Also recorded for multipart results; the feature is deleted afterwards,
                        // so in that case this entry has no visible effect. With one part left,
                        // this is the shape the update pass writes.
                        context.CutFeatureGeometries[intersectFeature.OID] = keepParts[0];
                    }
                }
            // The filter is a COM object and is released explicitly instead of waiting for garbage
            // collection.
            CommonUtils.ReleaseComObject(queryFilter);
            return context;
        }

        /// <summary>
        ///     Performs the wide spatial search of features to cut out a part of its geometry in order to find precisely those which intersect the cutting geometry.
        /// </summary>
        /// <param name="queryFilter">The filter.</param>
        /// <param name="areaType">The tested area type.</param>
        protected abstract void UpdateCutAreaSearchFilter(IQueryFilter queryFilter, IFogRunoffSourceAreaType areaType);

        #endregion

        #region catchment update

        /// <summary>
        ///     Updates the geometries of the cut areas according to the provided context.
        /// </summary>
        /// <param name="currentAreaType">The area type.</param>
        /// <param name="context">The context.</param>
        private void UpdateCutAreas(IFogRunoffSourceAreaType currentAreaType, CutAreaContext context) {
            IFogElement element = currentAreaType.Element;
            // The same cutting geometry is queried again, so only features found during the search
            // can have an entry in CutFeatureGeometries.
            IQueryFilter queryFilter = GdbUtils.CreateSpatialFilter(context.CuttingGeometry, element.ESRIFeatureClass);
            using (FOGCursor cursor = FOGCursor.MakeUpdateCursor(element.ESRIFeatureClass, queryFilter))
                foreach (IFeature updatedFeature in cursor.Features) {
                    IGeometry newShape;
                    // Features without a computed shape are skipped: those deleted whole, and
                    // those the cut did not change.
                    if (!context.CutFeatureGeometries.TryGetValue(updatedFeature.OID, out newShape)) {
                        continue;
                    }
                    updatedFeature.Shape = newShape;
                    // Boundary densification runs after the shape is set and before the row is
                    // stored.
                    CatchmentShapeDensifier.AddExtraPointsToBoundaryCatchments(currentAreaType, newShape, updatedFeature.OID);
                    // Dependent rows are notified before UpdateCurrent, so they see the change
                    // while it is still pending.
                    Structure.ObjectGroupFactory.DatasetRowsUpdater.OnChangingFeature(updatedFeature);
                    cursor.UpdateCurrent();
                }
            CommonUtils.ReleaseComObject(queryFilter);
        }

        /// <summary>
        ///     Adds the new areas to the dataset.
        /// </summary>
        /// <param name="areaType">The area type.</param>
        /// <param name="context">The context.</param>
        private void AddNewAreasToDataset(IFogRunoffSourceAreaType areaType, CutAreaContext context) {
            foreach (KeyValuePair<string, CutAreaContext.AreaData> newArea in context.AreasToCreate) {
                IFogAreaConstructionParameters constructionParameters = newArea.Value.Parameters;
                // Split parameters may come without custom values; a buffer keyed by the new id is
                // created then.
                if (constructionParameters.CustomValues == null) {
                    constructionParameters.CustomValues = new FogPartialRowBuffer(new StringUniqueRowId {Id = newArea.Key});
                }
                // The generated id always overwrites any id taken from the source feature.
                constructionParameters.CustomValues[areaType.Element.Fields.IDField.ESRIIndex] = newArea.Key;
                // The attribute dialog is suppressed so that bulk creation after a cut never asks
                // the user per area.
                constructionParameters.ShowDialog = false;
                ((HeCoreAreaCreator) SimpleCreator).Create(areaType, newArea.Value.Shape, constructionParameters);
            }
        }

        #region internals

        /// <summary>
        ///     Represents the properties of a single cutting operation.
        /// </summary>
        private class CutAreaContext {
            #region properties

            /// <summary>
            ///     Gets the cutting geometry.
            /// </summary>
            /// <value>
            ///     The cutting geometry.
            /// </value>
            public IGeometry CuttingGeometry { get; private set; }

            /// <summary>
            ///     Gets the names of the to delete.
            /// </summary>
            /// <value>
            ///     The names of the to delete.
            /// </value>
            public IFOGGroupObjectNamesList NamesToDelete { get; private set; }

            /// <summary>
            ///     Gets the areas to create.
            /// </summary>
            /// <value>
            ///     The areas to create.
            /// </value>
            public IDictionary<string, AreaData> AreasToCreate { get; private set; }

            /// <summary>
            ///     Gets the cut feature geometries.
            /// </summary>
            /// <value>
            ///     The cut feature geometries.
            /// </value>
            public IDictionary<int, IGeometry> CutFeatureGeometries { get; private set; }

            #endregion

            #region constructor

            /// <summary>
            ///     Initializes a new instance of the <see cref="CutAreaContext" /> class.
            /// </summary>
            /// <param name="cuttingGeometry">The cutting geometry.</param>
            public CutAreaContext(IGeometry cuttingGeometry) {
                CuttingGeometry = cuttingGeometry;
                NamesToDelete = new FogGroupObjectNamesList();
                AreasToCreate = new Dictionary<string, AreaData>();
                CutFeatureGeometries = new Dictionary<int, IGeometry>();
            }

            #endregion

            #region internals

            /// <summary>
            ///     Represents the geometry and attributes to initialize a new area.
            /// </summary>
            public class AreaData {
                #region properties

                /// <summary>
                ///     Gets or sets the shape.
                /// </summary>
                /// <value>
                ///     The shape.
                /// </value>
                public IGeometry Shape { get; set; }

                /// <summary>
                ///     Gets or sets the parameters.
                /// </summary>
                /// <value>
                ///     The parameters.
                /// </value>
                public IFogAreaConstructionParameters Parameters { get; set; }

                #endregion
            }

            #endregion
        }

        #endregion

        #endregion

        #endregion
    }
}
