namespace FOG.Common.Controls
{
    partial class FilePathControl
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
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.btnOpenFromDialog = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // txtFileName
            //
            this.txtFileName.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFileName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.txtFileName.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.txtFileName.Location = new System.Drawing.Point(0, 0);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new System.Drawing.Size(411, 20);
            this.txtFileName.TabIndex = 0;
            this.txtFileName.TextChanged += new System.EventHandler(this.txtFileName_TextChanged);
            //
            // btnOpenFromDialog
            //
            this.btnOpenFromDialog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOpenFromDialog.Location = new System.Drawing.Point(416, 0);
            this.btnOpenFromDialog.Name = "btnOpenFromDialog";
            this.btnOpenFromDialog.Size = new System.Drawing.Size(31, 20);
            this.btnOpenFromDialog.TabIndex = 1;
            this.btnOpenFromDialog.Text = "...";
            this.btnOpenFromDialog.UseVisualStyleBackColor = true;
            this.btnOpenFromDialog.Click += new System.EventHandler(this.btnOpenFromDialog_Click);
            //
            // FilePathControl
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.btnOpenFromDialog);
            this.Controls.Add(this.txtFileName);
            this.Name = "FilePathControl";
            this.Size = new System.Drawing.Size(447, 23);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox txtFileName;
        private System.Windows.Forms.Button btnOpenFromDialog;
    }
}
