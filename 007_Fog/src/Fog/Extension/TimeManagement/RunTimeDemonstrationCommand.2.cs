/*
 * Starts the animated playback of simulation results through the project's simulation timer when
 * clicked. Its button is enabled only while a result exists and no animation is running. The
 * constructor sets the bitmap, category and caption and then the command name, and
 * ResetCaptionMessageTooltip takes the caption text from the resources for the default project
 * type.
 */
using System;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Extension.TimeManagement
{
    /// <summary>
    /// Command that run result demonstration
    /// </summary>
    [System.Runtime.InteropServices.ProgId(RunTimeDemonstrationCommand.PROG_ID)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.Guid("23433326-E6D3-47cd-A244-104D8F524780")]
    public sealed class RunTimeDemonstrationCommand : FOGMxCommand
    {
        /// <summary>
        /// ProgID of the command
        /// </summary>
        public const string PROG_ID = "FOG.Extension.TimeManagement.RunTimeDemonstrationCommand";
        #region Construction, Initialization

        /// <summary>
        /// Контрструктор
        /// </summary>
        public RunTimeDemonstrationCommand()
            : base()
        {
            this.BitmapName = "FOG.Extension.TimeManagement.res.RunTimeDemonstrationCommand.bmp";
            this.ResetCategory();
            this.ResetCaptionMessageTooltip();
            this.m_commandName = "FOGTimeManagement_RunTimeDemonstrationCommand";
        }

        /// <summary>
        /// Reset Caption, Message, ToolTip and name of the command according current ApplicationContext
        /// </summary>
        public override void ResetCaptionMessageTooltip()
        {
            this.SetCaptionMessageTooltip(ProjectTypes.ptDefault , Properties.Resources.RUN_TIME_DEMONSTRATION_COMMAND);
        }

        #endregion //Construction, Initialization

        #region FogCommand override methods implementation
        /// <summary>
        /// The code that is executed when the command is clicked
        /// </summary>
        protected override void OnClicked()
        {
            // No null checks here: this is the same path through
            // Structure.Simulation.ResultManager that IsEnabled tests, so a missing simulation or
            // result manager would throw from this line.
            IFogResultManager rm = this.CurrentProject.Structure.Simulation.ResultManager;
            rm.SimulationTimer.RunTimeAnimation();
        }
        #endregion //FogCommand override methods implementation

        /// <summary>
        /// Could this button be enabled
        /// </summary>
        /// <returns></returns>
        protected override bool IsEnabled()
        {
            // The base rule and the HystemExtran project test run first; if either one rules the
            // command out, the simulation is not read at all.
            if (!base.IsEnabled() || IsCurrentProjectHystemExtran)
                return false;
            // Any exception while reading the project structure disables the button instead of
            // propagating.
            try
            {
                IFogSimulation sim = this.CurrentProject.Structure.Simulation;
                if (sim != null)
                {
                    IFogResultManager rm = sim.ResultManager;
                    if (rm != null)
                        return rm.SimulationResultExists && !rm.SimulationTimer.IsAnimationMode;
                }
            }
            catch (Exception) { }
            // Reached when the simulation or its result manager is null, or after a swallowed
            // exception. Otherwise the button needs a result to exist and the timer not to be
            // animating already, so playback that is already running cannot be started a second
            // time.
            return false;
        }
    }
}
