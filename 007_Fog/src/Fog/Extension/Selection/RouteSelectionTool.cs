/*
 * Map tool that turns one drawn selection into as many route steps as it can. Each stop of the
 * selection calls PerformStep repeatedly, passing back each step's code as previousStepType. It
 * then copies the route-ordered manhole and pipe IDs into the project's routing selection and
 * redraws both layers. A RouteFunctionality is created when the tool is clicked and disposed on
 * deactivation or project change. A map selection change that leaves neither layer selected stops
 * the selection manipulator.
 */
using System;
using System.Windows.Forms;
using FOG.Common;
using FOG.Common.ArcGisSystem.MapSelection; 
using FOG.Common.Controls;
using FOG.Interfaces;
using Fog.Extension.Impl;
using Fog.Extension.Properties;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;

namespace Fog.Extension.Selection
{
  public abstract class RouteSelectionTool : FogMxTool
  {
    private RouteFunctionality m_routeFunctionality;

    public RouteSelectionTool()
    {
      CurrentCursor = Cursors.Cross;
      BitmapName = "Fog.Extension.Selection.res.RouteSelectionTool.bmp";
      ResetCaptionMessageTooltip();
      CommandName = "FOG.Selection.RouteSelectionTool";
    }

    public override void ResetCaptionMessageTooltip()
    {
      SetCaptionMessageTooltip(ProjectTypes.IndependentTypes, new[] { Resources.ROUTE_SELECTION_TOOL });
    }

    protected override void OnClicked()
    {
      // Creates default map selection manipulator       
      m_mapSelection = new FogMapSelectAndClickRectangularSelection(Context.Application, this);

      m_routeFunctionality = new RouteFunctionality(CurrentProject);

      Extension.ActiveViewEvents.SelectionChanged += SelectionChanged;
    }

    public override bool OnContextMenu(int x, int y)
    {
      return true;
    }

    public override bool OnDeactivate()
    {
      ReleaseAll();

      return true;
    }

    /// <summary>
    /// Nulls member variables when application document is changing.
    /// </summary>
    protected override void OnCurrentProjectChanged()
    {
      ReleaseAll();
    }

    public override void OnKeyDown(int keyCode, int shift)
    {
      // 27 is the Escape key code; clearing the route makes the next stop start with a new
      // first-manhole pick.
      if (keyCode == 27 && m_routeFunctionality != null) // Esc key
        m_routeFunctionality.ClearSelection();
    }

    public override void OnStopSelect(IGeometry selection)
    {
      // May be disposed by SelectionChanged event
      if (m_routeFunctionality == null) return;

      try
      {
        Cursor.Current = Cursors.WaitCursor;

        // NOTE: If pressed esc to cancel current step
				if (m_routeFunctionality.LastSelectedManholeOID < 0)
					m_routeFunctionality.ClearSelection();

        int stepsCount = 0;

        int methodCode;
        // The loop runs until a step returns 0, and a code that cancels the previous one ends it
        // early. For example, codes -1, -1, 1 count three steps and stop. A first-manhole pick
        // returns 0 immediately, so stepsCount stays 0.
        for (int previousStepType = 0;
              (methodCode = m_routeFunctionality.PerformStep(selection, previousStepType)) != 0;
                previousStepType = methodCode)
        {
          stepsCount++;
          // controll for inconsistence of previous step
          if (methodCode + previousStepType == 0)
            break;
        }

        // Only when at least one step ran are the route-ordered arrays published and both layers'
        // selection and table-of-contents views redrawn.
        if (stepsCount > 0)
        {
          // updates results in route layers
          IFogRoutingSelectionOids odf = CurrentProject.Structure.ObjectGroupFactory.RoutingSelection;
          odf.SelectedManholeOids = m_routeFunctionality.SelectedManholeOIDs;
          odf.SelectedPipeOids = m_routeFunctionality.SelectedPipeOIDs;

          IFeatureLayer pipeFeatureLayer = CurrentProject.Structure[StructureConstants.Pipes.ELEMENT_NAME].ESRIFeatureLayer;
          Context.DefaultMapContext.Refresh(pipeFeatureLayer, esriViewDrawPhase.esriViewGeoSelection);
          Context.DefaultMapContext.RefreshTocSelectionView(pipeFeatureLayer);

          IFeatureLayer manholeFeatureLayer = CurrentProject.Structure[StructureConstants.Manholes.ELEMENT_NAME].ESRIFeatureLayer;
          Context.DefaultMapContext.Refresh(manholeFeatureLayer, esriViewDrawPhase.esriViewGeoSelection);
          Context.DefaultMapContext.RefreshTocSelectionView(manholeFeatureLayer);
        }

        // An empty route at this point, as after a selection that hit no single manhole, ends the
        // ongoing map selection.
        if (m_routeFunctionality.LastSelectedManholeOID < 0)
          m_mapSelection.BreakSelect();
      }
      catch (FogValidationException ve)
      {
        Context.ShowWarningMessage(ve.Message);
      }
      catch (Exception e)
      {
        Context.ShowErrorMessage(e.ToString());
      }
      finally
      {
        Cursor.Current = Cursors.Default;
      }
    }


    #region Events mgmng

    /// <summary>
    /// A missing project also breaks the selection, and the short-circuit keeps the structure
    /// lookups from running without one.
    /// </summary>
    private void SelectionChanged()
    {
      // Stops internal selection tool when FOG is not active anymore
      if (m_mapSelection != null &&
        (CurrentProject == null ||
        !CurrentProject.Structure[StructureConstants.Manholes.ELEMENT_NAME].IsExistSelection &&
        !CurrentProject.Structure[StructureConstants.Pipes.ELEMENT_NAME].IsExistSelection))
        m_mapSelection.BreakSelect();
    }

    #endregion

    /// <summary>
    /// Release all member variables.
    /// </summary>
    private void ReleaseAll()
    {
      // Shared by deactivation and project change. Disposing unhooks the route's own handler, then
      // the tool's handler is removed if the extension is still available.
      if (m_routeFunctionality != null)
      {
        m_routeFunctionality.Dispose();
        m_routeFunctionality = null;
      }
      m_mapSelection = null;

      if (Extension != null)       
        Extension.ActiveViewEvents.SelectionChanged -= SelectionChanged;      
    }
  }
}
