/*
 * Toolbar command that jumps the simulation timer to its last time step. The constructor sets the
 * bitmap, category and caption text, then the command name. IsEnabled allows the jump only when
 * results exist, no animation is running and the timer is not already at the last step. OnClicked
 * follows the same project-to-timer chain without null checks.
 */
using System;
using System.Runtime.InteropServices;
using FOG.Common;
using FOG.Interfaces;
using FOG.Extension.Properties;

namespace FOG.Extension.TimeManagement
{
    /// <summary>
    /// Command to go to last time step of the simulation
    /// </summary>
    [ComVisible(true)]
    [Guid("0CA48F2F-DA63-4356-9E3F-E0AD6AE4F801")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("FOG.Extension.TimeManagement.LastTimeStepCommand")]
    public sealed class LastTimeStepCommand : FOGMxCommand
    {
        public const string PROG_ID = "FOG.Extension.TimeManagement.LastTimeStepCommand";

        #region Constructor

        public LastTimeStepCommand()
        {
            // Embedded resource name for the button image.
            this.BitmapName = "FOG.Extension.TimeManagement.res.LastTimeStepCommand.bmp";
            ResetCategory();
            ResetCaptionMessageTooltip();
            m_commandName = "FOGTimeManagement_LastTimeStepCommand";
        }

        #endregion

        #region FOGBaseCommand Override

        public override void ResetCaptionMessageTooltip()
        {
            // Caption, message and tooltip come from one resource string, with (ProjectTypes)(-1)
            // passed as it stands.
            SetCaptionMessageTooltip((ProjectTypes)(-1), new string[] { Resources.LAST_TIME_STEP_COMMAND });
        }

        protected override void OnClicked()
        {
            CurrentProject.Structure.Simulation.ResultManager.SimulationTimer.GoToLastTimeStep();
        }

        protected override bool IsEnabled()
        {
            // Disabled for IsCurrentProjectHystemExtran projects; exceptions while reading the
            // chain below are swallowed and fall through to false.
            if (base.IsEnabled() && !this.IsCurrentProjectHystemExtran)
            {
                try
                {
                    IFogSimulation simulation = this.CurrentProject.Structure.Simulation;
                    if (simulation != null)
                    {
                        IFogResultManager resultManager = simulation.ResultManager;
                        ISimulationTimer simulationTimer = resultManager.SimulationTimer;
                        // Requires loaded results and no running animation; LastTimeStep equal to
                        // CurrentTimeStep disables it, since the jump would change nothing.
                        if ((resultManager != null))
                            return (resultManager.SimulationResultExists && !simulationTimer.IsAnimationMode && simulationTimer.LastTimeStep != simulationTimer.CurrentTimeStep);
                    }
                }
                catch (Exception) { }
            }
            // Default when any check fails or an exception occurred.
            return false;
        }

        #endregion
    }
}
