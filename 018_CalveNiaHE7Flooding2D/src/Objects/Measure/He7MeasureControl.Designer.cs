namespace CalveNia.HE7Flooding2D.Objects.Measure
{
    partial class He7MeasureControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(He7MeasureControl));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnMeasureIDFind = new System.Windows.Forms.Button();
            this.txtMeasureID = new FOG.Common.FOGTextControl(this.components);
            this.lblCatchmentID = new System.Windows.Forms.Label();
            this.numOverflowHeight = new FOG.Common.FogNumericControl(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.chkAbsolute = new System.Windows.Forms.CheckBox();
            this.lblUnitElevationChange = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "find.png");
            // 
            // btnMeasureIDFind
            // 
            resources.ApplyResources(this.btnMeasureIDFind, "btnMeasureIDFind");
            this.btnMeasureIDFind.ImageList = this.imageList1;
            this.btnMeasureIDFind.Name = "btnMeasureIDFind";
            this.btnMeasureIDFind.UseVisualStyleBackColor = true;
            // 
            // txtMeasureID
            // 
            this.txtMeasureID.Editable = true;
            resources.ApplyResources(this.txtMeasureID, "txtMeasureID");
            this.txtMeasureID.Name = "txtMeasureID";
            this.txtMeasureID.Value = "";
            // 
            // lblCatchmentID
            // 
            resources.ApplyResources(this.lblCatchmentID, "lblCatchmentID");
            this.lblCatchmentID.Name = "lblCatchmentID";
            // 
            // numOverflowHeight
            // 
            resources.ApplyResources(this.numOverflowHeight, "numOverflowHeight");
            this.numOverflowHeight.Max = ((object)(double.MaxValue));
            this.numOverflowHeight.Min = ((object)(double.MinValue));
            this.numOverflowHeight.Name = "numOverflowHeight";
            this.numOverflowHeight.Precision = -1;
            this.numOverflowHeight.Value = null;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // chkAbsolute
            // 
            resources.ApplyResources(this.chkAbsolute, "chkAbsolute");
            this.chkAbsolute.Name = "chkAbsolute";
            this.chkAbsolute.UseVisualStyleBackColor = true;
            this.chkAbsolute.CheckedChanged += new System.EventHandler(this.chkAbsolute_CheckedChanged);
            // 
            // lblUnitElevationChange
            // 
            resources.ApplyResources(this.lblUnitElevationChange, "lblUnitElevationChange");
            this.lblUnitElevationChange.Name = "lblUnitElevationChange";
            // 
            // He7MeasureControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblUnitElevationChange);
            this.Controls.Add(this.chkAbsolute);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.numOverflowHeight);
            this.Controls.Add(this.btnMeasureIDFind);
            this.Controls.Add(this.txtMeasureID);
            this.Controls.Add(this.lblCatchmentID);
            this.Name = "He7MeasureControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Button btnMeasureIDFind;
        private FOG.Common.FOGTextControl txtMeasureID;
        private System.Windows.Forms.Label lblCatchmentID;
        private FOG.Common.FogNumericControl numOverflowHeight;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chkAbsolute;
        private System.Windows.Forms.Label lblUnitElevationChange;





    }
}
