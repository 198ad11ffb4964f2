/*
 * Command that calls AdjustManholeLevelsToPipeLevels on the current project's network level
 * assigner, passing its caption. It is enabled only when the base checks pass, the project is not
 * EPANET and the editor is editing the current project. Failures from the assigner are not
 * propagated: inapplicable data becomes an information message, anything else an error message
 * with full details.
 */
using System;
using ESRI.ArcGIS.SystemUI;
using FOG.Common;
using FOG.Extension.Properties;
using FOG.Project;
using FOG.Interfaces;

namespace FOG.Extension.Network.AssignValues
{
    /// <summary>
    /// The Guid and ProgId fix the COM identity; ClassInterfaceType.None exposes the class only
    /// through its implemented interfaces.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ProgId("FOG.Extension.Network.ManholeLevelEqualToPipeLevelCommand")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("9139C71A-CD02-4504-898C-5FC1F7267E44")]
    public sealed class ManholeLevelEqualToPipeLevelCommand : FOGMxCommand
    {
        public ManholeLevelEqualToPipeLevelCommand()
        {
            base.BitmapName = "FOG.Extension.Network.AssignValues.res.ManholeLevelEqualToPipeLevelCommand.bmp";
            base.ResetCategory();
            ResetCaptionMessageTooltip();
            // The command name follows the Network_ prefix plus class-name pattern shared by the
            // sibling commands.
            m_commandName = "Network_ManholeLevelEqualToPipeLevelCommand";
        }

        public override void ResetCaptionMessageTooltip()
        {
            // Only the NotDefined caption is registered; there is no EPANET-specific entry, since
            // the command is disabled for EPANET projects.
            SetCaptionMessageTooltip(ProjectTypes.NotDefined,
                Resources.MANHOLE_LEVEL_EQUAL_TO_PIPE_LEVEL_COMMAND);
        }

        protected override void OnClicked()
        {
            try
            {
                ILevelAssignerWithGui levelAssigner = CurrentProject.Structure.Network.LevelAssignerGui;
                // The caption from the ICommand interface is handed to the assigner.
                levelAssigner.AdjustManholeLevelsToPipeLevels(((ICommand)this).Caption);
            }
            catch (NotApplicableDataException ex)
            {
                // NotApplicableDataException is caught first so its message alone is shown as
                // information.
                Context.ShowInfoMessage(ex.Message);
            }
            catch (Exception ex)
            {
                // Remaining exceptions show their full ToString() text as an error.
                Context.ShowErrorMessage(ex.ToString());
            }
        }

        protected override bool IsEnabled()
        {
            // && short-circuits left to right, so ProjectType and the editor state are read only
            // after base.IsEnabled() returns true; an EPANET project keeps the command disabled
            // even while editing.
            return base.IsEnabled() &&
                CurrentProject.ProjectType != ProjectTypes.EPANET &&
                Extension.Editor.IsEditingCurrentProject;
        }
    }
}
