/*
 * Adds a combobox-type command that registers the computation toolbar as its docked toolbar under
 * ProjectTypes.Unknown, referring to it through ComputationToolbar.PROG_ID. It has no click action
 * and no enabled check of its own, so both come from the base class.
 */
using System;
using System.Runtime.InteropServices;
using FOG.Extension.Properties;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Extension.Simulation
{
    /// <summary>
    /// Command for the Main toolbar
    /// </summary>
    [ProgId("FOG.Extension.Simulation.ComputationToolbarOnOffCommand")]
    [ComVisible(true)]
    [Guid("0B5AA2B0-D708-48be-8F00-47FAF0A6DB35")]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class ComputationToolbarOnOffCommand : FOGMxCommand
    {
        /// <summary>
        /// Public ProgID constant, so other code can name this command without repeating the
        /// literal.
        /// </summary>
        public const string PROG_ID = "FOG.Extension.Simulation.ComputationToolbarOnOffCommand";

        /// <summary>
        /// Construct this command
        /// </summary>
        public ComputationToolbarOnOffCommand()
        {            
            // Unlike ResultsToolbarCommand, setup here is not wrapped in a try block, so a failing
            // step makes the constructor throw.
            ButtonType = FogButtonTypes.Combobox;
            SetDockedToolBarProgIDs(ProjectTypes.Unknown, new string[] { ComputationToolbar.PROG_ID });
            BitmapName = "FOG.Extension.Simulation.res.ComputationToolbarOnOffCommand.bmp";
            ResetCategory();
            ResetCaptionMessageTooltip();
            m_commandName = "Simulation_ComputationToolbarOnOffCommand";
        }

        #region implementing abstract members
        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.Unknown,
                Resources.COMPUTATION_TOOLBAR_COMMAND_CAPTION);
        }
        #endregion        
    }
}
