/*
 * Interactive tool that creates a disjoint catchment from a geometry the user draws, leaving the
 * geometry work to the catchment model's CreatDisjointCatchment. The finished sketch arrives in
 * OnStopSelect, which wraps that single call in one workspace editing operation. It commits on
 * success, and on failure aborts and shows an error message. IsEnabled uses the same CanCreateArea
 * condition as plain area creation.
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
  /// Summary description for CreateDisjointCatchmentTool.
  /// </summary>
  [ClassInterface(ClassInterfaceType.None)]
  [ComVisible(true), Guid("E4392544-39FA-455a-84AE-0F6FCBBAB892")]
  [ProgId("FOG.Extension.Catchment.CreateDisjointCatchmentTool")]
  public sealed class CreateDisjointCatchmentTool : CatchmentEditingInteractiveTool
  {
    #region Constructor

    public CreateDisjointCatchmentTool()
    {
      CurrentCursor = Cursors.Cross;

      BitmapName = "FOG.Extension.Catchment.ToolBarCatchmentConstruction.res.CreateDisjointCatchmentTool.bmp";

      ResetCategory();

      ResetCaptionMessageTooltip();

      m_commandName = "Catchment_CreateDisjointCatchmentTool";
    }

    #endregion

    #region base overrides

    public override
      void ResetCaptionMessageTooltip()
    {
      // Generic, sewerage-network and HystemExtran captions, in that order.
      SetCaptionMessageTooltip(ProjectTypes.Any, new[]{Resources.CREATE_DIFFERENCE_CATCHMENT_TOOL});
      SetCaptionMessageTooltip(ProjectTypes.SewerageNetwork, new[]{Resources.CREATE_DIFFERENCE_DEMAND_ZONE_CATCHMENT_CAPTION});
      SetHystemExtranCaptionMessageTooltip(new[]{Resources.CREATE_DIFFERENCE_AREA});
    }

    public override
      void OnStopSelect(IGeometry selection)
    {
      // With no open project nothing happens, and no editing operation is created.
      if (CurrentProject != null)
      {
        var workspaceEditor = FogWorkspaceEditingOperation.Create(CurrentProject.Structure.Workspace);

        try
        {
          workspaceEditor.StartEditing();
          // The selection geometry is passed on exactly as received.
          CurrentProject.Structure.Catchment.CreatDisjointCatchment(selection);
          // The undo label comes from CREATE_DISJOINT_AREA, a resource separate from the tool's
          // captions.
          workspaceEditor.StopEditing(Resources.CREATE_DISJOINT_AREA);
        }
        catch (Exception ex)
        {
          // Rolls back whatever was written before the failure, then reports the message and the
          // full exception text.
          workspaceEditor.AbortEditing();
          Context.ShowErrorMessage(ex.Message + Environment.NewLine + ex);
        }
      }
    }


    protected override
      bool IsEnabled()
    {
      if (base.IsEnabled() && Extension.Editor.IsEditingCurrentProject)
      {
        // Stored in LastEnabledState as well as returned; the false branch below does the same.
        LastEnabledState = CurrentProject.Structure.Catchment.CanCreateArea;
        return LastEnabledState;
      }

      LastEnabledState = false;
      return LastEnabledState;
    }
  
    #endregion
  }
}
