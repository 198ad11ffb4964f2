namespace FOG.Project.DataTransfer.IntegrityChecking.Controls
{
    partial class BadObjectsReport
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BadObjectsReport));
            this.btnOk = new System.Windows.Forms.Button();
            this.lbBadObjects = new System.Windows.Forms.ListBox();
            this.lblBadObjects = new System.Windows.Forms.Label();
            this.lblBadObjectsTotal = new System.Windows.Forms.Label();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.pnlToolbarPlaceholder = new System.Windows.Forms.Panel();
            this.btnCopyToClipboard = new System.Windows.Forms.Button();
            this.pnlToolbarPlaceholder.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // lbBadObjects
            // 
            resources.ApplyResources(this.lbBadObjects, "lbBadObjects");
            this.lbBadObjects.FormattingEnabled = true;
            this.lbBadObjects.Name = "lbBadObjects";
            // 
            // lblBadObjects
            // 
            resources.ApplyResources(this.lblBadObjects, "lblBadObjects");
            this.lblBadObjects.Name = "lblBadObjects";
            // 
            // lblBadObjectsTotal
            // 
            resources.ApplyResources(this.lblBadObjectsTotal, "lblBadObjectsTotal");
            this.lblBadObjectsTotal.Name = "lblBadObjectsTotal";
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.FromArgb(212, 208, 200);
            this.imageList.Images.SetKeyName(0, "add.bmp");
            this.imageList.Images.SetKeyName(1, "delete.bmp");
            this.imageList.Images.SetKeyName(2, "movedown.bmp");
            this.imageList.Images.SetKeyName(3, "moveup.bmp");
            this.imageList.Images.SetKeyName(4, "select.bmp");
            this.imageList.Images.SetKeyName(5, "unselect.bmp");
            this.imageList.Images.SetKeyName(6, "Rename.bmp");
            this.imageList.Images.SetKeyName(7, "FindOnMap.bmp");
            this.imageList.Images.SetKeyName(8, "SelectOnMap.bmp");
            this.imageList.Images.SetKeyName(9, "copy_message.JPG");
            // 
            // pnlToolbarPlaceholder
            // 
            resources.ApplyResources(this.pnlToolbarPlaceholder, "pnlToolbarPlaceholder");
            this.pnlToolbarPlaceholder.Controls.Add(this.btnCopyToClipboard);
            this.pnlToolbarPlaceholder.Name = "pnlToolbarPlaceholder";
            // 
            // btnCopyToClipboard
            // 
            resources.ApplyResources(this.btnCopyToClipboard, "btnCopyToClipboard");
            this.btnCopyToClipboard.ImageList = this.imageList;
            this.btnCopyToClipboard.Name = "btnCopyToClipboard";
            this.btnCopyToClipboard.UseVisualStyleBackColor = true;
            this.btnCopyToClipboard.Click += new System.EventHandler(this.btnCopyToClipboard_Click);
            // 
            // BadObjectsReport
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlToolbarPlaceholder);
            this.Controls.Add(this.lblBadObjectsTotal);
            this.Controls.Add(this.lblBadObjects);
            this.Controls.Add(this.lbBadObjects);
            this.Controls.Add(this.btnOk);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BadObjectsReport";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.pnlToolbarPlaceholder.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.ListBox lbBadObjects;
        private System.Windows.Forms.Label lblBadObjects;
        private System.Windows.Forms.Label lblBadObjectsTotal;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Panel pnlToolbarPlaceholder;
        private System.Windows.Forms.Button btnCopyToClipboard;
    }
}
