/*
 * Modal dialog that collects three map-optimization choices. The caller sets AutoCacheMap before
 * showing it, and OnLoad copies that value into its checkbox. OK copies all three checkboxes into
 * the properties. Cancel leaves the properties as they were, so callers should read them only
 * after OK. The spatial-index box starts checked and the cache box starts unchecked.
 */
using System;
using System.Windows.Forms;
using FOG.Interfaces;
using FOG.Project;

namespace Fog.Extension.Utilities
{
    /// <summary>
    /// Summary description for OptimizeMapDialog.
    /// </summary>
    internal class OptimizeMapDialog : StandardApplicationDialog
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private CheckBox chkCacheMap;
        private System.Windows.Forms.CheckBox chkRecalculateModelSpatialIndex;
        private Button btnCancel;
        private Button btnOK;
        private System.Windows.Forms.CheckBox chkAutoCaching;
        private System.Windows.Forms.Button btnHelp;

        public OptimizeMapDialog()
        {
            InitializeComponent();

            // Topic opened by the Help button through ShowHelp.
            DialogHelpCode = FogHelpCodes.VIEW_OPTIMIZATION;
        }

        public bool UpdateModelSpatialIndex { get; set; }
        public bool CacheMap { get; set; }
        public bool AutoCacheMap { get; set; }

        /// <summary>
        /// The copy happens on load, so AutoCacheMap must be set before ShowDialog; setting it
        /// later does not update the checkbox.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            chkAutoCaching.Checked = AutoCacheMap;

            base.OnLoad(e);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// The only place the three result properties are written from the checkboxes.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            CacheMap = chkCacheMap.Checked;
            UpdateModelSpatialIndex = chkRecalculateModelSpatialIndex.Checked;
            AutoCacheMap = chkAutoCaching.Checked;

            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose, not during
            // finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof (OptimizeMapDialog));
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            chkCacheMap = new System.Windows.Forms.CheckBox();
            chkRecalculateModelSpatialIndex = new System.Windows.Forms.CheckBox();
            btnCancel = new System.Windows.Forms.Button();
            btnOK = new System.Windows.Forms.Button();
            chkAutoCaching = new System.Windows.Forms.CheckBox();
            btnHelp = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // chkCacheMap
            // 
            resources.ApplyResources(chkCacheMap, "chkCacheMap");
            chkCacheMap.Name = "chkCacheMap";
            chkCacheMap.UseVisualStyleBackColor = true;
            // 
            // chkRecalculateModelSpatialIndex
            // 
            resources.ApplyResources(chkRecalculateModelSpatialIndex, "chkRecalculateModelSpatialIndex");
            chkRecalculateModelSpatialIndex.Checked = true;
            chkRecalculateModelSpatialIndex.CheckState = System.Windows.Forms.CheckState.Checked;
            chkRecalculateModelSpatialIndex.Name = "chkRecalculateModelSpatialIndex";
            chkRecalculateModelSpatialIndex.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new EventHandler(btnCancel_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(btnOK, "btnOK");
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Name = "btnOK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += new EventHandler(btnOK_Click);
            // 
            // chkAutoCaching
            // 
            resources.ApplyResources(chkAutoCaching, "chkAutoCaching");
            chkAutoCaching.Name = "chkAutoCaching";
            chkAutoCaching.UseVisualStyleBackColor = true;
            // 
            // btnHelp
            // 
            resources.ApplyResources(btnHelp, "btnHelp");
            btnHelp.Name = "btnHelp";
            btnHelp.UseVisualStyleBackColor = true;
            btnHelp.Click += new EventHandler(btnHelp_Click);
            // 
            // OptimizeMapDialog
            // 
            AcceptButton = btnOK;
            AutoScaleMode = AutoScaleMode.Inherit;
            CancelButton = btnCancel;
            resources.ApplyResources(this, "$this");
            Controls.Add(btnHelp);
            Controls.Add(chkAutoCaching);
            Controls.Add(btnCancel);
            Controls.Add(btnOK);
            Controls.Add(chkRecalculateModelSpatialIndex);
            Controls.Add(chkCacheMap);
            Controls.Add(label2);
            Controls.Add(label1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "OptimizeMapDialog";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion Vom Windows Form-Designer generierter Code
    }
}
