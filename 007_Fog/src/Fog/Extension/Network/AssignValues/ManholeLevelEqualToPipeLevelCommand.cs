/*
 * Implements an abstract editing command that sets manhole levels from the levels of their pipes
 * through the network's GUI-level assigner. A single caption is used for all project types, and
 * that caption is handed to the assigner. Inapplicable data is shown as info, and any other
 * failure as an error. The command is unavailable for Epanet projects and outside an edit session.
 */
using System;
using Fog.Extension.Properties;
using FOG.Project;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.SystemUI;
using FOG.Interfaces;

namespace Fog.Extension.Network.AssignValues
{
    public abstract class ManholeLevelEqualToPipeLevelCommand: Impl.FogMxCommand
    {
        #region Class Constructors
        protected ManholeLevelEqualToPipeLevelCommand()
            : base()
        {
            this.BitmapName = "Fog.Extension.Network.AssignValues.res.ManholeLevelEqualToPipeLevelCommand.bmp";
            this.ResetCaptionMessageTooltip();
            this.CommandName = "Network_ManholeLevelEqualToPipeLevelCommand";
        }
        #endregion

        #region Overriden Class Methods

        public override void ResetCaptionMessageTooltip()
        {
            // Only the Undefined entry is registered, so no project type has its own caption.
            this.SetCaptionMessageTooltip(ProjectTypes.Undefined, Resources.MANHOLE_LEVEL_EQUAL_TO_PIPE_LEVEL_COMMAND);
        }

        protected override void OnClicked()
        {
            try
            {
                ILevelAssignerWithGui assigner = this.CurrentProject.Structure.Network.LevelAssignerGui;
                // The assigner receives the caption set above.
                assigner.AdjustManholeLevelsToPipeLevels(this.Caption);
            }
            catch (NotApplicableDataException exception)
            {
                // The exception message is shown unchanged as an info message.
                this.Context.ShowInfoMessage(exception.Message);
            }
            catch (Exception exception)
            {
                // Any other exception is shown in full, including its stack trace.
                this.Context.ShowErrorMessage(exception.ToString());
            }
        }

        #endregion

        
        protected override bool IsEnabled()
        {
            // Epanet projects are excluded, and an edit session on the current project is
            // required; base.IsEnabled is checked first.
            return base.IsEnabled() && this.CurrentProject.ProjectType != ProjectTypes.Epanet
                && this.Extension.Editor.IsEditingCurrentProject;
        }
    }
}
