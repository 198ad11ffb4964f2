/*
 * Map tool that advances the route by exactly one step per drawn selection. It calls PerformStep
 * once with previousStepType 0. When the code is non-zero, it publishes the route-ordered manhole
 * and pipe IDs to the project's routing selection and redraws both layers. Its RouteFunctionality
 * lives from the click that activates the tool until deactivation or a project change. Escape
 * clears the route.
 */
using System;
using System.Windows.Forms;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem.MapSelection; 
using FOG.Common.Controls;
using FOG.Interfaces;
using Fog.Extension.Impl;
using Fog.Extension.Properties;
using ESRI.ArcGIS.Carto;

namespace Fog.Extension.Selection
{
  public abstract class StepRouteSelectionTool : FogMxTool
  {
    private RouteFunctionality m_routeFunctionality;

    public StepRouteSelectionTool()
    {
      CurrentCursor = Cursors.Cross;

      BitmapName = "Fog.Extension.Selection.res.StepRouteSelectionTool.bmp";

      ResetCaptionMessageTooltip();

      CommandName = "FOGDesign_StepRouteSelectionTool";
    }

    public override void ResetCaptionMessageTooltip()
    {
      SetCaptionMessageTooltip(ProjectTypes.IndependentTypes, new[] { Resources.STEP_ROUTE_SELECTION_TOOL });
    }

    protected override void OnClicked()
    {
      // Creates default map selection manipulator       
      m_mapSelection = new FogMapSelectAndClickRectangularSelection(Context.Application, this);

      m_routeFunctionality = new RouteFunctionality(CurrentProject);

      Extension.ActiveViewEvents.SelectionChanged += SelectionChanged;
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
      // 27 is the Escape key code; clearing makes the next selection pick a new first manhole.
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

        // Passing 0 every time means a selection back along the route can always undo the last
        // pipe, because no previous addition is ever reported.
        int methodCode = m_routeFunctionality.PerformStep(selection, 0);
        if (methodCode != 0)
        {
          // Updates results in route layers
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

        // If the route is still empty, for example when the first selection did not hit exactly
        // one manhole, the ongoing map selection is stopped.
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
    /// Stops the manipulator once neither the manhole nor the pipe element reports a selection.
    /// </summary>
    private void SelectionChanged()
    {
      // Stops internal selection tool when FOG is not active anymore
      if (m_mapSelection != null &&
        !CurrentProject.Structure[StructureConstants.Manholes.ELEMENT_NAME].IsExistSelection &&
        !CurrentProject.Structure[StructureConstants.Pipes.ELEMENT_NAME].IsExistSelection)
        m_mapSelection.BreakSelect();
    }
	
    #endregion

    /// <summary>
    /// Release all member variables.
    /// </summary>
    private void ReleaseAll()
    {
      // Disposing unsubscribes the route's own handler; the tool's handler is removed after it
      // when the extension is available.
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
