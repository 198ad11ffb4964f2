/*
 * Abstract base for the command that deletes the selected runoff area features. It is enabled only
 * while the current project is being edited and some area type element is a feature class with a
 * selection. A click builds a nested eraser, which in one workspace edit operation gathers the ID
 * field value and object ID of each selected row per distinct element, asks the catchment to
 * delete them, then clears that layer's selection and redraws it. Any exception aborts the whole
 * operation and is rethrown to OnClicked, which shows it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FOG.Common.ArcGisSystem;
using FOG.Common.ArcGisSystem.MapSelection;
using Fog.Extension.Impl;
using FOG.Interfaces;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using FOG.Project;
using FOG.Common;
using Fog.Extension.Properties;

namespace Fog.Extension.Catchment.ToolBarCatchmentConstruction
{
    /// <summary>
    /// Base class for delete selected catchments command
    /// </summary>
    public abstract class DeleteSelectedCatchmentsCommand : FogMxCommand
    {
        /// <summary>
        /// Base class for delete selected catchments command
        /// </summary>
        protected DeleteSelectedCatchmentsCommand()
        {
            BitmapName = "Fog.Extension.Catchment.ToolBarCatchmentConstruction.res.DeleteSelectedCatchmentsCommand.bmp";

            ResetCaptionMessageTooltip();
            CommandName = "Catchment_DeleteSelectedCatchmentsCommand";
        }

        /// <summary>
        /// Resets messages for current project type
        /// </summary>
        public override void ResetCaptionMessageTooltip()
        {
            // The Unknown type supplies default caption, tooltip and message; Drainage overrides
            // only the caption.
            string commonMessage = Resources.DELETE_SELECTED_AREAS;
            SetCaptionMessageTooltip(ProjectTypes.Unknown,
                                     commonMessage, Resources.DELETE_SELECTED_AREAS_TOOLTIP, commonMessage);

            SetCaptionMessageTooltip(ProjectTypes.Drainage,
                                     Resources.DELETE_SELECTED_DEMAND_ZONE_CAPTION);
        }
        
        /// <summary>
        /// Handles OnClicked events
        /// </summary>
        protected override void OnClicked()
        {
            try
            {
                SelectedCatchmentsEraser eraser = new SelectedCatchmentsEraser
                {
                    Structure = CurrentProject.Structure,
                    Context = Context
                };
                eraser.DeleteSelected();
            }
            catch (Exception exc)
            {
                // Reached when DeleteSelected has already aborted its edit operation and rethrown.
                Context.ShowErrorMessage(exc.Message + Environment.NewLine + exc);
            }
        }

        /// <summary>
        /// Calls on GUI ticks to update commands disabled/unchecked/... state
        /// </summary>
        /// <returns>true - if enabled; false - if disabled</returns>
        protected override bool IsEnabled()
        {
            if (!base.IsEnabled())
            {
                return false;
            }
            if (this.Extension.Editor.IsEditingCurrentProject)
            {
                // Enablement looks at area types in every group, while deletion walks only the
                // selected item or, without one, the selected group.
                return this.CurrentProject.Structure.RunoffAreaTypes.Any(
                        group => group.Any(
                        areaType => areaType != null && areaType.Element != null &&
                                           areaType.Element.IsFeatureClass && areaType.Element.IsExistSelection));
            }

            return false;
        }

        /// <summary>
        /// Holds the structure and context for one deletion; a new instance is built on each click.
        /// </summary>
        private class SelectedCatchmentsEraser
        {
            public IFogStructure Structure { get; set; }

            public ApplicationContext Context { get; set; }

            public void DeleteSelected()
            {
                var workspaceOperation = FogWorkspaceEditingOperation.Create(this.Structure.Workspace);
                try
                {
                    workspaceOperation.StartEditing();
                    // Several area types can point at the same element, so elements are
                    // deduplicated and each layer is processed once.
                    var allTypesElements = (from areaType in GetTargetRunoffTypes()
                                            where areaType != null && (areaType.Element != null)
                                            select areaType.Element).Distinct<IFogElement>();

                    foreach (var currentTypeElement in allTypesElements)
                    {
                        if (currentTypeElement.IsFeatureClass && currentTypeElement.IsExistSelection)
                        {
                            var groupObjectNamesList = CollectSelectedItemNames(currentTypeElement);

                            // A layer whose cursor yields no rows is skipped, so nothing is
                            // deleted, cleared or redrawn for it.
                            if (groupObjectNamesList.Count != 0)
                            {
                                var layer = currentTypeElement.ESRIFeatureLayer;
                                // Delete first, then clear the now stale selection, then redraw
                                // the layer.
                                this.Structure.Catchment.DeleteCatchments(groupObjectNamesList);
                                this.Context.DefaultMapContext.ClearSelection(layer);
                                this.Context.DefaultMapContext.Refresh(layer);
                            }
                        }
                    }
                    // A single stop for all layers makes the whole deletion one undo step.
                    workspaceOperation.StopEditing(Resources.DELETE_SELECTED_AREAS);
                }
                catch (Exception)
                {
                    workspaceOperation.AbortEditing();
                    // Rethrown after abort so OnClicked reports the error.
                    throw;
                }
            }

            /// <summary>
            /// Builds the delete list from the layer's selected rows, pairing each row's ID field
            /// value with its object ID through the element's object group.
            /// </summary>
            private static IFOGGroupObjectNamesList CollectSelectedItemNames(IFogElement areaElement)
            {
                IFeatureLayer featureLayer = areaElement.ESRIFeatureLayer;

                IFogObjectGroup searchGroup = areaElement.FogObjectGroup;

                IFOGGroupObjectNamesList groupObjectNamesList = new FogGroupObjectNamesList();
                IFogField currentField = areaElement.Fields.IDField;
                // The where clause is empty, so the rows returned are limited only by the cursor
                // mode passed below.
                var querryFilter = GdbUtils.CreateQueryFilter(
                                        FOGCursor.MakeFieldsList(areaElement, true, false,
                                                                    currentField.InternalName),
                                        string.Empty);
                using (FOGCursor rows = FOGCursor.MakeSearchCursor(featureLayer, querryFilter, true, CursorOptions.Select))
                {
                    foreach (IRow row in rows.Rows)
                    {
                        string codes = GdbUtils.GetRowValue(row, currentField.ESRIIndex).ToString();
                        var foundCatchment = searchGroup.CreateObjectName(codes, row.OID);
                        groupObjectNamesList.Add(foundCatchment);
                    }
                }

                // The query filter is a COM object and is released after the cursor is disposed.
                CommonUtils.ReleaseComObject(querryFilter);
                return groupObjectNamesList;
            }

            private IEnumerable<IFogRunoffSourceAreaType> GetTargetRunoffTypes()
            {
                // A single selected area type takes precedence; only when none is selected is the
                // whole selected group used.
                IFogRunoffSourceAreaType runoffSelectedItem = Structure.RunoffAreaTypes.SelectedItem;
                if (runoffSelectedItem != null)
                {
                    return new[] {runoffSelectedItem};
                }

                return Structure.RunoffAreaTypes.SelectedGroup;
            }
        }
    }
}
