/*
 * Confirmation dialog for an area calculation: Calculate closes it with OK, Cancel or Escape
 * closes it with Cancel, and Help shows help for the code set in the constructor.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Structure;

namespace FOG.Project.DorneTia
{
    /// <summary>
    /// Main form of FOGCalculationArea.
    /// </summary>
    class FOGHystemExtranCalculateAreaDialog : StandardApplicationDialog
    {
        /// <summary>
        /// Set only by the constructor that takes a parameters dictionary; the parameterless
        /// constructor leaves it null.
        /// </summary>
        private ISimpleParametersDictionary m_parameters;

        private IContainer components;
        private Button bttCancel;
        private Button bttCalculate;
        private Button btnHelp;

        public FOGHystemExtranCalculateAreaDialog()
        {
            InitializeComponent();
            // Assigned after InitializeComponent, so an instance built by either constructor
            // carries the area-calculation help code.
            DialogHelpCode = FogHelpCodes.FOGHystemExtranCalculateAreaHelp;
        }

        public FOGHystemExtranCalculateAreaDialog(ISimpleParametersDictionary parameters) : this()
        {
            m_parameters = parameters;
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        private void bttCalculate_Click(object sender, EventArgs e)
        {
            // Pressing Enter also reaches this handler, since the Calculate button is the form's
            // AcceptButton.
            DialogResult = DialogResult.OK;
            Close();
        }
        
        /// <summary>
        /// Handles the function of the close button of the parameter window.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void bttCancel_Click(object sender, EventArgs e)
        {
            // The Cancel button has CausesValidation turned off, so this handler closes the dialog
            // even while a control holds invalid input.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FOGHystemExtranCalculateAreaDialog));
            this.bttCancel = new Button();
            this.bttCalculate = new Button();
            this.btnHelp = new Button();
            this.SuspendLayout();
            // 
            // bttCancel
            // 
            resources.ApplyResources(this.bttCancel, "bttCancel");
            this.bttCancel.CausesValidation = false;
            this.bttCancel.DialogResult = DialogResult.Cancel;
            this.bttCancel.Name = "bttCancel";
            this.bttCancel.UseVisualStyleBackColor = true;
            this.bttCancel.Click += new EventHandler(this.bttCancel_Click);
            // 
            // bttCalculate
            // 
            resources.ApplyResources(this.bttCalculate, "bttCalculate");
            this.bttCalculate.DialogResult = DialogResult.OK;
            this.bttCalculate.Name = "bttCalculate";
            this.bttCalculate.UseVisualStyleBackColor = true;
            this.bttCalculate.Click += new EventHandler(this.bttCalculate_Click);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new EventHandler(this.btnHelp_Click);
            // 
            // FOGHystemExtranCalculateAreaDialog
            // 
            this.AcceptButton = this.bttCalculate;
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.CancelButton = this.bttCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.bttCancel);
            this.Controls.Add(this.bttCalculate);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "FOGHystemExtranCalculateAreaDialog";
            this.ResumeLayout(false);
        }
    }
}
