/*
 * Modal dialog that edits two playback settings: how often the animation updates, entered in
 * seconds, and how much simulated time each update advances, entered in seconds, minutes, hours or
 * days. Callers set the three properties before showing it, and each setter stores the value and
 * redraws its text box. Pressing OK parses both boxes with the current culture. Only if both parse
 * does it write them to the fields and close with DialogResult.OK; otherwise it shows an error
 * naming the expected decimal separator and the dialog stays open.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using FOG.Common;
using FOG.Project;

namespace FOG.Extension.TimeManagement
{
    internal class TimeManagementSettingDialog : StandardApplicationDialog
    {
        #region Fields

        /// <summary>
        /// Default update period of half a second; the constructor shows it in the text box until a
        /// caller sets DemonstrationUpdatePeriod.
        /// </summary>
        private TimeSpan m_demoUpdateTimeSpan = TimeSpan.FromSeconds(0.5);
        private TimeSpan m_demoStepTimeSpan = TimeSpan.FromSeconds(0);
        /// <summary>
        /// Starts at the enum's default value. It only decides the unit in which the step is shown
        /// and parsed; the step itself is always kept as a TimeSpan.
        /// </summary>
        private TimeUnits m_demoStepUnits;

        private IContainer components;
        private Button btnOK;
        private Button btnCancel;
        private Label label1;
        private TextBox txtDemonstationUpdateTime;
        private Label label2;
        private Label label3;
        private Label label4;
        private TextBox txtDemoStep;
        private FOGKeyValueCombobox cmbDemoStepUnits;
        #endregion

        #region Construction, Initialization
        /// <summary>
        /// Default Constructor
        /// </summary>
        public TimeManagementSettingDialog()
            : base()
        {
            this.InitializeComponent();
            // Only the update box is filled here; the step box keeps its designer text until
            // DemonstrationStep or DemonstrationStepUnits is set.
            this.RefreshDemoUpdateTextBox();
            // The unit list is rebuilt with exactly four entries, each carrying its TimeUnits
            // value, so the selection can be read back in btnOK_Click.
            this.cmbDemoStepUnits.Items.Clear();
            this.cmbDemoStepUnits.AddNamedItem(Common.Properties.Resources.TIME_SECONDS, TimeUnits.tuSeconds);
            this.cmbDemoStepUnits.AddNamedItem(Common.Properties.Resources.TIME_MINUTES, TimeUnits.tuMinutes);
            this.cmbDemoStepUnits.AddNamedItem(Common.Properties.Resources.TIME_HOURS, TimeUnits.tuHours);
            this.cmbDemoStepUnits.AddNamedItem(Common.Properties.Resources.TIME_DAYS, TimeUnits.tuDays);
            this.cmbDemoStepUnits.AutoAdjustControl(true, true, true);
        }

        #endregion //Construction, Initialization

        #region Properties

        /// <summary>
        /// Demonstration update period
        /// </summary>
        public TimeSpan DemonstrationUpdatePeriod
        {
            get
            {
                return this.m_demoUpdateTimeSpan;
            }
            set
            {
                m_demoUpdateTimeSpan = value;
                this.RefreshDemoUpdateTextBox();
            }
        }

        /// <summary>
        /// Demonstration update step
        /// </summary>
        public TimeSpan DemonstrationStep
        {
            get
            {
                return this.m_demoStepTimeSpan;
            }
            set
            {
                this.m_demoStepTimeSpan = value;
                // The redraw uses the current units, so a step set before the units is shown in
                // the old units until the units setter redraws it.
                this.RefreshDemoStepTextBox();
            }
        }

        /// <summary>
        /// Units of demonstration step
        /// </summary>
        public TimeUnits DemonstrationStepUnits
        {
            get
            {
                return this.m_demoStepUnits;
            }
            set
            {
                this.m_demoStepUnits = value;
                this.RefreshDemoStepTextBox();
            }
        }

        #endregion //Properties

        #region Methods
        
        private void RefreshDemoUpdateTextBox()
        {
            this.txtDemonstationUpdateTime.Text = m_demoUpdateTimeSpan.TotalSeconds.ToString(CultureInfo.CurrentCulture.NumberFormat);
        }

        private void RefreshDemoStepTextBox()
        {
            double dVal = 0;
            // Converts the stored span into the selected unit; a unit outside the four cases
            // leaves the value at 0.
            switch (this.m_demoStepUnits)
            {
                case (TimeUnits.tuSeconds):
                    dVal = this.m_demoStepTimeSpan.TotalSeconds;
                    break;
                case (TimeUnits.tuMinutes):
                    dVal = this.m_demoStepTimeSpan.TotalMinutes;
                    break;
                case (TimeUnits.tuHours):
                    dVal = this.m_demoStepTimeSpan.TotalHours;
                    break;
                case (TimeUnits.tuDays):
                    dVal = this.m_demoStepTimeSpan.TotalDays;
                    break;
            }
            // Keeps the combobox selection in line with the units field, because btnOK_Click reads
            // the unit back from the combobox.
            this.cmbDemoStepUnits.SelectItemByValue(this.m_demoStepUnits);
            // Rounded to one decimal for display. For example, 100 seconds in minutes is 1.666...,
            // shown as 1.7; pressing OK without editing then stores 1.7 minutes, which is 102
            // seconds.
            dVal = Math.Round(dVal, 1);
            this.txtDemoStep.Text = dVal.ToString(CultureInfo.CurrentCulture.NumberFormat);
        }

        #endregion

        #region EventHandlers

        private void btnOK_Click(object sender, EventArgs e)
        {
            var numberFormat = CultureInfo.CurrentCulture.NumberFormat;
            double dDemoUpdatePeriod = 0;
            double dDemoStep = 0;
            // Both boxes must parse, and the && stops after the first failure. NumberStyles.Float
            // allows a sign, a decimal point and an exponent, but no thousands separator.
            if (double.TryParse(this.txtDemonstationUpdateTime.Text, 
                NumberStyles.Float,
                numberFormat,
                out dDemoUpdatePeriod) &&
                double.TryParse(this.txtDemoStep.Text,
                NumberStyles.Float,
                numberFormat,
                out dDemoStep))
            {
                this.m_demoUpdateTimeSpan = TimeSpan.FromSeconds(dDemoUpdatePeriod);
                // The unit is read from the combobox, not from the field, so a unit the user picks
                // replaces the one the caller set.
                this.m_demoStepUnits = (TimeUnits)this.cmbDemoStepUnits.GetSelectedValue();
                // The parsed number is read in the chosen unit, so 2 with minutes gives 120
                // seconds; a unit outside the four cases leaves the previous step unchanged.
                switch (this.m_demoStepUnits)
                {
                    case (TimeUnits.tuSeconds):
                        this.m_demoStepTimeSpan = TimeSpan.FromSeconds(dDemoStep);
                        break;
                    case (TimeUnits.tuMinutes):
                        this.m_demoStepTimeSpan = TimeSpan.FromMinutes(dDemoStep);
                        break;
                    case (TimeUnits.tuHours):
                        this.m_demoStepTimeSpan = TimeSpan.FromHours(dDemoStep);
                        break;
                    case (TimeUnits.tuDays):
                        this.m_demoStepTimeSpan = TimeSpan.FromDays(dDemoStep);
                        break;
                }
                // Setting DialogResult and closing makes ShowDialog return OK. Cancel needs no
                // handler because btnCancel carries DialogResult.Cancel.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                // The message is formatted with the culture's decimal separator so the user sees
                // which one to type; the fields keep their old values.
                CommonUtils.ShowErrorMessage(
                    this,
                    string.Format(global::FOG.Common.Properties.Resources.ERROR_TIME_IN_SECONDS_FORMAT_TEMPLATE,
                    numberFormat.NumberDecimalSeparator));
            }
        }

        #endregion //EventHandlers

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the base class disposes the rest.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #endregion //Dispose

        private void InitializeComponent()
        {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(TimeManagementSettingDialog));
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.label1 = new Label();
            this.txtDemonstationUpdateTime = new TextBox();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.txtDemoStep = new TextBox();
            this.cmbDemoStepUnits = new FOGKeyValueCombobox();
            this.SuspendLayout();
            //
            //btnOK
            //
            componentResourceManager.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            //
            //btnCancel
            //
            componentResourceManager.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.CausesValidation = false;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            //
            //label1
            //
            componentResourceManager.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            //
            //txtDemonstationUpdateTime
            //
            componentResourceManager.ApplyResources(this.txtDemonstationUpdateTime, "txtDemonstationUpdateTime");
            this.txtDemonstationUpdateTime.Name = "txtDemonstationUpdateTime";
            //
            //label2
            //
            componentResourceManager.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            //
            //label3
            //
            componentResourceManager.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            //
            //label4
            //
            componentResourceManager.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            //
            //txtDemoStep
            //
            componentResourceManager.ApplyResources(this.txtDemoStep, "txtDemoStep");
            this.txtDemoStep.Name = "txtDemoStep";
            //
            //cmbDemoStepUnits
            //
            this.cmbDemoStepUnits.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbDemoStepUnits.FormattingEnabled = true;
            componentResourceManager.ApplyResources(this.cmbDemoStepUnits, "cmbDemoStepUnits");
            this.cmbDemoStepUnits.Name = "cmbDemoStepUnits";
            //
            //TimeManagementSettingDialog
            //
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.CancelButton = this.btnCancel;
            componentResourceManager.ApplyResources(this, "$this");
            this.Controls.Add(this.cmbDemoStepUnits);
            this.Controls.Add(this.txtDemoStep);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtDemonstationUpdateTime);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.label2);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "TimeManagementSettingDialog";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
