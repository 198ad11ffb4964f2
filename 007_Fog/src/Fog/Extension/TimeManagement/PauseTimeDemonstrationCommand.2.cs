using System;
using FOG.Common;
using FOG.Interactivity;
using ESRI.ArcGIS.Display;
using System.Runtime.InteropServices;
using FOG.Project;
using ESRI.ArcGIS.Geometry;
using FOG.Interaction.TableEditor;
using FOG.Interfaces;
using FOG.Interfaces.Simulation;
using FOG.Extension.Properties;

namespace FOG.Extension.TimeManagement
{
    /// <summary>
    /// Pauses the time animation.
    /// </summary>
    [Guid("0B31FDC0-1B89-4306-B6C1-3206DD90A9DE")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("FOG.Extension.TimeManagement.PauseTimeDemonstrationCommand")]
    public sealed class PauseTimeDemonstrationCommand :FOGMxCommand
    {
        #region Construction / destruction

        /// <summary>
        /// Gets or sets the program id.
        /// </summary>
        public const string PROG_ID = "FOG.Extension.TimeManagement.PauseTimeDemonstrationCommand";
        /// <summary>
        /// Initializes a new instance of the PauseTimeDemonstrationCommand class.
        /// </summary>
        public PauseTimeDemonstrationCommand()
            :base()
        {
            BitmapName = "FOG.Extension.TimeManagement.res.PauseTimeDemonstrationCommand.bmp";
            ResetCategory();

            ResetCaptionMessageTooltip();

            m_commandName = "FOGTimeManagement_PauseTimeDemonstrationCommand";
        }

        #endregion

        #region Methods

        /// <summary>
        /// Resets the captions, message and tooltips based on the current project type
        /// </summary>
        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.ALL_TYPES,
                                     Resources.PAUSE_TIME_DEMONSTRATION_COMMAND);
        }

        /// <summary>
        /// Handles the OnClicked event.
        /// </summary>
        protected override void OnClicked()
        {
            // Pausing only stops the animation; unlike the stop command the current time step is
            // kept.
            CurrentProject.Structure.Simulation.ResultManager.SimulationTimer.StopTimeAnimation();
        }

        /// <summary>
        /// Determines whether the command is enabled.
        /// </summary>
        /// <returns></returns>
        protected override bool IsEnabled()
        {
            // Disabled for Hystem-Extran projects and when the base conditions fail.
            if (!base.IsEnabled() || IsCurrentProjectHystemExtran)
            {
                return false;
            }

            // Errors while checking the simulation state just leave the command disabled.
            try
            {
                IFogSimulation simulation = CurrentProject.Structure.Simulation;
                if (simulation != null)
                {
                    IFogResultManager manager = simulation.ResultManager;
                    if (manager != null)
                    {
                        // Pause makes sense only while results exist and an animation is running.
                        return manager.SimulationResultExists && manager.SimulationTimer.IsAnimationMode;
                    }
                }
            }
            catch (Exception)
            {

            }
            return false;
        }
        #endregion

    }
}
