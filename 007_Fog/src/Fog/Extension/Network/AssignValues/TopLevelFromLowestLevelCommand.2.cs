/*
 * Command that calls AdjustManholeTopLevelToBottomLevel on the current project's network level
 * assigner, passing its caption, which is the inverse of the bottom-from-top command. It is
 * enabled whenever the base checks pass and the current project is being edited, including EPANET
 * projects, which get their own caption. Failures become information messages for inapplicable
 * data or error messages with full details otherwise.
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
    /// The ProgId and Guid fix the COM identity, and ClassInterfaceType.None exposes the class only
    /// through its implemented interfaces.
    /// </summary>
    [System.Runtime.InteropServices.ProgId("FOG.Extension.Network.TopLevelFromLowestLevelCommand")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("9AEDA9EC-570E-4675-A2B2-2C302E16F699")]
    public sealed class TopLevelFromLowestLevelCommand : FOGMxCommand
    {
        public TopLevelFromLowestLevelCommand()
        {
            base.BitmapName = "FOG.Extension.Network.AssignValues.res.TopLevelFromLowestLevelCommand.bmp";
            base.ResetCategory();
            ResetCaptionMessageTooltip();
            // The command name follows the Network_ prefix plus class-name pattern used by the
            // sibling commands.
            m_commandName = "Network_TopLevelFromLowestLevelCommand";
        }

        public override void ResetCaptionMessageTooltip()
        {
            // Two captions are registered, one for NotDefined and one for EPANET, whose wording
            // refers to elevation instead of bottom level.
            SetCaptionMessageTooltip(ProjectTypes.NotDefined,
                Resources.TOP_LEVEL_FROM_BOTTOM_LEVEL_COMMAND);
            SetCaptionMessageTooltip(ProjectTypes.EPANET,
                Resources.TOP_LEVEL_FROM_ELEVATION_LEVEL_EPANET_COMMAND);
        }

        protected override void OnClicked()
        {
            try
            {
                ILevelAssignerWithGui levelAssigner = CurrentProject.Structure.Network.LevelAssignerGui;
                // The caption read through the ICommand interface is passed to the assigner.
                levelAssigner.AdjustManholeTopLevelToBottomLevel(((ICommand)this).Caption);
            }
            catch (NotApplicableDataException ex)
            {
                // Caught ahead of the general Exception clause, as C# requires, so inapplicable
                // data shows only its message, as information.
                Context.ShowInfoMessage(ex.Message);
            }
            catch (Exception ex)
            {
                // Any other exception is shown as an error with its full ToString() text.
                Context.ShowErrorMessage(ex.ToString());
            }
        }

        protected override bool IsEnabled()
        {
            // Evaluation short-circuits, so the editor state is read only after base.IsEnabled()
            // returns true; no project type is excluded.
            return base.IsEnabled() &&
                Extension.Editor.IsEditingCurrentProject;
        }
    }
}
