/*
 * Edits an EpanetSelectEndPipesParameters object through a fixed-size dialog. OnLoad copies the
 * parameter values into the check boxes, radio buttons and numeric fields. OnFormClosing refuses
 * an OK close while a checked limit has an empty field. OnFormClosed writes the controls back to
 * the parameters, but only when the result is OK. Parameters must be set before the form loads,
 * because every private property reads or writes through it. Data bindings enable each numeric
 * field only while its check box is checked.
 */
using System.ComponentModel;
using System.Windows.Forms;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.Properties;

namespace FOG.Project.FOG4Epanet.Network
{
    internal class EpanetSelectEndPipesAndManholesDialog : StandardApplicationDialog
    {
        /// <summary>
        /// Owns the two numeric controls, which are created with this container, and is disposed in
        /// Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.CheckBox chkUseSelectedPipes;
        private System.Windows.Forms.RadioButton rbSelectPipesAndManholes;
        private System.Windows.Forms.RadioButton rbSelectManholesOnly;
        private System.Windows.Forms.RadioButton rbSelectPipesOnly;
        private FOG.Common.FogNumericControl nmMaxLength;
        private FOG.Common.FogNumericControl nmMaxDiameter;
        private System.Windows.Forms.CheckBox chkIgnorePipesLongerThan;
        private System.Windows.Forms.CheckBox chkIgnorePipesWithDiameterLarger;

        public EpanetSelectEndPipesAndManholesDialog()
        {
            this.InitializeComponent();
            this.DialogHelpCode = FogHelpCodes.NONE;

            // Binds the field's Enabled property to the check box's Checked property, so toggling
            // the box enables or disables the field without any event handler.
            this.nmMaxDiameter.DataBindings.Add("Enabled",
                this.chkIgnorePipesWithDiameterLarger, "Checked");

            this.nmMaxLength.DataBindings.Add("Enabled",
                this.chkIgnorePipesLongerThan, "Checked");
        }

        private void btnHelp_Click(object sender, System.EventArgs e)
        {
            this.ShowHelp();
        }

        /// <summary>
        /// Must be assigned before the form loads, because the wrapper properties below dereference
        /// it with no null check.
        /// </summary>
        public EpanetSelectEndPipesParameters Parameters { get; set; }

        /// <summary>
        /// Read-only, and never written back; it only decides whether the selection check box can
        /// be used.
        /// </summary>
        private bool CanUsePipeSelection
        {
            get { return this.Parameters.CanUsePipeSelection; }
        }

        private bool UsePipeSelectionOnly
        {
            get { return this.Parameters.UsePipeSelectionOnly; }
            set { this.Parameters.UsePipeSelectionOnly = value; }
        }

        private bool SelectEndPipes
        {
            get { return this.Parameters.SelectEndPipes; }
            set { this.Parameters.SelectEndPipes = value; }
        }

        private bool SelectEndPipeManholes
        {
            get { return this.Parameters.SelectEndPipeManholes; }
            set { this.Parameters.SelectEndPipeManholes = value; }
        }

        private bool IgnorePipesWithTooBigDiameter
        {
            get { return this.Parameters.IgnorePipesWithTooBigDiameter; }
            set { this.Parameters.IgnorePipesWithTooBigDiameter = value; }
        }

        private bool IgnoreTooLongPipes
        {
            get { return this.Parameters.IgnoreTooLongPipes; }
            set { this.Parameters.IgnoreTooLongPipes = value; }
        }

        private double PipeDiameterThreshold
        {
            get { return this.Parameters.PipeDiameterThreshold; }
            set { this.Parameters.PipeDiameterThreshold = value; }
        }

        private double PipeLengthThreshold
        {
            get { return this.Parameters.PipeLengthThreshold; }
            set { this.Parameters.PipeLengthThreshold = value; }
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            // This chained assignment both enables and checks the box when pipe selection is
            // possible, and disables and unchecks it otherwise, so the stored UsePipeSelectionOnly
            // value is not shown here.
            this.chkUseSelectedPipes.Enabled = this.chkUseSelectedPipes.Checked
                = this.CanUsePipeSelection;

            // Each button is checked for only one combination of the two flags. For example,
            // SelectEndPipes true with SelectEndPipeManholes false checks only rbSelectPipesOnly.
            // When both flags are false, all three buttons end unchecked.
            this.rbSelectManholesOnly.Checked
                = this.SelectEndPipeManholes && !this.SelectEndPipes;

            this.rbSelectPipesOnly.Checked
                = this.SelectEndPipes && !this.SelectEndPipeManholes;

            this.rbSelectPipesAndManholes.Checked
                = this.SelectEndPipes && this.SelectEndPipeManholes;

            this.chkIgnorePipesLongerThan.Checked
                = this.IgnoreTooLongPipes;

            this.chkIgnorePipesWithDiameterLarger.Checked
                = this.IgnorePipesWithTooBigDiameter;

            // The thresholds are loaded even when their check boxes are cleared, so a disabled
            // field still shows the stored value.
            this.nmMaxLength.Value = this.PipeLengthThreshold;
            this.nmMaxDiameter.Value = this.PipeDiameterThreshold;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);

            // Validation runs only for an OK close; Cancel or closing the window skips it.
            if (this.DialogResult != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            // A checked limit with an empty field cancels the close and keeps the dialog open. The
            // length check comes first, so at most one warning appears per attempt.
            if (this.chkIgnorePipesLongerThan.Checked && this.nmMaxLength.Value == null)
            {
                CommonUtils.ShowWarningMessage(this,
                    Resources.MAX_PIPE_LENGTH_IS_NOT_SPECIFIED);

                e.Cancel = true;
                return;
            }

            if (this.chkIgnorePipesWithDiameterLarger.Checked && this.nmMaxDiameter.Value == null)
            {
                CommonUtils.ShowWarningMessage(this,
                    Resources.MAX_PIPE_DIAMETER_IS_NOT_SPECIFIED);

                e.Cancel = true;
                return;
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);

            // A dialog closed without OK leaves Parameters untouched.
            if (this.DialogResult != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            // When CanUsePipeSelection was false, the box was disabled and unchecked, so this
            // stores false.
            this.UsePipeSelectionOnly = this.chkUseSelectedPipes.Checked;

            // If no radio button is checked, no branch runs and both selection flags keep their
            // loaded values.
            if (this.rbSelectManholesOnly.Checked)
            {
                this.SelectEndPipes = false;
                this.SelectEndPipeManholes = true;
            }
            else if (this.rbSelectPipesOnly.Checked)
            {
                this.SelectEndPipes = true;
                this.SelectEndPipeManholes = false;
            }
            else if (this.rbSelectPipesAndManholes.Checked)
            {
                this.SelectEndPipes = true;
                this.SelectEndPipeManholes = true;
            }

            this.IgnoreTooLongPipes
                = this.chkIgnorePipesLongerThan.Checked;

            this.IgnorePipesWithTooBigDiameter
                = this.chkIgnorePipesWithDiameterLarger.Checked;

            // An empty field stores 0. OnFormClosing has already stopped an OK close with a
            // checked limit and an empty field, so a 0 from here only arrives with its ignore flag
            // false.
            this.PipeLengthThreshold
                = this.nmMaxLength.Value != null ? this.nmMaxLength.DoubleValue : 0;

            this.PipeDiameterThreshold
                = this.nmMaxDiameter.Value != null ? this.nmMaxDiameter.DoubleValue : 0;
        }

        /// <summary>
        /// Disposes the components container, which holds the two numeric controls, before the base
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and takes their texts and layout from the form's resources. Help and
        /// Cancel skip validation. OK and Cancel set DialogResult and serve as the accept and
        /// cancel buttons. Both numeric fields start empty and accept the full double range.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EpanetSelectEndPipesAndManholesDialog));
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.chkUseSelectedPipes = new System.Windows.Forms.CheckBox();
            this.rbSelectPipesAndManholes = new System.Windows.Forms.RadioButton();
            this.rbSelectManholesOnly = new System.Windows.Forms.RadioButton();
            this.rbSelectPipesOnly = new System.Windows.Forms.RadioButton();
            this.nmMaxLength = new FOG.Common.FogNumericControl(this.components);
            this.nmMaxDiameter = new FOG.Common.FogNumericControl(this.components);
            this.chkIgnorePipesLongerThan = new System.Windows.Forms.CheckBox();
            this.chkIgnorePipesWithDiameterLarger = new System.Windows.Forms.CheckBox();
            System.Windows.Forms.Label lblIgnoreEndPipes;
            lblIgnoreEndPipes = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.CausesValidation = false;
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.CausesValidation = false;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // chkUseSelectedPipes
            // 
            resources.ApplyResources(this.chkUseSelectedPipes, "chkUseSelectedPipes");
            this.chkUseSelectedPipes.Name = "chkUseSelectedPipes";
            this.chkUseSelectedPipes.UseVisualStyleBackColor = true;
            // 
            // rbSelectPipesAndManholes
            // 
            resources.ApplyResources(this.rbSelectPipesAndManholes, "rbSelectPipesAndManholes");
            this.rbSelectPipesAndManholes.Checked = true;
            this.rbSelectPipesAndManholes.Name = "rbSelectPipesAndManholes";
            this.rbSelectPipesAndManholes.TabStop = true;
            this.rbSelectPipesAndManholes.UseVisualStyleBackColor = true;
            // 
            // rbSelectManholesOnly
            // 
            resources.ApplyResources(this.rbSelectManholesOnly, "rbSelectManholesOnly");
            this.rbSelectManholesOnly.Name = "rbSelectManholesOnly";
            this.rbSelectManholesOnly.UseVisualStyleBackColor = true;
            // 
            // rbSelectPipesOnly
            // 
            resources.ApplyResources(this.rbSelectPipesOnly, "rbSelectPipesOnly");
            this.rbSelectPipesOnly.Name = "rbSelectPipesOnly";
            this.rbSelectPipesOnly.UseVisualStyleBackColor = true;
            // 
            // nmMaxLength
            // 
            resources.ApplyResources(this.nmMaxLength, "nmMaxLength");
            this.nmMaxLength.Max = ((double)(1.7976931348623157E+308));
            this.nmMaxLength.Min = ((double)(-1.7976931348623157E+308));
            this.nmMaxLength.Name = "nmMaxLength";
            this.nmMaxLength.Value = null;
            // 
            // nmMaxDiameter
            // 
            resources.ApplyResources(this.nmMaxDiameter, "nmMaxDiameter");
            this.nmMaxDiameter.Max = ((double)(1.7976931348623157E+308));
            this.nmMaxDiameter.Min = ((double)(-1.7976931348623157E+308));
            this.nmMaxDiameter.Name = "nmMaxDiameter";
            this.nmMaxDiameter.Value = null;
            // 
            // chkIgnorePipesLongerThan
            // 
            resources.ApplyResources(this.chkIgnorePipesLongerThan, "chkIgnorePipesLongerThan");
            this.chkIgnorePipesLongerThan.Name = "chkIgnorePipesLongerThan";
            this.chkIgnorePipesLongerThan.UseVisualStyleBackColor = true;
            // 
            // chkIgnorePipesWithDiameterLarger
            // 
            resources.ApplyResources(this.chkIgnorePipesWithDiameterLarger, "chkIgnorePipesWithDiameterLarger");
            this.chkIgnorePipesWithDiameterLarger.Name = "chkIgnorePipesWithDiameterLarger";
            this.chkIgnorePipesWithDiameterLarger.UseVisualStyleBackColor = true;
            // 
            // lblIgnoreEndPipes
            // 
            resources.ApplyResources(lblIgnoreEndPipes, "lblIgnoreEndPipes");
            lblIgnoreEndPipes.Name = "lblIgnoreEndPipes";
            // 
            // EpanetSelectEndPipesAndManholesDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.btnCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.nmMaxLength);
            this.Controls.Add(this.nmMaxDiameter);
            this.Controls.Add(this.chkIgnorePipesLongerThan);
            this.Controls.Add(this.chkIgnorePipesWithDiameterLarger);
            this.Controls.Add(lblIgnoreEndPipes);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.chkUseSelectedPipes);
            this.Controls.Add(this.rbSelectPipesAndManholes);
            this.Controls.Add(this.rbSelectManholesOnly);
            this.Controls.Add(this.rbSelectPipesOnly);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "EpanetSelectEndPipesAndManholesDialog";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
