/*
 * Implements an abstract editing command that sets manhole bottom levels from the ground (terrain)
 * level. The click handler fetches the network's GUI-level assigner and passes it the command's
 * current caption. An inapplicable-data exception becomes an info message, and any other exception
 * becomes an error. Epanet projects get an elevation-worded caption, and the command works only
 * during an edit session on the current project.
 */
using System;
using Fog.Extension.Properties;
using FOG.Project;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.SystemUI;
using FOG.Interfaces;

namespace Fog.Extension.Network.AssignValues
{
    public abstract class LowestLevelFromTerrainCommand: Impl.FogMxCommand
    {
        #region Class Constructors
        protected LowestLevelFromTerrainCommand()
            : base()
        {
            this.BitmapName = "Fog.Extension.Network.AssignValues.res.LowestLevelFromTerrainCommand.bmp";
            this.ResetCaptionMessageTooltip();
            this.CommandName = "Network_LowestLevelFromTerrainCommand";
        }
        #endregion

        #region Overriden Class Methods

        public override void ResetCaptionMessageTooltip()
        {
            // The Epanet entry overrides the Undefined wording for Epanet projects.
            this.SetCaptionMessageTooltip(ProjectTypes.Undefined, Resources.LOWEST_LEVEL_FROM_TERRAIN_COMMAND);
            this.SetCaptionMessageTooltip(ProjectTypes.Epanet, Resources.ELEVATION_FROM_TERRAIN_COMMAND);
        }

        protected override void OnClicked()
        {
            try
            {
                ILevelAssignerWithGui assigner = this.CurrentProject.Structure.Network.LevelAssignerGui;
                // this.Caption is the caption for the current project type, so the assigner
                // receives the Epanet wording on Epanet projects.
                assigner.AdjustManholeBottomLevelToGroundLevel(this.Caption);
            }
            catch (NotApplicableDataException exception)
            {
                // NotApplicableDataException is informational: it means the operation does not
                // apply to the data, not that it failed.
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
            // The edit-session condition is evaluated only when base.IsEnabled is true.
            return base.IsEnabled() && this.Extension.Editor.IsEditingCurrentProject;
        }
    }
}
