namespace FOG.Project.FOG4Epanet
{
	partial class FOGEpanetCatchmentForm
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

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FOGEpanetCatchmentForm));
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.txtCatchmentID = new System.Windows.Forms.TextBox();
			this.txtComment = new System.Windows.Forms.TextBox();
			this.grpAllocatedUserDemands = new System.Windows.Forms.GroupBox();
			this.pnAllocatedUserDemands = new System.Windows.Forms.FlowLayoutPanel();
			this.lblAdjustedDemand = new System.Windows.Forms.Label();
			this.nmAllocatedUserDemand = new FOG.Common.FogNumericControl(this.components);
			this.label9 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.lblDemandTypeCoeff = new System.Windows.Forms.Label();
			this.lblDemand = new System.Windows.Forms.Label();
			this.lblDemandType = new System.Windows.Forms.Label();
			this.grpDistributedDemands = new System.Windows.Forms.GroupBox();
			this.btnPerformDistribution = new System.Windows.Forms.Button();
			this.bttAddDistributedDemand = new System.Windows.Forms.Button();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.pnDistributedDemands = new System.Windows.Forms.FlowLayoutPanel();
			this.nmDistributedDemand = new FOG.Common.FogNumericControl(this.components);
			this.label12 = new System.Windows.Forms.Label();
			this.lblDistributionMethod = new System.Windows.Forms.Label();
			this.lblDemandToDistribute = new System.Windows.Forms.Label();
			this.lblDistributedDemandPatternName = new System.Windows.Forms.Label();
			this.lblDistributedDeamndType = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.grpTotalDemand = new System.Windows.Forms.GroupBox();
			this.chcUseManualDemand = new System.Windows.Forms.CheckBox();
			this.nmManualTotalDemand = new FOG.Common.FogNumericControl(this.components);
			this.nmDemandZoneCoefficient = new FOG.Common.FogNumericControl(this.components);
			this.nmCalculatedTotalDemand = new FOG.Common.FogNumericControl(this.components);
			this.label21 = new System.Windows.Forms.Label();
			this.label20 = new System.Windows.Forms.Label();
			this.label19 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.label23 = new System.Windows.Forms.Label();
			this.bttZonePatternID = new System.Windows.Forms.Button();
			this.bttCancel = new System.Windows.Forms.Button();
			this.bttApply = new System.Windows.Forms.Button();
			this.bttOK = new System.Windows.Forms.Button();
			this.bttCatchmentIDFind = new System.Windows.Forms.Button();
			this.cmbZonePatternID = new FOG.Common.FOGTableFieldControl(this.components);
			this.grpAllocatedUserDemands.SuspendLayout();
			this.grpDistributedDemands.SuspendLayout();
			this.grpTotalDemand.SuspendLayout();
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
			// txtCatchmentID
			// 
			this.txtCatchmentID.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.txtCatchmentID, "txtCatchmentID");
			this.txtCatchmentID.Name = "txtCatchmentID";
			// 
			// txtComment
			// 
			this.txtComment.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.txtComment, "txtComment");
			this.txtComment.Name = "txtComment";
			// 
			// grpAllocatedUserDemands
			// 
			this.grpAllocatedUserDemands.Controls.Add(this.pnAllocatedUserDemands);
			this.grpAllocatedUserDemands.Controls.Add(this.lblAdjustedDemand);
			this.grpAllocatedUserDemands.Controls.Add(this.nmAllocatedUserDemand);
			this.grpAllocatedUserDemands.Controls.Add(this.label9);
			this.grpAllocatedUserDemands.Controls.Add(this.label8);
			this.grpAllocatedUserDemands.Controls.Add(this.label7);
			this.grpAllocatedUserDemands.Controls.Add(this.lblDemandTypeCoeff);
			this.grpAllocatedUserDemands.Controls.Add(this.lblDemand);
			this.grpAllocatedUserDemands.Controls.Add(this.lblDemandType);
			resources.ApplyResources(this.grpAllocatedUserDemands, "grpAllocatedUserDemands");
			this.grpAllocatedUserDemands.Name = "grpAllocatedUserDemands";
			this.grpAllocatedUserDemands.TabStop = false;
			// 
			// pnAllocatedUserDemands
			// 
			resources.ApplyResources(this.pnAllocatedUserDemands, "pnAllocatedUserDemands");
			this.pnAllocatedUserDemands.Name = "pnAllocatedUserDemands";
			// 
			// lblAdjustedDemand
			// 
			resources.ApplyResources(this.lblAdjustedDemand, "lblAdjustedDemand");
			this.lblAdjustedDemand.Name = "lblAdjustedDemand";
			// 
			// nmAllocatedUserDemand
			// 
			resources.ApplyResources(this.nmAllocatedUserDemand, "nmAllocatedUserDemand");
			this.nmAllocatedUserDemand.ForeColor = System.Drawing.SystemColors.ControlText;
			this.nmAllocatedUserDemand.Max = double.MaxValue;
			this.nmAllocatedUserDemand.Min = double.MinValue;
			this.nmAllocatedUserDemand.Name = "nmAllocatedUserDemand";
			this.nmAllocatedUserDemand.ReadOnly = true;
			this.nmAllocatedUserDemand.Value = null;
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.ForeColor = System.Drawing.Color.Firebrick;
			this.label9.Name = "label9";
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// lblDemandTypeCoeff
			// 
			resources.ApplyResources(this.lblDemandTypeCoeff, "lblDemandTypeCoeff");
			this.lblDemandTypeCoeff.Name = "lblDemandTypeCoeff";
			// 
			// lblDemand
			// 
			resources.ApplyResources(this.lblDemand, "lblDemand");
			this.lblDemand.Name = "lblDemand";
			// 
			// lblDemandType
			// 
			resources.ApplyResources(this.lblDemandType, "lblDemandType");
			this.lblDemandType.Name = "lblDemandType";
			// 
			// grpDistributedDemands
			// 
			this.grpDistributedDemands.Controls.Add(this.btnPerformDistribution);
			this.grpDistributedDemands.Controls.Add(this.bttAddDistributedDemand);
			this.grpDistributedDemands.Controls.Add(this.pnDistributedDemands);
			this.grpDistributedDemands.Controls.Add(this.nmDistributedDemand);
			this.grpDistributedDemands.Controls.Add(this.label12);
			this.grpDistributedDemands.Controls.Add(this.lblDistributionMethod);
			this.grpDistributedDemands.Controls.Add(this.lblDemandToDistribute);
			this.grpDistributedDemands.Controls.Add(this.lblDistributedDemandPatternName);
			this.grpDistributedDemands.Controls.Add(this.lblDistributedDeamndType);
			this.grpDistributedDemands.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.grpDistributedDemands, "grpDistributedDemands");
			this.grpDistributedDemands.Name = "grpDistributedDemands";
			this.grpDistributedDemands.TabStop = false;
			// 
			// btnPerformDistribution
			// 
			resources.ApplyResources(this.btnPerformDistribution, "btnPerformDistribution");
			this.btnPerformDistribution.Name = "btnPerformDistribution";
			this.btnPerformDistribution.UseVisualStyleBackColor = true;
			// 
			// bttAddDistributedDemand
			// 
			resources.ApplyResources(this.bttAddDistributedDemand, "bttAddDistributedDemand");
			this.bttAddDistributedDemand.ImageList = this.imageList1;
			this.bttAddDistributedDemand.Name = "bttAddDistributedDemand";
			this.bttAddDistributedDemand.UseVisualStyleBackColor = true;
			this.bttAddDistributedDemand.Click += new System.EventHandler(this.bttAddDistributedDemand_Click);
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
			this.imageList1.Images.SetKeyName(6, "arrow_out.png");
			// 
			// pnDistributedDemands
			// 
			resources.ApplyResources(this.pnDistributedDemands, "pnDistributedDemands");
			this.pnDistributedDemands.Name = "pnDistributedDemands";
			// 
			// nmDistributedDemand
			// 
			resources.ApplyResources(this.nmDistributedDemand, "nmDistributedDemand");
			this.nmDistributedDemand.ForeColor = System.Drawing.Color.ForestGreen;
			this.nmDistributedDemand.Max = double.MaxValue;
			this.nmDistributedDemand.Min = double.MinValue;
			this.nmDistributedDemand.Name = "nmDistributedDemand";
			this.nmDistributedDemand.ReadOnly = true;
			this.nmDistributedDemand.Value = null;
			// 
			// label12
			// 
			resources.ApplyResources(this.label12, "label12");
			this.label12.ForeColor = System.Drawing.Color.DarkGreen;
			this.label12.Name = "label12";
			// 
			// lblDistributionMethod
			// 
			resources.ApplyResources(this.lblDistributionMethod, "lblDistributionMethod");
			this.lblDistributionMethod.Name = "lblDistributionMethod";
			// 
			// lblDemandToDistribute
			// 
			resources.ApplyResources(this.lblDemandToDistribute, "lblDemandToDistribute");
			this.lblDemandToDistribute.Name = "lblDemandToDistribute";
			// 
			// lblDistributedDemandPatternName
			// 
			resources.ApplyResources(this.lblDistributedDemandPatternName, "lblDistributedDemandPatternName");
			this.lblDistributedDemandPatternName.Name = "lblDistributedDemandPatternName";
			// 
			// lblDistributedDeamndType
			// 
			resources.ApplyResources(this.lblDistributedDeamndType, "lblDistributedDeamndType");
			this.lblDistributedDeamndType.Name = "lblDistributedDeamndType";
			// 
			// label10
			// 
			resources.ApplyResources(this.label10, "label10");
			this.label10.Name = "label10";
			// 
			// label17
			// 
			resources.ApplyResources(this.label17, "label17");
			this.label17.Name = "label17";
			// 
			// grpTotalDemand
			// 
			this.grpTotalDemand.Controls.Add(this.chcUseManualDemand);
			this.grpTotalDemand.Controls.Add(this.nmManualTotalDemand);
			this.grpTotalDemand.Controls.Add(this.nmDemandZoneCoefficient);
			this.grpTotalDemand.Controls.Add(this.nmCalculatedTotalDemand);
			this.grpTotalDemand.Controls.Add(this.label21);
			this.grpTotalDemand.Controls.Add(this.label20);
			this.grpTotalDemand.Controls.Add(this.label19);
			this.grpTotalDemand.Controls.Add(this.label18);
			resources.ApplyResources(this.grpTotalDemand, "grpTotalDemand");
			this.grpTotalDemand.Name = "grpTotalDemand";
			this.grpTotalDemand.TabStop = false;
			// 
			// chcUseManualDemand
			// 
			resources.ApplyResources(this.chcUseManualDemand, "chcUseManualDemand");
			this.chcUseManualDemand.Name = "chcUseManualDemand";
			this.chcUseManualDemand.UseVisualStyleBackColor = true;
			this.chcUseManualDemand.CheckedChanged += new System.EventHandler(this.chcUseManualDemand_CheckedChanged);
			// 
			// nmManualTotalDemand
			// 
			resources.ApplyResources(this.nmManualTotalDemand, "nmManualTotalDemand");
			this.nmManualTotalDemand.ForeColor = System.Drawing.Color.Purple;
			this.nmManualTotalDemand.Max = double.MaxValue;
			this.nmManualTotalDemand.Min = double.MinValue;
			this.nmManualTotalDemand.Name = "nmManualTotalDemand";
			this.nmManualTotalDemand.ReadOnly = true;
			this.nmManualTotalDemand.Value = null;
			// 
			// nmDemandZoneCoefficient
			// 
			resources.ApplyResources(this.nmDemandZoneCoefficient, "nmDemandZoneCoefficient");
			this.nmDemandZoneCoefficient.ForeColor = System.Drawing.SystemColors.WindowText;
			this.nmDemandZoneCoefficient.Max = double.MaxValue;
			this.nmDemandZoneCoefficient.Min = double.MinValue;
			this.nmDemandZoneCoefficient.Name = "nmDemandZoneCoefficient";
			this.nmDemandZoneCoefficient.Value = null;
			// 
			// nmCalculatedTotalDemand
			// 
			resources.ApplyResources(this.nmCalculatedTotalDemand, "nmCalculatedTotalDemand");
			this.nmCalculatedTotalDemand.ForeColor = System.Drawing.Color.RoyalBlue;
			this.nmCalculatedTotalDemand.Max = double.MaxValue;
			this.nmCalculatedTotalDemand.Min = double.MinValue;
			this.nmCalculatedTotalDemand.Name = "nmCalculatedTotalDemand";
			this.nmCalculatedTotalDemand.ReadOnly = true;
			this.nmCalculatedTotalDemand.Value = null;
			// 
			// label21
			// 
			resources.ApplyResources(this.label21, "label21");
			this.label21.ForeColor = System.Drawing.Color.RoyalBlue;
			this.label21.Name = "label21";
			// 
			// label20
			// 
			resources.ApplyResources(this.label20, "label20");
			this.label20.Name = "label20";
			// 
			// label19
			// 
			resources.ApplyResources(this.label19, "label19");
			this.label19.Name = "label19";
			// 
			// label18
			// 
			resources.ApplyResources(this.label18, "label18");
			this.label18.Name = "label18";
			// 
			// label23
			// 
			resources.ApplyResources(this.label23, "label23");
			this.label23.Name = "label23";
			// 
			// bttZonePatternID
			// 
			resources.ApplyResources(this.bttZonePatternID, "bttZonePatternID");
			this.bttZonePatternID.ImageList = this.imageList1;
			this.bttZonePatternID.Name = "bttZonePatternID";
			this.bttZonePatternID.UseVisualStyleBackColor = true;
			// 
			// bttCancel
			// 
			resources.ApplyResources(this.bttCancel, "bttCancel");
			this.bttCancel.CausesValidation = false;
			this.bttCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bttCancel.Name = "bttCancel";
			this.bttCancel.UseVisualStyleBackColor = true;
			// 
			// bttApply
			// 
			resources.ApplyResources(this.bttApply, "bttApply");
			this.bttApply.Name = "bttApply";
			this.bttApply.UseVisualStyleBackColor = true;
			// 
			// bttOK
			// 
			resources.ApplyResources(this.bttOK, "bttOK");
			this.bttOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.bttOK.Name = "bttOK";
			this.bttOK.UseVisualStyleBackColor = true;
			// 
			// bttCatchmentIDFind
			// 
			resources.ApplyResources(this.bttCatchmentIDFind, "bttCatchmentIDFind");
			this.bttCatchmentIDFind.ImageList = this.imageList1;
			this.bttCatchmentIDFind.Name = "bttCatchmentIDFind";
			this.bttCatchmentIDFind.UseVisualStyleBackColor = true;
			this.bttCatchmentIDFind.Click += new System.EventHandler(this.bttCatchmentIDFind_Click);
			// 
			// cmbZonePatternID
			// 
			this.cmbZonePatternID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbZonePatternID.FormattingEnabled = true;
			resources.ApplyResources(this.cmbZonePatternID, "cmbZonePatternID");
			this.cmbZonePatternID.Name = "cmbZonePatternID";
			// 
			// FOGEpanetCatchmentForm
			// 
			this.AcceptButton = this.bttOK;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.CancelButton = this.bttCancel;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.bttCatchmentIDFind);
			this.Controls.Add(this.grpDistributedDemands);
			this.Controls.Add(this.cmbZonePatternID);
			this.Controls.Add(this.bttOK);
			this.Controls.Add(this.bttApply);
			this.Controls.Add(this.bttCancel);
			this.Controls.Add(this.bttZonePatternID);
			this.Controls.Add(this.label23);
			this.Controls.Add(this.label17);
			this.Controls.Add(this.grpTotalDemand);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.grpAllocatedUserDemands);
			this.Controls.Add(this.txtComment);
			this.Controls.Add(this.txtCatchmentID);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "FOGEpanetCatchmentForm";
			this.grpAllocatedUserDemands.ResumeLayout(false);
			this.grpAllocatedUserDemands.PerformLayout();
			this.grpDistributedDemands.ResumeLayout(false);
			this.grpDistributedDemands.PerformLayout();
			this.grpTotalDemand.ResumeLayout(false);
			this.grpTotalDemand.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtCatchmentID;
		private System.Windows.Forms.TextBox txtComment;
		private System.Windows.Forms.GroupBox grpAllocatedUserDemands;
		private System.Windows.Forms.Label lblDemand;
		private System.Windows.Forms.Label lblDemandType;
		private System.Windows.Forms.Label lblDemandTypeCoeff;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label lblAdjustedDemand;
		private System.Windows.Forms.Label label9;
		private FOG.Common.FogNumericControl nmAllocatedUserDemand;
		private System.Windows.Forms.GroupBox grpDistributedDemands;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label lblDistributedDeamndType;
		private System.Windows.Forms.Label lblDistributedDemandPatternName;
		private System.Windows.Forms.Label lblDistributionMethod;
		private System.Windows.Forms.Label lblDemandToDistribute;
		private FOG.Common.FogNumericControl nmDistributedDemand;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.GroupBox grpTotalDemand;
		private System.Windows.Forms.Label label21;
		private FOG.Common.FogNumericControl nmDemandZoneCoefficient;
		private FOG.Common.FogNumericControl nmCalculatedTotalDemand;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label18;
		private FOG.Common.FogNumericControl nmManualTotalDemand;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.Button bttZonePatternID;
		private System.Windows.Forms.Button bttCancel;
		private System.Windows.Forms.Button bttApply;
		private System.Windows.Forms.Button bttOK;
		private System.Windows.Forms.ImageList imageList1;
		private FOG.Common.FOGTableFieldControl cmbZonePatternID;
		private System.Windows.Forms.FlowLayoutPanel pnAllocatedUserDemands;
		private System.Windows.Forms.FlowLayoutPanel pnDistributedDemands;
		private System.Windows.Forms.CheckBox chcUseManualDemand;
		private System.Windows.Forms.Button bttCatchmentIDFind;
		private System.Windows.Forms.Button bttAddDistributedDemand;
		private System.Windows.Forms.Button btnPerformDistribution;
	}
}
