/*
 * Implements an abstract editing command that sets manhole bottom levels from their top levels
 * through the network's GUI-level assigner. The command's caption is passed on, and Epanet
 * projects get an elevation-worded variant. Inapplicable data is reported as info, and any other
 * failure as an error.
 */
using System;
using Fog.Extension.Properties;
using FOG.Project;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.SystemUI;
using FOG.Interfaces;

namespace Fog.Extension.Network.AssignValues
{
    public abstract class LowestLevelFromTopLevelCommand: Impl.FogMxCommand
    {
        #region Class Constructors
        protected LowestLevelFromTopLevelCommand()
            : base()
        {
            this.BitmapName = "Fog.Extension.Network.AssignValues.res.LowestLevelFromTopLevelCommand.bmp";
            this.ResetCaptionMessageTooltip();
            this.CommandName = "Network_LowestLevelFromTopLevelCommand";
        }
        #endregion

        #region Overriden Class Methods

        public override void ResetCaptionMessageTooltip()
        {
            this.SetCaptionMessageTooltip(ProjectTypes.Undefined, Resources.LOWEST_LEVEL_FROM_TOP_LEVEL_COMMAND);
            // On Epanet projects the caption, and therefore the text handed to the assigner, uses
            // elevation wording.
            this.SetCaptionMessageTooltip(ProjectTypes.Epanet, Resources.ELEVATION_FROM_TOP_LEVEL_COMMAND);
        }

        protected override void OnClicked()
        {
            try
            {
                ILevelAssignerWithGui assigner = this.CurrentProject.Structure.Network.LevelAssignerGui;
                // The current caption is passed to the assigner.
                assigner.AdjustManholeBottomLevelToTopLevel(this.Caption);
            }
            catch (NotApplicableDataException exception)
            {
                // Expected "does not apply" outcomes are shown as info, not as errors.
                this.Context.ShowInfoMessage(exception.Message);
            }
            catch (Exception exception)
            {
                // ToString includes the type and stack trace for unexpected failures.
                this.Context.ShowErrorMessage(exception.ToString());
            }
        }

        #endregion
        protected override bool IsEnabled()
        {
            // Unlike its sibling commands, this check skips base.IsEnabled, so the edit session on
            // the current project is the only condition.
            return this.Extension.Editor.IsEditingCurrentProject;
        }
    }
}
