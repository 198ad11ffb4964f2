/*
 * Modal dialog that asks whether connection geometries are built for all areas or only for the
 * selected ones, and reports the choice through OnlySelectedAreas after it closes with OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FOG.Interfaces;


namespace FOG.Project.DorneTia.Catchment
{
    sealed class FOGHystemExtranBuildConnectionGeometriesDialog : StandardApplicationDialog
    {
        private IContainer components;
        private GroupBox grbSelectionOptions;
        private RadioButton rbnAllAreas;
        private RadioButton rbnSelectedAreas;
        private Button btnCancel;
        private Button btnOK;

        public FOGHystemExtranBuildConnectionGeometriesDialog() :
            this(false)
        {
        }

        public FOGHystemExtranBuildConnectionGeometriesDialog(bool hasSelectedAreas)
        {
            InitializeComponent();
            // Without a selection, the selected-areas option is disabled and unchecked and all
            // areas is preselected; the parameterless constructor always takes this path.
            rbnSelectedAreas.Checked = rbnSelectedAreas.Enabled = hasSelectedAreas;
            rbnAllAreas.Checked = !hasSelectedAreas;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool OnlySelectedAreas { get; set; }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            // The choice is copied only when the dialog closed with OK. On cancel,
            // OnlySelectedAreas keeps its prior value, false by default, and a disabled option
            // never counts as checked.
            if (DialogResult == DialogResult.OK)
                OnlySelectedAreas = rbnSelectedAreas.Enabled && rbnSelectedAreas.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FOGHystemExtranBuildConnectionGeometriesDialog));
            this.grbSelectionOptions = new GroupBox();
            this.rbnAllAreas = new RadioButton();
            this.rbnSelectedAreas = new RadioButton();
            this.btnCancel = new Button();
            this.btnOK = new Button();
            this.grbSelectionOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // grbSelectionOptions
            // 
            resources.ApplyResources(this.grbSelectionOptions, "grbSelectionOptions");
            this.grbSelectionOptions.Controls.Add(this.rbnAllAreas);
            this.grbSelectionOptions.Controls.Add(this.rbnSelectedAreas);
            this.grbSelectionOptions.Name = "grbSelectionOptions";
            this.grbSelectionOptions.TabStop = false;
            // 
            // rbnAllAreas
            // 
            resources.ApplyResources(this.rbnAllAreas, "rbnAllAreas");
            this.rbnAllAreas.Name = "rbnAllAreas";
            this.rbnAllAreas.TabStop = true;
            this.rbnAllAreas.UseVisualStyleBackColor = true;
            // 
            // rbnSelectedAreas
            // 
            resources.ApplyResources(this.rbnSelectedAreas, "rbnSelectedAreas");
            this.rbnSelectedAreas.Name = "rbnSelectedAreas";
            this.rbnSelectedAreas.TabStop = true;
            this.rbnSelectedAreas.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // FOGHystemExtranBuildConnectionGeometriesDialog
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.grbSelectionOptions);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "FOGHystemExtranBuildConnectionGeometriesDialog";
            this.grbSelectionOptions.ResumeLayout(false);
            this.grbSelectionOptions.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
