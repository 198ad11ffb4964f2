/*
 * Toolbar command that advances the simulation timer by one time step. The constructor loads the
 * bitmap, category and caption, and then names the command. IsEnabled keeps the button off during
 * animation, without results, or once the current step equals the last one. OnClicked relies on
 * the timer to perform the step and does no null checks of its own.
 */
using System;
using System.Runtime.InteropServices;
using FOG.Common;
using FOG.Interfaces;
using FOG.Extension.Properties;

namespace FOG.Extension.TimeManagement
{
    /// <summary>
    /// Go One Step Ahead
    /// Command to go to next time step of the simulation
    /// </summary>
    [ComVisible(true)]
    [Guid("54F90B26-AA91-4148-8A4E-23785F3F65BF")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("FOG.Extension.TimeManagement.NextTimeStepCommand")]
    public sealed class NextTimeStepCommand : FOGMxCommand
    {
        public const string PROG_ID = "FOG.Extension.TimeManagement.NextTimeStepCommand";

        #region Constructor

        public NextTimeStepCommand()
        {
            // Embedded bitmap for the button face.
            this.BitmapName = "FOG.Extension.TimeManagement.res.NextTimeStepCommand.bmp";
            ResetCategory();
            ResetCaptionMessageTooltip();
            m_commandName = "FOGTimeManagement_NextTimeStepCommand";
        }

        #endregion

        #region FOGBaseCommand Override

        public override void ResetCaptionMessageTooltip()
        {
            // One resource string serves as caption, message and tooltip, with (ProjectTypes)(-1)
            // passed as it stands.
            SetCaptionMessageTooltip((ProjectTypes)(-1), new string[] { Resources.NEXT_TIME_STEP_COMMAND });
        }

        protected override void OnClicked()
        {
            CurrentProject.Structure.Simulation.ResultManager.SimulationTimer.GoToNextTimeStep();
        }

        protected override bool IsEnabled()
        {
            // Hystem-Extran projects (IsCurrentProjectHystemExtran) never enable this command.
            if (base.IsEnabled() && !this.IsCurrentProjectHystemExtran)
            {
                try
                {
                    IFogSimulation simulation = this.CurrentProject.Structure.Simulation;
                    if (simulation != null)
                    {
                        IFogResultManager resultManager = simulation.ResultManager;
                        ISimulationTimer simulationTimer = resultManager.SimulationTimer;
                        // Enabled while a next step exists: if CurrentTimeStep equals
                        // LastTimeStep, the expression is false and the button greys out.
                        if ((resultManager != null))
                            return (resultManager.SimulationResultExists && !simulationTimer.IsAnimationMode && simulationTimer.CurrentTimeStep != simulationTimer.LastTimeStep);
                    }
                }
                catch (Exception) { }
            }
            // Any failed check or swallowed exception leaves the command disabled.
            return false;
        }

        #endregion
    }
}
