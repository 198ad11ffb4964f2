/*
 * Opens the playback settings dialog and copies its values to and from the project's simulation
 * timer. The timer supplies the update interval and the animation step as TimeSpans. The timer
 * does not keep the display unit of the step, so the command keeps it in its own field and passes
 * it to the dialog each time, which preserves the unit last chosen. Values go back to the timer
 * only when the dialog returns OK. The button is enabled under the same conditions as the run
 * command: a result exists and no animation is running.
 */
using System;
using System.Windows.Forms;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Extension.TimeManagement
{
    /// <summary>
    /// Command that runs the settings dialog to set the result demonstration settings
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ProgId(TimeManagementSettingsCommand.PROG_ID)]
    [System.Runtime.InteropServices.Guid("31744E16-CE92-4fc7-B905-E3FA122DD6DD")]
    public sealed class TimeManagementSettingsCommand : FOGMxCommand
    {
        /// <summary>
        /// Used by the ProgId attribute above, so the attribute and the constant always name the
        /// command the same way.
        /// </summary>
        public const string PROG_ID = "FOG.Extension.TimeManagement.TimeManagementSettingsCommand";
        #region Fields
        /// <summary>
        /// Demonstration step units
        /// </summary>
        private TimeUnits m_demoStepUnits;
        #endregion

        #region Construction, Initialization

        /// <summary>
        /// Контрструктор
        /// </summary>
        public TimeManagementSettingsCommand()
            : base()
        {            
            // The bitmap is named before ResetCategory and ResetCaptionMessageTooltip run, and the
            // command name is set last, the same order the other commands here use.
            this.BitmapName = "FOG.Extension.TimeManagement.res.TimeManagementSettingsCommand.bmp";
            this.ResetCategory();
            this.ResetCaptionMessageTooltip();
            this.m_commandName = "FOGTimeManagement_TimeManagementSettingsCommand";      
        }

        /// <summary>
        /// Reset Caption, Message, ToolTip and name of the command according current ApplicationContext
        /// </summary>
        public override void ResetCaptionMessageTooltip()
        {
            base.SetCaptionMessageTooltip(
                ProjectTypes.ptDefault,
                Properties.Resources.TIME_MANAGEMENT_SETTING_CAPTION,
                Properties.Resources.TIME_MANAGEMENT_SETTING_MESSAGE,
                Properties.Resources.TIME_MANAGEMENT_SETTING_TOOLTIP);
        }

        #endregion //Construction, Initialization

        #region FogCommand override methods implementation

        /// <summary>
        /// The code that is executed when the command is clicked
        /// </summary>
        protected override void OnClicked()
        {            
            using (TimeManagementSettingDialog dialog = new TimeManagementSettingDialog())
            {
                // The timer is read without null checks, relying on the simulation and result
                // manager that IsEnabled requires.
                ISimulationTimer t = this.CurrentProject.Structure.Simulation.ResultManager.SimulationTimer;
                dialog.DemonstrationUpdatePeriod = t.AnimationTimerUpdateInterval;
                dialog.DemonstrationStep = t.AnimationStep;
                // The units setter redraws the step box, so after these three assignments the step
                // is shown in the remembered unit.
                dialog.DemonstrationStepUnits = this.m_demoStepUnits;
                // The application window owns the dialog. A cancel leaves both the timer and the
                // remembered unit untouched.
                if (dialog.ShowDialog(this.Context.ApplicationWnd) == DialogResult.OK)
                {
                    // The unit is remembered only in this command instance; a new instance starts
                    // again from the enum's default.
                    this.m_demoStepUnits = dialog.DemonstrationStepUnits;
                    t.AnimationTimerUpdateInterval = dialog.DemonstrationUpdatePeriod;
                    t.AnimationStep = dialog.DemonstrationStep;                    
                }
            }
        }

        #endregion //FogCommand override methods implementation

        #region FOGMxCommand override methods implementation
        /// <summary>
        /// Could this button be enabled
        /// </summary>
        /// <returns></returns>
        protected override bool IsEnabled()
        {
            // Same test as the run command: base rules pass, the project is not HystemExtran, a
            // result is present and no animation is running. Any exception gives false.
            if (base.IsEnabled() && !IsCurrentProjectHystemExtran)
            {
                try
                {
                    IFogSimulation sim = this.CurrentProject.Structure.Simulation;
                    if (sim != null)
                    {
                        IFogResultManager rm = sim.ResultManager;
                        if (rm != null)
                            return rm.SimulationResultExists && !rm.SimulationTimer.IsAnimationMode;
                    }
                }
                catch (Exception) { }
            }

            return false;
        }
        #endregion //FOGMxCommand override methods implementation
    }
}
