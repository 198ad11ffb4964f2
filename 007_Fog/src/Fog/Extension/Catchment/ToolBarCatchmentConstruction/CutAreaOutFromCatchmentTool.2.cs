/*
 * Interactive tool that cuts the user-drawn geometry out of existing catchment areas. OnStopSelect
 * hands the sketch to the catchment editor's Cutter inside one workspace editing operation. The
 * operation is committed under the CUT_AREA_OUT label, or aborted on any exception. IsEnabled
 * mirrors the Cutter's CanCutOut flag, so the cutter decides both when the tool is available and
 * how the cut is made.
 */
using System;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Extension.Properties;
using FOG.Interfaces;
using FOG.Project;
using FOG.Project.ArcGis;

using Cursors = System.Windows.Forms.Cursors;

namespace FOG.Extension.Catchment.ToolBarCatchmentConstruction
{
  /// <summary>
  /// Summary description for CutAreaOutFromCatchmentTool.
  /// </summary>
  [ClassInterface(ClassInterfaceType.None)]
  [ComVisible(true), Guid("643199FD-FC50-4683-B18C-25BB55D345FC")]
  [ProgId("FOG.Extension.Catchment.CutAreaOutFromCatchmentTool")]
  public sealed class CutAreaOutFromCatchmentTool : CatchmentEditingInteractiveTool
  {
    #region Constructor

    public CutAreaOutFromCatchmentTool()
    {
      CurrentCursor = Cursors.Cross;

      BitmapName = "FOG.Extension.Catchment.ToolBarCatchmentConstruction.res.CutAreaOutFromCatchmentTool.bmp";

      ResetCategory();

      ResetCaptionMessageTooltip();

      m_commandName = "Catchment_CutAreaOutFromCatchmentTool";
    }

    #endregion

    #region base overrides

    public override
      void ResetCaptionMessageTooltip()
    {
      // Generic, sewerage-network and HystemExtran captions.
      SetCaptionMessageTooltip(ProjectTypes.Any, new[]{Resources.CUT_AREA_OUT_FROM_CATCHMENTS_TOOL});
      SetCaptionMessageTooltip(ProjectTypes.SewerageNetwork, new[]{Resources.CUT_AREA_OUT_FROM_DEMAND_ZONES_TOOL});
      SetHystemExtranCaptionMessageTooltip(new[]{Resources.CUT_POLYGON_OUT_FROM_AREAS_TOOL});
    }

    public override
      void OnStopSelect(IGeometry selection)
    {
      // Инкапсулируем открытие собственных сессий редактирования ArcGIS
      var workspaceEditor = FogWorkspaceEditingOperation.Create(CurrentProject.Structure.Workspace);

      try
      {
        // Starting first makes every change the cutter writes part of one undoable operation.
        workspaceEditor.StartEditing();
        CurrentProject.Structure.Catchment.CatchmentEditor.Cutter.CutOut(selection);
        workspaceEditor.StopEditing(Resources.CUT_AREA_OUT);
      }
      catch (Exception ex)
      {
        // Abort discards a partial cut; the user sees the message plus the full exception text.
        workspaceEditor.AbortEditing();
        Context.ShowErrorMessage(ex.Message + Environment.NewLine + ex);
      }
    }


    protected override
      bool IsEnabled()
    {
      if (base.IsEnabled() && Extension.Editor.IsEditingCurrentProject)
      {
        // Availability comes from the cutter itself and is also cached in LastEnabledState.
        LastEnabledState = CurrentProject.Structure.Catchment.CatchmentEditor.Cutter.CanCutOut;
        return LastEnabledState;
      }

      // When the base check fails or the project is not being edited, false is cached.
      LastEnabledState = false;
      return LastEnabledState;
    }

    #endregion
  }
}
