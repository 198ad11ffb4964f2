/*
 * Lets the user pick a folder by typing into a text box or through a folder browser dialog, and
 * exposes the chosen path as the control's Text. UseLabelAsPathStorage decides which child holds
 * the path. PathStorageControl routes Text reads and writes to the label or the text box, and the
 * Load handler shows and enables only that one. TextChanged is raised after a confirmed dialog
 * selection or when the text box loses focus, not on each keystroke and not when Text is assigned
 * in code.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace FOG.Common.Controls
{
    /// <summary>
    /// Shows a textbox with folder choosing button.
    /// </summary>
    public class FolderPathControl : UserControl
    {
        #region Private fields
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnSelectPath;
        private System.Windows.Forms.TextBox txtPath;
        private System.Windows.Forms.Label lblPath;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        #endregion

        #region Constructor
        public FolderPathControl()
        {
            InitializeComponent();
        }
        #endregion

        #region public properties

        /// <summary>
        /// Use label control as a way to show selected path.
        /// </summary>
        public bool UseLabelAsPathStorage { get; set; }

        /// <summary>
        /// Gets or sets description on folder browser.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the button that allows browsing for new directory.
        /// </summary>
        public bool ShowNewFolderButton { get; set; }

        /// <summary>
        /// Gets or sets the path to selected folder.
        /// </summary>
        public override string Text
        {
            get
            {
                // Reads from whichever child the flag selects at call time, so set
                // UseLabelAsPathStorage before assigning a path. A path stored in one child cannot
                // be seen through the other.
                return this.PathStorageControl.Text;
            }
            set
            {
                this.PathStorageControl.Text = value;
            }
        }
        #endregion

        #region private props
        /// <summary>
        /// Fires the standard event.
        /// </summary>
        private void OnTextChanged()
        {
            OnTextChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Gets or sets the control that stores the path
        /// </summary>
        private Control PathStorageControl
        {
            get
            {
                // The cast gives both branches of the conditional the common Control type.
                return UseLabelAsPathStorage ? lblPath : (Control)txtPath;
            }
        }
        #endregion

        #region Event handlers
        private void btnSelectPath_Click(object sender, EventArgs e)
        {
            folderBrowserDialog.Description = Description;
            folderBrowserDialog.ShowNewFolderButton = ShowNewFolderButton;
            // Replaces the designer's MyComputer root each time the dialog opens.
            folderBrowserDialog.RootFolder = Environment.SpecialFolder.Desktop;
            // Seeding SelectedPath with the current path makes the dialog open at the folder
            // already chosen.
            folderBrowserDialog.SelectedPath = PathStorageControl.Text;

            // On Cancel the stored path stays unchanged and no event is raised.
            if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
                PathStorageControl.Text = folderBrowserDialog.SelectedPath;
                OnTextChanged();
            }
        }

        private void txtPath_Leave(object sender, EventArgs e)
        {
            OnTextChanged();
        }

        private void FolderPathControl_Load(object sender, EventArgs e)
        {
            // Chained assignment: the text box is visible and enabled exactly when the label is
            // not used, and the label in the opposite case.
            this.txtPath.Visible = this.txtPath.Enabled = !UseLabelAsPathStorage;
            this.lblPath.Visible = this.lblPath.Enabled = UseLabelAsPathStorage; 
        }

        #endregion

        #region Overriden members
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FolderPathControl));
            this.btnSelectPath = new System.Windows.Forms.Button();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.lblPath = new System.Windows.Forms.Label();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.SuspendLayout();
            // 
            // btnSelectPath
            // 
            this.btnSelectPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectPath.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSelectPath.BackgroundImage")));
            this.btnSelectPath.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSelectPath.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnSelectPath.Location = new System.Drawing.Point(297, 0);
            this.btnSelectPath.Name = "btnSelectPath";
            this.btnSelectPath.Size = new System.Drawing.Size(24, 24);
            this.btnSelectPath.TabIndex = 10;
            this.btnSelectPath.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnSelectPath.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnSelectPath.UseCompatibleTextRendering = true;
            this.btnSelectPath.UseVisualStyleBackColor = true;
            this.btnSelectPath.Click += new System.EventHandler(this.btnSelectPath_Click);
            // 
            // txtPath
            // 
            this.txtPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPath.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.txtPath.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.txtPath.Location = new System.Drawing.Point(1, 1);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new System.Drawing.Size(290, 20);
            this.txtPath.TabIndex = 11;
            this.txtPath.Leave += new System.EventHandler(this.txtPath_Leave);
            // 
            // lblPath
            // 
            this.lblPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPath.Location = new System.Drawing.Point(1, 1);
            this.lblPath.Name = "lblPath";
            this.lblPath.Size = new System.Drawing.Size(285, 20);
            this.lblPath.TabIndex = 12;
            // 
            // folderBrowserDialog
            // 
            this.folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;
            // 
            // FolderPathControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.txtPath);
            this.Controls.Add(this.btnSelectPath);
            this.Controls.Add(this.lblPath);
            this.Name = "FolderPathControl";
            this.Size = new System.Drawing.Size(320, 23);
            this.Load += new System.EventHandler(this.FolderPathControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
