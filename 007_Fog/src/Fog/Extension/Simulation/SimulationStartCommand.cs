using System;
using FOG.Common;
using System.Runtime.InteropServices;
using FOG.Interfaces;
using FOG.Extension.Properties;

namespace FOG.Extension.Simulation
{
    /// <summary>
    /// Provides functionalities to start simulation with ArcMap FOG Startup command
    /// </summary>
    [Guid("7087131E-8908-41d4-9321-8D5D6D1B349B")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("FOG.Extension.Simulation.SimulationStartCommand")]
    public sealed class SimulationStartCommand : FOGMxCommand
    {
        #region Construction / destruction

        /// <summary>
        /// Gets or sets the program id.
        /// </summary>
        public const string PROG_ID = "FOG.Extension.Simulation.SimulationStartCommand";
        /// <summary>
        /// Initializes a new instance of the SimulationStartCommand class.
        /// </summary>
        public SimulationStartCommand()
            : base()
        {
            // The bitmap is set before the category and captions are reset, so all of the
            // command's display properties are in place once construction returns.
            BitmapName = "FOG.Extension.Simulation.res.SimulationStartCommand.bmp";
            ResetCategory();

            this.ResetCaptionMessageTooltip();

            m_commandName = "FOGSimulation_SimulationStartCommand";
        }

        #endregion

        #region Methods

        /// <summary>
        /// Resets the captions, message and tooltips based on the current project type
        /// </summary>
        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.ALL_TYPES,
                                     Resources.SIMULATION_START_COMMAND);
        }

        /// <summary>
        /// Handles the OnClicked event.
        /// </summary>
        protected override void OnClicked()
        {
            try
            {
                // With no simulation in the structure the click does nothing, although IsEnabled
                // should already keep the button disabled then.
                if (CurrentProject.Structure.Simulation != null)
                {
                    // The simulation is started with 0 as its second argument for every click from
                    // this button.
                    CurrentProject.Structure.Simulation.StartSimulation(CurrentProject, 0);
                }
            }
            catch (OperationAbortedException)
            {
                // A user cancel is reported as information rather than as an error, so it needs
                // its own catch ahead of the general one.
                Context.ShowInfoMessage(global::FOG.Common.Properties.Resources.USER_CANCELED);
            }
            catch (Exception e)
            {
                Context.ShowErrorMessage(e.ToString());
            }
        }

        /// <summary>
        /// Determines whether the command is enabled.
        /// </summary>
        /// <returns></returns>
        protected override bool IsEnabled()
        {
            // The command stays disabled for pollutant projects and whenever the project has no
            // simulation.
            bool enabled = base.IsEnabled() && CurrentProject.Structure.Simulation != null && CurrentProjectType != ProjectTypes.POLLUTANT;
            // Hystem-Extran projects are excluded on top of the conditions above.
            enabled &= !IsCurrentProjectHystemExtran;
            return enabled;
        }
        #endregion
    }
}
