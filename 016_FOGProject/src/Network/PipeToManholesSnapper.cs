/*
 * Moves the end points of pipe polylines onto manhole points and records which manhole each pipe
 * end is attached to. Snap shows a dialog for the mode, the matching type, the search distance and
 * whether only selected pipes are used. It then builds either an ID-based or a distance-based
 * snapper and runs it inside one workspace edit operation, which is aborted on failure. Each
 * snapper runs Prepare first to set the progress range and gather lookup data. Perform then walks
 * the pipes with an update cursor, asks the subclass for each pipe's two manholes, and passes them
 * to a single-pipe helper that orients the line and moves its ends. The resulting manhole IDs and,
 * by mode, the reshaped geometry are written back per row, and the collected messages end up in
 * Message.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ProgressBars;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project.Network
{
    public class PipeToManholesSnapper
    {
        /// <summary>
        /// Reused for every pipe in Perform: the caller sets PipePolyline, FromManhole and
        /// ToManhole before each Snap, then reads FromManholeIdForPipe and ToManholeIdForPipe
        /// afterwards. The spatial references and Tolerance are set once.
        /// </summary>
        private class SinglePipeSnappingStrategy
        {
            /// <summary>
            /// Whether the polyline runs from the from manhole toward the to manhole. It is set
            /// during Snap and read by the two CanUpdate helpers.
            /// </summary>
            private bool m_pipeOrientationsCorrespond;
            /// <summary>
            /// True only when FromManhole exists and has a non-empty point. An end without a
            /// located manhole is never moved.
            /// </summary>
            private bool m_isFromPointLocated;
            private bool m_isToPointLocated;

            public ManholeInfo FromManhole { get; set; }
            public ManholeInfo ToManhole { get; set; }
            public IPolyline PipePolyline { get; set; }
            public double Tolerance { get; set; }
            public ISpatialReference PipeSpatialReference { get; set; }
            public ISpatialReference CalculatingSpatialReference { get; set; }

            /// <summary>
            /// Orients the polyline so its FromPoint belongs to FromManhole, then moves each end
            /// whose manhole is located onto that manhole's point. The polyline is changed in
            /// place, so the caller's reference sees the result.
            /// </summary>
            public void Snap()
            {
                // Cleared first because the helper is reused. Any end that is not snapped reports
                // a null ID, and Perform writes that null into the pipe's ID field.
                FromManholeIdForPipe = null;
                ToManholeIdForPipe = null;

                m_isFromPointLocated = FromManhole != null && !GeometryUtils.IsNullOrEmpty(FromManhole.Point);
                m_isToPointLocated = ToManhole != null && !GeometryUtils.IsNullOrEmpty(ToManhole.Point);
                // Manhole points are projected into the pipe's spatial reference so they can be
                // assigned directly as polyline vertices.
                IPoint fromManholeProjectedPoint = m_isFromPointLocated
                                                       ? GeometryUtils.CopyAndProject(FromManhole.Point,
                                                                                      PipeSpatialReference)
                                                       : null;
                IPoint toManholeProjectedPoint = m_isToPointLocated
                                                     ? GeometryUtils.CopyAndProject(ToManhole.Point,
                                                                                    PipeSpatialReference)
                                                     : null;

                // With neither manhole located there is nothing to orient against, so the current
                // direction is kept. Otherwise the direction test uses the projected points.
                m_pipeOrientationsCorrespond = !m_isFromPointLocated && !m_isToPointLocated ||
                                               GeometryUtils.IsPolylineDirectionFromTo(PipePolyline,
                                                                                       fromManholeProjectedPoint,
                                                                                       toManholeProjectedPoint);
                // Example: a pipe drawn from manhole B to manhole A, with FromManhole = A. The
                // test is false, so the line is reversed and its FromPoint now lies at the A end.
                if (!m_pipeOrientationsCorrespond)
                {
                    PipePolyline.ReverseOrientation();
                }
                m_pipeOrientationsCorrespond = true; //always as we changed it above

                // The from end is snapped only when the from manhole has a located point.
                // Otherwise FromManholeIdForPipe stays null.
                if (CanUpdateGeometryFromPoint())
                {
                    ManholeInfo manholeToUse = m_pipeOrientationsCorrespond ? FromManhole : ToManhole;
                    IPoint projectedPointToUse = m_pipeOrientationsCorrespond
                                                     ? fromManholeProjectedPoint
                                                     : toManholeProjectedPoint;
                    // The vertex is moved only when it lies farther than Tolerance from the
                    // manhole. With Tolerance 0.005, an end 0.003 away is left as is and one 0.2
                    // away is replaced. The ID is recorded in both cases.
                    if (IsPointUpdateRequired(PipePolyline.FromPoint, manholeToUse.Point))
                    {
                        PipePolyline.FromPoint = projectedPointToUse;
                    }
                    FromManholeIdForPipe = manholeToUse.ID;
                }
                if (CanUpdateGeometryToPoint())
                {
                    ManholeInfo manholeToUse = m_pipeOrientationsCorrespond ? ToManhole : FromManhole;
                    IPoint projectedPointToUse = m_pipeOrientationsCorrespond
                                                     ? toManholeProjectedPoint
                                                     : fromManholeProjectedPoint;
                    if (IsPointUpdateRequired(PipePolyline.ToPoint, manholeToUse.Point))
                    {
                        PipePolyline.ToPoint = projectedPointToUse;
                    }
                    ToManholeIdForPipe = manholeToUse.ID;
                }
            }

            /// <summary>
            /// Chooses which located flag decides the polyline's from end, taking the orientation
            /// into account.
            /// </summary>
            private bool CanUpdateGeometryFromPoint()
            {
                return m_pipeOrientationsCorrespond && m_isFromPointLocated ||
                       !m_pipeOrientationsCorrespond && m_isToPointLocated;
            }

            private bool CanUpdateGeometryToPoint()
            {
                return m_pipeOrientationsCorrespond && m_isToPointLocated ||
                       !m_pipeOrientationsCorrespond && m_isFromPointLocated;
            }

            /// <summary>
            /// Both points are copied and then projected, so the measurement never alters the
            /// polyline or the stored manhole point. The distance is compared in the units of the
            /// calculation spatial reference.
            /// </summary>
            private bool IsPointUpdateRequired(IPoint pipePoint, IPoint manholePoint)
            {
                IPoint pipePointClone = GeometryUtils.Project(GeometryUtils.CreateCopy(pipePoint),
                                                              CalculatingSpatialReference);
                IPoint manholePointClone = GeometryUtils.Project(GeometryUtils.CreateCopy(manholePoint),
                                                                 CalculatingSpatialReference);
                return GeometryUtils.GetDistanceBetweenTwoPoints(manholePointClone, pipePointClone) > Tolerance;
            }

            /// <summary>
            /// Set only by Snap. It holds the ID of the manhole the from end was attached to, or
            /// null.
            /// </summary>
            public string FromManholeIdForPipe { get; private set; }
            public string ToManholeIdForPipe { get; private set; }
        }

        /// <summary>
        /// Shared driver for both matching types. Subclasses supply Prepare, which fills lookup
        /// data and the progress range, and GetManholes, which picks the two manholes for one pipe.
        /// Perform does the per-row update.
        /// </summary>
        private abstract class SnapperImplementation : IDisposable
        {
            /// <summary>
            /// Messages are keyed by a code, so a condition hit by many pipes is reported only
            /// once.
            /// </summary>
            protected readonly Dictionary<int, string> m_messages = new Dictionary<int, string>();

            protected SnapperImplementation(IFogStructure structure)
            {
                if (structure == null)
                {
                    throw new ArgumentNullException("structure");
                }
                Structure = structure;
                PipeElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];
            }

            protected IFogStructure Structure { get; private set; }
            protected IFogElement PipeElement { get; private set; }
            public bool SelectedPipe { get; set; }
            public PipeSnappingMode SnappingStrategy { get; set; }
            public IFogProgressBar Progressor { get; set; }
            /// <summary>
            /// Snapping tolerance handed to the single-pipe helper, in calculation spatial
            /// reference units.
            /// </summary>
            public const double TOLERANCE = 5e-3;

            public IEnumerable<string> Messages
            {
                get { return m_messages.Values; }
            }

            /// <summary>
            /// Must run after Prepare, because the subclasses' GetManholes rely on the state that
            /// Prepare builds. The update cursor covers either the layer selection or the whole
            /// feature class.
            /// </summary>
            public void Perform()
            {
                using (FOGCursor cursor = SelectedPipe
                    ? FOGCursor.MakeUpdateCursor(PipeElement.ESRIFeatureLayer, null, CursorOptions.UseSelectedFeatures)
                    : FOGCursor.MakeUpdateCursor(PipeElement.ESRIFeatureClass, null))
                {
                    Progressor.Message = Resources.MESSAGE_PIPE_PROCESSING;
                    var pipePolylinesUpdater =
                        new SinglePipeSnappingStrategy
                            {
                                CalculatingSpatialReference = Structure.CalculationSpatialReference,
                                PipeSpatialReference = PipeElement.ESRISpatialReference,
                                Tolerance = TOLERANCE
                            };

                    // The progress step comes before any skip, so every pipe row advances the bar
                    // once, matching the pipe count added in Prepare.
                    foreach (IFeature pipeFeature in cursor.Features)
                    {
                        Progressor.Step();
                        if (GeometryUtils.IsNullOrEmpty(pipeFeature.Shape))
                        {
                            continue;
                        }

                        // A copy of the shape is edited, so the feature changes only if the shape
                        // is reassigned below.
                        var pipePolyline = pipeFeature.ShapeCopy as IPolyline;
                        string fromManholeID = PipeElement.GetRowValue<string>(pipeFeature,
                                                                               StructureConstants.Pipes.FROM_MANHOLE_ID);
                        string toManholeID = PipeElement.GetRowValue<string>(pipeFeature,
                                                                             StructureConstants.Pipes.TO_MANHOLE_ID);

                        ManholeInfo fromManhole;
                        ManholeInfo toManhole;
                        // When the subclass returns false, the row is left untouched, IDs and
                        // geometry alike.
                        if (!GetManholes(pipePolyline, fromManholeID, toManholeID, out fromManhole, out toManhole))
                        {
                            continue;
                        }

                        pipePolylinesUpdater.PipePolyline = pipePolyline;
                        pipePolylinesUpdater.FromManhole = fromManhole;
                        pipePolylinesUpdater.ToManhole = toManhole;

                        pipePolylinesUpdater.Snap();

                        // IDs are written before the geometry check below, so they reflect what
                        // Snap recorded for this pipe.
                        PipeElement.SetRowValue(pipeFeature, StructureConstants.Pipes.FROM_MANHOLE_ID,
                                                pipePolylinesUpdater.FromManholeIdForPipe);
                        PipeElement.SetRowValue(pipeFeature, StructureConstants.Pipes.TO_MANHOLE_ID,
                                                pipePolylinesUpdater.ToManholeIdForPipe);

                        if (GeometryUtils.IsNullOrEmpty(pipePolyline))
                        {
                            continue;
                        }

                        // LastSegmentsEnds keeps every vertex and only moves the ends.
                        // StraightLine replaces the shape with a two-point line between the
                        // snapped ends. Any other mode leaves the stored geometry unchanged but
                        // still writes the IDs.
                        if (SnappingStrategy == PipeSnappingMode.LastSegmentsEnds)
                        {
                            pipeFeature.Shape = pipePolyline;
                        }
                        else if (SnappingStrategy == PipeSnappingMode.StraightLine)
                        {
                            pipeFeature.Shape = GeometryUtils.CreatePolyline(new[] {pipePolyline.FromPoint, pipePolyline.ToPoint});
                        }

                        // The dataset rows updater is notified before the row is stored through
                        // the cursor.
                        Structure.ObjectGroupFactory.DatasetRowsUpdater.OnChangingFeature(pipeFeature);
                        cursor.UpdateCurrent();
                    }
                }
            }

            /// <summary>
            /// Disposes the progress bar that CreateNewSnapper handed in, which is the same
            /// instance the outer class holds, and drops the references to the structure.
            /// </summary>
            public virtual void Dispose()
            {
                if (Progressor != null)
                {
                    Progressor.Dispose();
                    Progressor = null;
                }
                PipeElement = null;

                Structure = null;
            }

            public abstract void Prepare();

            /// <summary>
            /// Counts the features a cursor would visit, so the progress range can be set before
            /// iterating. An invalid layer, or a non-selectable layer when only the selection is
            /// wanted, yields 0.
            /// </summary>
            protected int GetFeatureCount(IFeatureLayer featureLayer, IQueryFilter queryFilter, bool justSelected)
            {
                if (featureLayer == null || !featureLayer.Valid)
                {
                    return 0;
                }
                if (justSelected)
                {
                    if (!featureLayer.Selectable)
                    {
                        return 0;
                    }
                    // With no where clause the selection size is enough. With a filter, the
                    // selected features are walked and counted one by one.
                    if (queryFilter == null || String.IsNullOrEmpty(queryFilter.WhereClause))
                    {
                        return CartoUtils.GetSelectedFeatureCount(featureLayer);
                    }
                    else
                    {
                        int cnt = 0;
                        using (FOGCursor cursor = FOGCursor.MakeSearchCursor(featureLayer, queryFilter, true,
                                                                          CursorOptions.UseSelectedFeatures))
                        {
                            while (cursor.GetNext())
                            {
                                cnt++;
                            }
                        }
                        return cnt;
                    }
                }
                else
                {
                    // When the selection is not used, the count comes from the whole feature
                    // class.
                    return GetFeatureCount(featureLayer.FeatureClass, queryFilter);
                }
            }

            protected int GetFeatureCount(IFeatureClass featureClass, IQueryFilter queryFilter)
            {
                return GdbUtils.GetFeatureCount(featureClass, queryFilter);
            }

            /// <summary>
            /// Returns false to skip the pipe. A true result may still come with one manhole null,
            /// and Snap then leaves that end alone.
            /// </summary>
            protected abstract bool GetManholes(IPolyline pipePolyline, string fromManholeId, string toManholeId,
                                                out ManholeInfo fromManhole, out ManholeInfo toManhole);
        }

        /// <summary>
        /// Finds a pipe's manholes by the IDs stored in its from and to manhole fields.
        /// </summary>
        private class LogicalSnapperImplementation : SnapperImplementation
        {
            private const int PIPE_WITHOUT_MANHOLE_ID_MESSAGE_CODE = 1;

            /// <summary>
            /// Holds only manholes that have a non-empty shape and are referenced by at least one
            /// processed pipe. It is filled in Prepare.
            /// </summary>
            private Dictionary<string, ManholeInfo> m_manholeInfosById;

            public LogicalSnapperImplementation(IFogStructure structure) : base(structure)
            {
            }

            /// <summary>
            /// The progress range adds three counts: pipes having at least one manhole ID, manholes
            /// with an ID, and all pipes for Perform. For example, 10 + 30 + 12 gives a maximum of
            /// 52.
            /// </summary>
            public override void Prepare()
            {
                m_manholeInfosById = new Dictionary<string, ManholeInfo>();
                Progressor.Message = Resources.MESSAGE_PREPARING;

                int progressMaxValue = 0;

                #region get manholes used by selected pipes
                IFeatureLayer pipeFeatureLayer = PipeElement.ESRIFeatureLayer;
                var manholeIDsUsedByPipes = new HashSet<string>();
                IFogField fromManholeIDField = PipeElement.Fields[StructureConstants.Pipes.FROM_MANHOLE_ID];
                IFogField toManholeIDField = PipeElement.Fields[StructureConstants.Pipes.TO_MANHOLE_ID];
                // Only the two ID fields are read, and rows with both IDs null are filtered out.
                IQueryFilter queryFilter =
                    GdbUtils.CreateQueryFilter(
                        FOGCursor.MakeFieldsList(PipeElement, true, false,
                                                 fromManholeIDField.InternalName, toManholeIDField.InternalName),
                        String.Format("{0} IS NOT NULL OR {1} IS NOT NULL", fromManholeIDField.ESRIName,
                                      toManholeIDField.ESRIName));
                progressMaxValue += GetFeatureCount(pipeFeatureLayer, queryFilter, SelectedPipe);
                #endregion


                #region prepare list of manholes by manhole dictionary
                IFogElement manholeElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];
                IFogField manholeIdField = manholeElement.Fields.IDField;
                IQueryFilter manholeQueryFilter =
                    GdbUtils.CreateQueryFilter(
                        FOGCursor.MakeFieldsList(manholeElement, true, true, manholeIdField.InternalName),
                        String.Format("{0} IS NOT NULL", manholeIdField.ESRIName));
                progressMaxValue += GetFeatureCount(manholeElement.ESRIFeatureClass, manholeQueryFilter);
                #endregion

                progressMaxValue += GetFeatureCount(pipeFeatureLayer, null, SelectedPipe);

                Progressor.Initialize(Resources.MESSAGE_PREPARING, progressMaxValue);

                #region get manholes used by selected pipes
                using (var cursor = SelectedPipe
                        ? FOGCursor.MakeSearchCursor(pipeFeatureLayer, queryFilter, true, CursorOptions.UseSelectedFeatures)
                        : FOGCursor.MakeSearchCursor(PipeElement.ESRIFeatureClass, queryFilter, true))
                {
                    // Collects every non-null manhole ID referenced by the processed pipes. The
                    // set removes repeats.
                    foreach (IRow pipeRow in cursor.Rows)
                    {
                        var id = PipeElement.GetRowValue<string>(pipeRow, StructureConstants.Pipes.FROM_MANHOLE_ID);
                        if (id != null)
                        {
                            manholeIDsUsedByPipes.Add(id);
                        }
                        id = PipeElement.GetRowValue<string>(pipeRow, StructureConstants.Pipes.TO_MANHOLE_ID);
                        if (id != null)
                        {
                            manholeIDsUsedByPipes.Add(id);
                        }
                        Progressor.Step();
                    }
                }
                CommonUtils.ReleaseComObject(queryFilter);
                #endregion

                #region prepare list of manholes by manhole dictionary
                using (var cursor = FOGCursor.MakeSearchCursor(manholeElement.ESRIFeatureClass, manholeQueryFilter, true))
                {
                    foreach (IFeature manholeFeature in cursor.Features)
                    {
                        var id = (string) GdbUtils.GetRowValue(manholeFeature, manholeIdField.ESRIIndex);
                        // Manholes with no geometry or not referenced by a processed pipe are left
                        // out. A pipe pointing at one of them therefore gets a null ManholeInfo
                        // for that end.
                        if (!GeometryUtils.IsNullOrEmpty(manholeFeature.Shape) &&
                            manholeIDsUsedByPipes.Contains(id))
                        {
                            // The indexer assignment keeps the last manhole read when two features
                            // share an ID.
                            m_manholeInfosById[id] = new ManholeInfo
                                                         {
                                                             OID = manholeFeature.OID,
                                                             ID = id,
                                                             Point = (IPoint) manholeFeature.ShapeCopy,
                                                         };
                        }
                        Progressor.Step();
                    }
                }
                CommonUtils.ReleaseComObject(manholeQueryFilter);
                #endregion
            }

            /// <summary>
            /// Both IDs must be present. A pipe missing either one is skipped and triggers a
            /// one-time message.
            /// </summary>
            protected override bool GetManholes(IPolyline pipePolyline, string fromManholeId, string toManholeId,
                                                out ManholeInfo fromManhole, out ManholeInfo toManhole)
            {
                fromManhole = toManhole = null;
                if (String.IsNullOrEmpty(fromManholeId) || String.IsNullOrEmpty(toManholeId))
                {
                    //some of manholes are not defined, processing impossible, pipe is skipped
                    if (!m_messages.ContainsKey(PIPE_WITHOUT_MANHOLE_ID_MESSAGE_CODE))
                    {
                        m_messages.Add(PIPE_WITHOUT_MANHOLE_ID_MESSAGE_CODE,
                                       Resources.PIPES_WITH_NO_MANHOLE_REFERENCES);
                    }
                    return false;
                }
                // A pipe whose two ends name the same manhole is skipped without a message.
                if (String.Equals(fromManholeId, toManholeId))
                {
                    //pipe is the overlapping one, skip it as no processing is required
                    return false;
                }

                // Either lookup may return null when the ID was not loaded in Prepare.
                fromManhole = GetManholeInfo(fromManholeId);
                toManhole = GetManholeInfo(toManholeId);
                return true;
            }

            private ManholeInfo GetManholeInfo(string manholeId)
            {
                ManholeInfo manhole = null;
                if (manholeId != null)
                {
                    m_manholeInfosById.TryGetValue(manholeId, out manhole);
                }
                return manhole;
            }

            public override void Dispose()
            {
                if (m_manholeInfosById != null)
                {
                    m_manholeInfosById.Clear();
                    m_manholeInfosById = null;
                }
                base.Dispose();
            }
        }

        /// <summary>
        /// Finds a pipe's manholes by searching for the nearest manhole around each pipe end,
        /// within Distance.
        /// </summary>
        private class SpatialSnapperImplementation : SnapperImplementation
        {
            /// <summary>
            /// Set in meters by CreateNewSnapper and converted to manhole spatial reference units
            /// in Prepare, which therefore has to run before GetManholes.
            /// </summary>
            public double Distance { get; set; }
            private IFogElement m_manholeElement;

            public SpatialSnapperImplementation(IFogStructure structure) : base(structure)
            {
                m_manholeElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];
            }

            /// <summary>
            /// The progress range counts only the pipes, because this type has no preload pass.
            /// </summary>
            public override void Prepare()
            {
                Progressor.Initialize(Resources.MESSAGE_PREPARING, GetFeatureCount(
                    PipeElement.ESRIFeatureLayer, null, SelectedPipe));

                Distance = CommonUtils.ConvertMetersToSpatialReferenceUnits(
                    Distance, m_manholeElement.ESRISpatialReference);
            }

            /// <summary>
            /// The to end searches with the from manhole's OID excluded, so both ends cannot pick
            /// the same feature. If the two manholes found still have equal points, both are
            /// dropped and the pipe is skipped.
            /// </summary>
            protected override bool GetManholes(IPolyline pipePolyline, string fromManholeId, string toManholeId,
                                                out ManholeInfo fromManhole, out ManholeInfo toManhole)
            {
                fromManhole = GetNearestManhole(pipePolyline.FromPoint, -1);
                toManhole = GetNearestManhole(pipePolyline.ToPoint, fromManhole != null ? fromManhole.OID : -1);

                if (fromManhole != null && toManhole != null &&
                    GeometryUtils.Equals(fromManhole.Point, toManhole.Point))
                {
                    fromManhole = toManhole = null;
                }

                //both null - skip the pipe
                if (fromManhole == null && toManhole == null)
                {
                    return false;
                }

                return true;
            }

            public override void Dispose()
            {
                m_manholeElement = null;
                base.Dispose();
            }

            /// <summary>
            /// Returns the manhole closest to pipePoint inside a circle of radius Distance, or null
            /// when none qualifies. -1 is passed when there is no feature to exclude.
            /// </summary>
            private ManholeInfo GetNearestManhole(IPoint pipePoint, int excludingOid)
            {
                ManholeInfo nearestManhole = null;

                if (GeometryUtils.IsNullOrEmpty(pipePoint))
                {
                    return null;
                }

                // The point is copied before projecting so the pipe polyline itself is not
                // changed. Distances are then measured in the manhole spatial reference.
                pipePoint = GeometryUtils.CreateCopy(pipePoint);
                GeometryUtils.Project(pipePoint, m_manholeElement.ESRISpatialReference);
                IPolygon circlePolygon = GeometryUtils.CreateCirclePolygon(pipePoint, Distance);

                IFogField idField = m_manholeElement.Fields.IDField;
                // The attribute clause excludes one OID, and the spatial part keeps manholes
                // intersecting the search circle.
                ISpatialFilter spatialFilter =
                    GdbUtils.CreateSpatialFilter(
                        FOGCursor.MakeFieldsList(m_manholeElement, true, true, idField.InternalName),
                        String.Format("{0}<>{1}", m_manholeElement.Fields.OIDFieldName, excludingOid),
                        circlePolygon, m_manholeElement.Fields.ShapeFieldName, esriSpatialRelEnum.esriSpatialRelIntersects);

                using (var manholeCursor = FOGCursor.MakeSearchCursor(m_manholeElement.ESRIFeatureClass,
                                                                      spatialFilter, true))
                {
                    double minDistance = Double.MaxValue;
                    foreach (IFeature manholeFeature in manholeCursor.Features)
                    {
                        if (GeometryUtils.IsNullOrEmpty(manholeFeature.Shape))
                        {
                            continue;
                        }
                        var manholePoint = manholeFeature.Shape as IPoint;
                        if (manholePoint == null)
                        {
                            continue;
                        }
                        double curDistance = GeometryUtils.GetDistanceBetweenTwoPoints(pipePoint, manholePoint);
                        // The strict comparison keeps the first of several manholes at the same
                        // distance.
                        if (minDistance > curDistance)
                        {
                            minDistance = curDistance;
                            if (nearestManhole == null)
                            {
                                nearestManhole = new ManholeInfo();
                            }
                            // One ManholeInfo is reused and overwritten each time a closer manhole
                            // is found.
                            nearestManhole.FromFeature(m_manholeElement, manholeFeature);
                        }
                    }
                }

                CommonUtils.ReleaseComObject(spatialFilter);

                return nearestManhole;
            }
        }

        /// <summary>
        /// Adds the manhole point to the network manhole data used when snapping.
        /// </summary>
        private class ManholeInfo : NetworkManhole
        {
            public IPoint Point { get; set; }

            /// <summary>
            /// Fills the OID, a copy of the point and the ID from a manhole feature. Point is null
            /// when the shape is not a point.
            /// </summary>
            public void FromFeature(IFogElement manholeElement, IFeature feature)
            {
                int idIndex = manholeElement.Fields.IDField.ESRIIndex;
                OID = feature.OID;
                Point = feature.ShapeCopy as IPoint;
                ID = GdbUtils.GetRowValue(feature, idIndex) as string;
            }
        }

        public IFogStructure Structure { get; set; }
        public IWin32Window ParentWindow { get; set; }
        public IFogProgressBar Progressor { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// The using block disposes the snapper even when the dialog was cancelled, in which case
        /// ConfigureSnapper returned null.
        /// </summary>
        public void Snap()
        {
            ValidateIfSnappingIsPossible();
            using (SnapperImplementation snapperImpl = ConfigureSnapper())
            {
                SnapWithSnapper(snapperImpl);
            }
        }

        /// <summary>
        /// Substitutes a do-nothing progress bar when none was set, so later calls need no null
        /// checks. Throws when the pipe or manhole element is empty.
        /// </summary>
        private void ValidateIfSnappingIsPossible()
        {
            if (Progressor == null)
            {
                Progressor = new DummyProgressBar();
            }
            IFogElement pipeElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];
            if (pipeElement.IsEmpty)
            {
                throw new NotApplicableDataException(Resources.NO_PIPE_IN_NETWORK);
            }
            IFogElement manholeElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];
            if (manholeElement.IsEmpty)
            {
                throw new NotApplicableDataException(Resources.NO_MANHOLE_IN_NETWORK);
            }
        }

        /// <summary>
        /// Returns early for a cancelled dialog or an unknown type, leaving Message unchanged.
        /// </summary>
        private void SnapWithSnapper(SnapperImplementation snapperImpl)
        {
        	if (snapperImpl == null)
        	{
        		return;
        	}
        	var msgBuilder = new StringBuilder();
            //snap here
            FogWorkspaceEditingOperation editOp =
                FogWorkspaceEditingOperation.Create(Structure.Workspace);
            try
            {
                editOp.StartEditing();
                // A placeholder range, since Prepare reinitializes the bar with the real count.
                Progressor.Initialize(Resources.SNAPPING_PIPES_TO_MAHOLES, 1);

                snapperImpl.Prepare();
                snapperImpl.Perform();
                foreach (string message in snapperImpl.Messages)
                {
                    msgBuilder.AppendLine(message);
                }

                // Messages are gathered before the edit is committed, and Message is assigned only
                // after a successful stop.
                editOp.StopEditing(Resources.SNAPPING_PIPES_TO_MAHOLES);
            }
            catch (Exception)
            {
                // Any failure rolls back every pipe edit made so far and then rethrows the
                // original exception.
                editOp.AbortEditing();
                throw;
            }

            Message = msgBuilder.ToString();
        }

        /// <summary>
        /// Runs the same pipeline as Snap without showing the dialog, and always over all pipes
        /// instead of only the selection.
        /// </summary>
        public void SnapForTesting(PipeSnappingMode snappingStrategy, PipeSnappingType snappingType, double distance)
        {
            ValidateIfSnappingIsPossible();
            using (
                SnapperImplementation snapperImpl =
                    CreateNewSnapper(snappingStrategy, snappingType, distance, false))
            {
                SnapWithSnapper(snapperImpl);
            }
        }

        private SnapperImplementation ConfigureSnapper()
        {
            IFogElement pipeElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];
            IFeatureLayer featureLayer = pipeElement.ESRIFeatureLayer;
            PipeSnappingMode strategy;
            PipeSnappingType type;
            double distance;
            // The selection option is offered in the form only when the pipe layer has a non-empty
            // selection.
            bool useOnlySelectedData = CartoUtils.HasNotEmptySelection(featureLayer);
            using (var frm = new SnappingPipeToManholeForm(useOnlySelectedData))
            {
                if (frm.ShowDialog(ParentWindow) == DialogResult.OK)
                {
                    strategy = frm.SnappingMode;
                    type = frm.SnappingType;
                    distance = frm.Distance;
                    useOnlySelectedData = frm.SelectedPipe;
                }
                else
                {
                    // Cancelling the dialog yields no snapper, and nothing is edited.
                    return null;
                }
            }
            return CreateNewSnapper(strategy, type, distance, useOnlySelectedData);
        }

        /// <summary>
        /// Both snappers share the outer progress bar, and Dispose on the snapper disposes it.
        /// Distance is used only by the spatial type.
        /// </summary>
        private SnapperImplementation CreateNewSnapper(PipeSnappingMode snappingStrategy,
                                                       PipeSnappingType snappingType, double distance,
                                                       bool processSelectedPipe)
        {
            switch (snappingType)
            {
                case PipeSnappingType.Logical:
                    return new LogicalSnapperImplementation(Structure)
                               {
                                   SelectedPipe = processSelectedPipe,
                                   SnappingStrategy = snappingStrategy,
                                   Progressor = Progressor
                               };
                case PipeSnappingType.Spatial:
                    return new SpatialSnapperImplementation(Structure)
                               {
                                   Distance = distance,
                                   SelectedPipe = processSelectedPipe,
                                   SnappingStrategy = snappingStrategy,
                                   Progressor = Progressor
                               };
                // An unknown type yields null, which SnapWithSnapper treats like a cancel.
                default:
                    return null;
            }
        }
    }
}
