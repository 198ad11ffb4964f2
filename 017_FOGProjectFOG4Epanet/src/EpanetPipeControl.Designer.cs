namespace FOG.Project.FOG4Epanet
{
    partial class EpanetPipeControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();

                var editorEvents = ObjectGroupFactory.Project.ConfigurationManager.Extension.Editor.EditorEvents;
                editorEvents.OnStartEditing -= OnStartEditing;
                editorEvents.OnStopEditing -= OnStopEditing;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EpanetPipeControl));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.nmToLevel = new FOG.Common.FogNumericControl(this.components);
            this.nmFromLevel = new FOG.Common.FogNumericControl(this.components);
            this.chcToManholeIDSelect = new System.Windows.Forms.CheckBox();
            this.chcFromManholeIDSelect = new System.Windows.Forms.CheckBox();
            this.bttToManholeIDFind = new System.Windows.Forms.Button();
            this.bttFromManholeIDFind = new System.Windows.Forms.Button();
            this.txtToManholeID = new System.Windows.Forms.TextBox();
            this.txtFromManholeID = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.bttPipeIDFind = new System.Windows.Forms.Button();
            this.txtPipeID = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.txtComment = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.cmbDataOriginSource = new FOG.Common.FOGDomainControl(this.components);
            this.label10 = new System.Windows.Forms.Label();
            this.cmbCategory = new FOG.Common.FOGDomainControl(this.components);
            this.nmInnerDiameter = new FOG.Common.FogNumericControl(this.components);
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.nmRoughnessCoefficient = new FOG.Common.FogNumericControl(this.components);
            this.bttCategoryEdit = new System.Windows.Forms.Button();
            this.tbc = new System.Windows.Forms.TabControl();
            this.tbpPipe = new System.Windows.Forms.TabPage();
            this.grpZoneData = new System.Windows.Forms.GroupBox();
            this.cmbDemandZone = new FOG.Common.FOGTableFieldControl(this.components);
            this.chcPressureZoneLock = new System.Windows.Forms.CheckBox();
            this.chcDemandZoneLock = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtPressureZone = new System.Windows.Forms.TextBox();
            this.grpCalibrationData = new System.Windows.Forms.GroupBox();
            this.nmCalibratedRoughnessCoefficient = new FOG.Common.FogNumericControl(this.components);
            this.label17 = new System.Windows.Forms.Label();
            this.nmCalibratedDiameter = new FOG.Common.FogNumericControl(this.components);
            this.label18 = new System.Windows.Forms.Label();
            this.grpWaterQuality = new System.Windows.Forms.GroupBox();
            this.nmWallCoefficient = new FOG.Common.FogNumericControl(this.components);
            this.label16 = new System.Windows.Forms.Label();
            this.nmBulkCoefficient = new FOG.Common.FogNumericControl(this.components);
            this.label15 = new System.Windows.Forms.Label();
            this.grpPipeIntoManhole = new System.Windows.Forms.GroupBox();
            this.grpPipeData = new System.Windows.Forms.GroupBox();
            this.chcAllocateDemand = new System.Windows.Forms.CheckBox();
            this.nmNominalDiameter = new FOG.Common.FogNumericControl(this.components);
            this.label26 = new System.Windows.Forms.Label();
            this.txtMaterial = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.nmToManholeElevation = new FOG.Common.FogNumericControl(this.components);
            this.label22 = new System.Windows.Forms.Label();
            this.nmFromManholeElevation = new FOG.Common.FogNumericControl(this.components);
            this.label24 = new System.Windows.Forms.Label();
            this.nmPipeYear = new FOG.Common.FogNumericControl(this.components);
            this.label33 = new System.Windows.Forms.Label();
            this.nmLossCoefficient = new FOG.Common.FogNumericControl(this.components);
            this.label21 = new System.Windows.Forms.Label();
            this.nmCalculatedLength = new FOG.Common.FogNumericControl(this.components);
            this.label20 = new System.Windows.Forms.Label();
            this.nmManualLength = new FOG.Common.FogNumericControl(this.components);
            this.label19 = new System.Windows.Forms.Label();
            this.tbpValve = new System.Windows.Forms.TabPage();
            this.pnValve = new System.Windows.Forms.Panel();
            this.label32 = new System.Windows.Forms.Label();
            this.cmbStatus = new FOG.Common.FOGDomainControl(this.components);
            this.label31 = new System.Windows.Forms.Label();
            this.cmbValveDataOriginSource = new FOG.Common.FOGDomainControl(this.components);
            this.label27 = new System.Windows.Forms.Label();
            this.txtValveComment = new System.Windows.Forms.TextBox();
            this.bttValveCreate = new System.Windows.Forms.Button();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.bttValveDelete = new System.Windows.Forms.Button();
            this.tbpResult = new System.Windows.Forms.TabPage();
            this.pnResult = new FOGEpanetObjectResultControl();
            this.lnkConvertToControlValve = new System.Windows.Forms.LinkLabel();
            this.lnkConvertToPump = new System.Windows.Forms.LinkLabel();
            this.bttConvertToPump = new System.Windows.Forms.Button();
            this.bttConvertToControlValve = new System.Windows.Forms.Button();
            this.label30 = new System.Windows.Forms.Label();
            this.tbc.SuspendLayout();
            this.tbpPipe.SuspendLayout();
            this.grpZoneData.SuspendLayout();
            this.grpCalibrationData.SuspendLayout();
            this.grpWaterQuality.SuspendLayout();
            this.grpPipeIntoManhole.SuspendLayout();
            this.grpPipeData.SuspendLayout();
            this.tbpValve.SuspendLayout();
            this.pnValve.SuspendLayout();
            this.tbpResult.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            // 
            // nmToLevel
            // 
            resources.ApplyResources(this.nmToLevel, "nmToLevel");
            this.nmToLevel.Max = double.MaxValue;
            this.nmToLevel.Min = double.MinValue;
            this.nmToLevel.Name = "nmToLevel";
            this.nmToLevel.Value = null;
            // 
            // nmFromLevel
            // 
            resources.ApplyResources(this.nmFromLevel, "nmFromLevel");
            this.nmFromLevel.Max = double.MaxValue;
            this.nmFromLevel.Min = double.MinValue;
            this.nmFromLevel.Name = "nmFromLevel";
            this.nmFromLevel.Value = null;
            // 
            // chcToManholeIDSelect
            // 
            resources.ApplyResources(this.chcToManholeIDSelect, "chcToManholeIDSelect");
            this.chcToManholeIDSelect.ImageList = this.imageList1;
            this.chcToManholeIDSelect.Name = "chcToManholeIDSelect";
            this.chcToManholeIDSelect.UseVisualStyleBackColor = true;
            // 
            // chcFromManholeIDSelect
            // 
            resources.ApplyResources(this.chcFromManholeIDSelect, "chcFromManholeIDSelect");
            this.chcFromManholeIDSelect.ImageList = this.imageList1;
            this.chcFromManholeIDSelect.Name = "chcFromManholeIDSelect";
            this.chcFromManholeIDSelect.UseVisualStyleBackColor = true;
            // 
            // bttToManholeIDFind
            // 
            resources.ApplyResources(this.bttToManholeIDFind, "bttToManholeIDFind");
            this.bttToManholeIDFind.ImageList = this.imageList1;
            this.bttToManholeIDFind.Name = "bttToManholeIDFind";
            this.bttToManholeIDFind.UseVisualStyleBackColor = true;
            // 
            // bttFromManholeIDFind
            // 
            resources.ApplyResources(this.bttFromManholeIDFind, "bttFromManholeIDFind");
            this.bttFromManholeIDFind.ImageList = this.imageList1;
            this.bttFromManholeIDFind.Name = "bttFromManholeIDFind";
            this.bttFromManholeIDFind.UseVisualStyleBackColor = true;
            // 
            // txtToManholeID
            // 
            resources.ApplyResources(this.txtToManholeID, "txtToManholeID");
            this.txtToManholeID.Name = "txtToManholeID";
            // 
            // txtFromManholeID
            // 
            resources.ApplyResources(this.txtFromManholeID, "txtFromManholeID");
            this.txtFromManholeID.Name = "txtFromManholeID";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // bttPipeIDFind
            // 
            resources.ApplyResources(this.bttPipeIDFind, "bttPipeIDFind");
            this.bttPipeIDFind.ImageList = this.imageList1;
            this.bttPipeIDFind.Name = "bttPipeIDFind";
            this.bttPipeIDFind.UseVisualStyleBackColor = true;
            // 
            // txtPipeID
            // 
            resources.ApplyResources(this.txtPipeID, "txtPipeID");
            this.txtPipeID.Name = "txtPipeID";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // txtComment
            // 
            resources.ApplyResources(this.txtComment, "txtComment");
            this.txtComment.Name = "txtComment";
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
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // cmbCategory
            // 
            this.cmbCategory.CanNullValue = false;
            this.cmbCategory.Domain = null;
            this.cmbCategory.DomainNamesFilter = null;
            this.cmbCategory.DomainValuesFilter = null;
            this.cmbCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbCategory, "cmbCategory");
            this.cmbCategory.FormattingEnabled = true;
            this.cmbCategory.MaxViewNames = 8;
            this.cmbCategory.Name = "cmbCategory";
            this.cmbCategory.SelectedDomainIndex = -1;
            this.cmbCategory.SelectedDomainName = null;
            this.cmbCategory.SelectedDomainValue = null;
            // 
            // nmInnerDiameter
            // 
            resources.ApplyResources(this.nmInnerDiameter, "nmInnerDiameter");
            this.nmInnerDiameter.Max = double.MaxValue;
            this.nmInnerDiameter.Min = double.MinValue;
            this.nmInnerDiameter.Name = "nmInnerDiameter";
            this.nmInnerDiameter.Value = null;
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // nmRoughnessCoefficient
            // 
            resources.ApplyResources(this.nmRoughnessCoefficient, "nmRoughnessCoefficient");
            this.nmRoughnessCoefficient.Max = double.MaxValue;
            this.nmRoughnessCoefficient.Min = double.MinValue;
            this.nmRoughnessCoefficient.Name = "nmRoughnessCoefficient";
            this.nmRoughnessCoefficient.Value = null;
            // 
            // bttCategoryEdit
            // 
            resources.ApplyResources(this.bttCategoryEdit, "bttCategoryEdit");
            this.bttCategoryEdit.Name = "bttCategoryEdit";
            this.bttCategoryEdit.UseVisualStyleBackColor = true;
            // 
            // tbc
            // 
            this.tbc.Controls.Add(this.tbpPipe);
            this.tbc.Controls.Add(this.tbpValve);
            this.tbc.Controls.Add(this.tbpResult);
            resources.ApplyResources(this.tbc, "tbc");
            this.tbc.Name = "tbc";
            this.tbc.SelectedIndex = 0;
            // 
            // tbpPipe
            // 
            this.tbpPipe.Controls.Add(this.grpZoneData);
            this.tbpPipe.Controls.Add(this.grpCalibrationData);
            this.tbpPipe.Controls.Add(this.grpWaterQuality);
            this.tbpPipe.Controls.Add(this.grpPipeIntoManhole);
            this.tbpPipe.Controls.Add(this.grpPipeData);
            resources.ApplyResources(this.tbpPipe, "tbpPipe");
            this.tbpPipe.Name = "tbpPipe";
            this.tbpPipe.UseVisualStyleBackColor = true;
            // 
            // grpZoneData
            // 
            this.grpZoneData.Controls.Add(this.cmbDemandZone);
            this.grpZoneData.Controls.Add(this.chcPressureZoneLock);
            this.grpZoneData.Controls.Add(this.chcDemandZoneLock);
            this.grpZoneData.Controls.Add(this.label9);
            this.grpZoneData.Controls.Add(this.label7);
            this.grpZoneData.Controls.Add(this.label4);
            this.grpZoneData.Controls.Add(this.txtPressureZone);
            resources.ApplyResources(this.grpZoneData, "grpZoneData");
            this.grpZoneData.Name = "grpZoneData";
            this.grpZoneData.TabStop = false;
            // 
            // cmbDemandZone
            // 
            this.cmbDemandZone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDemandZone.FormattingEnabled = true;
            resources.ApplyResources(this.cmbDemandZone, "cmbDemandZone");
            this.cmbDemandZone.Name = "cmbDemandZone";
            // 
            // chcPressureZoneLock
            // 
            resources.ApplyResources(this.chcPressureZoneLock, "chcPressureZoneLock");
            this.chcPressureZoneLock.Name = "chcPressureZoneLock";
            this.chcPressureZoneLock.UseVisualStyleBackColor = true;
            // 
            // chcDemandZoneLock
            // 
            resources.ApplyResources(this.chcDemandZoneLock, "chcDemandZoneLock");
            this.chcDemandZoneLock.Name = "chcDemandZoneLock";
            this.chcDemandZoneLock.UseVisualStyleBackColor = true;
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // txtPressureZone
            // 
            resources.ApplyResources(this.txtPressureZone, "txtPressureZone");
            this.txtPressureZone.Name = "txtPressureZone";
            // 
            // grpCalibrationData
            // 
            this.grpCalibrationData.Controls.Add(this.nmCalibratedRoughnessCoefficient);
            this.grpCalibrationData.Controls.Add(this.label17);
            this.grpCalibrationData.Controls.Add(this.nmCalibratedDiameter);
            this.grpCalibrationData.Controls.Add(this.label18);
            resources.ApplyResources(this.grpCalibrationData, "grpCalibrationData");
            this.grpCalibrationData.Name = "grpCalibrationData";
            this.grpCalibrationData.TabStop = false;
            // 
            // nmCalibratedRoughnessCoefficient
            // 
            resources.ApplyResources(this.nmCalibratedRoughnessCoefficient, "nmCalibratedRoughnessCoefficient");
            this.nmCalibratedRoughnessCoefficient.Max = double.MaxValue;
            this.nmCalibratedRoughnessCoefficient.Min = double.MinValue;
            this.nmCalibratedRoughnessCoefficient.Name = "nmCalibratedRoughnessCoefficient";
            this.nmCalibratedRoughnessCoefficient.Value = null;
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // nmCalibratedDiameter
            // 
            resources.ApplyResources(this.nmCalibratedDiameter, "nmCalibratedDiameter");
            this.nmCalibratedDiameter.Max = double.MaxValue;
            this.nmCalibratedDiameter.Min = double.MinValue;
            this.nmCalibratedDiameter.Name = "nmCalibratedDiameter";
            this.nmCalibratedDiameter.Value = null;
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // grpWaterQuality
            // 
            this.grpWaterQuality.Controls.Add(this.nmWallCoefficient);
            this.grpWaterQuality.Controls.Add(this.label16);
            this.grpWaterQuality.Controls.Add(this.nmBulkCoefficient);
            this.grpWaterQuality.Controls.Add(this.label15);
            resources.ApplyResources(this.grpWaterQuality, "grpWaterQuality");
            this.grpWaterQuality.Name = "grpWaterQuality";
            this.grpWaterQuality.TabStop = false;
            // 
            // nmWallCoefficient
            // 
            resources.ApplyResources(this.nmWallCoefficient, "nmWallCoefficient");
            this.nmWallCoefficient.Max = double.MaxValue;
            this.nmWallCoefficient.Min = double.MinValue;
            this.nmWallCoefficient.Name = "nmWallCoefficient";
            this.nmWallCoefficient.Value = null;
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // nmBulkCoefficient
            // 
            resources.ApplyResources(this.nmBulkCoefficient, "nmBulkCoefficient");
            this.nmBulkCoefficient.Max = double.MaxValue;
            this.nmBulkCoefficient.Min = double.MinValue;
            this.nmBulkCoefficient.Name = "nmBulkCoefficient";
            this.nmBulkCoefficient.Value = null;
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // grpPipeIntoManhole
            // 
            this.grpPipeIntoManhole.Controls.Add(this.nmFromLevel);
            this.grpPipeIntoManhole.Controls.Add(this.label5);
            this.grpPipeIntoManhole.Controls.Add(this.nmToLevel);
            this.grpPipeIntoManhole.Controls.Add(this.label6);
            resources.ApplyResources(this.grpPipeIntoManhole, "grpPipeIntoManhole");
            this.grpPipeIntoManhole.Name = "grpPipeIntoManhole";
            this.grpPipeIntoManhole.TabStop = false;
            // 
            // grpPipeData
            // 
            this.grpPipeData.Controls.Add(this.chcAllocateDemand);
            this.grpPipeData.Controls.Add(this.nmNominalDiameter);
            this.grpPipeData.Controls.Add(this.label26);
            this.grpPipeData.Controls.Add(this.txtMaterial);
            this.grpPipeData.Controls.Add(this.label25);
            this.grpPipeData.Controls.Add(this.nmToManholeElevation);
            this.grpPipeData.Controls.Add(this.label22);
            this.grpPipeData.Controls.Add(this.nmFromManholeElevation);
            this.grpPipeData.Controls.Add(this.label24);
            this.grpPipeData.Controls.Add(this.nmPipeYear);
            this.grpPipeData.Controls.Add(this.label33);
            this.grpPipeData.Controls.Add(this.nmLossCoefficient);
            this.grpPipeData.Controls.Add(this.label21);
            this.grpPipeData.Controls.Add(this.nmCalculatedLength);
            this.grpPipeData.Controls.Add(this.label20);
            this.grpPipeData.Controls.Add(this.nmManualLength);
            this.grpPipeData.Controls.Add(this.label19);
            this.grpPipeData.Controls.Add(this.chcToManholeIDSelect);
            this.grpPipeData.Controls.Add(this.txtFromManholeID);
            this.grpPipeData.Controls.Add(this.chcFromManholeIDSelect);
            this.grpPipeData.Controls.Add(this.label2);
            this.grpPipeData.Controls.Add(this.bttToManholeIDFind);
            this.grpPipeData.Controls.Add(this.label3);
            this.grpPipeData.Controls.Add(this.bttFromManholeIDFind);
            this.grpPipeData.Controls.Add(this.txtToManholeID);
            resources.ApplyResources(this.grpPipeData, "grpPipeData");
            this.grpPipeData.Name = "grpPipeData";
            this.grpPipeData.TabStop = false;
            // 
            // chcAllocateDemand
            // 
            resources.ApplyResources(this.chcAllocateDemand, "chcAllocateDemand");
            this.chcAllocateDemand.Name = "chcAllocateDemand";
            this.chcAllocateDemand.UseVisualStyleBackColor = true;
            // 
            // nmNominalDiameter
            // 
            resources.ApplyResources(this.nmNominalDiameter, "nmNominalDiameter");
            this.nmNominalDiameter.Max = double.MaxValue;
            this.nmNominalDiameter.Min = double.MinValue;
            this.nmNominalDiameter.Name = "nmNominalDiameter";
            this.nmNominalDiameter.Value = null;
            // 
            // label26
            // 
            resources.ApplyResources(this.label26, "label26");
            this.label26.Name = "label26";
            // 
            // txtMaterial
            // 
            resources.ApplyResources(this.txtMaterial, "txtMaterial");
            this.txtMaterial.Name = "txtMaterial";
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.Name = "label25";
            // 
            // nmToManholeElevation
            // 
            resources.ApplyResources(this.nmToManholeElevation, "nmToManholeElevation");
            this.nmToManholeElevation.Max = double.MaxValue;
            this.nmToManholeElevation.Min = double.MinValue;
            this.nmToManholeElevation.Name = "nmToManholeElevation";
            this.nmToManholeElevation.ReadOnly = true;
            this.nmToManholeElevation.Value = null;
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            // 
            // nmFromManholeElevation
            // 
            resources.ApplyResources(this.nmFromManholeElevation, "nmFromManholeElevation");
            this.nmFromManholeElevation.Max = double.MaxValue;
            this.nmFromManholeElevation.Min = double.MinValue;
            this.nmFromManholeElevation.Name = "nmFromManholeElevation";
            this.nmFromManholeElevation.ReadOnly = true;
            this.nmFromManholeElevation.Value = null;
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.Name = "label24";
            // 
            // nmPipeYear
            // 
            this.nmPipeYear.DataType = FOG.Common.FogNumericControl.NumericType.Int;
            resources.ApplyResources(this.nmPipeYear, "nmPipeYear");
            this.nmPipeYear.Max = int.MaxValue;
            this.nmPipeYear.Min = int.MinValue;
            this.nmPipeYear.Name = "nmPipeYear";
            this.nmPipeYear.Value = null;
            // 
            // label33
            // 
            resources.ApplyResources(this.label33, "label33");
            this.label33.Name = "label33";
            // 
            // nmLossCoefficient
            // 
            resources.ApplyResources(this.nmLossCoefficient, "nmLossCoefficient");
            this.nmLossCoefficient.Max = double.MaxValue;
            this.nmLossCoefficient.Min = double.MinValue;
            this.nmLossCoefficient.Name = "nmLossCoefficient";
            this.nmLossCoefficient.Value = null;
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // nmCalculatedLength
            // 
            resources.ApplyResources(this.nmCalculatedLength, "nmCalculatedLength");
            this.nmCalculatedLength.Max = double.MaxValue;
            this.nmCalculatedLength.Min = double.MinValue;
            this.nmCalculatedLength.Name = "nmCalculatedLength";
            this.nmCalculatedLength.ReadOnly = true;
            this.nmCalculatedLength.Value = null;
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // nmManualLength
            // 
            resources.ApplyResources(this.nmManualLength, "nmManualLength");
            this.nmManualLength.Max = double.MaxValue;
            this.nmManualLength.Min = double.MinValue;
            this.nmManualLength.Name = "nmManualLength";
            this.nmManualLength.Value = null;
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // tbpValve
            // 
            this.tbpValve.Controls.Add(this.pnValve);
            this.tbpValve.Controls.Add(this.bttValveCreate);
            this.tbpValve.Controls.Add(this.bttValveDelete);
            resources.ApplyResources(this.tbpValve, "tbpValve");
            this.tbpValve.Name = "tbpValve";
            this.tbpValve.UseVisualStyleBackColor = true;
            // 
            // pnValve
            // 
            this.pnValve.Controls.Add(this.label32);
            this.pnValve.Controls.Add(this.cmbStatus);
            this.pnValve.Controls.Add(this.label31);
            this.pnValve.Controls.Add(this.cmbValveDataOriginSource);
            this.pnValve.Controls.Add(this.label27);
            this.pnValve.Controls.Add(this.txtValveComment);
            resources.ApplyResources(this.pnValve, "pnValve");
            this.pnValve.Name = "pnValve";
            // 
            // label32
            // 
            resources.ApplyResources(this.label32, "label32");
            this.label32.Name = "label32";
            // 
            // cmbStatus
            // 
            this.cmbStatus.CanNullValue = false;
            this.cmbStatus.Domain = null;
            this.cmbStatus.DomainNamesFilter = null;
            this.cmbStatus.DomainValuesFilter = null;
            this.cmbStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStatus.FormattingEnabled = true;
            resources.ApplyResources(this.cmbStatus, "cmbStatus");
            this.cmbStatus.MaxViewNames = 8;
            this.cmbStatus.Name = "cmbStatus";
            this.cmbStatus.SelectedDomainIndex = -1;
            this.cmbStatus.SelectedDomainName = null;
            this.cmbStatus.SelectedDomainValue = null;
            // 
            // label31
            // 
            resources.ApplyResources(this.label31, "label31");
            this.label31.Name = "label31";
            // 
            // cmbValveDataOriginSource
            // 
            this.cmbValveDataOriginSource.CanNullValue = false;
            this.cmbValveDataOriginSource.Domain = null;
            this.cmbValveDataOriginSource.DomainNamesFilter = null;
            this.cmbValveDataOriginSource.DomainValuesFilter = null;
            this.cmbValveDataOriginSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbValveDataOriginSource.FormattingEnabled = true;
            resources.ApplyResources(this.cmbValveDataOriginSource, "cmbValveDataOriginSource");
            this.cmbValveDataOriginSource.MaxViewNames = 8;
            this.cmbValveDataOriginSource.Name = "cmbValveDataOriginSource";
            this.cmbValveDataOriginSource.SelectedDomainIndex = -1;
            this.cmbValveDataOriginSource.SelectedDomainName = null;
            this.cmbValveDataOriginSource.SelectedDomainValue = null;
            // 
            // label27
            // 
            resources.ApplyResources(this.label27, "label27");
            this.label27.Name = "label27";
            // 
            // txtValveComment
            // 
            resources.ApplyResources(this.txtValveComment, "txtValveComment");
            this.txtValveComment.Name = "txtValveComment";
            // 
            // bttValveCreate
            // 
            resources.ApplyResources(this.bttValveCreate, "bttValveCreate");
            this.bttValveCreate.ImageList = this.imageList2;
            this.bttValveCreate.Name = "bttValveCreate";
            this.bttValveCreate.UseVisualStyleBackColor = true;
            this.bttValveCreate.Click += new System.EventHandler(this.bttValveCreate_Click);
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "edit.png");
            this.imageList2.Images.SetKeyName(1, "delete.png");
            // 
            // bttValveDelete
            // 
            resources.ApplyResources(this.bttValveDelete, "bttValveDelete");
            this.bttValveDelete.ImageList = this.imageList2;
            this.bttValveDelete.Name = "bttValveDelete";
            this.bttValveDelete.UseVisualStyleBackColor = true;
            this.bttValveDelete.Click += new System.EventHandler(this.bttValveDelete_Click);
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
            // lnkConvertToControlValve
            // 
            resources.ApplyResources(this.lnkConvertToControlValve, "lnkConvertToControlValve");
            this.lnkConvertToControlValve.Name = "lnkConvertToControlValve";
            this.lnkConvertToControlValve.TabStop = true;
            this.lnkConvertToControlValve.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkConvertToControlValve_LinkClicked);
            // 
            // lnkConvertToPump
            // 
            resources.ApplyResources(this.lnkConvertToPump, "lnkConvertToPump");
            this.lnkConvertToPump.Name = "lnkConvertToPump";
            this.lnkConvertToPump.TabStop = true;
            this.lnkConvertToPump.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkConvertToPump_LinkClicked);
            // 
            // bttConvertToPump
            // 
            resources.ApplyResources(this.bttConvertToPump, "bttConvertToPump");
            this.bttConvertToPump.Name = "bttConvertToPump";
            this.bttConvertToPump.UseVisualStyleBackColor = true;
            this.bttConvertToPump.Click += new System.EventHandler(this.bttConvertToPump_Click);
            // 
            // bttConvertToControlValve
            // 
            resources.ApplyResources(this.bttConvertToControlValve, "bttConvertToControlValve");
            this.bttConvertToControlValve.Name = "bttConvertToControlValve";
            this.bttConvertToControlValve.UseVisualStyleBackColor = true;
            this.bttConvertToControlValve.Click += new System.EventHandler(this.bttConvertToControlValve_Click);
            // 
            // label30
            // 
            resources.ApplyResources(this.label30, "label30");
            this.label30.Name = "label30";
            // 
            // EpanetPipeControl
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.lnkConvertToControlValve);
            this.Controls.Add(this.lnkConvertToPump);
            this.Controls.Add(this.bttConvertToPump);
            this.Controls.Add(this.bttConvertToControlValve);
            this.Controls.Add(this.label30);
            this.Controls.Add(this.tbc);
            this.Controls.Add(this.bttCategoryEdit);
            this.Controls.Add(this.nmRoughnessCoefficient);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.nmInnerDiameter);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.cmbCategory);
            this.Controls.Add(this.label23);
            this.Controls.Add(this.cmbDataOriginSource);
            this.Controls.Add(this.txtComment);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.bttPipeIDFind);
            this.Controls.Add(this.txtPipeID);
            this.Controls.Add(this.label1);
            this.Name = "EpanetPipeControl";
            this.tbc.ResumeLayout(false);
            this.tbpPipe.ResumeLayout(false);
            this.grpZoneData.ResumeLayout(false);
            this.grpZoneData.PerformLayout();
            this.grpCalibrationData.ResumeLayout(false);
            this.grpCalibrationData.PerformLayout();
            this.grpWaterQuality.ResumeLayout(false);
            this.grpWaterQuality.PerformLayout();
            this.grpPipeIntoManhole.ResumeLayout(false);
            this.grpPipeIntoManhole.PerformLayout();
            this.grpPipeData.ResumeLayout(false);
            this.grpPipeData.PerformLayout();
            this.tbpValve.ResumeLayout(false);
            this.pnValve.ResumeLayout(false);
            this.pnValve.PerformLayout();
            this.tbpResult.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ImageList imageList1;
        private FOG.Common.FogNumericControl nmToLevel;
        private FOG.Common.FogNumericControl nmFromLevel;
        private System.Windows.Forms.CheckBox chcToManholeIDSelect;
        private System.Windows.Forms.CheckBox chcFromManholeIDSelect;
        private System.Windows.Forms.Button bttToManholeIDFind;
        private System.Windows.Forms.Button bttFromManholeIDFind;
        private System.Windows.Forms.TextBox txtToManholeID;
        private System.Windows.Forms.TextBox txtFromManholeID;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button bttPipeIDFind;
        private System.Windows.Forms.TextBox txtPipeID;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtComment;
        private System.Windows.Forms.Label label23;
        private FOG.Common.FOGDomainControl cmbDataOriginSource;
        private System.Windows.Forms.Label label10;
        private FOG.Common.FOGDomainControl cmbCategory;
        private FOG.Common.FogNumericControl nmInnerDiameter;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private FOG.Common.FogNumericControl nmRoughnessCoefficient;
        private System.Windows.Forms.Button bttCategoryEdit;
        private System.Windows.Forms.TabControl tbc;
        private System.Windows.Forms.TabPage tbpPipe;
        private System.Windows.Forms.TabPage tbpValve;
        private System.Windows.Forms.TabPage tbpResult;
        private System.Windows.Forms.LinkLabel lnkConvertToControlValve;
        private System.Windows.Forms.LinkLabel lnkConvertToPump;
        private System.Windows.Forms.Button bttConvertToPump;
        private System.Windows.Forms.Button bttConvertToControlValve;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.GroupBox grpPipeIntoManhole;
        private System.Windows.Forms.GroupBox grpPipeData;
        private System.Windows.Forms.GroupBox grpWaterQuality;
        private FOG.Common.FogNumericControl nmWallCoefficient;
        private System.Windows.Forms.Label label16;
        private FOG.Common.FogNumericControl nmBulkCoefficient;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.GroupBox grpCalibrationData;
        private FOG.Common.FogNumericControl nmCalibratedRoughnessCoefficient;
        private System.Windows.Forms.Label label17;
        private FOG.Common.FogNumericControl nmCalibratedDiameter;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.GroupBox grpZoneData;
        private System.Windows.Forms.CheckBox chcPressureZoneLock;
        private System.Windows.Forms.CheckBox chcDemandZoneLock;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label4;
        private FOG.Common.FogNumericControl nmLossCoefficient;
        private System.Windows.Forms.Label label21;
        private FOG.Common.FogNumericControl nmCalculatedLength;
        private System.Windows.Forms.Label label20;
        private FOG.Common.FogNumericControl nmManualLength;
        private System.Windows.Forms.Label label19;
        private FOG.Common.FogNumericControl nmToManholeElevation;
        private System.Windows.Forms.Label label22;
        private FOG.Common.FogNumericControl nmFromManholeElevation;
        private System.Windows.Forms.Label label24;
        private FOG.Common.FogNumericControl nmNominalDiameter;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.TextBox txtMaterial;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.CheckBox chcAllocateDemand;
        private System.Windows.Forms.Panel pnValve;
        private System.Windows.Forms.Button bttValveCreate;
        private System.Windows.Forms.Button bttValveDelete;
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.TextBox txtValveComment;
        private System.Windows.Forms.Label label31;
        private FOG.Common.FOGDomainControl cmbValveDataOriginSource;
        private System.Windows.Forms.Label label32;
        private FOG.Common.FOGDomainControl cmbStatus;
        private FOGEpanetObjectResultControl pnResult;
        private FOG.Common.FOGTableFieldControl cmbDemandZone;
        private FOG.Common.FogNumericControl nmPipeYear;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.TextBox txtPressureZone;
    }
}
