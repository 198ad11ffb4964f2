/*
 * Toolbar command that moves the simulation timer to its first time step. The constructor sets the
 * bitmap resource, category and caption before assigning the command name. IsEnabled decides
 * whether the button can be pressed by checking for loaded results, a stopped animation and a
 * timer not already at the first step. OnClicked walks the chain from project and structure
 * through simulation, result manager and timer, and has no null checks of its own.
 */
using System;
using System.Runtime.InteropServices;
using FOG.Common;
using FOG.Interfaces;
using FOG.Extension.Properties;

namespace FOG.Extension.TimeManagement
{
    /// <summary>
    /// Command to go to first time step of the simulation
    /// </summary>
    [ComVisible(true)]
    [Guid("C1B54DF5-FC44-4a5b-A968-0317DF16BCB1")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("FOG.Extension.TimeManagement.FirstTimeStepCommand")]
    public sealed class FirstTimeStepCommand : FOGMxCommand
    {
        public const string PROG_ID = "FOG.Extension.TimeManagement.FirstTimeStepCommand";

        #region Constructor

        public FirstTimeStepCommand()
        {
            // Embedded bitmap resource path; it must match the resource's namespace and folder in
            // the assembly.
            this.BitmapName = "FOG.Extension.TimeManagement.res.FirstTimeStepCommand.bmp";
            ResetCategory();
            ResetCaptionMessageTooltip();
            m_commandName = "FOGTimeManagement_FirstTimeStepCommand";
        }

        #endregion

        #region FOGBaseCommand Override

        public override void ResetCaptionMessageTooltip()
        {
            // Passes (ProjectTypes)(-1) as it stands, with the single caption text from the
            // resources.
            SetCaptionMessageTooltip((ProjectTypes)(-1), new string[]{ Resources.FIRST_TIME_STEP_COMMAND });
        }

        protected override void OnClicked()
        {
            CurrentProject.Structure.Simulation.ResultManager.SimulationTimer.GoToFirstTimeStep();
        }

        protected override bool IsEnabled()
        {
            // Enabled only if the base check passes and the project is not
            // IsCurrentProjectHystemExtran; otherwise false without touching the simulation.
            if (base.IsEnabled() && !this.IsCurrentProjectHystemExtran)
            {
                try
                {
                    IFogSimulation simulation = this.CurrentProject.Structure.Simulation;
                    if (simulation != null)
                    {
                        IFogResultManager resultManager = simulation.ResultManager;
                        ISimulationTimer simulationTimer = resultManager.SimulationTimer;
                        // True only with results present, no animation playing and the current
                        // step differing from the first; for example, sitting on the first step
                        // disables the button.
                        if ((resultManager != null))
                            return (resultManager.SimulationResultExists && !simulationTimer.IsAnimationMode && simulationTimer.FirstTimeStep != simulationTimer.CurrentTimeStep);
                    }
                }
                catch (Exception) { }
            }
            // Reached when the base check fails, the simulation is null, or any exception was
            // swallowed above.
            return false;
        }

        #endregion
    }
}
