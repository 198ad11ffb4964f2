namespace Fog.Extension.Help
{
    using System;
    using Fog.Application;
    using Fog.Extension.Impl;
    using FOG.Interfaces;
    using Fog.Extension.Properties;

    /// <summary>
    /// Command to show the help content.
    /// </summary>
    public abstract class HelpContentCommand
    : FogMxCommand
    {
        /// <summary>
        /// Base constructor that initializes the caption, category and message.
        /// And sets the bitmap for the command.
        /// </summary>
        protected HelpContentCommand()
        {
            // This is the embedded resource name of the command's bitmap.
            BitmapName = "Fog.Extension.Help.res.HelpCommand.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "Base_HelpCommand";
        }

        /// <summary>
        /// Resets the caption, message and tooltip.
        /// </summary>
        public override void ResetCaptionMessageTooltip()
        {
            // The application name is the only format argument for the caption template.
            SetCaptionMessageTooltip(
                unchecked((ProjectTypes)(-1)),
                string.Format(
                    Resources.HELP_COMMAND_TEMPLATE,
                    AbstractApplicationDescription.ApplicationName));
        }

        /// <summary>
        /// Shows the help content.
        /// </summary>
        protected override void OnClicked()
        {
            try
            {
                // Any exception from showing the help is swallowed here, so a click never passes
                // an error to the host.
                Extension.HelpFactory.Current.ShowContent();
            }
            catch (Exception)
            {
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
            // The command stays enabled without a project or a current user.
            return true;
        }
    }
}
