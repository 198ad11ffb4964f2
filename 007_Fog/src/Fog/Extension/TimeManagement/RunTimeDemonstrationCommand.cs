/*
 * Toolbar command that starts the time animation of simulation results. It is enabled only when
 * results exist and the timer is not already animating, and it is disabled for HystemExtran
 * projects. Because of this, its enabled state is the opposite of the pause and stop commands for
 * the same timer state.
 */
using Fog.Extension.Impl;
using FOG.Interfaces;
using System;
namespace Fog.Extension.TimeManagement
{
    /// <summary>
    /// Summary description for RunTimeDemonstrationCommand.
    /// </summary>
    public abstract class RunTimeDemonstrationCommand : FogMxCommand
    {
        #region ICommand_Variablen

        public RunTimeDemonstrationCommand()
        {
            BitmapName = "Fog.Extension.TimeManagement.res.RunTimeDemonstrationCommand.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "FOGTimeManagement_RunTimeDemonstrationCommand";
        }

        #region ICommand-Eigenschaften

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.ALL, Properties.Resources.RUN_TIME_DEMONSTRATION_COMMAND);
        }

        #endregion ICommand-Eigenschaften

        #endregion ICommand_Variablen

        #region Click-Ereignis

        protected override void OnClicked()
        {
            // No null checks here; the click path relies on IsEnabled having found a simulation
            // with a result manager.
            IFogResultManager fogResultManager = CurrentProject.Structure.Simulation.ResultManager;
            fogResultManager.SimulationTimer.RunTimeAnimation();
        }

        #endregion Click-Ereignis

        #region Enabled-Eigenschaft

        /// <summary>
        /// Same checks as pause and stop, but the animation-mode test is negated, so run and pause
        /// are never enabled together.
        /// </summary>
        protected override bool IsEnabled()
        {
            if (!base.IsEnabled() || IsCurrentProjectHystemExtran)
            {
                return false;
            }

            try
            {
                IFogSimulation simulation = CurrentProject.Structure.Simulation;
                if (simulation != null)
                {
                    IFogResultManager resultManager = simulation.ResultManager;
                    if (resultManager != null)
                    {
                        return resultManager.SimulationResultExists && !resultManager.SimulationTimer.IsAnimationMode;
                    }
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        #endregion Enabled-Eigenschaft
    }
}
