/*
 * Command that calls AdjustPipeLevelsToManholeLevels on the current project's network level
 * assigner, passing its caption, which is the reverse direction of the manhole-to-pipe command. It
 * is enabled only when the base checks pass, the project is not EPANET and the current project is
 * being edited. Errors are not propagated: inapplicable data produces an information message and
 * any other exception an error message.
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
    /// ComVisible with a fixed Guid and ProgId registers the class for COM; ClassInterfaceType.None
    /// exposes it only through implemented interfaces.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ProgId("FOG.Extension.Network.PipeLevelEqualToManholeLevelCommand")]
    [System.Runtime.InteropServices.Guid("8182D3B7-0851-44b2-AB15-6338EEC7EE77")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class PipeLevelEqualToManholeLevelCommand : FOGMxCommand
    {
        public PipeLevelEqualToManholeLevelCommand()
        {
            base.BitmapName = "FOG.Extension.Network.AssignValues.res.PipeLevelEqualToManholeLevelCommand.bmp";
            base.ResetCategory();
            ResetCaptionMessageTooltip();
            // The command name uses the same Network_ prefix plus class-name pattern as the other
            // level commands.
            m_commandName = "Network_PipeLevelEqualToManholeLevelCommand";
        }

        public override void ResetCaptionMessageTooltip()
        {
            // A single NotDefined caption is registered, with no EPANET wording because EPANET
            // projects disable this command.
            SetCaptionMessageTooltip(ProjectTypes.NotDefined,
                Resources.PIPE_LEVEL_EQUAL_TO_MANHOLE_LEVEL_COMMAND);
        }

        protected override void OnClicked()
        {
            try
            {
                ILevelAssignerWithGui levelAssigner = CurrentProject.Structure.Network.LevelAssignerGui;
                // The caption read through ICommand is passed to the assigner.
                levelAssigner.AdjustPipeLevelsToManholeLevels(((ICommand)this).Caption);
            }
            catch (NotApplicableDataException ex)
            {
                // Caught before the general handler so inapplicable data shows only its message,
                // as information.
                Context.ShowInfoMessage(ex.Message);
            }
            catch (Exception ex)
            {
                // Any other exception is shown as an error with its full ToString() text,
                // including the stack trace.
                Context.ShowErrorMessage(ex.ToString());
            }
        }

        protected override bool IsEnabled()
        {
            // Evaluation stops at the first false term, so the project type is checked only when
            // base.IsEnabled() passes, and EPANET projects stay disabled while editing.
            return base.IsEnabled() &&
                CurrentProject.ProjectType != ProjectTypes.EPANET &&
                Extension.Editor.IsEditingCurrentProject;
        }
    }
}
