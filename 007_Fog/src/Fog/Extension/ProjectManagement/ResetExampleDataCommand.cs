namespace Fog.Extension.ProjectManagement
{
    using System.IO;
    using Fog.Extension.Impl;
    using FOG.Common.Controls;
    using FOG.Interfaces;
    using System;
    using Fog.Extension.Properties;

    /// <summary>
    /// Command to reset the example data.
    /// </summary>
    public abstract class ResetExampleDataCommand
    : FogMxCommand
    {
        /// <summary>
        /// Constructor of the command.
        /// </summary>
        public ResetExampleDataCommand()
        {
            ResetCaptionMessageTooltip();
            CommandName = "ProjectManagement_ResetExampleDataCommand";
        }

        /// <summary>
        /// Resets the caption, the message and the tooltip.
        /// </summary>
        public override void ResetCaptionMessageTooltip()
        {
            // The text is taken from resources unformatted, with no arguments.
            SetCaptionMessageTooltip(
                unchecked((ProjectTypes)(-1)),
                Resources.RESET_EXAMPLE_DATA);
        }

        /// <summary>
        /// Resets the example data to the initial state.
        /// </summary>
        protected override void OnClicked()
        {
            try
            {
                // The success message is shown only after ResetSampleData returns without
                // throwing.
                Extension.ProjectRepository.ConfigurationManager.ResetSampleData();

                Context.ShowInfoMessage(FOG.Common.Properties.Resources.SUCCESSFULLY_RESET_EXAMPLE_DATA);
            }
            catch (FogValidationException fexc)
            {
                // Validation failures become warnings, while a missing directory or file becomes
                // an error showing only its message.
                Context.ShowWarningMessage(fexc.Message);
            }
            catch (DirectoryNotFoundException dirnexc)
            {
                Context.ShowErrorMessage(dirnexc.Message);
            }
            catch (FileNotFoundException filenotfexc)
            {
                Context.ShowErrorMessage(filenotfexc.Message);
            }
            catch (Exception ex)
            {
                // Any other exception is shown in full through ToString, including its type and
                // stack trace.
                Context.ShowErrorMessage(ex.ToString());
            }
        }

        /// <summary>
        /// Determines whether this instance is enabled.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance is enabled; otherwise, <c>false</c>.
        /// </returns>
        protected override bool IsEnabled()
        {
            // The command is enabled only while a current user is set, regardless of whether a
            // project is open.
            return Extension.ConfigurationManager.CurrentUser != null;
        }
    }
}
