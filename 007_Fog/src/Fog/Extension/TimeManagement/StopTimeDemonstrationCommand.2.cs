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
    /// Stops the time animation and returns to the first time step.
    /// </summary>
    [Guid("DBEA3DC0-18DB-4bd7-B2AC-CDDF8D48B75D")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("FOG.Extension.TimeManagement.StopTimeDemonstrationCommand")]
    public sealed class StopTimeDemonstrationCommand :FOGMxCommand
    {
        #region Construction / destruction

        /// <summary>
        /// Gets or sets the program id.
        /// </summary>
        public const string PROG_ID = "FOG.Extension.TimeManagement.StopTimeDemonstrationCommand";
        /// <summary>
        /// Initializes a new instance of the StopTimeDemonstrationCommand class.
        /// </summary>
        public StopTimeDemonstrationCommand()
            :base()
        {
            BitmapName = "FOG.Extension.TimeManagement.res.StopTimeDemonstrationCommand.bmp";
            ResetCategory();

            ResetCaptionMessageTooltip();

            m_commandName = "FOGTimeManagement_StopTimeDemonstrationCommand";
        }

        #endregion

        #region Methods

        /// <summary>
        /// Resets the captions, message and tooltips based on the current project type
        /// </summary>
        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.ALL_TYPES,
                                     Resources.STOP_TIME_DEMONSTRATION_COMMAND);
        }

        /// <summary>
        /// Handles the OnClicked event.
        /// </summary>
        protected override void OnClicked()
        {
            // Stopping leaves the animation at the current step; going to the first step
            // afterwards resets the view.
            IFogResultManager manager = CurrentProject.Structure.Simulation.ResultManager;
            manager.SimulationTimer.StopTimeAnimation();
            manager.SimulationTimer.GoToFirstTimeStep();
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

            // Any error while reading the simulation state disables the command instead of
            // propagating.
            try
            {
                IFogSimulation simulation = CurrentProject.Structure.Simulation;
                if (simulation != null)
                {
                    IFogResultManager manager = simulation.ResultManager;
                    if (manager != null)
                    {
                        // Only available while results exist and the timer is in animation mode.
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
