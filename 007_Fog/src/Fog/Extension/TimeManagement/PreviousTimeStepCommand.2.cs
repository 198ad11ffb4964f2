/*
 * Toolbar command that steps the simulation timer back by one time step. The constructor sets the
 * bitmap resource, category and caption, and then the command name. IsEnabled permits stepping
 * back only when results are loaded, animation is stopped and the current step is not the first.
 * OnClicked asks the timer to move back and relies on the chain from project to timer being
 * non-null.
 */
using System;
using System.Runtime.InteropServices;
using FOG.Common;
using FOG.Interfaces;
using FOG.Extension.Properties;

namespace FOG.Extension.TimeManagement
{
    /// <summary>
    /// Command to go to previous time step of the simulation
    /// </summary>
    [ComVisible(true)]
    [Guid("6927C093-C50B-4c19-91ED-74E20C7EA6B7")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("FOG.Extension.TimeManagement.PreviousTimeStepCommand")]
    public sealed class PreviousTimeStepCommand : FOGMxCommand
    {
        public const string PROG_ID = "FOG.Extension.TimeManagement.PreviousTimeStepCommand";

        #region Constructor

        public PreviousTimeStepCommand()
        {
            // Resource path of the button bitmap inside the assembly.
            this.BitmapName = "FOG.Extension.TimeManagement.res.PreviousTimeStepCommand.bmp";
            ResetCategory();
            ResetCaptionMessageTooltip();
            m_commandName = "FOGTimeManagement_PreviousTimeStepCommand";
        }

        #endregion

        #region FOGBaseCommand Override

        public override void ResetCaptionMessageTooltip()
        {
            // Caption text comes from the PREVIOUS_TIME_STEP_COMMAND resource, with
            // (ProjectTypes)(-1) passed as it stands.
            SetCaptionMessageTooltip((ProjectTypes)(-1), new string[] { Resources.PREVIOUS_TIME_STEP_COMMAND });
        }

        protected override void OnClicked()
        {
            CurrentProject.Structure.Simulation.ResultManager.SimulationTimer.GoToPreviousTimeStep();
        }

        protected override bool IsEnabled()
        {
            // Base enablement must hold and the project must not be IsCurrentProjectHystemExtran
            // before the simulation state is read.
            if (base.IsEnabled() && !this.IsCurrentProjectHystemExtran)
            {
                try
                {
                    IFogSimulation simulation = this.CurrentProject.Structure.Simulation;
                    if (simulation != null)
                    {
                        IFogResultManager resultManager = simulation.ResultManager;
                        ISimulationTimer simulationTimer = resultManager.SimulationTimer;
                        // False on the first step, because there is nothing earlier to go to; also
                        // false during animation or without results.
                        if ((resultManager != null))
                            return (resultManager.SimulationResultExists && !simulationTimer.IsAnimationMode && simulationTimer.CurrentTimeStep != simulationTimer.FirstTimeStep);
                    }
                }
                catch (Exception) { }
            }
            // Fallback result for every failed path, including exceptions caught above.
            return false;
        }

        #endregion
    }
}
