namespace FOG.Extension.Help
{
    #region INCLUDES

    // FOG Libraries
    using FOG.Common;
    using FOG.Interfaces;
    using FOG.Extension.Properties;

    #endregion

    /// <summary>
    /// This class provides information to the Command Manager to be
    /// accessed via ArcMap's customize dialog.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("90BB9FAB-0DDB-49d2-A544-8B79826A4212")]
    [System.Runtime.InteropServices.ProgId("FOG.Extension.Help.AssignHelpCommand")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class AssignHelpCommand : HelpCommand
    {
        #region MEMBERS

        /// <summary>
        /// Construction
        /// </summary>
        public AssignHelpCommand()
        {
            // The caption, message and tooltip are set when the command is built, so ArcMap's
            // customize dialog shows the text before the command is ever clicked.
            ResetCaptionMessageTooltip();
        }

        /// <see cref="FOG.Common.FOGBaseMxCommandItem.ResetCaptionMessageTooltip()"/>
        public override void ResetCaptionMessageTooltip()
        {
            // ProjectTypes.All gives every project type the same text; a project type left out
            // would have no caption for this command.
            SetCaptionMessageTooltip(ProjectTypes.All,
                Resources.ASSIGN_HELP_COMMAND);
        }
        #endregion

        #region HELP COMMAND

        /// <see cref="HelpCommand.HelpCode"/>
        protected override FogHelpCodes HelpCode
        {
            // This code selects which help topic the HelpCommand base opens; two commands
            // returning the same code would open the same topic.
            get { return FogHelpCodes.AssignAttributes; }
        }
        #endregion
    }
}
