using System;
using FOG.Common;
using Fog.Extension.Impl;
using FOG.Interfaces;
using Fog.Extension.Properties;

namespace Fog.Extension.Catchment.ToolBarCatchmentConstruction
{
    /// <summary>
    /// Tool to join catchment
    /// </summary>
    public abstract class JoinSelectedCatchmentsCommand : FogMxCommand
    {
        /// <summary>
        /// Tool to join catchment
        /// </summary>
        protected JoinSelectedCatchmentsCommand()
        {
            BitmapName = "Fog.Extension.Catchment.ToolBarCatchmentConstruction.res.JoinSelectedCatchmentsCommand.bmp";

            ResetCaptionMessageTooltip();
            CommandName = "Catchment_JoinSelectedCatchmentsCommand";
        }

        /// <summary>
        /// Resets messages for current project type
        /// </summary>
        public override void ResetCaptionMessageTooltip()
        {
            string commonMessage = Resources.JOIN_SELECTED_AREAS_COMMAND;
            SetCaptionMessageTooltip(ProjectTypes.Unknown,
                                     commonMessage, Resources.JOIN_SELECTED_AREAS_COMMAND_TOOLTIP, commonMessage);

            SetCaptionMessageTooltip(ProjectTypes.Drainage,
                                     Resources.JOIN_SELECTED_ZONES_CAPTION);
        }

        /// <summary>
        /// Calls when the command is clicked
        /// </summary>
        protected override void OnClicked()
        {
            // The merge is wrapped in one undoable operation named after the command; errors abort
            // it and are shown.
            FogWorkspaceEditingOperation editingOp = FogWorkspaceEditingOperation.Create(CurrentProject.Structure.Workspace);
            try
            {
                editingOp.StartEditing();
                CurrentProject.Structure.Catchment.MergeSelectedCatchments();
                editingOp.StopEditing(Resources.JOIN_SELECTED_AREAS_COMMAND);
            }
            catch (Exception exc)
            {
                editingOp.AbortEditing();
                Context.ShowErrorMessage(exc.Message + Environment.NewLine + exc);
            }
        }

        /// <summary>
        /// Calls on GUI ticks to update commands disabled/unchecked/... state
        /// </summary>
        /// <returns>true - if enabled; false - if disabled</returns>
        protected override bool IsEnabled()
        {
            // Short-circuit order matters: CurrentProject.Structure is read only after the base
            // check and editing state pass.
            return base.IsEnabled() && this.Extension.Editor.IsEditingCurrentProject && this.CurrentProject.Structure.Catchment.CanMergeSelectedFeatures;
        }
    }
}
