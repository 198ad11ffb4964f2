/*
 * Keeps a route built step by step through a network of manholes and pipes. The chosen object IDs
 * sit on two stacks, and the top of each stack is the route's current end. PerformStep is the
 * entry point. When no manhole is stored, it picks the single manhole hit by the selection
 * geometry. Once a manhole is stored, it ranks candidate pipe-and-manhole pairs around the last
 * manhole by angle, then extends the route, joins a manhole already on it, or steps back one pipe.
 * Added and removed IDs are mirrored into the layers' selection sets. A selection change in the
 * active view empties both stacks and the project's routing selection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.Controls;
using FOG.Interfaces;

namespace Fog.Extension.Selection
{
  public sealed partial class RouteFunctionality
  {
    /// <summary>
    /// One candidate step: a pipe and the manhole it leads to, with their shapes and a ranking
    /// angle. Dispose releases both COM shapes, so each option is disposed once the step has been
    /// decided.
    /// </summary>
    private class NewSelectionOption : IDisposable
    {
      /// <summary>
      /// Compared by absolute value; only candidates within π/2 radians either side can be chosen.
      /// </summary>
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

    #region Fields

    private ICalveNia m_project;
    private ApplicationContext m_appContext;
    private IFogElement m_manholeElement;
    private IFeatureLayer m_manholeFeatureLayer;
    private IFeatureClass m_manholeFeatureClass;
    private IFogElement m_pipeElement;
    private IFeatureLayer m_pipeFeatureLayer;
    private IFeatureClass m_pipeFeatureClass;
    /// <summary>
    /// Route history in pick order. Each top is the latest item, which the Last... properties read
    /// and TryDeselectPreviousStep pops. The manhole stack can hold the same manhole more than once
    /// when the route returns to it.
    /// </summary>
    private Stack<int> m_selectedManholeOids = new Stack<int>();
    private Stack<int> m_selectedPipeOids = new Stack<int>();
    /// <summary>
    /// Shared zero-length result that the ID array properties return after Dispose has nulled the
    /// stacks.
    /// </summary>
    private readonly int[] m_emptyArray = new int[0];

    #endregion

    /// <summary>
    /// With a null project nothing is wired up and PerformStep returns 0 at once. Otherwise it
    /// subscribes to selection changes and caches the manhole and pipe elements, layers and feature
    /// classes that every later step reads.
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

    #region Properties

    public int LastSelectedManholeOID
    {
      get
      {
        // -1 marks an empty route; PerformStep uses it to decide that the next selection must pick
        // a first manhole.
        return m_selectedManholeOids != null && m_selectedManholeOids.Count > 0 ? m_selectedManholeOids.Peek() : -1;
      }
    }

    public int LastSelectedPipeOID
    {
      get
      {
        return m_selectedPipeOids != null && m_selectedPipeOids.Count > 0 ? m_selectedPipeOids.Peek() : -1;
      }
    }

    public int[] SelectedManholeOIDs
    {
      get
      {
        int[] result = m_emptyArray;

        if (m_selectedManholeOids != null)
        {
          // Stack.ToArray lists the newest item first, so reversing gives route order: pushes 5,
          // 8, 12 yield 12, 8, 5, which becomes 5, 8, 12.
          result = m_selectedManholeOids.ToArray();
          Array.Reverse(result);
        }

        return result;
      }
    }

    public int[] SelectedPipeOIDs
    {
      get
      {
        int[] result = m_emptyArray;

        if (m_selectedPipeOids != null)
        {
          // Same reversal as for manholes, giving pipe IDs from the route start outward.
          result = m_selectedPipeOids.ToArray();
          Array.Reverse(result);
        }

        return result;
      }
    }

    #endregion

    #region Private members

    private void SetupEvents()
    {
      // Failures while reaching the extension's events are swallowed, so construction goes on
      // without the automatic reset.
      try
      {
        if (m_project != null)
          m_project.ConfigurationManager.Extension.ActiveViewEvents.SelectionChanged += OnActiveViewSelectionChanged;
      }
      catch (Exception)
      {
      }
    }

    private void RemoveEvents()
    {
      try
      {
        if (m_project != null)
          m_project.ConfigurationManager.Extension.ActiveViewEvents.SelectionChanged -= OnActiveViewSelectionChanged;
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Any selection change in the active view discards the stored route and the project's routing
    /// selection. The next PerformStep then starts over with a first-manhole pick.
    /// </summary>
    private void OnActiveViewSelectionChanged()
    {
      try
      {
        if (m_project != null)
        {
          m_selectedManholeOids.Clear();
          m_selectedPipeOids.Clear();

          if (m_project.Structure != null)
            m_project.Structure.ObjectGroupFactory.RoutingSelection.Clear();
        }
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Unlike the event handler, this also clears both layers' map selections and redraws only
    /// their selection draw phase.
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
    /// Performs next step in the selection of the shortes route.
    /// </summary>
    /// <param name="selection">The geometry of the selection.</param>
    /// <param name="previousStepType">The type of the previous selection step.</param>
    /// <returns>The type of selectoin step.</returns>
    public int PerformStep(IGeometry selection, int previousStepType)
    {
      // Return codes: 1 when a pipe was added, -1 when the last pipe was removed, and 0 when
      // nothing changed. The first-manhole pick also returns 0.
      int result = 0;

      if (m_project == null)
        return result;

      // creates internal copy of selection
      selection = GeometryUtils.CreateCopy(selection);
      // gets center of selection
      IEnvelope envelope = selection.Envelope;
      // The centre is taken before the copy is calibrated, so it keeps the selection's original
      // spatial reference. AddNewSegmentToSelection projects the last manhole into that reference
      // so the two can be compared.
      IPoint center = GeometryUtils.GetCenterPoint(envelope);
      CommonUtils.ReleaseComObject(envelope);

      // projects copy of selection to manhole's coordinate system
      GeometryUtils.Calibrate(selection, m_manholeElement.ESRISpatialReference);

      // if manhole is not selected
      if (LastSelectedManholeOID < 0)
        // select first manhole in selection
        SelectFirstManhole(selection);
      else // selects next segment and manhole
        result = AddNewSegmentToSelection(center, previousStepType);

      // The copy and the centre are owned here and released after every step, whatever its
      // outcome.
      CommonUtils.ReleaseComObjects(center, selection);

      return result;
    }

    /// <summary>
    /// Fetches the last stored manhole, gathers candidate steps from it toward the selection centre
    /// and keeps the best-angled one. It then classifies that candidate against the stacks. Manhole
    /// and pipe both new extends the route. Both already stored may undo the last step. A stored
    /// manhole with a new pipe joins back onto the route. A stored pipe with a new manhole matches
    /// no branch and returns 0.
    /// </summary>
    private int AddNewSegmentToSelection(IPoint center, int previousStepType)
    {
      int result = 0;

      ISpatialReference spatialReference = center.SpatialReference;

      // A missing or shapeless last manhole ends the step with 0 after releasing the feature.
      IFeature lastManholeFeature = GdbUtils.GetFeature(m_manholeFeatureClass, LastSelectedManholeOID);
      if (lastManholeFeature == null || GeometryUtils.IsNullOrEmpty(lastManholeFeature.Shape))
      {
        CommonUtils.ReleaseComObject(lastManholeFeature);
        return result;
      }

      // ID-field value of the last manhole, handed with its projected shape to the candidate
      // search.
      string manholeId = (string)GdbUtils.GetRowValue(lastManholeFeature, m_manholeElement.Fields.IDField.ESRIIndex);

      IPoint lastManholeShape = (IPoint)GeometryUtils.Project(lastManholeFeature.ShapeCopy, spatialReference);
      // The projected copy is owned here and released after the decision, together with the
      // candidates.
      IEnumerable<NewSelectionOption> candidates = CollectStepSelectionCandidates(center, manholeId, lastManholeShape);

      NewSelectionOption candidateToSelect = SelectMostApproperiateCandidateForStepSelection(candidates);

      if (candidateToSelect != null)
      {
        bool selectedCandidateManholeAlreadyStored = m_selectedManholeOids.Contains(candidateToSelect.ManholeOid);
        bool selectedCandidateSegmentAlreadyStored = m_selectedPipeOids.Contains(candidateToSelect.PipeOid);

        if (!selectedCandidateManholeAlreadyStored && !selectedCandidateSegmentAlreadyStored) // It is new segment
        {
          SelectNextStep(candidateToSelect);
          result = 1;
        }
        else if (selectedCandidateManholeAlreadyStored && selectedCandidateSegmentAlreadyStored) // pripojuji zpet d vybranych segmentu
        {
          result = TryDeselectPreviousStep(center, previousStepType, lastManholeFeature, lastManholeShape, candidateToSelect);
        }
        else if (selectedCandidateManholeAlreadyStored && !selectedCandidateSegmentAlreadyStored) // Select next segment with manhole already in selection
        {
          SelectNextStepWithManholeAlreadyInSelection(candidateToSelect);
          result = 1;
        }
      }

      CommonUtils.ReleaseComObject(lastManholeShape);


      // Every candidate is disposed, the chosen one included, since its IDs have already been
      // pushed where needed.
      foreach (var candidate in candidates)
        candidate.Dispose();

      CommonUtils.ReleaseComObject(lastManholeFeature);

      return result;
    }

    /// <summary>
    /// Undoes the last step only when all of these hold. The selection centre lies farther from the
    /// last manhole than the candidate's reference point. The previous step in this sequence was
    /// not an addition. The candidate's pipe and the last manhole are the tops of their stacks.
    /// Returns -1 after popping one manhole and one pipe, else 0.
    /// </summary>
    private int TryDeselectPreviousStep(IPoint center, int previousStepType, IFeature lastManholeFeature,
                                         IPoint lastManholeGeometry, NewSelectionOption candidateToSelect)
    {
      int result = 0;

      double candidateToLastManholeLength;

      var pointCollection = (IPointCollection)candidateToSelect.PipeShape;
      // For a pipe with more than two vertices, the reference point is the vertex beside the pipe
      // end away from the candidate manhole. For example, with four vertices and vertex 0 on the
      // candidate manhole, vertex 2 is used. With two vertices the candidate manhole itself is
      // used.
      if (pointCollection.PointCount > 2)
      {
        // Ted presne nekontroluju shodu koncu resp. poctu bodu, ale tenhle line se pouzije jen jako kratka spojnice
        // do stredu posledni manhole, pripadne dalsi ani u pravidelne linky by to nemelo (m_) vadit
        IPoint nextPoint;

        if (GeometryUtils.Equals(pointCollection.get_Point(0), candidateToSelect.ManholeShape))
          nextPoint = pointCollection.get_Point(pointCollection.PointCount - 2);
        else
          nextPoint = pointCollection.get_Point(1);

        candidateToLastManholeLength = GeometryUtils.CreateLine(lastManholeGeometry, nextPoint).Length;
      }
      else
        candidateToLastManholeLength = GeometryUtils.CreateLine(lastManholeGeometry, candidateToSelect.ManholeShape).Length;

      // Distance from the last manhole to the selection centre, both in the centre's spatial
      // reference.
      double selectionCenterToLastManholeLength = GeometryUtils.CreateLine(lastManholeGeometry, center).Length;

      // Worked case: reference point 3 units from the last manhole, centre 5 units away,
      // previousStepType 0, and the candidate pipe on top of the pipe stack, so the step is
      // undone. A centre 2 units away keeps the route unchanged.
      if (selectionCenterToLastManholeLength > candidateToLastManholeLength && // this is now selection on the wrong direction	
          previousStepType <= 0 &&
          LastSelectedManholeOID == lastManholeFeature.OID && // in the case of parallel pipes the appropriate one is deselected
          LastSelectedPipeOID == candidateToSelect.PipeOid)
      {
        // removes last manhole
        int manholeRepeatFlag = 0;
        // Counts how often the last manhole appears. A manhole reached twice stays highlighted
        // when one occurrence is popped, because an earlier route position still refers to it.
        foreach (int oid in m_selectedManholeOids)
        {
          if (LastSelectedManholeOID == oid)
            manholeRepeatFlag++;
        }
        if (manholeRepeatFlag == 1)
          DeselectFeature(m_manholeFeatureLayer, LastSelectedManholeOID);

        // The ID is popped even when the manhole stays highlighted, so each undone step shrinks
        // both stacks by one.
        m_selectedManholeOids.Pop();

        // removes last pipe
        DeselectFeature(m_pipeFeatureLayer, m_selectedPipeOids.Pop());

        result = -1;
      }
      return result;
    }

    /// <summary>
    /// The manhole is already highlighted, so only the pipe is selected. The manhole ID is pushed
    /// unless it equals the current top, which prevents the same ID from being stacked twice in a
    /// row.
    /// </summary>
    private void SelectNextStepWithManholeAlreadyInSelection(NewSelectionOption candidateToSelect)
    {
      SelectFeature(m_pipeFeatureLayer, candidateToSelect.PipeOid);
      m_selectedPipeOids.Push(candidateToSelect.PipeOid);

      if (LastSelectedManholeOID != candidateToSelect.ManholeOid)
        m_selectedManholeOids.Push(candidateToSelect.ManholeOid);
    }

    /// <summary>
    /// Highlights and stores both IDs. Both stacks grow by one here, matching the one-of-each pop
    /// in TryDeselectPreviousStep.
    /// </summary>
    private void SelectNextStep(NewSelectionOption candidateToSelect)
    {
      SelectFeature(m_pipeFeatureLayer, candidateToSelect.PipeOid);
      SelectFeature(m_manholeFeatureLayer, candidateToSelect.ManholeOid);

      m_selectedPipeOids.Push(candidateToSelect.PipeOid);
      m_selectedManholeOids.Push(candidateToSelect.ManholeOid);
    }

    /// <summary>
    /// Keeps the candidate with the smallest absolute angle among those within π/2. For angles 0.3,
    /// -0.1 and 2.0, -0.1 wins and 2.0 is never eligible. Returns null when nothing qualifies; on
    /// equal angles the first one met is kept.
    /// </summary>
    private static NewSelectionOption SelectMostApproperiateCandidateForStepSelection(IEnumerable<NewSelectionOption> candidates)
    {
      // 2π exceeds any eligible absolute angle, so the first eligible candidate always replaces
      // it.
      double minimalAngle = 2 * Math.PI;
      NewSelectionOption result = null;

      foreach (NewSelectionOption candidate in candidates)
      {
        double angle = candidate.Angle;
        if (Math.Abs(angle) <= Math.PI / 2 && Math.Abs(minimalAngle) > Math.Abs(angle))
        {
          minimalAngle = angle;
          result = candidate;
        }
      }

      return result;
    }

    /// <summary>
    /// Walks segments from the end and returns the start point of the first one found longer than
    /// the spatial reference precision, skipping near-zero segments at the end. If none qualifies,
    /// the polyline's start point is returned.
    /// </summary>
    private static IPoint GetIntermediatePointFromLineEnd(IPolyline polyline)
    {
      ISegmentCollection segmentCollection = (ISegmentCollection)polyline;
      double precision = GeometryUtils.GetSpatialReferencePrecision(polyline.SpatialReference);
      for (int i = segmentCollection.SegmentCount - 1; i >= 0; i--)
      {
        ISegment segment = segmentCollection.get_Segment(i);
        if (segment.Length > precision)
          return segment.FromPoint;
      }
      return polyline.FromPoint;
    }

    /// <summary>
    /// Mirror of the end-side search: returns the end point of the first segment longer than the
    /// precision, or the polyline's end point when all are shorter.
    /// </summary>
    private static IPoint GetIntermediatePointFromLineStart(IPolyline polyline)
    {
      ISegmentCollection segmentCollection = (ISegmentCollection)polyline;
      double precision = GeometryUtils.GetSpatialReferencePrecision(polyline.SpatialReference);
      for (int i = 0; i < segmentCollection.SegmentCount; i++)
      {
        ISegment segment = segmentCollection.get_Segment(i);
        if (segment.Length > precision)
          return segment.ToPoint;
      }
      return polyline.ToPoint;
    }

    /// <summary>
    /// Starts a route only when exactly one manhole intersects the selection. Zero or several hits
    /// leave the stacks empty, so LastSelectedManholeOID stays -1.
    /// </summary>
    private void SelectFirstManhole(IGeometry selection)
    {
      // Create an internal copy and project it
      selection = GeometryUtils.CreateCopy<IGeometry>(selection);

      try
      {
        // Curves are densified into pieces of about a hundredth of their length before projecting,
        // so their shape survives the change of spatial reference. A failure here is only traced,
        // and the undensified copy is used.
        var polycurve = selection as IPolycurve;
        if (polycurve != null)
          polycurve.Densify(polycurve.Length / 100, -1);
      }
      catch (Exception e)
      {
        Trace.WriteLine(e.ToString());
      }

      GeometryUtils.Project(selection, m_manholeElement.ESRISpatialReference);

      // Create spatial filter for selection
      IQueryFilter filter = GdbUtils.CreateSpatialFilter(FOG.Common.ArcGisSystem.FogQueryConstructor.MakeFieldsList(m_manholeElement, true, true, m_manholeElement.Fields.IDFieldName),
                                                         string.Empty, selection, m_manholeFeatureClass.ShapeFieldName, esriSpatialRelEnum.esriSpatialRelIntersects);

      // Counting first means the cursor is opened only for the single-hit case.
      int count = GdbUtils.GetFeatureCount(m_manholeFeatureClass, filter);

      if (count == 1)
      {
        // The ID is stored on the stack, in the layer's selection set and as the routing
        // selection's first manhole, so all three agree on the route start.
        using (var cursor = FOGCursor.MakeSearchCursor(m_manholeFeatureClass, filter, true))
        {
          if (cursor.GetNext())
          {
            IFeature feature = cursor.CurrentFeature;

            // Stores and select manhole oid in internal collection...
            m_selectedManholeOids.Push(feature.OID);

            SelectFeature(m_manholeFeatureLayer, feature.OID);

            // Refresh the manhole layer...           
            m_appContext.DefaultMapContext.Refresh(m_manholeFeatureLayer, esriViewDrawPhase.esriViewGeoSelection);
            m_appContext.DefaultMapContext.RefreshTocSelectionView(m_manholeFeatureLayer);

            // Stores and select manhole oid in FOG's ObjectGroupFactoryResult collection
            m_project.Structure.ObjectGroupFactory.RoutingSelection.FirstSelectedManholeOid = feature.OID;

            CommonUtils.ReleaseComObject(feature);

          }
        }
      }
      CommonUtils.ReleaseComObjects(filter, selection);
    }

    #endregion

    #region IDisposable Members

    /// <summary>
    /// Drops cached references and route stacks and unsubscribes from selection changes. Afterwards
    /// PerformStep returns 0 and the ID properties return the empty array. RemoveEvents runs before
    /// m_project is nulled because it needs the project to reach the event source.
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

    #endregion

    /// <summary>
    /// Adds one ID to the layer's selection set without redrawing; callers refresh the map
    /// themselves.
    /// </summary>
    private void SelectFeature(IFeatureLayer featureLayer, int oid)
    {
      ((IFeatureSelection)featureLayer).SelectionSet.Add(oid);
    }

    /// <summary>
    /// RemoveList takes a count and a reference to the first array element, so the single ID is
    /// wrapped in a one-item array.
    /// </summary>
    private void DeselectFeature(IFeatureLayer featureLayer, int oid)
    {
      int[] oidsToDeselect = { oid };
      ((IFeatureSelection)featureLayer).SelectionSet.RemoveList(1, ref oidsToDeselect[0]);
    }

  }
}
