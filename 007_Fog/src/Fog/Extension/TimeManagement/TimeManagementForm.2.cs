/*
 * Docked window that shows the first, current and last time step and the number of steps as text.
 * It also holds seven host controls for the first, previous, run, pause, stop, next and last step
 * commands. The constructor builds the controls and registers each one with the extension's button
 * manager, under the ProgID generated from the matching command type. Dispose unregisters the same
 * seven pairs, so the two lists must be kept in step. Other code fills the text boxes only through
 * the four string properties, which keep no state of their own.
 */
using System.ComponentModel;
using System.Windows.Forms;
using FOG.Common;
using FOG.Interfaces;
using System.Runtime.InteropServices;

namespace FOG.Extension.TimeManagement
{
    /// <summary>
    /// Форма для перемещения по временным шагам результата
    /// </summary>
    public class TimeManagementForm : FOGForm
    {
        #region Fields
        /// <summary>
        /// Ссылка на расширение
        /// </summary>
        private IFogExtension m_fogExtension;

        /// <summary>
        /// Designer container; it is disposed in Dispose when it is not null.
        /// </summary>
        private IContainer components;
        private Label lblCurrentStep;
        private Label lblFirstStep;
        private Label lblStepCount;
        private Label lblLastStep;
        /// <summary>
        /// These seven host controls have no click logic of their own; their behaviour comes from
        /// the command each one is registered to in the constructor.
        /// </summary>
        private FOGHostControl chbFirstStep;
        private FOGHostControl chbPreviousStep;
        private FOGHostControl chbStart;
        private FOGHostControl chbPause;
        private FOGHostControl chbStop;
        private FOGHostControl chbNextStep;
        private FOGHostControl chbLastStep;
        private TextBox txtStepCount;
        private TextBox txtLastStep;
        private TextBox txtCurrentStep;
        private TextBox txtFirstStep;
        #endregion //Fields

        #region Construction, Initialization, Disposing
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="fogExtension">Ссылка на расширение</param>
        public TimeManagementForm(IFogExtension fogExtension)
            : base()
        {
            // InitializeComponent must run first, because the registration below passes the host
            // controls it creates; calling it later would register null references.
            this.InitializeComponent();
            this.m_fogExtension = fogExtension;
            // With a null extension the form is still built, but its buttons stay unbound to any
            // command.
            if (this.m_fogExtension != null)
            {
                this.m_fogExtension.ButtonManager.RegisterNETControl(Marshal.GenerateProgIdForType(typeof(FirstTimeStepCommand)), this.chbFirstStep);
                this.m_fogExtension.ButtonManager.RegisterNETControl(Marshal.GenerateProgIdForType(typeof(PreviousTimeStepCommand)), this.chbPreviousStep);
                this.m_fogExtension.ButtonManager.RegisterNETControl(Marshal.GenerateProgIdForType(typeof(RunTimeDemonstrationCommand)), this.chbStart);
                this.m_fogExtension.ButtonManager.RegisterNETControl(Marshal.GenerateProgIdForType(typeof(PauseTimeDemonstrationCommand)), this.chbPause);
                this.m_fogExtension.ButtonManager.RegisterNETControl(Marshal.GenerateProgIdForType(typeof(StopTimeDemonstrationCommand)), this.chbStop);
                this.m_fogExtension.ButtonManager.RegisterNETControl(Marshal.GenerateProgIdForType(typeof(NextTimeStepCommand)), this.chbNextStep);
                this.m_fogExtension.ButtonManager.RegisterNETControl(Marshal.GenerateProgIdForType(typeof(LastTimeStepCommand)), this.chbLastStep);
            }
        }

        #endregion //Construction, Initialization, Disposing

        #region Properties
        /// <summary>
        /// Первый временной шаг
        /// </summary>
        public string FirstStep
        {
            get { return this.txtFirstStep.Text; }
            // A null value is stored as an empty string, so the getter never returns null; the
            // other three properties follow the same rule.
            set { this.txtFirstStep.Text = value ?? string.Empty; }
        }

        /// <summary>
        /// Текущий временной шаг
        /// </summary>
        public string CurrentStep
        {
            get { return this.txtCurrentStep.Text; }
            set { this.txtCurrentStep.Text = value ?? string.Empty; }
        }

        /// <summary>
        /// Последний временной шаг
        /// </summary>
        public string LastStep
        {
            get { return this.txtLastStep.Text; }
            set { this.txtLastStep.Text = value ?? string.Empty; }
        }

        /// <summary>
        /// Количество временных шагов
        /// </summary>
        public string StepCount
        {
            get { return this.txtStepCount.Text; }
            set { this.txtStepCount.Text = value ?? string.Empty; }
        }
        #endregion //Properties

        #region Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                    this.components.Dispose();
                // Unregistration mirrors the constructor pair by pair with the same generated
                // ProgIDs, so the button manager stops referring to the controls of a disposed
                // form.
                if (this.m_fogExtension != null)
                {
                    this.m_fogExtension.ButtonManager.UnregisterNETControl(Marshal.GenerateProgIdForType(typeof(FirstTimeStepCommand)), this.chbFirstStep);
                    this.m_fogExtension.ButtonManager.UnregisterNETControl(Marshal.GenerateProgIdForType(typeof(PreviousTimeStepCommand)), this.chbPreviousStep);
                    this.m_fogExtension.ButtonManager.UnregisterNETControl(Marshal.GenerateProgIdForType(typeof(RunTimeDemonstrationCommand)), this.chbStart);
                    this.m_fogExtension.ButtonManager.UnregisterNETControl(Marshal.GenerateProgIdForType(typeof(PauseTimeDemonstrationCommand)), this.chbPause);
                    this.m_fogExtension.ButtonManager.UnregisterNETControl(Marshal.GenerateProgIdForType(typeof(StopTimeDemonstrationCommand)), this.chbStop);
                    this.m_fogExtension.ButtonManager.UnregisterNETControl(Marshal.GenerateProgIdForType(typeof(NextTimeStepCommand)), this.chbNextStep);
                    this.m_fogExtension.ButtonManager.UnregisterNETControl(Marshal.GenerateProgIdForType(typeof(LastTimeStepCommand)), this.chbLastStep);
                }
                // Cleared so that a second Dispose call does not unregister the controls again.
                this.m_fogExtension = null;
            }
            // Base disposal runs on both the disposing and the finalizer path.
            base.Dispose(disposing);
        }
        #endregion //Methods

        /// <summary>
        /// Each control takes its text, size and position from the form's resources by name. The
        /// controls are added between SuspendLayout and ResumeLayout, so layout is computed once at
        /// the end.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(TimeManagementForm));
            this.txtStepCount = new TextBox();
            this.txtLastStep = new TextBox();
            this.txtCurrentStep = new TextBox();
            this.txtFirstStep = new TextBox();
            this.lblStepCount = new Label();
            this.lblLastStep = new Label();
            this.lblCurrentStep = new Label();
            this.lblFirstStep = new Label();
            this.chbFirstStep = new FOGHostControl();
            this.chbPreviousStep = new FOGHostControl();
            this.chbStart = new FOGHostControl();
            this.chbPause = new FOGHostControl();
            this.chbStop = new FOGHostControl();
            this.chbNextStep = new FOGHostControl();
            this.chbLastStep = new FOGHostControl();
            this.SuspendLayout();
            //
            //txtStepCount
            //
            componentResourceManager.ApplyResources(this.txtStepCount, "txtStepCount");
            this.txtStepCount.Name = "txtStepCount";
            //
            //txtLastStep
            //
            componentResourceManager.ApplyResources(this.txtLastStep, "txtLastStep");
            this.txtLastStep.Name = "txtLastStep";
            //
            //txtCurrentStep
            //
            componentResourceManager.ApplyResources(this.txtCurrentStep, "txtCurrentStep");
            this.txtCurrentStep.Name = "txtCurrentStep";
            //
            //txtFirstStep
            //
            componentResourceManager.ApplyResources(this.txtFirstStep, "txtFirstStep");
            this.txtFirstStep.Name = "txtFirstStep";
            //
            //lblStepCount
            //
            componentResourceManager.ApplyResources(this.lblStepCount, "lblStepCount");
            this.lblStepCount.Name = "lblStepCount";
            //
            //lblLastStep
            //
            componentResourceManager.ApplyResources(this.lblLastStep, "lblLastStep");
            this.lblLastStep.Name = "lblLastStep";
            //
            //lblCurrentStep
            //
            componentResourceManager.ApplyResources(this.lblCurrentStep, "lblCurrentStep");
            this.lblCurrentStep.Name = "lblCurrentStep";
            //
            //lblFirstStep
            //
            componentResourceManager.ApplyResources(this.lblFirstStep, "lblFirstStep");
            this.lblFirstStep.Name = "lblFirstStep";
            //
            //chbFirstStep
            //
            this.chbFirstStep.AutoCheck = true;
            this.chbFirstStep.Image = null;
            componentResourceManager.ApplyResources(this.chbFirstStep, "chbFirstStep");
            this.chbFirstStep.Name = "chbFirstStep";
            this.chbFirstStep.UseVisualStyleBackColor = true;
            //
            //chbPreviousStep
            //
            this.chbPreviousStep.AutoCheck = true;
            this.chbPreviousStep.Image = null;
            componentResourceManager.ApplyResources(this.chbPreviousStep, "chbPreviousStep");
            this.chbPreviousStep.Name = "chbPreviousStep";
            this.chbPreviousStep.UseVisualStyleBackColor = true;
            //
            //chbStart
            //
            this.chbStart.AutoCheck = true;
            this.chbStart.Image = null;
            componentResourceManager.ApplyResources(this.chbStart, "chbStart");
            this.chbStart.Name = "chbStart";
            this.chbStart.UseVisualStyleBackColor = true;
            //
            //chbPause
            //
            this.chbPause.AutoCheck = true;
            this.chbPause.Image = null;
            componentResourceManager.ApplyResources(this.chbPause, "chbPause");
            this.chbPause.Name = "chbPause";
            this.chbPause.UseVisualStyleBackColor = true;
            //
            //chbStop
            //
            this.chbStop.AutoCheck = true;
            this.chbStop.Image = null;
            componentResourceManager.ApplyResources(this.chbStop, "chbStop");
            this.chbStop.Name = "chbStop";
            this.chbStop.UseVisualStyleBackColor = true;
            //
            //chbNextStep
            //
            this.chbNextStep.AutoCheck = true;
            this.chbNextStep.Image = null;
            componentResourceManager.ApplyResources(this.chbNextStep, "chbNextStep");
            this.chbNextStep.Name = "chbNextStep";
            this.chbNextStep.UseVisualStyleBackColor = true;
            //
            //chbLastStep
            //
            this.chbLastStep.AutoCheck = true;
            this.chbLastStep.Image = null;
            componentResourceManager.ApplyResources(this.chbLastStep, "chbLastStep");
            this.chbLastStep.Name = "chbLastStep";
            this.chbLastStep.UseVisualStyleBackColor = true;
            //
            //TimeManagementForm
            //
            componentResourceManager.ApplyResources(this, "$this");
            this.Controls.Add(this.chbFirstStep);
            this.Controls.Add(this.chbPreviousStep);
            this.Controls.Add(this.chbStart);
            this.Controls.Add(this.chbPause);
            this.Controls.Add(this.chbStop);
            this.Controls.Add(this.chbNextStep);
            this.Controls.Add(this.chbLastStep);
            this.Controls.Add(this.lblFirstStep);
            this.Controls.Add(this.txtFirstStep);
            this.Controls.Add(this.lblCurrentStep);
            this.Controls.Add(this.txtCurrentStep);
            this.Controls.Add(this.lblLastStep);
            this.Controls.Add(this.txtLastStep);
            this.Controls.Add(this.lblStepCount);
            this.Controls.Add(this.txtStepCount);
            this.Name = "TimeManagementForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
