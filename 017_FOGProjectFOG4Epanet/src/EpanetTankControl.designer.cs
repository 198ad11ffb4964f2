namespace FOG.Project.FOG4Epanet
{
    using FOG.Interfaces;
    using System.ComponentModel;
    sealed partial class EpanetTankControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EpanetTankControl));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.label23 = new System.Windows.Forms.Label();
            this.cmbDataOriginSource = new FOG.Common.FOGDomainControl(this.components);
            this.label21 = new System.Windows.Forms.Label();
            this.cmbElevationStatus = new FOG.Common.FOGDomainControl(this.components);
            this.nmBottomElevation = new FOG.Common.FogNumericControl(this.components);
            this.label20 = new System.Windows.Forms.Label();
            this.txtManholeComment = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.bttManholeIDFind = new System.Windows.Forms.Button();
            this.txtTankID = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lnkConvertToReservoir = new System.Windows.Forms.LinkLabel();
            this.lnkConvertToNode = new System.Windows.Forms.LinkLabel();
            this.bttConvertToNode = new System.Windows.Forms.Button();
            this.bttConvertToReservoir = new System.Windows.Forms.Button();
            this.label30 = new System.Windows.Forms.Label();
            this.grpWaterQuality = new System.Windows.Forms.GroupBox();
            this.nmReactionCoefficient = new FOG.Common.FogNumericControl(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.nmInitialSourceQuality = new FOG.Common.FogNumericControl(this.components);
            this.label29 = new System.Windows.Forms.Label();
            this.nmInitialQuality = new FOG.Common.FogNumericControl(this.components);
            this.label28 = new System.Windows.Forms.Label();
            this.chcLockDemandZone = new System.Windows.Forms.CheckBox();
            this.label31 = new System.Windows.Forms.Label();
            this.cmbDemandZone = new FOG.Common.FOGDomainControl(this.components);
            this.tbc = new System.Windows.Forms.TabControl();
            this.tbpTank = new System.Windows.Forms.TabPage();
            this.cmbVolumeCurve = new FOG.Common.FOGTableFieldControl(this.components);
            this.bttVolumeCurveEdit = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.nmMinVolume = new FOG.Common.FogNumericControl(this.components);
            this.label10 = new System.Windows.Forms.Label();
            this.nmMixingFraction = new FOG.Common.FogNumericControl(this.components);
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.cmbMixingModel = new FOG.Common.FOGDomainControl(this.components);
            this.nmDiameter = new FOG.Common.FogNumericControl(this.components);
            this.label7 = new System.Windows.Forms.Label();
            this.nmMaxLevel = new FOG.Common.FogNumericControl(this.components);
            this.label6 = new System.Windows.Forms.Label();
            this.nmMinLevel = new FOG.Common.FogNumericControl(this.components);
            this.label5 = new System.Windows.Forms.Label();
            this.nmInitialLevel = new FOG.Common.FogNumericControl(this.components);
            this.label4 = new System.Windows.Forms.Label();
            this.txtComment = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbpResult = new System.Windows.Forms.TabPage();
            this.pnResult = new FOGEpanetObjectResultControl();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.grpWaterQuality.SuspendLayout();
            this.tbc.SuspendLayout();
            this.tbpTank.SuspendLayout();
            this.tbpResult.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "find.png");
            this.imageList1.Images.SetKeyName(1, "edit.png");
            this.imageList1.Images.SetKeyName(2, "delete.png");
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            // 
            // cmbDataOriginSource
            // 
            this.cmbDataOriginSource.CanNullValue = false;
            this.cmbDataOriginSource.Domain = null;
            this.cmbDataOriginSource.DomainNamesFilter = null;
            this.cmbDataOriginSource.DomainValuesFilter = null;
            this.cmbDataOriginSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDataOriginSource.FormattingEnabled = true;
            resources.ApplyResources(this.cmbDataOriginSource, "cmbDataOriginSource");
            this.cmbDataOriginSource.MaxViewNames = 8;
            this.cmbDataOriginSource.Name = "cmbDataOriginSource";
            this.cmbDataOriginSource.SelectedDomainIndex = -1;
            this.cmbDataOriginSource.SelectedDomainName = null;
            this.cmbDataOriginSource.SelectedDomainValue = null;
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // cmbElevationStatus
            // 
            this.cmbElevationStatus.CanNullValue = false;
            this.cmbElevationStatus.Domain = null;
            this.cmbElevationStatus.DomainNamesFilter = null;
            this.cmbElevationStatus.DomainValuesFilter = null;
            this.cmbElevationStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbElevationStatus.FormattingEnabled = true;
            resources.ApplyResources(this.cmbElevationStatus, "cmbElevationStatus");
            this.cmbElevationStatus.MaxViewNames = 8;
            this.cmbElevationStatus.Name = "cmbElevationStatus";
            this.cmbElevationStatus.SelectedDomainIndex = -1;
            this.cmbElevationStatus.SelectedDomainName = null;
            this.cmbElevationStatus.SelectedDomainValue = null;
            // 
            // nmBottomElevation
            // 
            resources.ApplyResources(this.nmBottomElevation, "nmBottomElevation");
            this.nmBottomElevation.Max = double.MaxValue;
            this.nmBottomElevation.Min = double.MinValue;
            this.nmBottomElevation.Name = "nmBottomElevation";
            this.nmBottomElevation.Value = null;
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // txtManholeComment
            // 
            resources.ApplyResources(this.txtManholeComment, "txtManholeComment");
            this.txtManholeComment.Name = "txtManholeComment";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // bttManholeIDFind
            // 
            resources.ApplyResources(this.bttManholeIDFind, "bttManholeIDFind");
            this.bttManholeIDFind.ImageList = this.imageList1;
            this.bttManholeIDFind.Name = "bttManholeIDFind";
            this.bttManholeIDFind.UseVisualStyleBackColor = true;
            // 
            // txtTankID
            // 
            resources.ApplyResources(this.txtTankID, "txtTankID");
            this.txtTankID.Name = "txtTankID";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lnkConvertToReservoir
            // 
            resources.ApplyResources(this.lnkConvertToReservoir, "lnkConvertToReservoir");
            this.lnkConvertToReservoir.Name = "lnkConvertToReservoir";
            this.lnkConvertToReservoir.TabStop = true;
            this.lnkConvertToReservoir.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkConvertToReservoir_LinkClicked);
            // 
            // lnkConvertToNode
            // 
            resources.ApplyResources(this.lnkConvertToNode, "lnkConvertToNode");
            this.lnkConvertToNode.Name = "lnkConvertToNode";
            this.lnkConvertToNode.TabStop = true;
            this.lnkConvertToNode.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkConvertToNode_LinkClicked);
            // 
            // bttConvertToNode
            // 
            resources.ApplyResources(this.bttConvertToNode, "bttConvertToNode");
            this.bttConvertToNode.Name = "bttConvertToNode";
            this.bttConvertToNode.UseVisualStyleBackColor = true;
            this.bttConvertToNode.Click += new System.EventHandler(this.bttConvertToNode_Click);
            // 
            // bttConvertToReservoir
            // 
            resources.ApplyResources(this.bttConvertToReservoir, "bttConvertToReservoir");
            this.bttConvertToReservoir.Name = "bttConvertToReservoir";
            this.bttConvertToReservoir.UseVisualStyleBackColor = true;
            this.bttConvertToReservoir.Click += new System.EventHandler(this.bttConvertToReservoir_Click);
            // 
            // label30
            // 
            resources.ApplyResources(this.label30, "label30");
            this.label30.Name = "label30";
            // 
            // grpWaterQuality
            // 
            this.grpWaterQuality.Controls.Add(this.nmReactionCoefficient);
            this.grpWaterQuality.Controls.Add(this.label2);
            this.grpWaterQuality.Controls.Add(this.nmInitialSourceQuality);
            this.grpWaterQuality.Controls.Add(this.label29);
            this.grpWaterQuality.Controls.Add(this.nmInitialQuality);
            this.grpWaterQuality.Controls.Add(this.label28);
            resources.ApplyResources(this.grpWaterQuality, "grpWaterQuality");
            this.grpWaterQuality.Name = "grpWaterQuality";
            this.grpWaterQuality.TabStop = false;
            // 
            // nmReactionCoefficient
            // 
            resources.ApplyResources(this.nmReactionCoefficient, "nmReactionCoefficient");
            this.nmReactionCoefficient.Max = double.MaxValue;
            this.nmReactionCoefficient.Min = double.MinValue;
            this.nmReactionCoefficient.Name = "nmReactionCoefficient";
            this.nmReactionCoefficient.Value = null;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // nmInitialSourceQuality
            // 
            resources.ApplyResources(this.nmInitialSourceQuality, "nmInitialSourceQuality");
            this.nmInitialSourceQuality.Max = double.MaxValue;
            this.nmInitialSourceQuality.Min = double.MinValue;
            this.nmInitialSourceQuality.Name = "nmInitialSourceQuality";
            this.nmInitialSourceQuality.Value = null;
            // 
            // label29
            // 
            resources.ApplyResources(this.label29, "label29");
            this.label29.Name = "label29";
            // 
            // nmInitialQuality
            // 
            resources.ApplyResources(this.nmInitialQuality, "nmInitialQuality");
            this.nmInitialQuality.Max = double.MaxValue;
            this.nmInitialQuality.Min = double.MinValue;
            this.nmInitialQuality.Name = "nmInitialQuality";
            this.nmInitialQuality.Value = null;
            // 
            // label28
            // 
            resources.ApplyResources(this.label28, "label28");
            this.label28.Name = "label28";
            // 
            // chcLockDemandZone
            // 
            resources.ApplyResources(this.chcLockDemandZone, "chcLockDemandZone");
            this.chcLockDemandZone.Name = "chcLockDemandZone";
            this.chcLockDemandZone.UseVisualStyleBackColor = true;
            // 
            // label31
            // 
            resources.ApplyResources(this.label31, "label31");
            this.label31.Name = "label31";
            // 
            // cmbDemandZone
            // 
            this.cmbDemandZone.CanNullValue = false;
            this.cmbDemandZone.Domain = null;
            this.cmbDemandZone.DomainNamesFilter = null;
            this.cmbDemandZone.DomainValuesFilter = null;
            this.cmbDemandZone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbDemandZone, "cmbDemandZone");
            this.cmbDemandZone.FormattingEnabled = true;
            this.cmbDemandZone.MaxViewNames = 8;
            this.cmbDemandZone.Name = "cmbDemandZone";
            this.cmbDemandZone.SelectedDomainIndex = -1;
            this.cmbDemandZone.SelectedDomainName = null;
            this.cmbDemandZone.SelectedDomainValue = null;
            // 
            // tbc
            // 
            this.tbc.Controls.Add(this.tbpTank);
            this.tbc.Controls.Add(this.tbpResult);
            resources.ApplyResources(this.tbc, "tbc");
            this.tbc.Name = "tbc";
            this.tbc.SelectedIndex = 0;
            // 
            // tbpTank
            // 
            this.tbpTank.Controls.Add(this.cmbVolumeCurve);
            this.tbpTank.Controls.Add(this.bttVolumeCurveEdit);
            this.tbpTank.Controls.Add(this.label11);
            this.tbpTank.Controls.Add(this.nmMinVolume);
            this.tbpTank.Controls.Add(this.label10);
            this.tbpTank.Controls.Add(this.nmMixingFraction);
            this.tbpTank.Controls.Add(this.label9);
            this.tbpTank.Controls.Add(this.label8);
            this.tbpTank.Controls.Add(this.cmbMixingModel);
            this.tbpTank.Controls.Add(this.nmDiameter);
            this.tbpTank.Controls.Add(this.label7);
            this.tbpTank.Controls.Add(this.nmMaxLevel);
            this.tbpTank.Controls.Add(this.label6);
            this.tbpTank.Controls.Add(this.nmMinLevel);
            this.tbpTank.Controls.Add(this.label5);
            this.tbpTank.Controls.Add(this.nmInitialLevel);
            this.tbpTank.Controls.Add(this.label4);
            this.tbpTank.Controls.Add(this.txtComment);
            this.tbpTank.Controls.Add(this.label3);
            resources.ApplyResources(this.tbpTank, "tbpTank");
            this.tbpTank.Name = "tbpTank";
            this.tbpTank.UseVisualStyleBackColor = true;
            // 
            // cmbVolumeCurve
            // 
            this.cmbVolumeCurve.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVolumeCurve.FormattingEnabled = true;
            resources.ApplyResources(this.cmbVolumeCurve, "cmbVolumeCurve");
            this.cmbVolumeCurve.Name = "cmbVolumeCurve";
            // 
            // bttVolumeCurveEdit
            // 
            resources.ApplyResources(this.bttVolumeCurveEdit, "bttVolumeCurveEdit");
            this.bttVolumeCurveEdit.ImageList = this.imageList1;
            this.bttVolumeCurveEdit.Name = "bttVolumeCurveEdit";
            this.bttVolumeCurveEdit.UseVisualStyleBackColor = true;
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // nmMinVolume
            // 
            resources.ApplyResources(this.nmMinVolume, "nmMinVolume");
            this.nmMinVolume.Max = double.MaxValue;
            this.nmMinVolume.Min = double.MinValue;
            this.nmMinVolume.Name = "nmMinVolume";
            this.nmMinVolume.Value = null;
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // nmMixingFraction
            // 
            resources.ApplyResources(this.nmMixingFraction, "nmMixingFraction");
            this.nmMixingFraction.Max = double.MaxValue;
            this.nmMixingFraction.Min = double.MinValue;
            this.nmMixingFraction.Name = "nmMixingFraction";
            this.nmMixingFraction.Value = null;
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // cmbMixingModel
            // 
            this.cmbMixingModel.CanNullValue = false;
            this.cmbMixingModel.Domain = null;
            this.cmbMixingModel.DomainNamesFilter = null;
            this.cmbMixingModel.DomainValuesFilter = null;
            this.cmbMixingModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMixingModel.FormattingEnabled = true;
            resources.ApplyResources(this.cmbMixingModel, "cmbMixingModel");
            this.cmbMixingModel.MaxViewNames = 8;
            this.cmbMixingModel.Name = "cmbMixingModel";
            this.cmbMixingModel.SelectedDomainIndex = -1;
            this.cmbMixingModel.SelectedDomainName = null;
            this.cmbMixingModel.SelectedDomainValue = null;
            // 
            // nmDiameter
            // 
            resources.ApplyResources(this.nmDiameter, "nmDiameter");
            this.nmDiameter.Max = double.MaxValue;
            this.nmDiameter.Min = double.MinValue;
            this.nmDiameter.Name = "nmDiameter";
            this.nmDiameter.Value = null;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // nmMaxLevel
            // 
            resources.ApplyResources(this.nmMaxLevel, "nmMaxLevel");
            this.nmMaxLevel.Max = double.MaxValue;
            this.nmMaxLevel.Min = double.MinValue;
            this.nmMaxLevel.Name = "nmMaxLevel";
            this.nmMaxLevel.Value = null;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // nmMinLevel
            // 
            resources.ApplyResources(this.nmMinLevel, "nmMinLevel");
            this.nmMinLevel.Max = double.MaxValue;
            this.nmMinLevel.Min = double.MinValue;
            this.nmMinLevel.Name = "nmMinLevel";
            this.nmMinLevel.Value = null;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // nmInitialLevel
            // 
            resources.ApplyResources(this.nmInitialLevel, "nmInitialLevel");
            this.nmInitialLevel.Max = double.MaxValue;
            this.nmInitialLevel.Min = double.MinValue;
            this.nmInitialLevel.Name = "nmInitialLevel";
            this.nmInitialLevel.Value = null;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // txtComment
            // 
            resources.ApplyResources(this.txtComment, "txtComment");
            this.txtComment.Name = "txtComment";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // tbpResult
            // 
            this.tbpResult.Controls.Add(this.pnResult);
            resources.ApplyResources(this.tbpResult, "tbpResult");
            this.tbpResult.Name = "tbpResult";
            this.tbpResult.UseVisualStyleBackColor = true;
            // 
            // pnResult
            // 
            this.pnResult.FOGObject = null;
            resources.ApplyResources(this.pnResult, "pnResult");
            this.pnResult.Name = "pnResult";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chcLockDemandZone);
            this.groupBox1.Controls.Add(this.label31);
            this.groupBox1.Controls.Add(this.cmbDemandZone);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // EpanetTankControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.tbc);
            this.Controls.Add(this.grpWaterQuality);
            this.Controls.Add(this.lnkConvertToReservoir);
            this.Controls.Add(this.lnkConvertToNode);
            this.Controls.Add(this.bttConvertToNode);
            this.Controls.Add(this.bttConvertToReservoir);
            this.Controls.Add(this.label30);
            this.Controls.Add(this.label23);
            this.Controls.Add(this.cmbDataOriginSource);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.cmbElevationStatus);
            this.Controls.Add(this.nmBottomElevation);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.txtManholeComment);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.bttManholeIDFind);
            this.Controls.Add(this.txtTankID);
            this.Controls.Add(this.label1);
            this.Name = "EpanetTankControl";
            this.grpWaterQuality.ResumeLayout(false);
            this.grpWaterQuality.PerformLayout();
            this.tbc.ResumeLayout(false);
            this.tbpTank.ResumeLayout(false);
            this.tbpTank.PerformLayout();
            this.tbpResult.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Label label23;
        private FOG.Common.FOGDomainControl cmbDataOriginSource;
        private System.Windows.Forms.Label label21;
        private FOG.Common.FOGDomainControl cmbElevationStatus;
        private FOG.Common.FogNumericControl nmBottomElevation;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox txtManholeComment;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Button bttManholeIDFind;
        private System.Windows.Forms.TextBox txtTankID;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.LinkLabel lnkConvertToReservoir;
        private System.Windows.Forms.LinkLabel lnkConvertToNode;
        private System.Windows.Forms.Button bttConvertToNode;
        private System.Windows.Forms.Button bttConvertToReservoir;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.GroupBox grpWaterQuality;
        private FOG.Common.FogNumericControl nmReactionCoefficient;
        private System.Windows.Forms.Label label2;
        private FOG.Common.FogNumericControl nmInitialSourceQuality;
        private System.Windows.Forms.Label label29;
        private FOG.Common.FogNumericControl nmInitialQuality;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.CheckBox chcLockDemandZone;
        private System.Windows.Forms.Label label31;
        private FOG.Common.FOGDomainControl cmbDemandZone;
        private System.Windows.Forms.TabControl tbc;
        private System.Windows.Forms.TabPage tbpTank;
        private System.Windows.Forms.TabPage tbpResult;
        private System.Windows.Forms.TextBox txtComment;
        private System.Windows.Forms.Label label3;
        private FOG.Common.FogNumericControl nmDiameter;
        private System.Windows.Forms.Label label7;
        private FOG.Common.FogNumericControl nmMaxLevel;
        private System.Windows.Forms.Label label6;
        private FOG.Common.FogNumericControl nmMinLevel;
        private System.Windows.Forms.Label label5;
        private FOG.Common.FogNumericControl nmInitialLevel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label11;
        private FOG.Common.FogNumericControl nmMinVolume;
        private System.Windows.Forms.Label label10;
        private FOG.Common.FogNumericControl nmMixingFraction;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private FOG.Common.FOGDomainControl cmbMixingModel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button bttVolumeCurveEdit;
        private FOGEpanetObjectResultControl pnResult;
        private FOG.Common.FOGTableFieldControl cmbVolumeCurve;
    }
}
