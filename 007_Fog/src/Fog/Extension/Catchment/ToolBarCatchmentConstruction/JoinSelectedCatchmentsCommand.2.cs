/*
 * Merges the currently selected catchments into one through the catchment model's
 * MergeSelectedCatchments. The call runs inside a single workspace editing operation, so the merge
 * is one undoable step. IsEnabled relies on the model's CanMergeSelectedFeatures to decide whether
 * the current selection can be joined.
 */
using System;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Extension.Properties;
using FOG.Interfaces;
using FOG.Project;
using FOG.Project.ArcGis;

namespace FOG.Extension.Catchment.ToolBarCatchmentConstruction
{
  /// <summary>
  /// Summary description for JoinSelectedCatchmentsCommand.
  /// </summary>
  [ClassInterface(ClassInterfaceType.None)]
  [ComVisible(true), Guid("25B084EF-FDE8-423b-966D-E4A0A8D76B5C")]
  [ProgId("FOG.Extension.Catchment.JoinSelectedCatchmentsCommand")]
  public sealed class JoinSelectedCatchmentsCommand : FOGMxCommand
  {
    #region Constructor

    public JoinSelectedCatchmentsCommand()
    {
      BitmapName = "FOG.Extension.Catchment.ToolBarCatchmentConstruction.res.JoinSelectedCatchmentsCommand.bmp";

      ResetCategory();

      ResetCaptionMessageTooltip();

      m_commandName = "Catchment_JoinSelectedCatchmentsCommand";
    }

    #endregion

    #region base overrides

    public override
      void ResetCaptionMessageTooltip()
    {
      SetCaptionMessageTooltip(ProjectTypes.Any, new[]{Resources.JOIN_SELECTED_CATCHMENTS_COMMAND});
      SetCaptionMessageTooltip(ProjectTypes.SewerageNetwork, new[]{Resources.JOIN_SELECTED_ZONES_CAPTION});
      SetHystemExtranCaptionMessageTooltip(new[]{Resources.JOIN_SELECTED_AREAS_COMMAND});
    }

    protected override 
      void OnClicked()
    {
      var workspaceEditor = FogWorkspaceEditingOperation.Create(CurrentProject.Structure.Workspace);

      try
      {
        workspaceEditor.StartEditing();
        CurrentProject.Structure.Catchment.MergeSelectedCatchments();
        // The undo label reuses the HystemExtran caption resource.
        workspaceEditor.StopEditing(Resources.JOIN_SELECTED_AREAS_COMMAND);
      }
      catch (Exception ex)
      {
        // Abort rolls back a partial merge, and then the error is shown with the full exception
        // text.
        workspaceEditor.AbortEditing();
        Context.ShowErrorMessage(ex.Message + Environment.NewLine + ex);
      }
    }

    protected override 
      bool IsEnabled()
    {
      // Short-circuit order matters: the project structure is read only when the base check passes
      // and the project is being edited.
      return base.IsEnabled() && Extension.Editor.IsEditingCurrentProject && CurrentProject.Structure.Catchment.CanMergeSelectedFeatures;
    }

    #endregion
  }
}
