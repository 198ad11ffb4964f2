/*
 * Recomputes the slope of pipe features from their from level, to level and length, and writes
 * only values that changed. If the pipe layer has a selection it works on the selected pipes,
 * otherwise on all pipes. The whole pass runs inside one workspace edit operation, and a
 * status-bar progress bar steps once per row. After the edits are committed, it refreshes the pipe
 * objects named by the visited rows' pipe IDs and reloads profile network values. On any exception
 * the edits are aborted, and the pipe layer is redrawn in every case.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Common.ProgressBars;
using Fog.Extension.Impl;
using FOG.Interfaces;
using Fog.Extension.Properties;

namespace Fog.Extension.Network.Design
{
  public abstract class RecalculateSlopeCommand : FogMxCommand
  {
    protected RecalculateSlopeCommand()
    {
      this.BitmapName = "Fog.Extension.Network.Design.res.RecalculateSlopeCommand.bmp";
      this.ResetCaptionMessageTooltip();
      this.CommandName = "FOGDesign_RecalculateSlopeCommand";
    }

    public override void ResetCaptionMessageTooltip()
    {
      SetCaptionMessageTooltip(ProjectTypes.All, Resources.RECALCULATE_SLOPE_COMMAND);
    }


    protected override void OnClicked()
    {
      IFogElement elem = CurrentProject.Structure[StructureConstants.Pipes.ELEMENT_NAME];
      IFogField slopeField = elem.Fields[StructureConstants.Pipes.SLOPE];
      // A null field or a negative index means the pipe feature class has no slope column, so the
      // command warns and stops before any edit starts.
      if (slopeField == null || slopeField.ESRIIndex < 0)
      {
        Context.ShowWarningMessage(Resources.PROJECT_DOESNT_SUPPORT_SLOPES);
        return;
      }
      var fLayer = elem.ESRIFeatureLayer;
      var wsEditor = FogWorkspaceEditingOperation.Create(CurrentProject.Structure.Workspace);
      try
      {
        wsEditor.StartEditing();
        int selectedCount = fLayer.GetSelectedFeatureCount();

        // For convenience we use a different type of cursor, which is specifically
        // needed here, since it might have been only a selected set of rows chosen
        // by the user
        using (var progressBar = new ArcMapStatusBarProgressBar(Context.Application.StatusBar))
        {
          // The progress maximum matches the rows the cursor will visit: the selection count when
          // it is positive, otherwise the element's feature count.
          progressBar.Initialize(Resources.RECALCULATE_SLOPE_COMMAND + "...", (selectedCount>0) ? selectedCount : elem.FeatureCount);

          IFogField fromLevelField = elem.Fields[StructureConstants.Pipes.FROM_LEVEL];
          IFogField toLevelField = elem.Fields[StructureConstants.Pipes.TO_LEVEL];
          IFogField lengthField = elem.Fields[StructureConstants.Pipes.LENGTH];
          // Only the OID and the four fields read below are fetched; the empty string adds no
          // where clause.
          var qFilter = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(new[]
                                                             {
                                                               elem.Fields.OIDFieldName,
                                                               fromLevelField.ESRIName,
                                                               toLevelField.ESRIName,
                                                               lengthField.ESRIName,
                                                               slopeField.ESRIName
                                                             }), string.Empty);
          // Holds the pipe ID of every visited row, whether or not its slope was rewritten; the
          // set keeps each ID once.
          HashSet<string> modifiedPipeIds = new HashSet<string>();
          var cursorOption = (selectedCount > 0) ? CursorOptions.SelectedOnly : CursorOptions.None;
          using (var cursor = FOGCursor.MakeUpdateCursor(fLayer, qFilter, cursorOption))
          {
            foreach (IRow row in cursor.Rows)
            {
              string pipeId = elem.GetRowValue(row, StructureConstants.Pipes.PIPE_ID) as string;
              if (pipeId != null && !modifiedPipeIds.Contains(pipeId))
              {
                modifiedPipeIds.Add(pipeId);
              }
              // Retrieving the FROM and TO level information
              var fromLevel = FogValuesConverter.ToDouble(GdbUtils.GetRowValue(row, fromLevelField.ESRIIndex));
              var toLevel = FogValuesConverter.ToDouble(GdbUtils.GetRowValue(row, toLevelField.ESRIIndex));
              var length = FogValuesConverter.ToDouble(GdbUtils.GetRowValue(row, lengthField.ESRIIndex));
              var slope = FogValuesConverter.ToDouble(GdbUtils.GetRowValue(row, slopeField.ESRIIndex));
              // double.MinValue marks a missing value, both in the converted inputs and as the
              // result when any input is missing.
              var newValue = double.MinValue;
              if (fromLevel != double.MinValue && double.MinValue != toLevel && length != double.MinValue)
              {
                newValue = CurrentProject.Structure.Network.CalculateSlopeInFormattedUnits(Convert.ToDouble(fromLevel), Convert.ToDouble(toLevel), Convert.ToDouble(length));
              }
              // A row is written only when the value differs. For example, a missing from level
              // with a stored slope gives newValue double.MinValue, so the slope is written as
              // null. If the stored slope is also missing, both are double.MinValue and the row is
              // left alone.
              if (slope != newValue)
              {
                double? newFormattedValue = (newValue==double.MinValue) ? null : (double?) newValue;
                GdbUtils.SetRowValue(row, slopeField.ESRIIndex, newFormattedValue);
                cursor.UpdateCurrent();
              }

              progressBar.Step();
            }
          }
          CommonUtils.ReleaseComObject(qFilter);
          // Commit happens after the cursor is disposed, so the object refresh and profile reload
          // that follow see the committed data.
          wsEditor.StopEditing(Resources.RECALCULATE_SLOPE_COMMAND);
          elem.FogObjectGroup.UpdateObjectsByFeatures(modifiedPipeIds);
          Extension.ProfileManager.ReloadProfileNetworkValues();
        }
      }
      catch (Exception)
      {
        // remove edits that were made
        wsEditor.AbortEditing();
      }
      finally
      {
        // Runs after success and after an abort, so the layer always shows the state that was
        // left.
        Context.DefaultMapContext.Refresh(fLayer, true);
      }
    }

    protected override bool IsEnabled()
    {
      // Slope edits need an open edit session on the current project.
      return base.IsEnabled() && Extension.Editor.IsEditingCurrentProject;
    }

  }

}
