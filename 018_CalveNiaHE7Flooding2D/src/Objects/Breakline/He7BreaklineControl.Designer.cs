namespace CalveNia.HE7Flooding2D.Objects.Breakline {
    partial class He7BreaklineControl {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
                DisposeParameterComboboxStrategies();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(He7BreaklineControl));
            this.label1 = new System.Windows.Forms.Label();
            this.txtOID = new FOG.Common.FOGTextControl(this.components);
            this.lblCatchmentID = new System.Windows.Forms.Label();
            this.cmbSegmentclass = new FOG.Common.FOGTableFieldControl(this.components);
            this.btnEditSegmentclass = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnOidFind = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnOidFind
            // 
            resources.ApplyResources(this.btnOidFind, "btnOidFind");
            this.btnOidFind.ImageList = this.imageList1;
            this.btnOidFind.Name = "btnOidFind";
            this.btnOidFind.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // txtOID
            // 
            this.txtOID.Editable = false;
            resources.ApplyResources(this.txtOID, "txtOID");
            this.txtOID.Name = "txtOID";
            this.txtOID.ReadOnly = true;
            this.txtOID.Value = "";
            // 
            // lblCatchmentID
            // 
            resources.ApplyResources(this.lblCatchmentID, "lblCatchmentID");
            this.lblCatchmentID.Name = "lblCatchmentID";
            // 
            // cmbSegmentclass
            // 
            resources.ApplyResources(this.cmbSegmentclass, "cmbSegmentclass");
            this.cmbSegmentclass.CanNullValue = true;
            this.cmbSegmentclass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSegmentclass.FormattingEnabled = true;
            this.cmbSegmentclass.Name = "cmbSegmentclass";
            this.cmbSegmentclass.UniqueValues = false;
            // 
            // btnEditSegmentclass
            // 
            resources.ApplyResources(this.btnEditSegmentclass, "btnEditSegmentclass");
            this.btnEditSegmentclass.Name = "btnEditSegmentclass";
            this.btnEditSegmentclass.UseVisualStyleBackColor = true;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "find.png");
            // 
            // He7BreaklineControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnEditSegmentclass);
            this.Controls.Add(this.cmbSegmentclass);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnOidFind);
            this.Controls.Add(this.txtOID);
            this.Controls.Add(this.lblCatchmentID);
            this.Name = "He7BreaklineControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private FOG.Common.FOGTextControl txtOID;
        private System.Windows.Forms.Label lblCatchmentID;
        protected FOG.Common.FOGTableFieldControl cmbSegmentclass;
        private System.Windows.Forms.Button btnEditSegmentclass;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Button btnOidFind;
    }
}
