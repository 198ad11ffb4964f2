/*
 * Builds a route through the manhole and pipe network one selection at a time. PerformStep starts
 * the route with the single manhole hit first. Each later selection either adds the candidate pipe
 * and manhole with the smallest angle, or removes the newest step when that pair is already it and
 * the selection lies beyond that pipe's next point. Two stacks hold the chosen OIDs in route order
 * while the layers' selection sets mirror them. Any active-view selection change empties the
 * stacks, and Dispose unhooks that event.
 */
using Fog.Extension.Impl;
using Fog.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using Fog.HystemExtran.Extension.Base;
using Fog.Common;
using Fog.HystemExtran.Extension.Editor;
using Fog.HystemExtran.Extension.Properties;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using Fog.HystemExtran.Extension.ObjectGroups;
using Fog.HystemExtran.Extension.Settings;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.esriSystem;
using System.Diagnostics;
using Fog.HystemExtran.Extension.Backup;

///////////////////////////////////////////////////////////////////////////////////////////////////////
namespace Fog.HystemExtran.Extension.Selection {
    ///////////////////////////////////////////////////////////////////////////////////////////////
    public sealed partial class RouteFunctionality {

        /// <summary>
        /// Shared zero-length result for the OID properties once Dispose has nulled the stacks.
        /// </summary>
        private readonly int[] m_emptyArray = new int[0] { };

        /// <summary>
        /// One possible next step: a pipe, the manhole at its other end and an angle used for
        /// ranking; Dispose releases the two COM shapes.
        /// </summary>
        private class NewSelectionOption : IDisposable {

            #region Properties

            public int PipeOid { get; set; }

            public IPolyline PipeShape { get; set; }

            public int ManholeOid { get; set; }

            public IPoint ManholeShape { get; set; }

            public double Angle { get; set; }

            #endregion

            #region IDisposable Members

            public void Dispose() {
                new object[] { ManholeShape, PipeShape }.ReleaseComObjects();
            }

            #endregion

        }

        private ICalveNia m_project;
        private ApplicationContext m_appContext;

        private IFogElement m_manholeElement;
        private IFeatureLayer m_manholeFeatureLayer;
        private IFeatureClass m_manholeFeatureClass;

        private IFogElement m_pipeElement;
        private IFeatureLayer m_pipeFeatureLayer;
        private IFeatureClass m_pipeFeatureClass;

        /// <summary>
        /// Route order with the newest entry on top. The manhole stack starts one entry ahead of
        /// the pipe stack because the first manhole has no pipe, and a manhole the route reaches
        /// again can appear more than once.
        /// </summary>
        private Stack<int> m_selectedManholeOids = new Stack<int>();
        private Stack<int> m_selectedPipeOids = new Stack<int>();

        /// <summary>
        /// With a null project nothing is set up, and PerformStep then returns 0 without acting.
        /// </summary>
        public RouteFunctionality(ICalveNia project) {
            m_project = project;
            if (m_project != null) {
                //hier wird nur auf die normalen mxapi Funktionalität zugegriffen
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

        #region Properties

        public int LastSelectedManholeOID {
            get {
                // -1 marks an empty route; PerformStep uses it to decide that the next selection
                // picks the first manhole.
                return ((m_selectedManholeOids != null) && (m_selectedManholeOids.Count > 0)) ? m_selectedManholeOids.Peek() : -1;
            }
        }

        public int LastSelectedPipeOID {
            get {
                return ((m_selectedPipeOids != null) && (m_selectedPipeOids.Count > 0)) ? m_selectedPipeOids.Peek() : -1;
            }
        }

        public int[] SelectedManholeOIDs {
            get {
                int[] result = m_emptyArray;
                if (m_selectedManholeOids != null) {
                    // Stack.ToArray lists the newest entry first, so reversing gives route order:
                    // pushes 5, 7, 9 yield [9, 7, 5], reversed to [5, 7, 9].
                    result = m_selectedManholeOids.ToArray();
                    Array.Reverse(result);
                }
                return result;
            }
        }

        public int[] SelectedPipeOIDs {
            get {
                int[] result = m_emptyArray;
                if (m_selectedPipeOids != null) {
                    result = m_selectedPipeOids.ToArray();
                    Array.Reverse(result);
                }
                return result;
            }
        }

        #endregion

        #region Events

        private void SetupEvents() {
            try {
                if (m_project != null) {
                    m_project.ConfigurationManager.Extension.ActiveViewEvents.SelectionChanged += new IFOGActiveViewEvents_SelectionChangedEventHandler(OnActiveViewSelectionChanged);
                }
            }
            catch (Exception) {
            }
        }

        private void RemoveEvents() {
            try {
                if (m_project != null) {
                    // A new delegate for the same instance method compares equal to the subscribed
                    // one, so this removal detaches the handler.
                    m_project.ConfigurationManager.Extension.ActiveViewEvents.SelectionChanged -= new IFOGActiveViewEvents_SelectionChangedEventHandler(OnActiveViewSelectionChanged);
                }
            }
            catch (Exception) {
            }
        }

        #endregion

        /// <summary>
        /// Any selection change in the active view discards the route, clearing both stacks and the
        /// shared routing selection; failures are swallowed.
        /// </summary>
        private void OnActiveViewSelectionChanged() {
            try {
                if (m_project != null) {
                    m_selectedManholeOids.Clear();
                    m_selectedPipeOids.Clear();
                    if(m_project.Structure != null)
                        m_project.Structure.ObjectGroupFactory.RoutingSelection.Clear();
                }
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Unlike PerformStep this has no null guard, so it needs a project and cannot be called
        /// after Dispose.
        /// </summary>
        public void ClearSelection() {
            m_selectedManholeOids.Clear();
            m_selectedPipeOids.Clear();
            m_project.Structure.ObjectGroupFactory.RoutingSelection.Clear();
            m_appContext.DefaultMapContext.ClearSelection(m_pipeFeatureLayer);
            m_appContext.DefaultMapContext.ClearSelection(m_manholeFeatureLayer);
            m_appContext.DefaultMapContext.Refresh(m_pipeFeatureLayer, esriViewDrawPhase.esriViewGeoSelection);
            m_appContext.DefaultMapContext.Refresh(m_manholeFeatureLayer, esriViewDrawPhase.esriViewGeoSelection);
        }

        /// <summary>
        /// Returns 1 when a step was added, -1 when the newest step was removed, and 0 otherwise,
        /// including for the first manhole. previousStepType is passed on, and only a value of 0 or
        /// less lets a selection remove a step.
        /// </summary>
        public int PerformStep(IGeometry selection, int previousStepType) {
            int result = 0;
            if (m_project == null) { return result; }
            // Works on a copy because Calibrate below changes the geometry in place; the envelope
            // centre is taken first and keeps the selection's original spatial reference.
            selection = selection.CreateCopy<IGeometry>();
            IEnvelope selectionEnvelope = selection.Envelope;
            IPoint center = selectionEnvelope.GetCenterPoint();
            selectionEnvelope.ReleaseComObject();
            selection.Calibrate(m_manholeElement.ESRISpatialReference);
            if (LastSelectedManholeOID < 0) {
                SelectFirstManhole(selection);
            }
            else {
                result = AddNewSegmentToSelection(center, previousStepType);
            }
            new object[] { center, selection }.ReleaseComObjects();
            return result;
        }

        private int AddNewSegmentToSelection(IPoint center, int previousStepType) {
            int result = 0;
            // Distances are compared in the spatial reference of the centre point, so the last
            // manhole's shape copy is projected into it.
            ISpatialReference srs = center.SpatialReference;
            IFeature manholeFeature = GdbUtils.GetFeature(m_manholeFeatureClass, LastSelectedManholeOID);
            // A missing or shapeless last manhole ends the step with 0.
            if (manholeFeature == null || manholeFeature.Shape.IsNullOrEmpty()) {
                manholeFeature.ReleaseComObject();
                return result;
            }
            string manholeId = (string)manholeFeature.GetRowValue(m_manholeElement.Fields.IDField.ESRIIndex);
            IPoint lastManholeProjectedGeometry /* copy */ = (IPoint)GeometryUtils.Project(manholeFeature.ShapeCopy, srs);
            IEnumerable<NewSelectionOption> candidates = CollectStepSelectionCandidates(center, manholeId, lastManholeProjectedGeometry);
            NewSelectionOption candidateToSelect = SelectMostApproperiateCandidateForStepSelection(candidates);
            if (candidateToSelect != null) {
                // Membership of the chosen pair decides the case. If both are new, a step is
                // added; if both are present, the last step may be undone. A known manhole with a
                // new pipe joins back onto the route, and a known pipe with a new manhole does
                // nothing.
                bool isManholeAlreadyInSelection = m_selectedManholeOids.Contains(candidateToSelect.ManholeOid);
                bool isPipeAlreadyInSelection = m_selectedPipeOids.Contains(candidateToSelect.PipeOid);
                if (!isManholeAlreadyInSelection && !isPipeAlreadyInSelection) {
                    SelectNextStep(candidateToSelect);
                    result = 1;
                }
                else if (isManholeAlreadyInSelection && isPipeAlreadyInSelection) {
                    result = TryDeselectPreviousStep(center, 
                                                     previousStepType, 
                                                     manholeFeature, 
                                                     lastManholeProjectedGeometry, 
                                                     candidateToSelect);
                }
                else if (isManholeAlreadyInSelection && !isPipeAlreadyInSelection) {
                    SelectNextStepWithManholeAlreadyInSelection(candidateToSelect);
                    result = 1;
                }
            }
            lastManholeProjectedGeometry.ReleaseComObject();
            // Every candidate is disposed, not only the chosen one, since each holds its own COM
            // shapes.
            foreach (NewSelectionOption candidate in candidates) {
                candidate.Dispose();
            }
            manholeFeature.ReleaseComObject();
            return result;
        }

        private int TryDeselectPreviousStep(
            IPoint center,
            int previousStepType,
            IFeature lastManholeFeature,
            IPoint lastManholeGeometry,
            NewSelectionOption candidateToSelect) {

            int result = 0;

            #region Determine distance of next manhole or intermediate manhole

            double nextManholeDistance;
            IPointCollection candidatePipeShape = (IPointCollection)candidateToSelect.PipeShape;
            // For a pipe with bends, the distance is measured to the vertex next to the last
            // manhole, not to the far manhole.
            if (candidatePipeShape.PointCount > 2) {
                IPoint middlePoint;
                // If the pipe is digitized from the candidate manhole, the last manhole lies at
                // its end and the neighbouring vertex is the second-to-last point; for points A,
                // B, C, D with A the candidate, C is used.
                if (GeometryUtils.Equals(candidatePipeShape.Point[0], candidateToSelect.ManholeShape)) {
                    middlePoint = candidatePipeShape.Point[candidatePipeShape.PointCount - 2];
                }
                else {
                    middlePoint = candidatePipeShape.Point[1];
                }
                nextManholeDistance = GeometryUtils.CreateLine(lastManholeGeometry, middlePoint).Length;
            }
            else {
                nextManholeDistance = GeometryUtils.CreateLine(lastManholeGeometry, candidateToSelect.ManholeShape).Length;
            }

            #endregion

            double centerDistance = GeometryUtils.CreateLine(lastManholeGeometry, center).Length;
            // Undo needs the selection centre to lie beyond that point, the previous step not to
            // have added, and the chosen pipe to be on top of the pipe stack, so only the newest
            // step can be removed.
            if (centerDistance > nextManholeDistance && previousStepType <= 0 &&
                this.LastSelectedManholeOID == lastManholeFeature.OID &&
                this.LastSelectedPipeOID == candidateToSelect.PipeOid) {
                // Counting the top OID across the whole stack keeps a manhole highlighted when the
                // route passes it twice: for [3, 5, 8, 5] the top 5 occurs twice, so only the
                // stack entry goes.
                int count = 0;
                foreach(int oid in m_selectedManholeOids) {
                    if (this.LastSelectedManholeOID == oid) {
                        count++;
                    }
                }
                if (count == 1) {
                    DeselectFeature(m_manholeFeatureLayer, this.LastSelectedManholeOID);
                }
                m_selectedManholeOids.Pop();
                // Both stacks lose their top entry together, and the pipe leaves the map selection
                // in this branch.
                DeselectFeature(m_pipeFeatureLayer, m_selectedPipeOids.Pop());
                result = -1;
            }
            return result;
        }

        private void SelectNextStepWithManholeAlreadyInSelection(
            NewSelectionOption candidateToSelect) {

            // The manhole is already highlighted, so only the pipe joins the map selection. The
            // manhole OID is still pushed unless it is already on top, which is how duplicates
            // enter the stack.
            SelectFeature(m_pipeFeatureLayer, candidateToSelect.PipeOid);
            m_selectedPipeOids.Push(candidateToSelect.PipeOid);
            if (this.LastSelectedManholeOID != candidateToSelect.ManholeOid) {
                m_selectedManholeOids.Push(candidateToSelect.ManholeOid);
            }
        }

        private void SelectNextStep(
            NewSelectionOption candidateToSelect) {

            // Map selection and both stacks grow together; after the first manhole M1 the stacks
            // are [M1] and [], and this step makes them [M1, M2] and [P1].
            SelectFeature(m_pipeFeatureLayer, candidateToSelect.PipeOid);
            SelectFeature(m_manholeFeatureLayer, candidateToSelect.ManholeOid);
            m_selectedPipeOids.Push(candidateToSelect.PipeOid);
            m_selectedManholeOids.Push(candidateToSelect.ManholeOid);
        }

        private static NewSelectionOption SelectMostApproperiateCandidateForStepSelection(IEnumerable<NewSelectionOption> candidates) {
            // Starting at 2π lets the first candidate within ±π/2 win. Candidates beyond a right
            // angle are never chosen, ties keep the earlier one, and null means none qualified;
            // for angles 0.3, -0.1 and 2.0, -0.1 is chosen.
            double minAngle = 2 * Math.PI;
            NewSelectionOption result = null;
            double angle;
            foreach (NewSelectionOption candidate in candidates) {
                angle = candidate.Angle;
                if (Math.Abs(angle) <= Math.PI / 2 && Math.Abs(minAngle) > Math.Abs(angle)) {
                    minAngle = angle;
                    result = candidate;
                }
            }
            return result;
        }

        private static IPoint GetIntermediatePointFromLineEnd(
            IPolyline polyline) {

            ISegmentCollection pipeSegmentCollection = (ISegmentCollection)polyline;
            double precision = polyline.SpatialReference.GetSpatialReferencePrecision();
            // Walks back from the last segment and returns the start of the first one longer than
            // the spatial reference precision, skipping degenerate end segments: for A→B, B→C, C→C
            // it returns B; if every segment is that short, the line's start point is used.
            for (int i = pipeSegmentCollection.SegmentCount - 1; i >= 0; i--) {
                ISegment segment = pipeSegmentCollection.Segment[i];
                if (segment.Length > precision) {
                    return segment.FromPoint;
                }
            }
            return polyline.FromPoint;
        }

        private static IPoint GetIntermediatePointFromLineStart(
            IPolyline polyline) {

            ISegmentCollection pipeSegmentCollection = (ISegmentCollection)polyline;
            double precision = polyline.SpatialReference.GetSpatialReferencePrecision();
            // Mirror of the end variant: returns the end of the first segment longer than the
            // precision, or the line's end point when there is none.
            for (int i = 0; i < pipeSegmentCollection.SegmentCount; i++) {
                ISegment segment = pipeSegmentCollection.Segment[i];
                if (segment.Length > precision) {
                    return segment.ToPoint;
                }
            }
            return polyline.ToPoint;
        }

        private void SelectFirstManhole(IGeometry selection) {
            selection = selection.CreateCopy<IGeometry>();
            try {
                // Densifying into about 100 pieces gives the shape extra vertices before it is
                // projected; a failure is only traced, and the undensified copy is used.
                if (selection is IPolycurve) {
                    ((IPolycurve)selection).Densify(((IPolycurve)selection).Length/100, -1);
                }
            }
            catch(Exception ex) {
                Trace.WriteLine(ex.ToString());
            }
            GeometryUtils.Project(selection, m_manholeElement.ESRISpatialReference);
            IQueryFilter queryFilter = GdbUtils.CreateSpatialFilter(
                FogQueryConstructor.MakeFieldsList(m_manholeElement, true, true, m_manholeElement.Fields.IDFieldName),
                string.Empty, selection, m_manholeFeatureClass.ShapeFieldName,
                esriSpatialRelEnum.esriSpatialRelIntersects);

            // The route starts only when exactly one manhole intersects the selection; with none
            // or several, nothing is pushed and the next selection tries again.
            int nMatch = m_manholeFeatureClass.GetFeatureCount(queryFilter);
            if (nMatch == 1) { 
                using (FOGCursor cursor = FOGCursor.MakeSearchCursor(m_manholeFeatureClass, queryFilter, true)) {
                    if (cursor.GetNext()) {
                        IFeature currentFeature = cursor.CurrentFeature;
                        m_selectedManholeOids.Push(currentFeature.OID);
                        SelectFeature(m_manholeFeatureLayer, currentFeature.OID);
                        m_appContext.DefaultMapContext.Refresh(m_manholeFeatureLayer, esriViewDrawPhase.esriViewGeoSelection);
                        m_appContext.DefaultMapContext.RefreshTocSelectionView(m_manholeFeatureLayer);
                        // Records the starting manhole in the shared routing selection as well as
                        // in the stack.
                        m_project.Structure.ObjectGroupFactory.RoutingSelection.FirstSelectedManholeOid=currentFeature.OID;
                        currentFeature.ReleaseComObject();
                    }
                }
            }
            new object[] { queryFilter, selection }.ReleaseComObjects();
        }

        public void Dispose() {
            // Afterwards the stacks are null, so the OID properties return the empty array and -1.
            m_manholeFeatureClass = null;
            m_manholeFeatureLayer = null;
            m_manholeElement = null;
            m_pipeFeatureClass = null;
            m_pipeFeatureLayer = null;
            m_pipeElement = null;
            if (m_selectedManholeOids != null) {
                m_selectedManholeOids.Clear();
                m_selectedManholeOids = null;
            }
            if (m_selectedPipeOids != null) {
                m_selectedPipeOids.Clear();
                m_selectedPipeOids = null;
            }
            // RemoveEvents needs m_project, so it has to run before the project reference is
            // cleared.
            RemoveEvents();
            m_appContext = null;
            m_project = null;
        }

        #region Hilfs-Methoden

        /// <summary>
        /// Changes the layer's selection set directly, without a refresh.
        /// </summary>
        private void SelectFeature(IFeatureLayer featureLayer, int oid) {
            ((IFeatureSelection)featureLayer).SelectionSet.Add(oid);
        }

        private void DeselectFeature(IFeatureLayer featureLayer, int oid) {
            // RemoveList takes a count and a reference to the first OID, so the single OID is
            // wrapped in a one-element array.
            int[] rawOid = new int[] { oid };
            ((IFeatureSelection)featureLayer).SelectionSet.RemoveList(1, ref rawOid[0]);
        }

        #endregion

    }

}
///////////////////////////////////////////////////////////////////////////////////////////////////////
