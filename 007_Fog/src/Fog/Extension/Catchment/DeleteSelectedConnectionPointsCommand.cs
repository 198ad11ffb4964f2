/*
 * Deletes connection points tied to the current selection, inside one workspace edit. OnClicked
 * first gathers the non-empty ids of the selected features in the catchment's connection point
 * parent element. It then scans every connection point row with a non-null id and keeps those
 * whose id matches a gathered parent id or whose OID is selected in the connection point layer.
 * The kept points are deleted in an edit that starts only after both scans finish, and the edit is
 * aborted if any step throws. IsEnabled requires an editing session and a selection on the parent
 * or the connection points; in Hystem projects a pipe selection also counts.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using Fog.Extension.Impl;
using Fog.Extension.Properties;
using FOG.Interfaces;
using FOG.Project;


namespace Fog.Extension.Catchment
{
    /// <summary>Parent for commands deletes selected subcatchment's points</summary>
    public abstract class DeleteSelectedConnectionPointsCommand:FogMxCommand
    {
        //{region constructor}

        protected DeleteSelectedConnectionPointsCommand()
        {
            BitmapName = "Fog.Extension.Catchment.res.DeleteSelectedConnectionPointsCommand.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "Catchment_DeleteSelectedConnectionPointsCommand";
        }

        //{endregion}

        //{region overriden methods}

        public override void ResetCaptionMessageTooltip()
        {
            // Registers a one-entry caption set for all project types, then a separate one-entry
            // set keyed to Hystem projects with the demand node caption.
            SetCaptionMessageTooltip(ProjectTypes.All, new[]
                                                           {
                                                               Resources.DELETE_SELECTED_CONNECTION_POINTS
                                                           });
            SetCaptionMessageTooltip(ProjectTypes.Hystem, new[]
                                                              {
                                                                  Resources.DELETE_SELECTED_DEMAND_NODES_COMMAND_CAPTION
                                                              });
        }


        protected override void OnClicked()
        {
            // Declared before the try so the catch can tell whether an edit was ever created; it
            // stays null if anything throws before Create, and then there is nothing to abort.
            FogWorkspaceEditingOperation editor = null;
            try
            {
                // Ids of the selected parent features with a non-empty id, read from the layer's
                // selection.
                var roadsId = new HashSet<string>();

                // The parent element is looked up by the name held in the catchment settings, so
                // it can be any element of the structure; its ID field drives both the filter and
                // the value read from each row.
                string parentName = CurrentProject.Structure.Catchment.ConnectionPointParent;
                IFogElement parentElement = CurrentProject.Structure[parentName];
                IFogField idField = parentElement.Fields.IDField;
                // Only the ID field is fetched, and rows with a null id are filtered out by the
                // query; the IsNullOrEmpty check below still drops empty strings.
                IQueryFilter roadsFilter = GdbUtils.CreateQueryFilter(
                    FOGCursor.MakeFieldsList(parentElement, true, false, idField.InternalName),
                    string.Format("{0} IS NOT NULL", idField.ESRIName));
                using (var roadsCursor = FOGCursor.MakeSearchCursor(parentElement.ESRIFeatureLayer, roadsFilter, true,
                                                                    CursorOptions.ReadOnlyOptimization))
                {
                    foreach (IRow row in roadsCursor.Rows)
                    {
                        // A value that is not a string makes this cast throw, which ends in the
                        // catch below with nothing deleted.
                        var idObject = (string) GdbUtils.GetRowValue(row, idField.ESRIIndex);
                        if (string.IsNullOrEmpty(idObject))
                        {
                            continue;
                        }
                        // The HashSet drops repeated ids, so several selected parents that share
                        // an id add it only once.
                        roadsId.Add(idObject);
                    }
                }
                CommonUtils.ReleaseComObject(roadsFilter);

                var connPoints = new FogGroupObjectNamesList();
                IFogElement connectionPointElement =
                    CurrentProject.Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
                IFeatureLayer connectionPointLayer = connectionPointElement.ESRIFeatureLayer;
                // OIDs selected directly in the connection point layer; a point selected here is
                // deleted even if its parent is not selected.
                var selectedOids = new HashSet<int>(CartoUtils.GetSelectedOids(connectionPointLayer));
                IFogField connectionPointIdField = connectionPointElement.Fields.IDField;
                IQueryFilter connectionPointFilter = GdbUtils.CreateQueryFilter(
                    FOGCursor.MakeFieldsList(connectionPointElement, true, false, connectionPointIdField.InternalName),
                    string.Format("{0} IS NOT NULL", connectionPointIdField.ESRIName));
                // Unlike the parent scan, this cursor runs over the whole feature class rather
                // than the layer, so every connection point with an id is tested.
                using (var connPointCursor = FOGCursor.MakeSearchCursor(connectionPointElement.ESRIFeatureClass,
                                                                        connectionPointFilter, true))
                {
                    IFogObjectGroup connectionPointGroup = connectionPointElement.FogObjectGroup;
                    foreach (IRow row in connPointCursor.Rows)
                    {
                        var idObject = (string) GdbUtils.GetRowValue(row, connectionPointIdField.ESRIIndex);
                        if (string.IsNullOrEmpty(idObject))
                        {
                            continue;
                        }
                        // Example: parent ids {"R1"} and selected OIDs {11}; rows (10,"R1"),
                        // (11,"R2") and (12,"R3") give deletions for OIDs 10 and 11, while 12 is
                        // kept.
                        if (roadsId.Contains(idObject) || selectedOids.Contains(row.OID))
                        {
                            connPoints.Add(connectionPointGroup.CreateObjectName(idObject, row.OID));
                        }
                    }
                }
                CommonUtils.ReleaseComObject(connectionPointFilter);

                // Editing starts only now, after both read-only scans, so no reading happens
                // inside the edit operation.
                editor = FogWorkspaceEditingOperation.Create(connectionPointElement.Workspace);
                editor.StartEditing();
                // Deletion, extent update, clearing the selection and the map refresh all run
                // inside the edit; StopEditing then closes it under the command's caption text.
                CurrentProject.Structure.Catchment.DeleteConnectionPoints(connPoints);
                GdbUtils.UpdateFeatureClassExtent(connectionPointElement.ESRIFeatureClass);
                Context.DefaultMapContext.ClearSelection(connectionPointLayer);
                Context.DefaultMapContext.Refresh();
                editor.StopEditing(Resources.DELETE_SELECTED_CONNECTION_POINTS);
            }
            catch (Exception)
            {
                // Any exception undoes the open edit; the exception is not rethrown or shown to
                // the user here.
                if (editor != null)
                {
                    editor.AbortEditing();
                }
            }
        }


        protected override bool IsEnabled()
        {
            // Requires an editing session on the current project, an existing connection point
            // element, and a parent element that is a feature class.
            if (base.IsEnabled() && Extension.Editor.IsEditingCurrentProject)
            {
                IFogElement connectionPointElement =
                    CurrentProject.Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
                if (connectionPointElement != null)
                {
                    IFogElement parentElement =
                        CurrentProject.Structure[CurrentProject.Structure.Catchment.ConnectionPointParent];
                    if (parentElement != null && parentElement.IsFeatureClass)
                    {
                        // Hystem projects also enable the command when only the pipes element has
                        // a selection.
                        if (CurrentProject.ProjectType == ProjectTypes.Hystem)
                        {
                            IFogElement hystemPipes = CurrentProject.Structure[StructureConstants.Pipes.ELEMENT_NAME];
                            return parentElement.IsExistSelection || connectionPointElement.IsExistSelection ||
                                   (hystemPipes != null && hystemPipes.IsExistSelection);
                        }
                    
                        return (parentElement.IsExistSelection || connectionPointElement.IsExistSelection);
                    }
                }
            }

            return false;
        }

        //{endregion}
    }
}
