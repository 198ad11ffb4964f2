/*
 * Defines a COM-registered ArcMap command that takes its behavior from HelpCommand and adds only
 * two things: its caption, message and tooltip text, and a help code. The fixed Guid and ProgId
 * identify the command to ArcMap. ClassInterfaceType.None limits COM clients to the interfaces the
 * class implements.
 */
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
    [System.Runtime.InteropServices.Guid("A015172D-2612-454d-AAF7-370DDE5193D1")]
    [System.Runtime.InteropServices.ProgId("FOG.Extension.Help.InterpolateHelpCommand")]
    [System.Runtime.InteropServices.ClassInterface(
        System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class InterpolateHelpCommand : HelpCommand
    {
        #region MEMBERS

        /// <summary>
        /// Construction
        /// </summary>
        public InterpolateHelpCommand()
        {
            // Sets the text while the command is being built, so it exists before ArcMap first
            // reads the caption.
            ResetCaptionMessageTooltip();
        }

        /// <see cref="FOG.Common.FOGBaseMxCommandItem.ResetCaptionMessageTooltip()"/>
        public override void ResetCaptionMessageTooltip()
        {
            // The text comes from the resource file and is registered once, under
            // ProjectTypes.All.
            SetCaptionMessageTooltip(ProjectTypes.All,
                Resources.INTERPOLATE_HELP_COMMAND);
        }
        #endregion

        #region HELP COMMAND

        /// <see cref="HelpCommand.HelpCode"/>
        protected override FogHelpCodes HelpCode
        {
            // The help code is the only value that sets this command apart from its sibling help
            // commands.
            get { return FogHelpCodes.Interpolate; }
        }
        #endregion
    }
}
