/*
 * Implements an abstract editing command that sets manhole top levels equal to the ground
 * (terrain) level through the network's GUI-level assigner. One caption covers every project type
 * and is passed to the assigner. NotApplicableDataException becomes an info message, and any other
 * exception becomes an error with its stack trace. The command requires base enabling and an edit
 * session on the current project.
 */
using System;
using Fog.Extension.Properties;
using FOG.Project;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.SystemUI;
using FOG.Interfaces;

namespace Fog.Extension.Network.AssignValues
{
    public abstract class TopLevelEqualToTerrainLevelCommand : Impl.FogMxCommand
    {
        #region Class Constructors
        protected TopLevelEqualToTerrainLevelCommand()
            : base()
        {
            this.BitmapName = "Fog.Extension.Network.AssignValues.res.TopLevelEqualToTerrainLevelCommand.bmp";
            this.ResetCaptionMessageTooltip();
            this.CommandName = "Network_TopLevelEqualToTerrainLevelCommand";
        }
        #endregion

        #region Overriden Class Methods

        public override void ResetCaptionMessageTooltip()
        {
            // Only the Undefined caption is registered.
            this.SetCaptionMessageTooltip(ProjectTypes.Undefined, Resources.TOP_LEVEL_EQUAL_TO_TERRAIN_LEVEL_COMMAND);
        }

        protected override void OnClicked()
        {
            try
            {
                ILevelAssignerWithGui assigner = this.CurrentProject.Structure.Network.LevelAssignerGui;
                // The current caption is passed to the assigner.
                assigner.AdjustManholeTopLevelToGroundLevel(this.Caption);
            }
            catch (NotApplicableDataException exception)
            {
                // This is an informational outcome, not a failure.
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
            // Epanet projects are not excluded, unlike the pipe/manhole commands.
            return base.IsEnabled() && this.Extension.Editor.IsEditingCurrentProject;
        }
    }
}
