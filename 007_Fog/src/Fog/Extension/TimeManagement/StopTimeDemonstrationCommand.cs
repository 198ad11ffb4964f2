/*
 * Toolbar command that ends a running time animation and returns the timer to the first time step.
 * It is enabled under the same rule as the pause command: results exist, the timer is in animation
 * mode, and the project is not HystemExtran. Any failure while checking the state just disables
 * it.
 */
using Fog.Extension.Impl;
using FOG.Interfaces;
using System;
namespace Fog.Extension.TimeManagement
{
    /// <summary>
    /// Summary description for StopTimeDemonstrationCommand.
    /// </summary>
    public abstract class StopTimeDemonstrationCommand : FogMxCommand
    {
        #region ICommand_Variablen

        public StopTimeDemonstrationCommand()
        {
            BitmapName = "Fog.Extension.TimeManagement.res.StopTimeDemonstrationCommand.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "FOGTimeManagement_StopTimeDemonstrationCommand";
        }

        #region ICommand-Eigenschaften

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.ALL, Properties.Resources.STOP_TIME_DEMONSTRATION_COMMAND);
        }

        #endregion ICommand-Eigenschaften

        #endregion ICommand_Variablen

        #region Click-Ereignis

        protected override void OnClicked()
        {
            IFogResultManager fogResultManager = CurrentProject.Structure.Simulation.ResultManager;
            // The animation is stopped first and then rewound, so the timer ends up idle at the
            // first step and does not keep animating from there.
            fogResultManager.SimulationTimer.StopTimeAnimation();
            fogResultManager.SimulationTimer.GoToFirstTimeStep();
        }

        #endregion Click-Ereignis

        #region Enabled-Eigenschaft

        /// <summary>
        /// A missing simulation or result manager gives false, as does any exception; otherwise the
        /// command needs results plus an active animation.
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
