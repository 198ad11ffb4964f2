namespace FOG.Extension.Help
{
    #region INCLUDES

    // FOG Libraries
    using FOG.Extension.Properties;
    using Fog.Extension.Help;
    using FOG.Interfaces;

    #endregion

    /// <summary>
    /// This class provides information to the Command Manager to be
    /// accessed via ArcMap's customize dialog.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("33C5551E-C4BD-4c44-998D-CC0F509D0018")]
    [System.Runtime.InteropServices.ProgId("FOG.Extension.Help.ImportHelpCommand")]
    [System.Runtime.InteropServices.ClassInterface(
        System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class ImportHelpCommand : HelpCommand
    {
        #region MEMBERS

        /// <summary>
        /// Construction
        /// </summary>
        public ImportHelpCommand()
        {
            // The caption, message and tooltip are set when the command is built, so the customize
            // dialog shows the text before any click.
            ResetCaptionMessageTooltip();
        }

        /// <see cref="FOG.Common.FOGBaseMxCommandItem.ResetCaptionMessageTooltip()"/>
        public override void ResetCaptionMessageTooltip()
        {
            // ProjectTypes.All gives every project type the same text; a project type left out
            // would have no caption for this command.
            SetCaptionMessageTooltip(ProjectTypes.All,
                Resources.IMPORT_HELP_COMMAND);
        }
        #endregion

        #region HELP COMMAND

        /// <see cref="HelpCommand.HelpCode"/>
        protected override FogHelpCodes HelpCode
        {
            // The import help opens the topic for FogHelpCodes.Data; the code and the command name
            // differ, so keep them matched by hand.
            get { return FogHelpCodes.Data; }
        }
        #endregion
    }
}
