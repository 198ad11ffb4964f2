/*
 * Shows a docked form with the first, current and last step and the step count of the simulation
 * results, and keeps it current while it is visible. CreateMainForm builds the form and hooks its
 * VisibleChanged event. When the form becomes visible, the handler fills it at once and subscribes
 * UpdateInfo to the timer's step change event; when the form is hidden, the handler unsubscribes.
 * A change of project closes the form.
 */
using System;
using System.Windows.Forms;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Extension.TimeManagement
{
    /// <summary>
    /// Command that activates time step management form
    /// </summary>
    [System.Runtime.InteropServices.ProgId(TimeStepManagementCommand.PROG_ID)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.Guid("CC6F2289-66C0-4993-B1A3-CFB30597764C")]
    public sealed class TimeStepManagementCommand : FOGMxCommand
    {
        public const string PROG_ID = "FOG.Extension.TimeManagement.TimeStepManagementCommand";
        /// <summary>
        /// Default constructor
        /// </summary>
        public TimeStepManagementCommand()
            : base()
        {

            this.ButtonType = FogButtonTypes.ftCheckedListbox; 
            this.BitmapName = "FOG.Extension.TimeManagement.res.TimeStepManagementCommand.bmp";
            this.ResetCategory();
            this.ResetCaptionMessageTooltip();
            this.m_commandName = "FOGTimeManagement_TimeStepManagementCommand";
        }

        /// <summary>
        /// Reset Caption, Message, ToolTip and name of the command according current ApplicationContext
        /// </summary>
        public override void ResetCaptionMessageTooltip()
        {
            this.SetCaptionMessageTooltip(ProjectTypes.ptDefault , Properties.Resources.TIME_STEP_MANAGEMENT_COMMAND);
        }

        /// <summary>
        /// Create new instance of the time step management form
        /// </summary>
        /// <returns></returns>
        protected override FOGForm CreateMainForm()
        {
            // The form receives the extension so it can bind its seven playback buttons to their
            // commands.
            FOGForm form = new TimeManagementForm(this.Extension);
            form.VisibleChanged += new EventHandler(MainForm_VisibleChanged);
            return form;
        }

        protected override void OnCurrentProjectChanged()
        {
            // The form is closed whenever the project changes, so it does not keep showing the
            // steps of the previous project.
            this.CloseAttachedDialog();
        }

        protected override bool IsEnabled()
        {
            // Checked left to right: a simulation project, then a non-null simulation, then an
            // existing result. ResultManager itself is read without a null check.
            return base.IsEnabled() && 
                this.CurrentProject.ProjectType == ProjectTypes.ptSimulation &&
                this.CurrentProject.Structure.Simulation != null && 
                this.CurrentProject.Structure.Simulation.ResultManager.SimulationResultExists;
        }

        private void MainForm_VisibleChanged(object sender, EventArgs e)
        {
            if(this.CurrentProject != null && 
                this.CurrentProject.Structure.Simulation != null)
            {
                if (this.IsAttachedDialogVisible())
                {
                    // UpdateInfo ignores its argument and reads every value from the timer; this
                    // call fills the form before the first step change arrives.
                    this.UpdateInfo(0);
                    // Each show adds one subscription and each hide removes one. Removing with a
                    // new delegate works because delegates compare equal by target and method.
                    this.CurrentProject.Structure.Simulation.ResultManager.SimulationTimer.CurrentTimeStepChanged +=new ChangeCurrentTimeStep(UpdateInfo);
                }
                else
                {
                    this.CurrentProject.Structure.Simulation.ResultManager.SimulationTimer.CurrentTimeStepChanged -= new ChangeCurrentTimeStep(UpdateInfo);
                }
            }
        }

        /// <summary>
        /// Any exception, including a missing result manager or timer, is swallowed, so a step
        /// change never fails because of the form.
        /// </summary>
        private void UpdateInfo(long currentTimeStep)
        {
            try
            {
                if (this.CurrentProject != null)
                {
                    // A MainForm that is not a TimeManagementForm throws here; the catch below
                    // swallows it and the form is left unchanged.
                    TimeManagementForm form = (TimeManagementForm)this.MainForm;
                    if (form != null)
                    {
                        IFogSimulation sim = this.CurrentProject.Structure.Simulation;
                        if (sim != null)
                        {
                            IFogResultManager rm = sim.ResultManager;
                            ISimulationTimer t = rm.SimulationTimer;
                            if (rm.SimulationResultExists)
                            {
                                form.FirstStep = ConvertToTime(t.FirstTimeStep);
                                form.CurrentStep = ConvertToTime(t.CurrentTimeStep);
                                form.LastStep = ConvertToTime(t.LastTimeStep);
                                // The step count is shown as a plain number; the three step values
                                // are shown as times.
                                form.StepCount = t.TimeStepCount.ToString();
                            }
                        }                        
                    }
                }
            }
            catch (Exception) { }
        }

        private static string ConvertToTime(long seconds)
        {            
            // The value is read as seconds: 3725 gives 01:02:05, and 90061 gives 1.01:01:01, with
            // the day count before the dot.
            return TimeSpan.FromSeconds(seconds).ToString();
        }
    }
}
