namespace FOG.Project.FOG4Epanet
{
    partial class FOGEpanetDemandTypesForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FOGEpanetDemandTypesForm));
            this.bttOK = new System.Windows.Forms.Button();
            this.bttApply = new System.Windows.Forms.Button();
            this.bttCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.pnRows = new System.Windows.Forms.FlowLayoutPanel();
            this.bttSortDemandGroup1 = new System.Windows.Forms.Button();
            this.bttSortDemandGroup2 = new System.Windows.Forms.Button();
            this.bttSortDemandTypeName2 = new System.Windows.Forms.Button();
            this.bttSortDemandTypeName1 = new System.Windows.Forms.Button();
            this.bttComment2 = new System.Windows.Forms.Button();
            this.bttComment1 = new System.Windows.Forms.Button();
            this.bttAddUserDemandType = new System.Windows.Forms.Button();
            this.bttAddDistributedDemandType = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // bttOK
            // 
            resources.ApplyResources(this.bttOK, "bttOK");
            this.bttOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bttOK.Name = "bttOK";
            this.bttOK.UseVisualStyleBackColor = true;
            this.bttOK.Click += new System.EventHandler(this.bttOK_Click);
            // 
            // bttApply
            // 
            resources.ApplyResources(this.bttApply, "bttApply");
            this.bttApply.Name = "bttApply";
            this.bttApply.UseVisualStyleBackColor = true;
            this.bttApply.Click += new System.EventHandler(this.bttApply_Click);
            // 
            // bttCancel
            // 
            resources.ApplyResources(this.bttCancel, "bttCancel");
            this.bttCancel.CausesValidation = false;
            this.bttCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bttCancel.Name = "bttCancel";
            this.bttCancel.UseVisualStyleBackColor = true;
            this.bttCancel.Click += new System.EventHandler(this.bttCancel_Click);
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
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "find.png");
            this.imageList1.Images.SetKeyName(1, "edit.png");
            this.imageList1.Images.SetKeyName(2, "delete.png");
            this.imageList1.Images.SetKeyName(3, "2.png");
            this.imageList1.Images.SetKeyName(4, "1.png");
            this.imageList1.Images.SetKeyName(5, "3.png");
            // 
            // pnRows
            // 
            resources.ApplyResources(this.pnRows, "pnRows");
            this.pnRows.Name = "pnRows";
            // 
            // bttSortDemandGroup1
            // 
            resources.ApplyResources(this.bttSortDemandGroup1, "bttSortDemandGroup1");
            this.bttSortDemandGroup1.ImageList = this.imageList1;
            this.bttSortDemandGroup1.Name = "bttSortDemandGroup1";
            this.bttSortDemandGroup1.UseVisualStyleBackColor = true;
            // 
            // bttSortDemandGroup2
            // 
            resources.ApplyResources(this.bttSortDemandGroup2, "bttSortDemandGroup2");
            this.bttSortDemandGroup2.ImageList = this.imageList1;
            this.bttSortDemandGroup2.Name = "bttSortDemandGroup2";
            this.bttSortDemandGroup2.UseVisualStyleBackColor = true;
            // 
            // bttSortDemandTypeName2
            // 
            resources.ApplyResources(this.bttSortDemandTypeName2, "bttSortDemandTypeName2");
            this.bttSortDemandTypeName2.ImageList = this.imageList1;
            this.bttSortDemandTypeName2.Name = "bttSortDemandTypeName2";
            this.bttSortDemandTypeName2.UseVisualStyleBackColor = true;
            // 
            // bttSortDemandTypeName1
            // 
            resources.ApplyResources(this.bttSortDemandTypeName1, "bttSortDemandTypeName1");
            this.bttSortDemandTypeName1.ImageList = this.imageList1;
            this.bttSortDemandTypeName1.Name = "bttSortDemandTypeName1";
            this.bttSortDemandTypeName1.UseVisualStyleBackColor = true;
            // 
            // bttComment2
            // 
            resources.ApplyResources(this.bttComment2, "bttComment2");
            this.bttComment2.ImageList = this.imageList1;
            this.bttComment2.Name = "bttComment2";
            this.bttComment2.UseVisualStyleBackColor = true;
            // 
            // bttComment1
            // 
            resources.ApplyResources(this.bttComment1, "bttComment1");
            this.bttComment1.ImageList = this.imageList1;
            this.bttComment1.Name = "bttComment1";
            this.bttComment1.UseVisualStyleBackColor = true;
            // 
            // bttAddUserDemandType
            // 
            resources.ApplyResources(this.bttAddUserDemandType, "bttAddUserDemandType");
            this.bttAddUserDemandType.ImageList = this.imageList1;
            this.bttAddUserDemandType.Name = "bttAddUserDemandType";
            this.bttAddUserDemandType.UseVisualStyleBackColor = true;
            // 
            // bttAddDistributedDemandType
            // 
            resources.ApplyResources(this.bttAddDistributedDemandType, "bttAddDistributedDemandType");
            this.bttAddDistributedDemandType.ImageList = this.imageList1;
            this.bttAddDistributedDemandType.Name = "bttAddDistributedDemandType";
            this.bttAddDistributedDemandType.UseVisualStyleBackColor = true;
            // 
            // FOGEpanetDemandTypesForm
            // 
            this.AcceptButton = this.bttOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bttCancel;
            this.Controls.Add(this.bttAddDistributedDemandType);
            this.Controls.Add(this.bttAddUserDemandType);
            this.Controls.Add(this.bttComment2);
            this.Controls.Add(this.bttComment1);
            this.Controls.Add(this.bttSortDemandTypeName2);
            this.Controls.Add(this.bttSortDemandTypeName1);
            this.Controls.Add(this.bttSortDemandGroup2);
            this.Controls.Add(this.bttSortDemandGroup1);
            this.Controls.Add(this.pnRows);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.bttOK);
            this.Controls.Add(this.bttApply);
            this.Controls.Add(this.bttCancel);
            this.Name = "FOGEpanetDemandTypesForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button bttOK;
        private System.Windows.Forms.Button bttApply;
        private System.Windows.Forms.Button bttCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.FlowLayoutPanel pnRows;
        private System.Windows.Forms.Button bttSortDemandGroup1;
        private System.Windows.Forms.Button bttSortDemandGroup2;
        private System.Windows.Forms.Button bttSortDemandTypeName2;
        private System.Windows.Forms.Button bttSortDemandTypeName1;
        private System.Windows.Forms.Button bttComment2;
        private System.Windows.Forms.Button bttComment1;
        private System.Windows.Forms.Button bttAddUserDemandType;
        private System.Windows.Forms.Button bttAddDistributedDemandType;
    }
}
