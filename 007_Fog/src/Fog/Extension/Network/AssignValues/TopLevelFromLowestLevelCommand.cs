/*
 * Implements an abstract editing command, the inverse of LowestLevelFromTopLevelCommand: it sets
 * manhole top levels from their bottom levels through the network's GUI-level assigner. Epanet
 * projects get an elevation-worded caption, and that caption is passed to the assigner.
 * Inapplicable data is reported as info, and other failures as errors. The command requires base
 * enabling and an edit session.
 */
using System;
using Fog.Extension.Properties;
using FOG.Project;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.SystemUI;
using FOG.Interfaces;

namespace Fog.Extension.Network.AssignValues
{
    public abstract class TopLevelFromLowestLevelCommand : Impl.FogMxCommand
    {
        #region Class Constructors
        protected TopLevelFromLowestLevelCommand()
            : base()
        {
            this.BitmapName = "Fog.Extension.Network.AssignValues.res.TopLevelFromLowestLevelCommand.bmp";
            this.ResetCaptionMessageTooltip();
            this.CommandName = "Network_TopLevelFromLowestLevelCommand";
        }
        #endregion

        #region Overriden Class Methods

        public override void ResetCaptionMessageTooltip()
        {
            this.SetCaptionMessageTooltip(ProjectTypes.Undefined, Resources.TOP_LEVEL_FROM_BOTTOM_LEVEL_COMMAND);
            // The Epanet caption replaces the bottom-level wording for Epanet projects.
            this.SetCaptionMessageTooltip(ProjectTypes.Epanet, Resources.TOP_LEVEL_FROM_ELEVATION_LEVEL_EPANET_COMMAND);
        }

        protected override void OnClicked()
        {
            try
            {
                ILevelAssignerWithGui assigner = this.CurrentProject.Structure.Network.LevelAssignerGui;
                // The caption passed here is the one for the current project type.
                assigner.AdjustManholeTopLevelToBottomLevel(this.Caption);
            }
            catch (NotApplicableDataException exception)
            {
                // Inapplicable data is shown as an info message.
                this.Context.ShowInfoMessage(exception.Message);
            }
            catch (Exception exception)
            {
                this.Context.ShowErrorMessage(exception.ToString());
            }
        }

        #endregion

        protected override bool IsEnabled()
        {
            // Unlike LowestLevelFromTopLevelCommand, this check also requires base.IsEnabled.
            return base.IsEnabled() && this.Extension.Editor.IsEditingCurrentProject;
        }
    }
}
