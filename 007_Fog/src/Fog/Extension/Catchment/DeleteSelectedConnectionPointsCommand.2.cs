/*
 * Deletes connection points, chosen in two ways: those whose ID matches an ID read from the
 * connection-point parent layer, and those selected directly on the map. OnClicked first reads the
 * parent layer's IDs into a set, then scans every connection point and builds a name list from
 * both rules. It then opens a workspace editing operation and hands the list to the catchment
 * model. The session is committed only if the model reports success. IsEnabled offers the command
 * only while the project is being edited and a relevant layer has a selection.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using FOG.Project;
using ESRI.ArcGIS.Carto;
using FOG.Common;
using FOG.Extension.Properties;
using FOG.Interfaces;

namespace FOG.Extension.Catchment
{
  /// <summary>
  /// Summary description for DeleteSelectedConnectionPointsCommand.
  /// </summary>
  [ClassInterface(ClassInterfaceType.None)]
  [ComVisible(true), Guid("D32D0750-9F34-420e-B473-9024B1629604")]
  [ProgId("FOG.Extension.Catchment.DeleteSelectedConnectionPointsCommand")]
  public sealed class DeleteSelectedConnectionPointsCommand : FOGMxCommand
  {

    #region Constructor

    public DeleteSelectedConnectionPointsCommand()
	{
      BitmapName = "FOG.Extension.Catchment.res.DeleteSelectedConnectionPointsCommand.bmp";

      ResetCategory();

      ResetCaptionMessageTooltip();

      m_commandName = "Catchment_DeleteSelectedConnectionPointsCommand";
    }

    #endregion

    #region base overrides

    public override
      void ResetCaptionMessageTooltip()
    {
      // Sets the generic caption for any project type, then a separate wording for sewerage
      // network projects.
      SetCaptionMessageTooltip( ProjectTypes.Any, new[] { Resources.DELETE_SELECTED_CONNECTION_POINTS });
      SetCaptionMessageTooltip( ProjectTypes.SewerageNetwork, new[] { Resources.DELETE_SELECTED_DEMAND_NODES_COMMAND_CAPTION });
    }

    protected override 
      void OnClicked()
    {
      // Declared outside the try so the catch can abort it; it is still null if the failure
      // happens during the read phase, before the session is opened.
      FogWorkspaceEditingOperation editingOperation = null;

      try
      {
        // Identifier values read from the parent layer; being a set, repeated IDs are kept once.
        var collectedValues = new HashSet<string>();

        var catchmentCpTargetLayerName = CurrentProject.Structure.Catchment.ConnectionPointParent;
        var catchmentCpTargetLayer = CurrentProject.Structure[catchmentCpTargetLayerName];
        var idfield = catchmentCpTargetLayer.Fields.IDField;

        // Only the ID field is fetched, and the where clause filters out rows whose ID is null.
        var queryFilter = GdbUtils.CreateQueryFilter(
          FOGCursor.MakeFieldsList(catchmentCpTargetLayer, true, false, idfield.InternalName),
          String.Format("{0} IS NOT NULL", idfield.ESRIName)
          );

        using (var cursor = FOGCursor.MakeSearchCursor(catchmentCpTargetLayer.ESRIFeatureLayer, queryFilter, true, CursorOptions.UpdateCursor))
        {
          foreach (var row in cursor.Rows)
          {
            var ikv = (string)GdbUtils.GetRowValue(row, idfield.ESRIIndex);

            // Empty strings are skipped too, since the IS NOT NULL filter does not exclude them.
            if (!String.IsNullOrEmpty(ikv))
              collectedValues.Add(ikv);
          }
        }

        // The COM query filter is released once the cursor using it has been disposed.
        CommonUtils.ReleaseComObject(queryFilter); queryFilter = null;

        {
          IFOGGroupObjectNamesList deleteList = new FogGroupObjectNamesList();

          var cpElement = CurrentProject.Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
          var targetFeatureLayer = cpElement.ESRIFeatureLayer;
          // OIDs of the connection points currently selected on the map layer; a HashSet makes the
          // membership test in the loop below cheap.
          var selectedOids = new HashSet<int>(CartoUtils.GetSelectedOids(targetFeatureLayer));

          var cpIdField = cpElement.Fields.IDField;

          var cpQueryFilter = GdbUtils.CreateQueryFilter(
            FOGCursor.MakeFieldsList(cpElement, true, false, cpIdField.InternalName),
            String.Format("{0} IS NOT NULL", cpIdField.ESRIName)
            );

          // This cursor runs on the feature class rather than the layer, so it visits every
          // connection point that has an ID, selected or not.
          using (var cursor = FOGCursor.MakeSearchCursor(cpElement.ESRIFeatureClass, cpQueryFilter, true))
          {
            var groupList = cpElement.FogObjectGroup;

            foreach (var row in cursor.Rows)
            {
              var ikv = (string)GdbUtils.GetRowValue(row, cpIdField.ESRIIndex);

              if (!String.IsNullOrEmpty(ikv))
              {
                // A point is queued if its ID was collected from the parent layer or if its OID is
                // selected. Example: with collected IDs {"A1","A2"} and selected OIDs {40}, a row
                // with ID "A2" and OID 17 is queued, and so is ID "B5" with OID 40. ID "B5" with
                // OID 41 is not.
                if (collectedValues.Contains(ikv) ||
                    selectedOids.Contains(row.OID))
                {
                  deleteList.Add(groupList.CreateObjectName(ikv, row.OID));
                }
              }
            }
          }

          CommonUtils.ReleaseComObject(cpQueryFilter); cpQueryFilter = null;

          // The edit session opens only after both reads have finished, so the collection phase
          // makes no edits.
          editingOperation = FogWorkspaceEditingOperation.Create(cpElement.Workspace);
          editingOperation.StartEditing();

          // On success the extent is recomputed, the selection is cleared and the map is redrawn
          // before the commit, which uses the caption as its undo label; a false result aborts and
          // discards the deletions.
          if (CurrentProject.Structure.Catchment.DeleteConnectionPoints(deleteList))
          {
            GdbUtils.UpdateFeatureClassExtent(cpElement.ESRIFeatureClass);
            Context.DefaultMapContext.ClearSelection(targetFeatureLayer);
            Context.DefaultMapContext.Refresh();

            editingOperation.StopEditing(Resources.DELETE_SELECTED_CONNECTION_POINTS);
          }
          else
          {
            editingOperation.AbortEditing();
          }
        }
      }
      catch (Exception)
      {
        // Every exception ends here: the session is aborted if it was opened, and nothing is shown
        // to the user.
        if (editingOperation != null)
          editingOperation.AbortEditing();
      }
    }

    protected override 
      bool IsEnabled()
    {
      if (!base.IsEnabled() || !Extension.Editor.IsEditingCurrentProject)
      {
        return false;
      }

      var connectionPointElement = CurrentProject.Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];

      if (connectionPointElement != null)
      {
        var targetElement = CurrentProject.Structure[CurrentProject.Structure.Catchment.ConnectionPointParent];
        
        if (targetElement != null && targetElement.IsFeatureClass)
        {
          // Sewerage projects also count a selection on the pipe layer; other project types look
          // only at the parent and connection-point layers.
          if (CurrentProject.ProjectType == ProjectTypes.SewerageNetwork)
          {
            var pipeElement = CurrentProject.Structure[StructureConstants.Pipes.ELEMENT_NAME];

            return targetElement.IsExistSelection || connectionPointElement.IsExistSelection || (pipeElement != null && pipeElement.IsExistSelection);
          }

          return targetElement.IsExistSelection || connectionPointElement.IsExistSelection;
        }
      }

      return false;
    }

    #endregion

  }
}
