/*
 * Interactive tool that turns a geometry the user draws on the map into a new catchment area. The
 * area goes into the layer of the currently selected runoff area type. The base interactive tool
 * delivers the finished sketch to OnStopSelect, which prepares it and creates the area inside one
 * workspace editing operation. IsEnabled asks the catchment model whether creation is possible and
 * records the answer in LastEnabledState.
 */
using System;
using System.Runtime.InteropServices;

using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;

using FOG.Common;
using FOG.Extension.Catchment.ToolBarCatchmentConstruction.CatchmentToolsHelp;
using FOG.Extension.Properties;
using FOG.Interfaces;
using FOG.Project;
using FOG.Project.ArcGis;

using Cursors = System.Windows.Forms.Cursors;

namespace FOG.Extension.Catchment.ToolBarCatchmentConstruction
{
  /// <summary>
  /// Summary description for CreateCatchmentTool.
  /// </summary>
  [ClassInterface(ClassInterfaceType.None)]
  [ComVisible(true), Guid("EB2E86E6-50D2-42d0-9BC2-A362900AA9A3")]
  [ProgId("FOG.Extension.Catchment.CreateCatchmentTool")]
  public sealed class CreateCatchmentTool : CatchmentEditingInteractiveTool
  {
    #region Constructor

    public CreateCatchmentTool()
    {
      CurrentCursor = Cursors.Cross;

      BitmapName = "FOG.Extension.Catchment.ToolBarCatchmentConstruction.res.CreateCatchmentTool.bmp";

      ResetCategory();

      ResetCaptionMessageTooltip();

      m_commandName = "Catchment_CreateCatchmentTool";
    }

    #endregion

    #region base overrides
    
    public override
      void ResetCaptionMessageTooltip()
    {
      // Three caption sets: the generic one, the sewerage-network wording, and a separate
      // HystemExtran wording.
      SetCaptionMessageTooltip(ProjectTypes.Any, new[]{Resources.CREATE_CATCHMENT});
      SetCaptionMessageTooltip(ProjectTypes.SewerageNetwork, new[]{Resources.CREATE_NEW_DEMAND_ZONE_CAPTION});
      SetHystemExtranCaptionMessageTooltip(new[]{Resources.CREATE_AREA});
    }

    public override
      void OnStopSelect(IGeometry selection)
    {
      var workspaceEditor = FogWorkspaceEditingOperation.Create(CurrentProject.Structure.Workspace);

      try
      {
        if (CurrentProject != null)
        {
          // The target layer comes from the runoff area type selected in the project, so the drawn
          // geometry is fitted to that layer.
          var targetLayerArea = CurrentProject.Structure.RunoffAreaTypes.SelectedItem.Element;

          // Calibrate, project into the layer's spatial reference and simplify, all before the
          // edit session opens, so CreateNewAreaFromUi receives only a prepared geometry.
          GeometryUtils.Calibrate(selection, targetLayerArea.ESRISpatialReference);
          GeometryUtils.Project(selection, targetLayerArea.ESRISpatialReference);
          GeometryUtils.Simplify(selection);

          workspaceEditor.StartEditing();
          CurrentProject.Structure.Catchment.CreateNewAreaFromUi(selection);
          workspaceEditor.StopEditing(Resources.CREATE_AREA);

          // Only the target layer is redrawn after the commit.
          Context.DefaultMapContext.Refresh(targetLayerArea.ESRIFeatureLayer);
        }
      }
      catch (Exception ex)
      {
        // Abort rolls back the partial edit; the user then sees the message followed by the full
        // exception text.
        workspaceEditor.AbortEditing();
        Context.ShowErrorMessage(ex.Message + Environment.NewLine + ex);
      }
    }


    protected override
      bool IsEnabled()
    {
      if (base.IsEnabled() && Extension.Editor.IsEditingCurrentProject)
      {
        // The result is also stored in LastEnabledState, as is the false of the branch below.
        LastEnabledState = CurrentProject.Structure.Catchment.CanCreateArea;
        return LastEnabledState;
      }

      LastEnabledState = false;
      return LastEnabledState;
    }

    #endregion
  }
}
