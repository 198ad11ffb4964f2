/*
 * Builds a route of manholes and pipes step by step from selection geometries drawn by the user.
 * PerformStep is the entry point. While no manhole is held, it tries to pick a single starting
 * manhole under the geometry. After that, each call ranks candidates by angle and either extends
 * the route by one pipe and manhole or undoes the last step. The route lives in two stacks of
 * object IDs whose tops are the latest step, and the select, deselect and clear methods keep those
 * stacks, the layers' map selection sets and the project's routing selection together. A change of
 * the active view selection empties the stacks, and Dispose unsubscribes that handler and drops
 * the references.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;

using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Carto;

using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Common.Controls;
using FOG.Interfaces;

#endregion

namespace FOG.Extension.Base
{
    public sealed partial class RouteFunctionality
    {
        #region Fields
        /// <summary>
        /// Project the route works in; when it is null, no element, layer or event is set up and
        /// PerformStep returns 0 at once.
        /// </summary>
        private ICalveNia m_project;

        /// <summary>
        /// Map context used to clear, refresh and redraw the selection of the two layers.
        /// </summary>
        private ApplicationContext m_appContext;


        /// <summary>
        /// Manhole element, resolved once in the constructor; its spatial reference is the target
        /// for incoming selection geometries, and its ID field is read from the last manhole.
        /// </summary>
        private IFogElement m_manholeElement;

        private IFeatureLayer m_manholeFeatureLayer;

        private IFeatureClass m_manholeFeatureClass;

        /// <summary>
        /// Pipe element with its layer and class, resolved together with the manhole ones.
        /// </summary>
        private IFogElement m_pipeElement;

        private IFeatureLayer m_pipeFeatureLayer;

        private IFeatureClass m_pipeFeatureClass;


        /// <summary>
        /// Route manholes in selection order, newest on top. It normally holds one more entry than
        /// the pipe stack, because the first manhole is pushed without a pipe; a step whose manhole
        /// is already the top pushes only its pipe, and an already routed manhole can appear twice.
        /// </summary>
        private Stack<int> m_selectedManholeOids = new Stack<int>();

        /// <summary>
        /// Route pipes in selection order, newest on top; an undone step pops this stack together
        /// with the manhole stack.
        /// </summary>
        private Stack<int> m_selectedPipeOids = new Stack<int>();

        /// <summary>
        /// Shared zero-length result returned by the OID array properties after Dispose has nulled
        /// the stacks.
        /// </summary>
        private readonly int[] m_emptyArray = new int[0];
        #endregion

        #region Constructor

        /// <summary>
        /// Event hookup and element lookups happen only for a non-null project, so a null project
        /// yields an instance whose other fields stay null.
        /// </summary>
        public RouteFunctionality(ICalveNia project)
        {
            m_project = project;

            if (m_project != null)
            {
                m_appContext = new ApplicationContext(m_project.ConfigurationManager.Application);

                SetupEvents();

                m_manholeElement = m_project.Structure[StructureConstants.Manholes.ELEMENT_NAME];
                m_manholeFeatureLayer = m_manholeElement.ESRIFeatureLayer;
                m_manholeFeatureClass = m_manholeElement.ESRIFeatureClass;

                m_pipeElement = m_project.Structure[StructureConstants.Pipes.ELEMENT_NAME];
                m_pipeFeatureLayer = m_pipeElement.ESRIFeatureLayer;
                m_pipeFeatureClass = m_pipeElement.ESRIFeatureClass;
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Top of the manhole stack, the end of the route the next step starts from. -1 means no
        /// start manhole yet, either before the first one is found or after Dispose, and
        /// PerformStep tests this value to choose between SelectFirstManhole and a step.
        /// </summary>
        public int LastSelectedManholeOID
        {
            get
            {
                if (m_selectedManholeOids == null ||
                    m_selectedManholeOids.Count <= 0)
                {
                    return -1;
                }

                return m_selectedManholeOids.Peek();
            }
        }

        public int LastSelectedPipeOID
        {
            get
            {
                if (m_selectedPipeOids == null ||
                    m_selectedPipeOids.Count <= 0)
                {
                    return -1;
                }

                return m_selectedPipeOids.Peek();
            }
        }

        /// <summary>
        /// Stack.ToArray lists the newest entry first, so the copy is reversed to give route order:
        /// pushes 5, 7, 9 give {9, 7, 5} from ToArray and {5, 7, 9} as the result.
        /// </summary>
        public int[] SelectedManholeOIDs
        {
            get
            {
                int[] result = m_emptyArray;

                if (m_selectedManholeOids != null)
                {
                    result = m_selectedManholeOids.ToArray();
                    Array.Reverse(result);
                }

                return result;
            }
        }

        /// <summary>
        /// Same reversal as SelectedManholeOIDs, giving pipes from the first step to the latest.
        /// </summary>
        public int[] SelectedPipeOIDs
        {
            get
            {
                int[] result = m_emptyArray;

                if (m_selectedPipeOids != null)
                {
                    result = m_selectedPipeOids.ToArray();
                    Array.Reverse(result);
                }

                return result;
            }
        }
        #endregion

        #region Other

        /// <summary>
        /// Errors while subscribing are swallowed; a failed hookup means view selection changes no
        /// longer reset the route.
        /// </summary>
        private void SetupEvents()
        {
            try
            {
                if (m_project != null)
                {
                    m_project.ConfigurationManager.Extension.ActiveViewEvents.SelectionChanged += OnActiveViewSelectionChanged;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Counterpart of SetupEvents, called from Dispose; errors are swallowed in the same way.
        /// </summary>
        private void RemoveEvents()
        {
            try
            {
                if (m_project != null)
                {
                    m_project.ConfigurationManager.Extension.ActiveViewEvents.SelectionChanged -= OnActiveViewSelectionChanged;
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Any selection change in the active view resets the route and the project's routing
        /// selection, so the next PerformStep starts again with SelectFirstManhole.
        /// </summary>
        private void OnActiveViewSelectionChanged()
        {
            try
            {
                if (m_project != null)
                {
                    // Clear our selections
                    this.m_selectedManholeOids.Clear();
                    this.m_selectedPipeOids.Clear();

                    // Also clear database manager selection
                    if (m_project.Structure != null)
                    {
                        m_project.Structure.ObjectGroupFactory.RoutingSelection.Clear();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Resets the route and the project's routing selection, empties the map selection of both
        /// layers and redraws only their selection phase. Unlike the event handler, it does not
        /// check for a null project.
        /// </summary>
        public void ClearSelection()
        {
            m_selectedManholeOids.Clear();
            m_selectedPipeOids.Clear();
            m_project.Structure.ObjectGroupFactory.RoutingSelection.Clear();

            m_appContext.DefaultMapContext.ClearSelection(m_pipeFeatureLayer);
            m_appContext.DefaultMapContext.ClearSelection(m_manholeFeatureLayer);


            m_appContext.DefaultMapContext.Refresh(m_pipeFeatureLayer, esriViewDrawPhase.esriViewGeoSelection);
            m_appContext.DefaultMapContext.Refresh(m_manholeFeatureLayer, esriViewDrawPhase.esriViewGeoSelection);
        }

        /// <summary>
        /// Returns 1 when the route grew by one step, -1 when the last step was undone, and 0
        /// otherwise. The call that picks the first manhole also returns 0, even when it succeeds.
        /// previousStepType uses the same values and is passed through to the step logic.
        /// </summary>
        public int PerformStep(IGeometry selection, int previousStepType)
        {
            int result = 0;


            if (m_project == null)
            {
                return result;
            }

            // Make a copy so that geometry is consistent
            selection = GeometryUtils.CreateCopy(selection);

            // The center is taken before Calibrate, so it keeps the caller's spatial reference.
            // AddNewSegmentToSelection projects the last manhole into that reference so both are
            // measured alike.
            IEnvelope tmp = selection.Envelope;
            IPoint center = GeometryUtils.GetCenterPoint(tmp);
            CommonUtils.ReleaseComObject(tmp);

            // If geometry is not in the same SR as our database, project it into it
            GeometryUtils.Calibrate(selection, m_manholeElement.ESRISpatialReference);

            if (LastSelectedManholeOID < 0)
            {
                // Need to select first manhole because we don't have it
                SelectFirstManhole(selection);
            }
            else
            {
                result = AddNewSegmentToSelection(center, previousStepType);
            }

            // Releases the local copy and the center; the caller's geometry object is not released
            // here.
            CommonUtils.ReleaseComObjects(center, selection);

            return result;
        }

        /// <summary>
        /// Handles all "onstepselect" events.
        /// </summary>
        /// <param name="center">
        /// Center of rectagular selection done by user
        /// </param>
        /// <param name="previousStepType">
        /// 1 = previous step was forwards
        /// 0 = no previous step exists
        /// -1 = previous step was backwards
        /// </param>
        /// 
        /// <returns>
        /// Type of the step. Same values as parameter 2 except 0 meaning no step was done.
        /// </returns>
        private int AddNewSegmentToSelection(IPoint center, int previousStepType)
        {
            // Basic stuff
            int result = 0;
            // Spatial reference of the tap center; the last manhole and the distances used later
            // are expressed in it.
            ISpatialReference sr = center.SpatialReference;


            // Calculate the candidate for next selection

            // Project our manhole to center SR
            IFeature lastManhole = GdbUtils.GetFeature(m_manholeFeatureClass, LastSelectedManholeOID);
            // A missing or shapeless last manhole ends the step with 0 and leaves the route
            // unchanged.
            if (lastManhole == null ||
                GeometryUtils.IsNullOrEmpty(lastManhole.Shape))
            {
                CommonUtils.ReleaseComObject(lastManhole);
                return result;
            }
            string lastManholeId = (string)GdbUtils.GetRowValue(lastManhole, m_manholeElement.Fields.IDField.ESRIIndex);

            IPoint lastManholeGeometry = (IPoint)GeometryUtils.Project(lastManhole.ShapeCopy, sr);

            // Each candidate carries an angle, a manhole and a pipe. Only the one chosen below is
            // acted on, and every candidate is disposed at the end.
            IEnumerable<NewSelectionOption> candidates = CollectStepSelectionCandidates(center, lastManholeId, lastManholeGeometry);

            NewSelectionOption candidateToSelect = SelectMostApproperiateCandidateForStepSelection(candidates);

            if (candidateToSelect != null)
            {
                // Get index from manholes and pipes
                bool manholeAlreadySelected = m_selectedManholeOids.Contains(candidateToSelect.ManholeOid);
                bool pipeAlreadySelected = m_selectedPipeOids.Contains(candidateToSelect.PipeOid);

                // Three combinations are handled: neither on the route extends it, both on the
                // route may undo the last step, and only the manhole on the route closes onto it.
                // A routed pipe whose manhole is not on the route matches no branch and gives 0.
                if (!manholeAlreadySelected && !pipeAlreadySelected)
                {
                    // 1st or 3rd degree manhole usually ... anyway, end of a segment
                    SelectNextStep(candidateToSelect);

                    result = 1;
                }
                else if (manholeAlreadySelected && pipeAlreadySelected)
                {
                    result = TryDeselectPreviousStep(center, previousStepType, lastManhole, lastManholeGeometry, candidateToSelect);
                }
                else if (manholeAlreadySelected && !pipeAlreadySelected)
                {
                    // Means that we found a 2nd degree manhole

                    SelectNextStepWithManholeAlreadyInSelection(candidateToSelect);

                    result = 1;
                }
            } // End of check for candidate existence
            // Reached on every path past the early return, including when no candidate qualified.
            CommonUtils.ReleaseComObject(lastManholeGeometry);

            // Manual dispose
            foreach (NewSelectionOption o in candidates)
            {
                o.Dispose();
            }
            CommonUtils.ReleaseComObject(lastManhole);

            return result;
        }

        /// <summary>
        /// Decides whether choosing an already routed pipe and manhole means going back. A
        /// reference distance is measured from the last manhole; the step is undone only when the
        /// tap center lies farther away than that and the previous step was not forward. For
        /// example, a reference of 10 and a center at 15 with previousStepType 0 pops one manhole
        /// and one pipe and returns -1. With previousStepType 1, it returns 0.
        /// </summary>
        private int TryDeselectPreviousStep(IPoint center, int previousStepType,
                                            IFeature lastManholeFeature, IPoint lastManholeGeometry,
                                            NewSelectionOption candidateToSelect)
        {
            int result = 0;

            // Both are selected, time to see what user means by it
            // If user keeps pressing in same direction, we don't know what he wants
            // but we move on.
            

            double distFromLastManholeToCenter;

            IPointCollection cs = (IPointCollection)candidateToSelect.PipeShape;
            IPoint closestUnselected;

            // A pipe with interior vertices is measured to the vertex next to the end that does
            // not match the candidate manhole; a two-point pipe is measured to the candidate
            // manhole itself.
            if (cs.PointCount > 2)
            {
                // If the pipe starts at the candidate manhole, the other end is its last point, so
                // that end's neighbour is at index PointCount - 2; otherwise the first point's
                // neighbour at index 1 is used.
                if (GeometryUtils.Equals(cs.Point[0], candidateToSelect.ManholeShape))
                {
                    closestUnselected = cs.Point[cs.PointCount - 2];
                }
                else
                {
                    closestUnselected = cs.Point[1];
                }

                distFromLastManholeToCenter = GeometryUtils.CreateLine(lastManholeGeometry, closestUnselected).Length;
            }
            else
            {
                distFromLastManholeToCenter = GeometryUtils.CreateLine(lastManholeGeometry, candidateToSelect.ManholeShape).Length;
            }

            double distOtherToCenter = GeometryUtils.CreateLine(lastManholeGeometry, center).Length;
            

            if (distOtherToCenter > distFromLastManholeToCenter)
            {
                if (previousStepType <= 0)
                {
                    // Need to ensure that we don't remove "parent selection" meaning that some other pipeline
                    // has selected us as 1 part of their set
                    bool isOnlyOtherReference = false;
                    int refCount = 0;
                    // Counts how often the top manhole occurs in the stack, stopping at two. The
                    // top itself is counted, so 1 means no other step shares that manhole.
                    foreach (int oidOfMan in m_selectedManholeOids)
                    {
                        if (LastSelectedManholeOID == oidOfMan)
                        {
                            refCount++;
                        }

                        if (refCount == 2)
                        {
                            break;
                        }
                    }

                    isOnlyOtherReference = refCount == 1;

                    if (isOnlyOtherReference)
                    {
                        // Previous step into another selection deselection might actually "categorize this manhole incorrectly"
                        // so only if ref = 1 we deselect since both references are from this selection instead from other.
                        DeselectFeature(m_manholeFeatureLayer, LastSelectedManholeOID);
                    }
                    // The map deselection above must come before this pop, since
                    // LastSelectedManholeOID moves to the previous manhole afterwards; the stack
                    // entry is removed whether or not the map selection was kept.
                    m_selectedManholeOids.Pop();



                    // The pipe of the undone step is popped and cleared from the map together with
                    // its manhole.
                    DeselectFeature(m_pipeFeatureLayer, m_selectedPipeOids.Pop());

                    result = -1;

                }

            } // End of check for previous step being into reverse direction

            return result;
        }

        /// <summary>
        /// Used when the reached manhole is already on the route. The pipe is added to the map and
        /// the stack, the manhole is pushed again only if it is not the current top, and no manhole
        /// map selection is made.
        /// </summary>
        private void SelectNextStepWithManholeAlreadyInSelection(NewSelectionOption candidateToSelect)
        {
            SelectFeature(m_pipeFeatureLayer, candidateToSelect.PipeOid);
            m_selectedPipeOids.Push(candidateToSelect.PipeOid);

            if (LastSelectedManholeOID != candidateToSelect.ManholeOid)
            {
                m_selectedManholeOids.Push(candidateToSelect.ManholeOid);
            }
        }

        /// <summary>
        /// Extends the route by one pipe and manhole, on the map and on both stacks, keeping the
        /// pairing that TryDeselectPreviousStep pops.
        /// </summary>
        private void SelectNextStep(NewSelectionOption candidateToSelect)
        {
            SelectFeature(m_pipeFeatureLayer, candidateToSelect.PipeOid);
            SelectFeature(m_manholeFeatureLayer, candidateToSelect.ManholeOid);

            m_selectedPipeOids.Push(candidateToSelect.PipeOid);
            m_selectedManholeOids.Push(candidateToSelect.ManholeOid);
        }

        /// <summary>
        /// Picks the candidate with the smallest absolute angle among those within ±π/2. Ties keep
        /// the earlier candidate, and an empty or all-too-wide set gives null. For angles 0.3, -0.2
        /// and 2.0, the last is out of range and -0.2 wins over 0.3.
        /// </summary>
        private static NewSelectionOption SelectMostApproperiateCandidateForStepSelection(IEnumerable<NewSelectionOption> candidates)
        {
            // 2π starts above any admissible angle, so the first candidate within ±π/2 is taken.
            double smallest = Math.PI * 2;
            NewSelectionOption selected = null;
            foreach (NewSelectionOption o in candidates)
            {
                double tmpa = o.Angle;
                if (Math.Abs(tmpa) <= Math.PI / 2 &&
                    Math.Abs(smallest) > Math.Abs(tmpa))
                {
                    smallest = tmpa;
                    selected = o;
                }
            }

            return selected;
        }


        /// <summary>
        /// Walks the segments from the last one backwards and returns the start of the first
        /// segment longer than the spatial reference precision, so short stubs at the line's end
        /// are skipped. If every segment is that short, the line's start point is returned.
        /// </summary>
        private static IPoint GetIntermediatePointFromLineEnd(IPolyline polyline)
        {
            ISegmentCollection sc = (ISegmentCollection)polyline;
            double precision = GeometryUtils.GetSpatialReferencePrecision(polyline.SpatialReference);
            for (int i = sc.SegmentCount - 1; i >= 0; i--)
            {
                ISegment s = sc.Segment[i];

                if (s.Length > precision)
                {
                    return s.FromPoint;
                }
            }

            return polyline.FromPoint;
        }

        /// <summary>
        /// Mirror of GetIntermediatePointFromLineEnd: the end point of the first segment longer
        /// than the precision, or the line's end point if there is none.
        /// </summary>
        private static IPoint GetIntermediatePointFromLineStart(IPolyline polyline)
        {
            ISegmentCollection sc = (ISegmentCollection)polyline;
            double precision = GeometryUtils.GetSpatialReferencePrecision(polyline.SpatialReference);

            for (int i = 0; i < sc.SegmentCount; i++)
            {
                ISegment s = sc.Segment[i];

                if (s.Length > precision)
                {
                    return s.ToPoint;
                }
            }

            return polyline.ToPoint;
        }

        /// <summary>
        /// Takes a route start only when the geometry intersects exactly one manhole. Zero or
        /// several hits leave the stack empty, so LastSelectedManholeOID stays -1 and the caller
        /// treats the first selection as failed.
        /// </summary>
        private void SelectFirstManhole(IGeometry selection)
        {
            // Make a copy
            selection = GeometryUtils.CreateCopy(selection);
            try
            {
                // Densifying to segments of one hundredth of the length adds vertices before the
                // projection below; a failure is only traced, and the undensified copy is used.
                if (selection is IPolycurve)
                {
                    ((IPolycurve)selection).Densify(((IPolycurve)selection).Length / 100, -1);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }

            GeometryUtils.Project(selection, m_manholeElement.ESRISpatialReference);

            // Find first manhole
            IQueryFilter filter = GdbUtils.CreateSpatialFilter(

                FogQueryConstructor.MakeFieldsList(
                    m_manholeElement,
                    true,
                    true,
                    m_manholeElement.Fields.IDFieldName),
                String.Empty,
                selection,
                m_manholeFeatureClass.ShapeFieldName,
                esriSpatialRelEnum.esriSpatialRelIntersects
                );

            // The count is queried first, so a cursor is opened only for a single hit.
            int foundCount = GdbUtils.GetFeatureCount(m_manholeFeatureClass, filter);
            if (foundCount == 1)
            {
                FOGCursor cursor = FOGCursor.MakeSearchCursor(m_manholeFeatureClass, filter, true);
                using (cursor)
                {
                    if (cursor.GetNext())
                    {
                        IFeature current = cursor.CurrentFeature;

                        m_selectedManholeOids.Push(current.OID);
                        SelectFeature(m_manholeFeatureLayer, current.OID);

                        m_appContext.DefaultMapContext.Refresh(m_manholeFeatureLayer, esriViewDrawPhase.esriViewGeoSelection);
                        m_appContext.DefaultMapContext.RefreshTocSelectionView(m_manholeFeatureLayer);
                        // Records the start manhole in the project's routing selection as well.
                        m_project.Structure.ObjectGroupFactory.RoutingSelection.FirstSelectedManholeOid = current.OID;

                        CommonUtils.ReleaseComObject(current);
                    }
                }
            }
            // The filter and the local copy are released whatever the count was.
            CommonUtils.ReleaseComObjects(filter, selection);
        }


        /// <summary>
        /// After this, the OID properties return -1 and the shared empty array. RemoveEvents runs
        /// before the project reference is dropped, because it needs the project to reach the event
        /// source.
        /// </summary>
        public void Dispose()
        {
            m_manholeFeatureClass = null;
            m_manholeFeatureLayer = null;
            m_manholeElement = null;


            m_pipeFeatureClass = null;
            m_pipeFeatureLayer = null;
            m_pipeElement = null;

            if (m_selectedManholeOids != null)
            {
                m_selectedManholeOids.Clear();
                m_selectedManholeOids = null;
            }

            if (m_selectedPipeOids != null)
            {
                m_selectedPipeOids.Clear();
                m_selectedPipeOids = null;
            }

            RemoveEvents();

            m_appContext = null;

            m_project = null;
        }

        /// <summary>
        /// Only adds to the layer's selection set; redrawing is left to the caller.
        /// </summary>
        private void SelectFeature(IFeatureLayer featureLayer, int oid)
        {
            ((IFeatureSelection)featureLayer).SelectionSet.Add(oid);
        }

        /// <summary>
        /// RemoveList takes a count and a reference to the first OID, so the single OID is put in a
        /// one-element array to pass it.
        /// </summary>
        private void DeselectFeature(IFeatureLayer featureLayer, int oid)
        {
            int[] arr = new[] { oid };
            ((IFeatureSelection)featureLayer).SelectionSet.RemoveList(1, ref arr[0]);
        }
        #endregion

        #region Stepsearch helper class

        /// <summary>
        /// One possible next step: a pipe and manhole pair with the angle used to rank it. Dispose
        /// releases both COM shapes.
        /// </summary>
        private class NewSelectionOption : IDisposable
        {
            public double Angle { get; set; }

            public int ManholeOid { get; set; }

            public IPoint ManholeShape { get; set; }

            public int PipeOid { get; set; }

            public IPolyline PipeShape { get; set; }

            public void Dispose()
            {
                CommonUtils.ReleaseComObjects(ManholeShape, PipeShape);
            }
        }
        #endregion
    }
}
