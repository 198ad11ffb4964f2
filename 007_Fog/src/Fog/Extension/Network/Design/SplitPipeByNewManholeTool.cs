/*
 * Interactive map tool that places a new manhole on a pipe and splits that pipe at it. Clicking
 * the tool caches the manhole and pipe elements, the manhole layer's default symbol and a snapping
 * agent bound to pipe boundaries. Mouse moves draw a snapped manhole preview. A mouse down snaps,
 * projects and checks the point before editing. A point within the minimum distance of a pipe end
 * is refused with a warning; otherwise the pipe is found, a manhole created and the pipe split
 * inside one edit operation. Deactivation disposes the snapping agent and clears the cached state,
 * so the mouse handlers depend on OnClicked having run first.
 */
using System;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using Fog.Extension.Impl;
using Fog.Extension.Properties;
using FOG.Interfaces;
using FOG.Project;

namespace Fog.Extension.Network.Design
{
  public abstract class SplitPipeByNewManholeTool : FogMxTool
  {
		/// <summary>
		/// Distance in meters; HasPipeEndPointNearby converts it into the units of the pipe spatial
		/// reference before buffering.
		/// </summary>
		private const double MIN_VALID_END_POINT_DISTANCE = 1.0;

    public SplitPipeByNewManholeTool()
    {
      CurrentCursor = Cursors.Cross;
      this.BitmapName = "Fog.Extension.Network.Design.res.SplitPipeByNewManholeTool.bmp";
      this.ResetCaptionMessageTooltip();
      this.CommandName = "FOGDesign_SplitPipeByNewManholeTool";
    }

    public override void ResetCaptionMessageTooltip()
    {
      SetCaptionMessageTooltip(ProjectTypes.All, Resources.INSERT_NEW_MANHOLE_AND_SPLIT_PIPE_COMMAND, Resources.INSERT_NEW_MANHOLE_AND_SPLIT_PIPE_TOOLTIP, Resources.INSERT_NEW_MANHOLE_AND_SPLIT_PIPE_COMMAND);
    }

    protected override bool IsEnabled()
    {
      // Both elements need a feature class and a layer, since OnClicked and the mouse handlers use
      // them without null checks.
      if (base.IsEnabled() && Extension.Editor.IsEditingCurrentProject)
      {
        ICalveNia currProject = CurrentProject;
        var pipeElement = currProject.Structure[StructureConstants.Pipes.ELEMENT_NAME];
        var manholeElement = currProject.Structure[StructureConstants.Manholes.ELEMENT_NAME];
        if (manholeElement!=null  &&
          pipeElement != null && 
          manholeElement.ESRIFeatureClass != null &&
          pipeElement.ESRIFeatureClass != null && 
          manholeElement.ESRIFeatureLayer != null && 
          pipeElement.ESRIFeatureLayer != null)
        {
          return true;
        }
      }
      return false;
    }

    protected override void OnClicked()
    {
      m_manholeElement = CurrentProject.Structure[StructureConstants.Manholes.ELEMENT_NAME];
      // Symbol that OnMouseMove uses to draw the preview manhole.
      m_defaultManholeSymbol = m_manholeElement.ESRIFeatureLayer.GetDefaultSymbol();

      m_pipeElement = CurrentProject.Structure[StructureConstants.Pipes.ELEMENT_NAME];
      // Snaps to pipe boundaries only, so the preview and the split point lie on a pipe line.
      m_pipeSnappingAgent = new FogSnappingAgent(Context)
                             {
                               HitType =
                                 esriGeometryHitPartType.esriGeometryPartBoundary
                             };
      m_pipeSnappingAgent.InitializeSnapping(m_pipeElement.ESRIFeatureClass);
    }

    public override bool OnDeactivate()
    {
      // The cached state is kept when the base refuses deactivation.
      if (base.OnDeactivate())
      {
        Context.DefaultMapContext.UpdateScreen();
        if (m_pipeSnappingAgent != null)
        {
          m_pipeSnappingAgent.DisposeSnapping();
        }
        m_defaultManholeSymbol = null;
        m_manholeElement = null;
        m_pipeElement = null;
        m_pipeSnappingAgent = null;
        return true;
      }
      return false;
    }

    public override void OnMouseDown(int button, int shift, int x, int y)
    {
      base.OnMouseDown(button, shift, x, y);

      var mapCoord = Context.DefaultMapContext.GetMapPointFromMouseCoord(x, y);
      // Clicks that fail to snap onto a pipe do nothing.
      if (!m_pipeSnappingAgent.SnapPoint(mapCoord))
      {
        return;
      }
      Context.DefaultMapContext.UpdateScreen();
      // The point is taken into the manhole spatial reference because the new manhole is created
      // from it.
      var projectedPoint = GeometryUtils.CopyAndProject<IPoint>(mapCoord, m_manholeElement.ESRISpatialReference);
      // Calibrate it to avoid problems with precesion later on while trying to split pipe
      projectedPoint.Calibrate(mapCoord.SpatialReference);

      FogWorkspaceEditingOperation wsEditor = null;

      try
      {
        // Check if the distance between potential manhole is atleast 1 m away from pipe end point.
        bool isInputValid = this.HasPipeEndPointNearby(projectedPoint, MIN_VALID_END_POINT_DISTANCE);

        // A true result means a pipe end lies within the minimum distance, so the split is refused
        // and no edit operation is opened.
        if (isInputValid)
        {
          Context.ShowWarningMessage(FOG.Common.Properties.Resources.NEW_MANHOLE_IS_TOO_CLOSE_TO_PIPE_END);
        }
        else
        {
          wsEditor = FogWorkspaceEditingOperation.Create(CurrentProject.Structure.Workspace);
          wsEditor.StartEditing();
          // We have to do it, otherwise no new objects are created for the Manhole/Pipe
          // feature layers, although we see the map being modified actually...
          Perform(projectedPoint);
          wsEditor.StopEditing(Resources.INSERT_NEW_MANHOLE_AND_SPLIT_PIPE_COMMAND);
        }
        // Refresh and the snapping-cache rebuild run after both outcomes, so later snaps see the
        // pipes produced by a split.
        Context.DefaultMapContext.Refresh();
        Context.DefaultMapContext.UpdateMapCacheIfRequired();
        m_pipeSnappingAgent.UpdateSnappingCache(m_pipeElement.ESRIFeatureClass);
      }
      catch (Exception)
      {
        // The edit operation exists only once the distance check has passed, so an exception
        // thrown by the check leaves nothing to abort.
        if (wsEditor != null)
        {
          // remove edits that were made
          wsEditor.AbortEditing();
        }
      }
    }

    public override void OnMouseMove(int button, int shift, int x, int y)
    {
      base.OnMouseMove(button, shift, x, y);

      // The screen is updated before each move, and the preview is drawn only when the cursor
      // snaps to a pipe.
      Context.DefaultMapContext.UpdateScreen();
      var mapPoint = Context.DefaultMapContext.GetMapPointFromMouseCoord(x, y);
      if (m_pipeSnappingAgent.SnapPoint(mapPoint))
      {
        Context.DefaultMapContext.DrawGeometry(mapPoint, m_defaultManholeSymbol);
      }
    }


    /// <summary>
    /// Returns true as soon as any pipe crossing a buffer of the given radius around the point has
    /// its FROM or TO point inside that buffer. Example: with a 1 m radius, a point 0.6 m from a
    /// pipe start returns true, while a point 1.5 m from every nearby pipe end returns false.
    /// </summary>
    private bool HasPipeEndPointNearby(IPoint potentialManholePoint, double distanceInMeter)
    {
      bool returnValue = false;
      ISpatialFilter filter = null;

      try
      {
        var projectedPotentialManholePoint = GeometryUtils.CopyAndProject<IPoint>(potentialManholePoint, m_pipeElement.ESRISpatialReference);
        double sensitivity = CommonUtils.ConvertMetersToSpatialReferenceUnits(distanceInMeter, m_pipeElement.ESRISpatialReference);
        IGeometry sensitivityBuffer = ((ITopologicalOperator)projectedPotentialManholePoint).Buffer(sensitivity);
        // The intersects filter narrows the cursor to pipes crossing the buffer; each such pipe's
        // endpoints are then tested one at a time.
        filter = GdbUtils.CreateSpatialFilter(string.Empty, string.Empty, sensitivityBuffer,
                                              m_pipeElement.Fields.ShapeFieldName,
                                              esriSpatialRelEnum.esriSpatialRelIntersects);
        using (var cursor = FOGCursor.MakeSearchCursor(m_pipeElement.ESRIFeatureClass, filter, true))
        {
          var sensitivityBufferOp = sensitivityBuffer as IRelationalOperator;
            
          foreach (IFeature feature in cursor.Features)
          {
            var pipe = feature.Shape as IPolyline;
            if (pipe != null)
            {
              if (!sensitivityBufferOp.Disjoint(pipe.FromPoint) || !sensitivityBufferOp.Disjoint(pipe.ToPoint))
              {
                // The buffer contains either the FROM or TO point of the pipe
                returnValue = true;
                break;
              }
            }
          }
        }
      }
      finally
      {
        // The filter is released even when projection, buffering or the search throws.
        CommonUtils.ReleaseComObject(filter);
      }
      return returnValue;
    }
    /// <summary>
    /// The pipe is looked up before the manhole is created, and the two are then joined by their
    /// IDs; the caller's edit operation wraps all three steps.
    /// </summary>
    private void Perform(IPoint splitPoint)
    {
      // retrieve pipe row id that is being split.
      int selectedPipeId = this.FindPipeToSplit(splitPoint);

      // Create a manhole at the split point.
      int newManholeId = CurrentProject.Structure.Network.CreateManholeUnsafe(splitPoint);

      // Split the current pipe at the given split point.
      CurrentProject.Structure.Network.SplitPipeByManhole(selectedPipeId, newManholeId);
    }

    private int FindPipeToSplit(IPoint splitPoint)
    {
      // Stays -1 when no pipe intersects the point.
      int selectedPipe = -1;
      var projectedSplitPoint = GeometryUtils.CopyAndProject<IPoint>(splitPoint, m_pipeElement.ESRISpatialReference);
      var filter = GdbUtils.CreateSpatialFilter(string.Empty, string.Empty, projectedSplitPoint, m_pipeElement.Fields.ShapeFieldName,
                                     esriSpatialRelEnum.esriSpatialRelIntersects);
        
      using (var cursor = FOGCursor.MakeSearchCursor(m_pipeElement.ESRIFeatureClass, filter, true))
      {
        // Only the first intersecting feature is taken, so where several pipes meet at the point,
        // the result depends on cursor order.
        if (cursor.GetNext())
        {
          selectedPipe = cursor.CurrentFeature.OID;
        }
      }
      CommonUtils.ReleaseComObjects(new object[] { filter, projectedSplitPoint });

      return selectedPipe;
    }

    /// <summary>
    /// Set in OnClicked, read by the mouse handlers and cleared in OnDeactivate.
    /// </summary>
    private IFogElement m_manholeElement;
    private ISymbol m_defaultManholeSymbol;

    private IFogElement m_pipeElement;
    private FogSnappingAgent m_pipeSnappingAgent;
  }

}
