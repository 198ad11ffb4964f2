/*
 * Abstract base for the tool that creates a disjoint catchment from a drawn polygon. The finished
 * selection goes unchanged to CreatDisjointCatchment inside a workspace edit operation, which is
 * stopped with its own undo label or aborted and reported on any exception. Unlike area creation,
 * no projection, simplification or layer refresh is done here. Enablement uses the same
 * CanCreateArea flag and passes it through LastEnabledState, so the tool deactivates when that
 * flag or the editing session goes away.
 */
using System;
using System.Windows.Forms;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using ESRI.ArcGIS.Geometry;
using Fog.Extension.Properties;

namespace Fog.Extension.Catchment.ToolBarCatchmentConstruction
{
    /// <summary>
    /// Base class for create disjoint catchment tool
    /// </summary>
    public abstract class CreateDisjointCatchmentTool : CatchmentEditingInteractiveTool
    {
        /// <summary>
        /// Base class for create disjoint catchment tool
        /// </summary>
        public CreateDisjointCatchmentTool()
        {
            CurrentCursor = Cursors.Cross;
            BitmapName = "Fog.Extension.Catchment.ToolBarCatchmentConstruction.res.CreateDisjointCatchmentTool.bmp";

            ResetCaptionMessageTooltip();
            CommandName = "Catchment_CreateDisjointCatchmentTool";
        }

        /// <summary>
        /// Resets messages for current project type
        /// </summary>
        public override void ResetCaptionMessageTooltip()
        {
            // The Unknown type supplies default caption, tooltip and message; Drainage overrides
            // only the caption.
            string commonMessage = Resources.CREATE_DIFFERENCE_AREA;
            SetCaptionMessageTooltip(ProjectTypes.Unknown,
                                     commonMessage, Resources.CREATE_DIFFERENCE_AREA_TOOLTIP, commonMessage);

            SetCaptionMessageTooltip(ProjectTypes.Drainage,
                                     Resources.CREATE_DIFFERENCE_DEMAND_ZONE_CATCHMENT_CAPTION);
        }

        /// <summary>
        /// Handles map selection stop
        /// </summary>
        /// <param name="selection">Geometry selected</param>
        public override void OnStopSelect(IGeometry selection)
        {
            // With no current project the drawn polygon is dropped and nothing is edited.
            if (CurrentProject != null)
            {
                FogWorkspaceEditingOperation editingOp = FogWorkspaceEditingOperation.Create(CurrentProject.Structure.Workspace);
                try
                {
                    editingOp.StartEditing();
                    // The geometry is passed as drawn; any projection to a feature class reference
                    // is left to CreatDisjointCatchment.
                    CurrentProject.Structure.Catchment.CreatDisjointCatchment(selection);
                    // The undo label uses CREATE_DISJOINT_AREA, a different resource from the
                    // CREATE_DIFFERENCE_AREA caption.
                    editingOp.StopEditing(Resources.CREATE_DISJOINT_AREA);
                }
                catch (Exception exc)
                {
                    // Aborting rolls back whatever CreatDisjointCatchment wrote before the
                    // failure; the error text holds both the message and the full exception.
                    editingOp.AbortEditing();
                    Context.ShowErrorMessage(exc.Message + Environment.NewLine + exc);
                }
            }
        }

        /// <summary>
        /// Calls on GUI ticks to update commands disabled/unchecked/... state
        /// </summary>
        /// <returns>true - if enabled; false - if disabled</returns>
        protected override bool IsEnabled()
        {
            if (base.IsEnabled() && this.Extension.Editor.IsEditingCurrentProject)
            {
                // A false value here also deactivates the tool through the LastEnabledState
                // setter.
                LastEnabledState = this.CurrentProject.Structure.Catchment.CanCreateArea;
            }
            else
            {
                LastEnabledState = false;
            }
            return LastEnabledState;
        }
    }
}
