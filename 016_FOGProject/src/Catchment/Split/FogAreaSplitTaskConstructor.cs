/*
 * Works out, without changing any data, which catchments a splitting polyline or polygon really
 * divides and what new areas each one turns into, grouped by runoff area type.
 * CollectSplitTaskContext first validates its settings. It then takes the one selected area type,
 * or else every type in the selected group. For each type it projects the splitting geometry into
 * that feature class's spatial reference, primes the naming strategy with the class's existing
 * IDs, and calls LocateCatchmentsToSplit. That method cuts each intersecting feature, queues the
 * original for deletion and records every resulting piece with a new ID and its share of the
 * original area. Subclasses read existing connections and may replace the spatial filter; only
 * types with at least one catchment to delete reach the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.ExportImport.Core;
using FOG.Project.Objects;

namespace FOG.Project.Catchment.Split
{
    /// <summary>
    /// Object intended to create a context for future splitting operation for 
    /// <see cref="FogCatchmentSplitter"/>
    /// </summary>
    public abstract class FogAreaSplitTaskConstructor
    {
        /// <summary>
        /// Data structure with necessary settings
        /// </summary>
        public IFogStructure Structure { get; set; }

        /// <summary>
        /// Rebuilt on every CollectSplitTaskContext call and reused for all area types in that
        /// call, so InitializeWithExistingIds must run for each type before LocateCatchmentsToSplit
        /// asks it for IDs.
        /// </summary>
        private IFogSplitNamingStrategy SplitNamingStrategy { get; set; }

        /// <summary>
        /// Must be set before CollectSplitTaskContext, or Validate throws; it builds the
        /// descriptions of both the original catchments and the split pieces.
        /// </summary>
        public IFogRunoffAreaDescriptionFactory AreaDescriptionFactory { get; set; }

        /// <summary>
        /// Reads connections to targeted areas, enriches these connections with networks they are into
        /// and writes them to <see cref="SplitCatchmentContext"/>, which is returned by method
        /// </summary>
        /// <param name="splittingGeometry"> Geometry to be used for determining of areas to be splitted and for splitting as well </param>
        public AllCatchmentsSplitContexts CollectSplitTaskContext(
            IPolycurve splittingGeometry)
        {
            // Fails fast with InvalidOperationException before any geometry or cursor work if
            // Structure or AreaDescriptionFactory is null.
            Validate();

            AllCatchmentsSplitContexts result = new AllCatchmentsSplitContexts {SplittingGeometry = splittingGeometry};

            IEnumerable<IFogRunoffSourceAreaType> areasToBeProcessed;
            // A single selected item wins over the group; if neither yields any type, the loop
            // does nothing and an empty result is returned.
            if (Structure.RunoffAreaTypes.SelectedItem != null)
            {
                areasToBeProcessed = Enumerable.Repeat(Structure.RunoffAreaTypes.SelectedItem, 1);
            }
            else
            {
                areasToBeProcessed = Structure.RunoffAreaTypes.SelectedGroupContent;
            }
            
            // Rebuilding the strategy here means no ID sequence state is carried over from an
            // earlier split call.
            SplitNamingStrategy = new FogSplitNamingStrategy(
                    Structure.NamingPolitics.CreateIsolatedNamingFactory());

            foreach (IFogRunoffSourceAreaType runoffSourceAreaType in areasToBeProcessed)
            {
                IFogElement catchmentReader = runoffSourceAreaType.Element;
                // Filtering and cutting both use this projected geometry, so the comparisons are
                // made in the coordinates of the feature class being split.
                IPolycurve projectedSplittingGeometry =
                    GeometryUtils.CopyAndProject(splittingGeometry, catchmentReader.ESRISpatialReference);

                // Has to precede LocateCatchmentsToSplit, because it sets the ID sequence and the
                // maximum ID length for this particular feature class.
                SplitNamingStrategy.InitializeWithExistingIds(catchmentReader);
                SplitCatchmentContext context =
                    LocateCatchmentsToSplit(
                        runoffSourceAreaType, 
                        projectedSplittingGeometry);
                
                // Materialised once so that the emptiness check and the subclass call see the same
                // fixed list of IDs.
                var catchmentIds = context.GetAllAreaToSplitIds().ToList();

                // read connections only if area to be splitted is actually found.
                if (catchmentIds.Any())
                {
                    // Receives the IDs of every catchment that was really split for this type,
                    // together with the context that is being filled.
                    ReadExistingConnectionsToArea(catchmentReader, catchmentIds, context);
                }

                // A context joins the result only if some catchment was divided into two non-empty
                // parts, so the later delete and create steps see only affected types.
                if (context.CatchmentNamesToDelete.Count > 0)
                {
                    result.AddContext(context);
                }
            }
            
            return result;
        }

        /// <summary>
        /// Subclass hook, called only when at least one catchment of this type is to be split.
        /// </summary>
        protected abstract void ReadExistingConnectionsToArea(
            IFogElement areaElement, 
            IEnumerable<string> splittedCatchmentIds,
            SplitCatchmentContext splitCatchmentContext);

        private void Validate()
        {
            if (Structure == null)
            {
                throw new InvalidOperationException("Structure is not defined");
            }
            if (AreaDescriptionFactory == null)
            {
                throw new InvalidOperationException("AreaDescriptionFactory is not defined");
            }
        }

        /// <summary>
        /// Scans the features that the target filter returns and keeps only those that the geometry
        /// divides into two non-empty parts. For each one kept it registers the original once by
        /// ID, queues its name for deletion, and adds one new area for every single-part piece. A
        /// feature whose shape ArcObjects cannot cut is skipped through NotSplittedShapeException;
        /// other errors propagate.
        /// </summary>
        private SplitCatchmentContext LocateCatchmentsToSplit(
            IFogRunoffSourceAreaType areaType,
            IPolycurve projectedSplittingGeometry)
        {
            SplitCatchmentContext context = new SplitCatchmentContext(areaType);
            IFogElement catchmentReader = areaType.Element;

            IFOGGroupObjectNamesList namesList = context.CatchmentNamesToDelete;
            IQueryFilter catchmentFilter = CreateTargetAreaFilter(areaType, projectedSplittingGeometry);
            // The using block disposes the cursor even when an exception other than
            // NotSplittedShapeException leaves the loop.
            using (FOGCursor cursor = FOGCursor.MakeSearchCursor(catchmentReader.ESRIFeatureClass, catchmentFilter, true))
            {
                foreach (IFeature catchmentFeature in cursor.Features)
                {
                    string areaId = catchmentReader.GetRowValue<string>(
                        catchmentFeature, 
                        catchmentReader.Fields.IDFieldName);

                    // Features with a null or empty shape or an empty ID are passed over silently
                    // and are never deleted.
                    bool isRowApplicableForSplit = 
                        !GeometryUtils.IsNullOrEmpty(catchmentFeature.Shape) &&
                        !string.IsNullOrEmpty(areaId);
                    if (isRowApplicableForSplit)
                    {
                        try
                        {
                            // The simplified copy is what gets cut, and its area becomes the
                            // denominator for every piece's percentage.
                            ITopologicalOperator catchmentShape =
                                (ITopologicalOperator)
                                    (object)GeometryUtils.Simplify(catchmentFeature.ShapeCopy, true);
                            var origAreaSize = ((IArea)catchmentShape).Area;
                            
                            IGeometry intersectionGeometry;
                            IGeometry differenceGeometry;
                            // A polygon tool keeps the part inside it as intersectionGeometry and
                            // the rest as differenceGeometry. A polyline tool fills the same two
                            // variables with the two sides of the cut.
                            if (projectedSplittingGeometry is IPolygon)
                            {
                                try
                                {
                                    IPolygon intersectionGeometryPolygonal = 
                                        (IPolygon)(object)projectedSplittingGeometry;
                                    intersectionGeometry =
                                        catchmentShape.Intersect(intersectionGeometryPolygonal, esriGeometryDimension.esriGeometry2Dimension);
                                    differenceGeometry =
                                        catchmentShape.Difference(intersectionGeometryPolygonal);
                                }
                                catch (Exception exception)
                                {
                                    // workaround of ArcGIS detection of unsplittable shapes
                                    // getting code from http://edndoc.esri.com/arcobjects/9.2/ToolSamples/catSplit.cs.htm
                                    throw new NotSplittedShapeException(string.Empty, exception);
                                }
                            }
                            else if (projectedSplittingGeometry is IPolyline)
                            {
                                try
                                {
                                    catchmentShape.Cut(
                                        (IPolyline)(object)projectedSplittingGeometry,
                                        out intersectionGeometry,
                                        out differenceGeometry);
                                    // Its result is not stored; an exception from it still turns
                                    // into NotSplittedShapeException and skips the feature.
                                    catchmentShape.Intersect(
                                        projectedSplittingGeometry,
                                        esriGeometryDimension.esriGeometry0Dimension);
                                }
                                catch (Exception exception)
                                {
                                    // workaround of ArcGIS detection of unsplittable shapes
                                    // getting code from http://edndoc.esri.com/arcobjects/9.2/ToolSamples/catSplit.cs.htm
                                    throw new NotSplittedShapeException(string.Empty, exception);
                                }
                            }
                            else
                            {
                                // This plain Exception is not caught by the
                                // NotSplittedShapeException handler, so it aborts the whole
                                // collection.
                                throw new Exception("Invalid geometry type");
                            }
                            // Released only after both resulting geometries have been obtained
                            // from it.
                            CommonUtils.ReleaseComObject(catchmentShape);
                            
                            // Example: a polygon that fully contains the catchment leaves the
                            // difference empty, so the feature is neither deleted nor replaced.
                            if (intersectionGeometry.IsEmpty ||
                                differenceGeometry.IsEmpty)
                            {
                                continue;
                            }

                            // Looked up first because AddAreaToSplit uses Dictionary.Add, which
                            // throws on a repeated ID. Two features that share an ID therefore
                            // share one description, but both names are still queued for deletion.
                            AreaToSplitDescription catchmentReadyForSplit = context.TryGetAreaToSplit(areaId);
                            if (catchmentReadyForSplit == null)
                            {
                                catchmentReadyForSplit = new AreaToSplitDescription()
                                    {
                                        Area = AreaDescriptionFactory.CreateExistingArea(
                                            catchmentFeature,
                                            areaId,
                                            catchmentFeature.ShapeCopy,
                                                areaType.Element),
                                        ConstructionParameters = GetCatchmentParameters(catchmentFeature)
                                    };
                                context.AddAreaToSplit(catchmentReadyForSplit);
                            }

                            // Multipart results are broken apart, so a line that cuts a U-shaped
                            // catchment across both arms yields three catchments, one per part.
                            var intersectionSplittedGeometry = 
                                SplitMultipartGeometry(intersectionGeometry);
                            var differenceSplittedGeometry =
                                SplitMultipartGeometry(differenceGeometry);
                            namesList.Add(catchmentReader.FogObjectGroup.CreateObjectName(areaId, catchmentFeature.OID));

                            // Restarts the sequence for this original ID, so the numbering of its
                            // pieces does not continue from the previous catchment's pieces.
                            SplitNamingStrategy.ResetGenerator(areaId);

                            foreach (IGeometry areaGeometry
                                in intersectionSplittedGeometry.Concat(differenceSplittedGeometry))
                            {
                                // Throws NotApplicableDataException when the generated ID is
                                // longer than the ID field allows; it is not caught here and ends
                                // the whole collection.
                                string catchmentId = SplitNamingStrategy.GetIdForSplittingResult();

                                double newAreaSize = ((IArea)areaGeometry).Area;
                                // Example: an original of 200 with a piece of 50 gives 25. A zero
                                // original area yields Infinity or NaN.
                                var areaSharePercentage = newAreaSize * 100 / origAreaSize;

                                SplitAreaDescription newCatchment = new SplitAreaDescription()
                                    {
                                        Area = AreaDescriptionFactory.CreateNewArea(
                                            catchmentId,
                                            areaGeometry,
                                            catchmentReadyForSplit),
                                        PercentageOfOriginalArea = areaSharePercentage
                                    };

                                // Dictionary.Add underneath throws if the strategy ever repeats an
                                // ID within this context.
                                context.AddSplitResultArea(newCatchment);
                            }
                        }
                        catch (NotSplittedShapeException exception)
                        {
                        }
                    }
                }
            }
            // Released after the cursor that used it has been disposed.
            CommonUtils.ReleaseComObject(catchmentFilter);
            return context;
        }

        /// <summary>
        /// By default a spatial filter of the geometry against the type's feature class; subclasses
        /// can narrow the selection.
        /// </summary>
        protected virtual IQueryFilter CreateTargetAreaFilter(IFogRunoffSourceAreaType areaType, IPolycurve splittingGeometry)
        {
            return GdbUtils.CreateSpatialFilter(
                splittingGeometry,
                areaType.Element.ESRIFeatureClass);
        }

        /// <summary>
        /// Non-polygons, empty geometries and polygons with at most one exterior ring come back
        /// unchanged in a one-element array. Otherwise each exterior ring, together with its own
        /// interior rings, becomes a separate polygon. Example: two exterior rings, one with a
        /// hole, give two polygons, the first with one hole.
        /// </summary>
        private IEnumerable<IGeometry> SplitMultipartGeometry(IGeometry geometry)
        {
            if (GeometryUtils.IsNullOrEmpty(geometry) ||
                geometry.GeometryType != esriGeometryType.esriGeometryPolygon)
            {
                return new[] {geometry};
            }
            var polygon = (IPolygon) geometry;
            if (polygon.ExteriorRingCount <= 1)
            {
                return new[] { geometry };
            }

            var splittedGeometry = new List<IGeometry>();
            var polygon4 = (IPolygon4) polygon;
            var exteriorRings = GeometryUtils.GetExteriorRingGeometryCollection(polygon4);
            for (int i = 0; i < exteriorRings.GeometryCount;i ++)
            {
                var exteriorRing = (IRing) exteriorRings.get_Geometry(i);
                var interiorRings = (IGeometryCollection) polygon4.get_InteriorRingBag(exteriorRing);

                // Each new polygon takes the source spatial reference and receives copies of the
                // rings rather than the source ring objects.
                var newPolygon = new PolygonClass() {SpatialReference = geometry.SpatialReference };
                ((IGeometryCollection) newPolygon).AddGeometry(
                    GeometryUtils.CreateCopy(exteriorRing),
                    ref GeometryUtils.Missing,
                    ref GeometryUtils.Missing);
                ((IGeometryCollection)newPolygon).AddGeometryCollection(
                    (IGeometryCollection)GeometryUtils.CreateCopy((IGeometry)interiorRings));
                splittedGeometry.Add(newPolygon);
            }
            return splittedGeometry.ToArray();
        }

        /// <summary>
        /// Read once for each original catchment, then reached by every piece through its parent
        /// description.
        /// </summary>
        private IFogAreaConstructionParameters GetCatchmentParameters(
            IFeature catchmentFeature)
        {
            return Structure.Catchment.GetCatchmentParameters(catchmentFeature);
        }

    }
}
