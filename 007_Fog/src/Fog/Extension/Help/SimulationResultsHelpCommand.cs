/*
 * Exposes a simulation-results help button to ArcMap as a COM class with a fixed Guid and ProgId.
 * HelpCommand does the shared work, and this class overrides only the resource text and HelpCode.
 * The constructor calls the text reset so the command's caption exists from the start.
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
    [System.Runtime.InteropServices.Guid("B8FCD8C7-F628-4fbf-A146-D123E08BDBB9")]
    [System.Runtime.InteropServices.ProgId("FOG.Extension.Help.SimulationResultsHelpCommand")]
    [System.Runtime.InteropServices.ClassInterface(
        System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class SimulationResultsHelpCommand : HelpCommand
    {
        #region MEMBERS

        /// <summary>
        /// Construction
        /// </summary>
        public SimulationResultsHelpCommand()
        {
            // The text must be set at construction, because nothing else in this class sets it.
            ResetCaptionMessageTooltip();
        }

        /// <see cref="FOG.Common.FOGBaseMxCommandItem.ResetCaptionMessageTooltip()"/>
        public override void ResetCaptionMessageTooltip()
        {
            // The resource property keeps the wording in the resource file instead of in code.
            SetCaptionMessageTooltip(ProjectTypes.All,
                Resources.SIMULATION_RESULTS_HELP_COMMAND);
        }
        #endregion

        #region HELP COMMAND

        /// <see cref="HelpCommand.HelpCode"/>
        protected override FogHelpCodes HelpCode
        {
            // HelpCommand reads this override. SimResult is the only part of the behavior that
            // belongs to this command.
            get { return FogHelpCodes.SimResult; }
        }
        #endregion
    }
}
