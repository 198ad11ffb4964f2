/*
 * Modal options dialog whose three public properties serve as both input and output. The caller
 * sets AutoCacheMap before showing it, and OnLoad copies that value into its check box. OK copies
 * all three check boxes back into the properties. Cancel leaves the properties as they were. By
 * designer defaults, the spatial-index box starts checked and the cache-map box unchecked.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using FOG.Interfaces;
using FOG.Project;

namespace FOG.Extension
{
    /// <summary>
    /// Dialog for choosing the map optimization options.
    /// </summary>
    class OptimizeMapDialog : StandardApplicationDialog
    {
        #region Construction / destruction

        private System.ComponentModel.IContainer components;
        private Label label1;
        private Label label2;
        private CheckBox chkCacheMap;
        private CheckBox chkRecalculateModelSpatialIndex;
        private Button btnCancel;
        private Button btnOK;
        private CheckBox chkAutoCaching;
        private Button btnHelp;
        public OptimizeMapDialog()
            : base()
        {
            InitializeComponent();
            DialogHelpCode = (FogHelpCodes.OPTIMIZE_MAP_DIALOG);
        }

        #endregion

        #region Properties

        /// <summary>
        /// These are written only by the OK handler, so after Cancel they still hold whatever the
        /// caller set before showing the dialog.
        /// </summary>
        public bool UpdateModelSpatialIndex { get; set; }
        public bool CacheMap { get; set; }
        public bool AutoCacheMap { get; set; }

        #endregion

        #region Methods


        protected override void OnLoad(EventArgs e)
        {
            // Only the auto-caching box takes the caller's value; the other two boxes keep their
            // designer defaults even if CacheMap or UpdateModelSpatialIndex were set beforehand.
            chkAutoCaching.Checked = AutoCacheMap;
            base.OnLoad(e);

        }
        #endregion

        #region Events

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Escape also ends up here, because btnCancel is the form's CancelButton.
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // Enter also ends up here, because btnOK is the form's AcceptButton, so keyboard
            // confirmation copies the check boxes too.
            CacheMap = chkCacheMap.Checked;
            UpdateModelSpatialIndex = chkRecalculateModelSpatialIndex.Checked;
            AutoCacheMap = chkAutoCaching.Checked;
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components can be null, since InitializeComponent never creates a container for it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptimizeMapDialog));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.chkCacheMap = new System.Windows.Forms.CheckBox();
            this.chkRecalculateModelSpatialIndex = new System.Windows.Forms.CheckBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.chkAutoCaching = new System.Windows.Forms.CheckBox();
            this.btnHelp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // chkCacheMap
            // 
            resources.ApplyResources(this.chkCacheMap, "chkCacheMap");
            this.chkCacheMap.Name = "chkCacheMap";
            this.chkCacheMap.UseVisualStyleBackColor = true;
            // 
            // chkRecalculateModelSpatialIndex
            // 
            resources.ApplyResources(this.chkRecalculateModelSpatialIndex, "chkRecalculateModelSpatialIndex");
            this.chkRecalculateModelSpatialIndex.Checked = true;
            this.chkRecalculateModelSpatialIndex.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRecalculateModelSpatialIndex.Name = "chkRecalculateModelSpatialIndex";
            this.chkRecalculateModelSpatialIndex.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // chkAutoCaching
            // 
            resources.ApplyResources(this.chkAutoCaching, "chkAutoCaching");
            this.chkAutoCaching.Name = "chkAutoCaching";
            this.chkAutoCaching.UseVisualStyleBackColor = true;
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // OptimizeMapDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.chkAutoCaching);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.chkRecalculateModelSpatialIndex);
            this.Controls.Add(this.chkCacheMap);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "OptimizeMapDialog";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

}
}
