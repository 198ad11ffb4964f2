/*
 * Toolbar command that pauses a running time animation of simulation results. It stops the timer
 * but, unlike the stop command, does not rewind it. The command is enabled only in animation mode
 * with results present, and it is disabled for HystemExtran projects; the run command enables in
 * the opposite animation state.
 */
using Fog.Extension.Impl;
using FOG.Interfaces;
using System;
namespace Fog.Extension.TimeManagement
{
    /// <summary>
    /// Summary description for PauseTimeDemonstration.
    /// </summary>
    public abstract class PauseTimeDemonstrationCommand : FogMxCommand
    {
        #region ICommand_Variablen

        public PauseTimeDemonstrationCommand()
        {
            BitmapName = "Fog.Extension.TimeManagement.res.PauseTimeDemonstrationCommand.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "FOGTimeManagement_PauseTimeDemonstrationCommand";
        }

        #region ICommand-Eigenschaften

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.ALL, Properties.Resources.PAUSE_TIME_DEMONSTRATION_COMMAND);
        }

        #endregion ICommand-Eigenschaften

        #endregion ICommand_Variablen

        #region Click-Ereignis

        protected override void OnClicked()
        {
            // Only stops the animation; the timer keeps its current time step.
            CurrentProject.Structure.Simulation.ResultManager.SimulationTimer.StopTimeAnimation();
        }

        #endregion Click-Ereignis

        #region Enabled-Eigenschaft

        /// <summary>
        /// A missing simulation or result manager gives false, and so does any exception raised
        /// while checking.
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
                        return resultManager.SimulationResultExists && resultManager.SimulationTimer.IsAnimationMode;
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
