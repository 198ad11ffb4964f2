namespace FOG.GraphControls
{
    partial class ProfileOptionsDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && (m_tableRowsTabMediator != null))
            {
                m_tableRowsTabMediator.Dispose();
            }
            if (disposing && (m_curvesTabMediator != null))
            {
                m_curvesTabMediator.Dispose();
            }
            m_tableRowsTabMediator = null;
            m_curvesTabMediator = null;
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProfileOptionsDialog));
            this.tabSettings = new System.Windows.Forms.TabControl();
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.buttonSetDefaultOption = new System.Windows.Forms.Button();
            this.groupBoxEditorLPOptions = new System.Windows.Forms.GroupBox();
            this.btnDeleteOption = new System.Windows.Forms.Button();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.comboBoxEditorLPOptions = new System.Windows.Forms.ComboBox();
            this.btnRenameOption = new System.Windows.Forms.Button();
            this.btnAddOption = new System.Windows.Forms.Button();
            this.tabPageZoom = new System.Windows.Forms.TabPage();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.pnlDynamicScaling = new System.Windows.Forms.Panel();
            this.checkBoxFullExtentByY = new System.Windows.Forms.CheckBox();
            this.checkBoxFullExtentByX = new System.Windows.Forms.CheckBox();
            this.checkBoxRestrictFullExtent = new System.Windows.Forms.CheckBox();
            this.checkBoxRelationFactor = new System.Windows.Forms.CheckBox();
            this.numRelationFactor = new FOG.Common.FogNumericControl(this.components);
            this.rbDynamicScaling = new System.Windows.Forms.RadioButton();
            this.rbManualExtent = new System.Windows.Forms.RadioButton();
            this.pnlManualExtent = new System.Windows.Forms.Panel();
            this.txtMinX = new FOG.Common.FogNumericControl(this.components);
            this.txtMaxY = new FOG.Common.FogNumericControl(this.components);
            this.label7 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.txtMinY = new FOG.Common.FogNumericControl(this.components);
            this.label8 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.txtMaxX = new FOG.Common.FogNumericControl(this.components);
            this.tabPageAxisGrid = new System.Windows.Forms.TabPage();
            this.grbGridlines = new System.Windows.Forms.GroupBox();
            this.groupBoxVerticalGridlines = new System.Windows.Forms.GroupBox();
            this.panelCheckBoxGridlinesByY = new System.Windows.Forms.Panel();
            this.lineSettingGridlinesMajorByY = new FOG.GraphControls.Settings.LineSettingButton();
            this.lineSettingGridlinesMinorByY = new FOG.GraphControls.Settings.LineSettingButton();
            this.checkBoxMajorGridlinesByY = new System.Windows.Forms.CheckBox();
            this.checkBoxMinorGridlinesByY = new System.Windows.Forms.CheckBox();
            this.checkBoxGridlinesByY = new System.Windows.Forms.CheckBox();
            this.groupBoxHorizontalGridlines = new System.Windows.Forms.GroupBox();
            this.panelCheckBoxGridlinesByX = new System.Windows.Forms.Panel();
            this.checkBoxMajorGridlinesByX = new System.Windows.Forms.CheckBox();
            this.lineSettingGridlinesMinorByX = new FOG.GraphControls.Settings.LineSettingButton();
            this.checkBoxMinorGridlinesByX = new System.Windows.Forms.CheckBox();
            this.lineSettingGridlinesMajorByX = new FOG.GraphControls.Settings.LineSettingButton();
            this.checkBoxGridlinesByX = new System.Windows.Forms.CheckBox();
            this.grbAxis = new System.Windows.Forms.GroupBox();
            this.groupBoxHorizontalAxis = new System.Windows.Forms.GroupBox();
            this.panelCheckBoxShowHorizontalAxis = new System.Windows.Forms.Panel();
            this.checkBoxMajorMarksByX = new System.Windows.Forms.CheckBox();
            this.fontSettingsHorizontalAxis = new FOG.GraphControls.Settings.FontSettingControl();
            this.checkBoxUnitsByX = new System.Windows.Forms.CheckBox();
            this.checkBoxValuesByX = new System.Windows.Forms.CheckBox();
            this.checkBoxMinorMarksByX = new System.Windows.Forms.CheckBox();
            this.checkBoxShowHorizontalAxis = new System.Windows.Forms.CheckBox();
            this.groupBoxVerticalAxis = new System.Windows.Forms.GroupBox();
            this.panelCheckBoxShowVerticalAxis = new System.Windows.Forms.Panel();
            this.checkBoxMajorMarksByY = new System.Windows.Forms.CheckBox();
            this.fontSettingsVerticalAxis = new FOG.GraphControls.Settings.FontSettingControl();
            this.checkBoxMinorMarksByY = new System.Windows.Forms.CheckBox();
            this.checkBoxValuesByY = new System.Windows.Forms.CheckBox();
            this.checkBoxUnitsByY = new System.Windows.Forms.CheckBox();
            this.checkBoxShowVerticalAxis = new System.Windows.Forms.CheckBox();
            this.tabPageProfile = new System.Windows.Forms.TabPage();
            this.groupBoxMainArea = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.ctrlReferenceHeightLine = new FOG.GraphControls.Settings.LineSettingButton();
            this.SettingMainAreaNoValue = new FOG.GraphControls.Settings.OpacityAreaSettingButton();
            this.SettingMainAreaBackGround = new FOG.GraphControls.Settings.OpacityAreaSettingButton();
            this.checkBoxShowBackground = new System.Windows.Forms.CheckBox();
            this.checkBoxShowNoValueArea = new System.Windows.Forms.CheckBox();
            this.lblReferenceHeightLine = new System.Windows.Forms.Label();
            this.grbTerrain = new System.Windows.Forms.GroupBox();
            this.pnlTerrain = new System.Windows.Forms.TableLayoutPanel();
            this.rbtnTerrainLineAreaVisible = new System.Windows.Forms.RadioButton();
            this.rbtnTerrainGradientAreaVisible = new System.Windows.Forms.RadioButton();
            this.rbtnTerrainAreaVisible = new System.Windows.Forms.RadioButton();
            this.ButtonAreaTerrain = new FOG.GraphControls.Settings.OpacityAreaSettingButton();
            this.lineSettingMainAreaTerrainLine = new FOG.GraphControls.Settings.LineSettingButton();
            this.ButtonGradientTerrain = new FOG.GraphControls.Settings.GradientAreaSettingButton();
            this.checkBoxShowTerrain = new System.Windows.Forms.CheckBox();
            this.tabPageProfileObject = new System.Windows.Forms.TabPage();
            this.groupBoxModelObject = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.checkBoxShowPipe = new System.Windows.Forms.CheckBox();
            this.lineSettingRegulationObject = new FOG.GraphControls.Settings.LineSettingButton();
            this.areaSettingCrossingPipeObject = new FOG.GraphControls.Settings.AreaSettingButton();
            this.lineSettingWeirObject = new FOG.GraphControls.Settings.LineSettingButton();
            this.lineSettingPipeObject = new FOG.GraphControls.Settings.LineSettingButton();
            this.lineSettingPumpObject = new FOG.GraphControls.Settings.LineSettingButton();
            this.lineSettingSelectedManholeObject = new FOG.GraphControls.Settings.LineSettingButton();
            this.lineSettingChangedManholeObject = new FOG.GraphControls.Settings.LineSettingButton();
            this.lineSettingManholeObject = new FOG.GraphControls.Settings.LineSettingButton();
            this.checkBoxShowRegulation = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.checkBoxShowWeir = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.checkBoxShowPump = new System.Windows.Forms.CheckBox();
            this.checkBoxShowManhole = new System.Windows.Forms.CheckBox();
            this.checkBoxShowCrossingPipe = new System.Windows.Forms.CheckBox();
            this.lineSettingSelectedPipeObject = new FOG.GraphControls.Settings.LineSettingButton();
            this.lineSettingChangedPipeObject = new FOG.GraphControls.Settings.LineSettingButton();
            this.tabLegendLine = new System.Windows.Forms.TabPage();
            this.groupBoxLegendLineObjects = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.lineSettingLegendSelectPipe = new FOG.GraphControls.Settings.LineSettingButton();
            this.checkBoxShowRegulationLegend = new System.Windows.Forms.CheckBox();
            this.symbolSettingRegulationLegend = new FOG.GraphControls.Settings.SymbolSettingButton();
            this.symbolSettingSMLegend = new FOG.GraphControls.Settings.SymbolSettingButton();
            this.symbolSettingWeirLegend = new FOG.GraphControls.Settings.SymbolSettingButton();
            this.checkBoxShowWeirLegend = new System.Windows.Forms.CheckBox();
            this.lineSettingLegendPipe = new FOG.GraphControls.Settings.LineSettingButton();
            this.checkBoxShowPumpLegend = new System.Windows.Forms.CheckBox();
            this.symbolSettingPumpLegend = new FOG.GraphControls.Settings.SymbolSettingButton();
            this.symbolSettingManholeLegend = new FOG.GraphControls.Settings.SymbolSettingButton();
            this.symbolSettingCrossingPipeLegend = new FOG.GraphControls.Settings.SymbolSettingButton();
            this.checkBoxShowPipeLegend = new System.Windows.Forms.CheckBox();
            this.checkBoxShowManholeLegend = new System.Windows.Forms.CheckBox();
            this.checkBoxShowCrossingPipeLegend = new System.Windows.Forms.CheckBox();
            this.groupBoxLegendLineText = new System.Windows.Forms.GroupBox();
            this.checkBoxShowTextLegend = new System.Windows.Forms.CheckBox();
            this.textSettingLegend = new FOG.GraphControls.Settings.TextSettingButton();
            this.tabPageTable = new System.Windows.Forms.TabPage();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.checkBoxIsDrawTable = new System.Windows.Forms.CheckBox();
            this.cellSettingButton = new FOG.GraphControls.Settings.CellSettingButton();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.lvTableRows = new System.Windows.Forms.ListView();
            this.grbParameters = new System.Windows.Forms.GroupBox();
            this.numPrecision = new FOG.Common.FogNumericControl(this.components);
            this.numMaxTextSize = new FOG.Common.FogNumericControl(this.components);
            this.lblPrecision = new System.Windows.Forms.Label();
            this.lblMaxTextSize = new System.Windows.Forms.Label();
            this.btnTableSettingMoveDown = new System.Windows.Forms.Button();
            this.btnUnselectAllTableParams = new System.Windows.Forms.Button();
            this.btnSelectAllTableParams = new System.Windows.Forms.Button();
            this.btnTableSettingMoveUp = new System.Windows.Forms.Button();
            this.tabPageSimulation = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lvCurves = new System.Windows.Forms.ListView();
            this.btnUnselectAllCurves = new System.Windows.Forms.Button();
            this.btnSelectAllCurves = new System.Windows.Forms.Button();
            this.areaSettingLegendCurve = new FOG.GraphControls.Settings.OpacityAreaSettingButton();
            this.label3 = new System.Windows.Forms.Label();
            this.IsVisibleLegendCurveArea = new System.Windows.Forms.CheckBox();
            this.curveInfoSetting = new FOG.GraphControls.Settings.CurveInfoSettingControl();
            this.tabLayout = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.chkLayoutXScaling = new System.Windows.Forms.CheckBox();
            this.pnLayoutXScale = new System.Windows.Forms.Panel();
            this.label9 = new System.Windows.Forms.Label();
            this.txtLayoutXScale = new FOG.Common.FogNumericControl(this.components);
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.chkLayoutLinkToExtent = new System.Windows.Forms.CheckBox();
            this.chkLayoutLinkToData = new System.Windows.Forms.CheckBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.checkBox5 = new System.Windows.Forms.CheckBox();
            this.button21 = new System.Windows.Forms.Button();
            this.button22 = new System.Windows.Forms.Button();
            this.checkBox9 = new System.Windows.Forms.CheckBox();
            this.button23 = new System.Windows.Forms.Button();
            this.button24 = new System.Windows.Forms.Button();
            this.checkBox10 = new System.Windows.Forms.CheckBox();
            this.button25 = new System.Windows.Forms.Button();
            this.button26 = new System.Windows.Forms.Button();
            this.checkBox11 = new System.Windows.Forms.CheckBox();
            this.button27 = new System.Windows.Forms.Button();
            this.button28 = new System.Windows.Forms.Button();
            this.checkBox12 = new System.Windows.Forms.CheckBox();
            this.button29 = new System.Windows.Forms.Button();
            this.button30 = new System.Windows.Forms.Button();
            this.checkBox13 = new System.Windows.Forms.CheckBox();
            this.button31 = new System.Windows.Forms.Button();
            this.button32 = new System.Windows.Forms.Button();
            this.checkBox14 = new System.Windows.Forms.CheckBox();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.tabSettings.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.groupBoxEditorLPOptions.SuspendLayout();
            this.tabPageZoom.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.pnlDynamicScaling.SuspendLayout();
            this.pnlManualExtent.SuspendLayout();
            this.tabPageAxisGrid.SuspendLayout();
            this.grbGridlines.SuspendLayout();
            this.groupBoxVerticalGridlines.SuspendLayout();
            this.panelCheckBoxGridlinesByY.SuspendLayout();
            this.groupBoxHorizontalGridlines.SuspendLayout();
            this.panelCheckBoxGridlinesByX.SuspendLayout();
            this.grbAxis.SuspendLayout();
            this.groupBoxHorizontalAxis.SuspendLayout();
            this.panelCheckBoxShowHorizontalAxis.SuspendLayout();
            this.groupBoxVerticalAxis.SuspendLayout();
            this.panelCheckBoxShowVerticalAxis.SuspendLayout();
            this.tabPageProfile.SuspendLayout();
            this.groupBoxMainArea.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.grbTerrain.SuspendLayout();
            this.pnlTerrain.SuspendLayout();
            this.tabPageProfileObject.SuspendLayout();
            this.groupBoxModelObject.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tabLegendLine.SuspendLayout();
            this.groupBoxLegendLineObjects.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.groupBoxLegendLineText.SuspendLayout();
            this.tabPageTable.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.grbParameters.SuspendLayout();
            this.tabPageSimulation.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabLayout.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.pnLayoutXScale.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabSettings
            // 
            resources.ApplyResources(this.tabSettings, "tabSettings");
            this.tabSettings.Controls.Add(this.tabPageGeneral);
            this.tabSettings.Controls.Add(this.tabPageZoom);
            this.tabSettings.Controls.Add(this.tabPageAxisGrid);
            this.tabSettings.Controls.Add(this.tabPageProfile);
            this.tabSettings.Controls.Add(this.tabPageProfileObject);
            this.tabSettings.Controls.Add(this.tabLegendLine);
            this.tabSettings.Controls.Add(this.tabPageTable);
            this.tabSettings.Controls.Add(this.tabPageSimulation);
            this.tabSettings.Controls.Add(this.tabLayout);
            this.tabSettings.Name = "tabSettings";
            this.tabSettings.SelectedIndex = 0;
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.Controls.Add(this.buttonSetDefaultOption);
            this.tabPageGeneral.Controls.Add(this.groupBoxEditorLPOptions);
            resources.ApplyResources(this.tabPageGeneral, "tabPageGeneral");
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.Tag = "General";
            this.tabPageGeneral.UseVisualStyleBackColor = true;
            // 
            // buttonSetDefaultOption
            // 
            resources.ApplyResources(this.buttonSetDefaultOption, "buttonSetDefaultOption");
            this.buttonSetDefaultOption.Name = "buttonSetDefaultOption";
            this.buttonSetDefaultOption.UseVisualStyleBackColor = true;
            this.buttonSetDefaultOption.Click += new System.EventHandler(this.buttonSetDefaultOption_Click);
            // 
            // groupBoxEditorLPOptions
            // 
            resources.ApplyResources(this.groupBoxEditorLPOptions, "groupBoxEditorLPOptions");
            this.groupBoxEditorLPOptions.Controls.Add(this.btnDeleteOption);
            this.groupBoxEditorLPOptions.Controls.Add(this.comboBoxEditorLPOptions);
            this.groupBoxEditorLPOptions.Controls.Add(this.btnRenameOption);
            this.groupBoxEditorLPOptions.Controls.Add(this.btnAddOption);
            this.groupBoxEditorLPOptions.Name = "groupBoxEditorLPOptions";
            this.groupBoxEditorLPOptions.TabStop = false;
            // 
            // btnDeleteOption
            // 
            resources.ApplyResources(this.btnDeleteOption, "btnDeleteOption");
            this.btnDeleteOption.ImageList = this.imageList;
            this.btnDeleteOption.Name = "btnDeleteOption";
            this.btnDeleteOption.UseVisualStyleBackColor = true;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.imageList.Images.SetKeyName(0, "add.bmp");
            this.imageList.Images.SetKeyName(1, "delete.bmp");
            this.imageList.Images.SetKeyName(2, "movedown.bmp");
            this.imageList.Images.SetKeyName(3, "moveup.bmp");
            this.imageList.Images.SetKeyName(4, "rename.bmp");
            this.imageList.Images.SetKeyName(5, "select.bmp");
            this.imageList.Images.SetKeyName(6, "unselect.bmp");
            // 
            // comboBoxEditorLPOptions
            // 
            resources.ApplyResources(this.comboBoxEditorLPOptions, "comboBoxEditorLPOptions");
            this.comboBoxEditorLPOptions.FormattingEnabled = true;
            this.comboBoxEditorLPOptions.Items.AddRange(new object[] {
            resources.GetString("comboBoxEditorLPOptions.Items"),
            resources.GetString("comboBoxEditorLPOptions.Items1"),
            resources.GetString("comboBoxEditorLPOptions.Items2"),
            resources.GetString("comboBoxEditorLPOptions.Items3"),
            resources.GetString("comboBoxEditorLPOptions.Items4"),
            resources.GetString("comboBoxEditorLPOptions.Items5")});
            this.comboBoxEditorLPOptions.Name = "comboBoxEditorLPOptions";
            // 
            // btnRenameOption
            // 
            resources.ApplyResources(this.btnRenameOption, "btnRenameOption");
            this.btnRenameOption.ImageList = this.imageList;
            this.btnRenameOption.Name = "btnRenameOption";
            this.btnRenameOption.UseVisualStyleBackColor = true;
            // 
            // btnAddOption
            // 
            resources.ApplyResources(this.btnAddOption, "btnAddOption");
            this.btnAddOption.ImageList = this.imageList;
            this.btnAddOption.Name = "btnAddOption";
            this.btnAddOption.UseVisualStyleBackColor = true;
            // 
            // tabPageZoom
            // 
            this.tabPageZoom.Controls.Add(this.groupBox6);
            resources.ApplyResources(this.tabPageZoom, "tabPageZoom");
            this.tabPageZoom.Name = "tabPageZoom";
            this.tabPageZoom.UseVisualStyleBackColor = true;
            // 
            // groupBox6
            // 
            resources.ApplyResources(this.groupBox6, "groupBox6");
            this.groupBox6.Controls.Add(this.pnlDynamicScaling);
            this.groupBox6.Controls.Add(this.rbDynamicScaling);
            this.groupBox6.Controls.Add(this.rbManualExtent);
            this.groupBox6.Controls.Add(this.pnlManualExtent);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.TabStop = false;
            // 
            // pnlDynamicScaling
            // 
            this.pnlDynamicScaling.Controls.Add(this.checkBoxFullExtentByY);
            this.pnlDynamicScaling.Controls.Add(this.checkBoxFullExtentByX);
            this.pnlDynamicScaling.Controls.Add(this.checkBoxRestrictFullExtent);
            this.pnlDynamicScaling.Controls.Add(this.checkBoxRelationFactor);
            this.pnlDynamicScaling.Controls.Add(this.numRelationFactor);
            resources.ApplyResources(this.pnlDynamicScaling, "pnlDynamicScaling");
            this.pnlDynamicScaling.Name = "pnlDynamicScaling";
            // 
            // checkBoxFullExtentByY
            // 
            resources.ApplyResources(this.checkBoxFullExtentByY, "checkBoxFullExtentByY");
            this.checkBoxFullExtentByY.Name = "checkBoxFullExtentByY";
            this.checkBoxFullExtentByY.UseVisualStyleBackColor = true;
            this.checkBoxFullExtentByY.CheckedChanged += new System.EventHandler(this.checkBoxFullExtentByY_CheckedChanged);
            // 
            // checkBoxFullExtentByX
            // 
            resources.ApplyResources(this.checkBoxFullExtentByX, "checkBoxFullExtentByX");
            this.checkBoxFullExtentByX.Name = "checkBoxFullExtentByX";
            this.checkBoxFullExtentByX.UseVisualStyleBackColor = true;
            this.checkBoxFullExtentByX.CheckedChanged += new System.EventHandler(this.checkBoxFullExtentByX_CheckedChanged);
            // 
            // checkBoxRestrictFullExtent
            // 
            resources.ApplyResources(this.checkBoxRestrictFullExtent, "checkBoxRestrictFullExtent");
            this.checkBoxRestrictFullExtent.Name = "checkBoxRestrictFullExtent";
            this.checkBoxRestrictFullExtent.UseVisualStyleBackColor = true;
            // 
            // checkBoxRelationFactor
            // 
            resources.ApplyResources(this.checkBoxRelationFactor, "checkBoxRelationFactor");
            this.checkBoxRelationFactor.Name = "checkBoxRelationFactor";
            this.checkBoxRelationFactor.UseVisualStyleBackColor = true;
            this.checkBoxRelationFactor.CheckedChanged += new System.EventHandler(this.checkBoxRelationFactor_CheckedChanged);
            // 
            // numRelationFactor
            // 
            this.numRelationFactor.DataType = FOG.Common.FogNumericControl.NumericType.Integer;
            resources.ApplyResources(this.numRelationFactor, "numRelationFactor");
            this.numRelationFactor.Max = int.MaxValue;
            this.numRelationFactor.Min = int.MinValue;
            this.numRelationFactor.Name = "numRelationFactor";
            this.numRelationFactor.Precision = -1;
            this.numRelationFactor.Value = 10;
            // 
            // rbDynamicScaling
            // 
            resources.ApplyResources(this.rbDynamicScaling, "rbDynamicScaling");
            this.rbDynamicScaling.Checked = true;
            this.rbDynamicScaling.Name = "rbDynamicScaling";
            this.rbDynamicScaling.TabStop = true;
            this.rbDynamicScaling.UseVisualStyleBackColor = true;
            // 
            // rbManualExtent
            // 
            resources.ApplyResources(this.rbManualExtent, "rbManualExtent");
            this.rbManualExtent.Name = "rbManualExtent";
            this.rbManualExtent.UseVisualStyleBackColor = true;
            // 
            // pnlManualExtent
            // 
            this.pnlManualExtent.Controls.Add(this.txtMinX);
            this.pnlManualExtent.Controls.Add(this.txtMaxY);
            this.pnlManualExtent.Controls.Add(this.label7);
            this.pnlManualExtent.Controls.Add(this.label5);
            this.pnlManualExtent.Controls.Add(this.txtMinY);
            this.pnlManualExtent.Controls.Add(this.label8);
            this.pnlManualExtent.Controls.Add(this.label6);
            this.pnlManualExtent.Controls.Add(this.txtMaxX);
            resources.ApplyResources(this.pnlManualExtent, "pnlManualExtent");
            this.pnlManualExtent.Name = "pnlManualExtent";
            // 
            // txtMinX
            // 
            this.txtMinX.DataType = FOG.Common.FogNumericControl.NumericType.Float;
            resources.ApplyResources(this.txtMinX, "txtMinX");
            this.txtMinX.Max = 3.402823E+38F;
            this.txtMinX.Min = -3.402823E+38F;
            this.txtMinX.Name = "txtMinX";
            this.txtMinX.Precision = -1;
            this.txtMinX.Value = 0F;
            // 
            // txtMaxY
            // 
            this.txtMaxY.DataType = FOG.Common.FogNumericControl.NumericType.Float;
            resources.ApplyResources(this.txtMaxY, "txtMaxY");
            this.txtMaxY.Max = 3.402823E+38F;
            this.txtMaxY.Min = -3.402823E+38F;
            this.txtMaxY.Name = "txtMaxY";
            this.txtMaxY.Precision = -1;
            this.txtMaxY.Value = 100F;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // txtMinY
            // 
            this.txtMinY.DataType = FOG.Common.FogNumericControl.NumericType.Float;
            resources.ApplyResources(this.txtMinY, "txtMinY");
            this.txtMinY.Max = 3.402823E+38F;
            this.txtMinY.Min = -3.402823E+38F;
            this.txtMinY.Name = "txtMinY";
            this.txtMinY.Precision = -1;
            this.txtMinY.Value = 0F;
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // txtMaxX
            // 
            this.txtMaxX.DataType = FOG.Common.FogNumericControl.NumericType.Float;
            resources.ApplyResources(this.txtMaxX, "txtMaxX");
            this.txtMaxX.Max = 3.402823E+38F;
            this.txtMaxX.Min = -3.402823E+38F;
            this.txtMaxX.Name = "txtMaxX";
            this.txtMaxX.Precision = -1;
            this.txtMaxX.Value = 250F;
            // 
            // tabPageAxisGrid
            // 
            this.tabPageAxisGrid.Controls.Add(this.grbGridlines);
            this.tabPageAxisGrid.Controls.Add(this.grbAxis);
            resources.ApplyResources(this.tabPageAxisGrid, "tabPageAxisGrid");
            this.tabPageAxisGrid.Name = "tabPageAxisGrid";
            this.tabPageAxisGrid.UseVisualStyleBackColor = true;
            // 
            // grbGridlines
            // 
            resources.ApplyResources(this.grbGridlines, "grbGridlines");
            this.grbGridlines.Controls.Add(this.groupBoxVerticalGridlines);
            this.grbGridlines.Controls.Add(this.groupBoxHorizontalGridlines);
            this.grbGridlines.Name = "grbGridlines";
            this.grbGridlines.TabStop = false;
            // 
            // groupBoxVerticalGridlines
            // 
            resources.ApplyResources(this.groupBoxVerticalGridlines, "groupBoxVerticalGridlines");
            this.groupBoxVerticalGridlines.Controls.Add(this.panelCheckBoxGridlinesByY);
            this.groupBoxVerticalGridlines.Controls.Add(this.checkBoxGridlinesByY);
            this.groupBoxVerticalGridlines.Name = "groupBoxVerticalGridlines";
            this.groupBoxVerticalGridlines.TabStop = false;
            // 
            // panelCheckBoxGridlinesByY
            // 
            resources.ApplyResources(this.panelCheckBoxGridlinesByY, "panelCheckBoxGridlinesByY");
            this.panelCheckBoxGridlinesByY.Controls.Add(this.lineSettingGridlinesMajorByY);
            this.panelCheckBoxGridlinesByY.Controls.Add(this.lineSettingGridlinesMinorByY);
            this.panelCheckBoxGridlinesByY.Controls.Add(this.checkBoxMajorGridlinesByY);
            this.panelCheckBoxGridlinesByY.Controls.Add(this.checkBoxMinorGridlinesByY);
            this.panelCheckBoxGridlinesByY.Name = "panelCheckBoxGridlinesByY";
            // 
            // lineSettingGridlinesMajorByY
            // 
            resources.ApplyResources(this.lineSettingGridlinesMajorByY, "lineSettingGridlinesMajorByY");
            this.lineSettingGridlinesMajorByY.Color = System.Drawing.Color.Transparent;
            this.lineSettingGridlinesMajorByY.HelpFactory = null;
            this.lineSettingGridlinesMajorByY.Name = "lineSettingGridlinesMajorByY";
            this.lineSettingGridlinesMajorByY.SampleBackColor = System.Drawing.Color.White;
            this.lineSettingGridlinesMajorByY.UseVisualStyleBackColor = true;
            // 
            // lineSettingGridlinesMinorByY
            // 
            resources.ApplyResources(this.lineSettingGridlinesMinorByY, "lineSettingGridlinesMinorByY");
            this.lineSettingGridlinesMinorByY.Color = System.Drawing.Color.Transparent;
            this.lineSettingGridlinesMinorByY.HelpFactory = null;
            this.lineSettingGridlinesMinorByY.Name = "lineSettingGridlinesMinorByY";
            this.lineSettingGridlinesMinorByY.SampleBackColor = System.Drawing.Color.White;
            this.lineSettingGridlinesMinorByY.UseVisualStyleBackColor = true;
            // 
            // checkBoxMajorGridlinesByY
            // 
            resources.ApplyResources(this.checkBoxMajorGridlinesByY, "checkBoxMajorGridlinesByY");
            this.checkBoxMajorGridlinesByY.Name = "checkBoxMajorGridlinesByY";
            this.checkBoxMajorGridlinesByY.UseVisualStyleBackColor = true;
            // 
            // checkBoxMinorGridlinesByY
            // 
            resources.ApplyResources(this.checkBoxMinorGridlinesByY, "checkBoxMinorGridlinesByY");
            this.checkBoxMinorGridlinesByY.Name = "checkBoxMinorGridlinesByY";
            this.checkBoxMinorGridlinesByY.UseVisualStyleBackColor = true;
            // 
            // checkBoxGridlinesByY
            // 
            resources.ApplyResources(this.checkBoxGridlinesByY, "checkBoxGridlinesByY");
            this.checkBoxGridlinesByY.Name = "checkBoxGridlinesByY";
            this.checkBoxGridlinesByY.UseVisualStyleBackColor = true;
            // 
            // groupBoxHorizontalGridlines
            // 
            resources.ApplyResources(this.groupBoxHorizontalGridlines, "groupBoxHorizontalGridlines");
            this.groupBoxHorizontalGridlines.Controls.Add(this.panelCheckBoxGridlinesByX);
            this.groupBoxHorizontalGridlines.Controls.Add(this.checkBoxGridlinesByX);
            this.groupBoxHorizontalGridlines.Name = "groupBoxHorizontalGridlines";
            this.groupBoxHorizontalGridlines.TabStop = false;
            // 
            // panelCheckBoxGridlinesByX
            // 
            resources.ApplyResources(this.panelCheckBoxGridlinesByX, "panelCheckBoxGridlinesByX");
            this.panelCheckBoxGridlinesByX.Controls.Add(this.checkBoxMajorGridlinesByX);
            this.panelCheckBoxGridlinesByX.Controls.Add(this.lineSettingGridlinesMinorByX);
            this.panelCheckBoxGridlinesByX.Controls.Add(this.checkBoxMinorGridlinesByX);
            this.panelCheckBoxGridlinesByX.Controls.Add(this.lineSettingGridlinesMajorByX);
            this.panelCheckBoxGridlinesByX.Name = "panelCheckBoxGridlinesByX";
            // 
            // checkBoxMajorGridlinesByX
            // 
            resources.ApplyResources(this.checkBoxMajorGridlinesByX, "checkBoxMajorGridlinesByX");
            this.checkBoxMajorGridlinesByX.Name = "checkBoxMajorGridlinesByX";
            this.checkBoxMajorGridlinesByX.UseVisualStyleBackColor = true;
            // 
            // lineSettingGridlinesMinorByX
            // 
            resources.ApplyResources(this.lineSettingGridlinesMinorByX, "lineSettingGridlinesMinorByX");
            this.lineSettingGridlinesMinorByX.Color = System.Drawing.Color.Transparent;
            this.lineSettingGridlinesMinorByX.HelpFactory = null;
            this.lineSettingGridlinesMinorByX.Name = "lineSettingGridlinesMinorByX";
            this.lineSettingGridlinesMinorByX.SampleBackColor = System.Drawing.Color.White;
            this.lineSettingGridlinesMinorByX.UseVisualStyleBackColor = true;
            // 
            // checkBoxMinorGridlinesByX
            // 
            resources.ApplyResources(this.checkBoxMinorGridlinesByX, "checkBoxMinorGridlinesByX");
            this.checkBoxMinorGridlinesByX.Name = "checkBoxMinorGridlinesByX";
            this.checkBoxMinorGridlinesByX.UseVisualStyleBackColor = true;
            // 
            // lineSettingGridlinesMajorByX
            // 
            resources.ApplyResources(this.lineSettingGridlinesMajorByX, "lineSettingGridlinesMajorByX");
            this.lineSettingGridlinesMajorByX.Color = System.Drawing.Color.Transparent;
            this.lineSettingGridlinesMajorByX.HelpFactory = null;
            this.lineSettingGridlinesMajorByX.Name = "lineSettingGridlinesMajorByX";
            this.lineSettingGridlinesMajorByX.SampleBackColor = System.Drawing.Color.White;
            this.lineSettingGridlinesMajorByX.UseVisualStyleBackColor = true;
            // 
            // checkBoxGridlinesByX
            // 
            resources.ApplyResources(this.checkBoxGridlinesByX, "checkBoxGridlinesByX");
            this.checkBoxGridlinesByX.Name = "checkBoxGridlinesByX";
            this.checkBoxGridlinesByX.UseVisualStyleBackColor = true;
            // 
            // grbAxis
            // 
            resources.ApplyResources(this.grbAxis, "grbAxis");
            this.grbAxis.Controls.Add(this.groupBoxHorizontalAxis);
            this.grbAxis.Controls.Add(this.groupBoxVerticalAxis);
            this.grbAxis.Name = "grbAxis";
            this.grbAxis.TabStop = false;
            // 
            // groupBoxHorizontalAxis
            // 
            resources.ApplyResources(this.groupBoxHorizontalAxis, "groupBoxHorizontalAxis");
            this.groupBoxHorizontalAxis.Controls.Add(this.panelCheckBoxShowHorizontalAxis);
            this.groupBoxHorizontalAxis.Controls.Add(this.checkBoxShowHorizontalAxis);
            this.groupBoxHorizontalAxis.Name = "groupBoxHorizontalAxis";
            this.groupBoxHorizontalAxis.TabStop = false;
            // 
            // panelCheckBoxShowHorizontalAxis
            // 
            resources.ApplyResources(this.panelCheckBoxShowHorizontalAxis, "panelCheckBoxShowHorizontalAxis");
            this.panelCheckBoxShowHorizontalAxis.Controls.Add(this.checkBoxMajorMarksByX);
            this.panelCheckBoxShowHorizontalAxis.Controls.Add(this.fontSettingsHorizontalAxis);
            this.panelCheckBoxShowHorizontalAxis.Controls.Add(this.checkBoxUnitsByX);
            this.panelCheckBoxShowHorizontalAxis.Controls.Add(this.checkBoxValuesByX);
            this.panelCheckBoxShowHorizontalAxis.Controls.Add(this.checkBoxMinorMarksByX);
            this.panelCheckBoxShowHorizontalAxis.Name = "panelCheckBoxShowHorizontalAxis";
            // 
            // checkBoxMajorMarksByX
            // 
            resources.ApplyResources(this.checkBoxMajorMarksByX, "checkBoxMajorMarksByX");
            this.checkBoxMajorMarksByX.Name = "checkBoxMajorMarksByX";
            this.checkBoxMajorMarksByX.UseVisualStyleBackColor = true;
            // 
            // fontSettingsHorizontalAxis
            // 
            resources.ApplyResources(this.fontSettingsHorizontalAxis, "fontSettingsHorizontalAxis");
            this.fontSettingsHorizontalAxis.Font4Edit = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fontSettingsHorizontalAxis.Name = "fontSettingsHorizontalAxis";
            // 
            // checkBoxUnitsByX
            // 
            resources.ApplyResources(this.checkBoxUnitsByX, "checkBoxUnitsByX");
            this.checkBoxUnitsByX.Name = "checkBoxUnitsByX";
            this.checkBoxUnitsByX.UseVisualStyleBackColor = true;
            // 
            // checkBoxValuesByX
            // 
            resources.ApplyResources(this.checkBoxValuesByX, "checkBoxValuesByX");
            this.checkBoxValuesByX.Name = "checkBoxValuesByX";
            this.checkBoxValuesByX.UseVisualStyleBackColor = true;
            // 
            // checkBoxMinorMarksByX
            // 
            resources.ApplyResources(this.checkBoxMinorMarksByX, "checkBoxMinorMarksByX");
            this.checkBoxMinorMarksByX.Name = "checkBoxMinorMarksByX";
            this.checkBoxMinorMarksByX.UseVisualStyleBackColor = true;
            // 
            // checkBoxShowHorizontalAxis
            // 
            resources.ApplyResources(this.checkBoxShowHorizontalAxis, "checkBoxShowHorizontalAxis");
            this.checkBoxShowHorizontalAxis.Name = "checkBoxShowHorizontalAxis";
            this.checkBoxShowHorizontalAxis.UseVisualStyleBackColor = true;
            // 
            // groupBoxVerticalAxis
            // 
            resources.ApplyResources(this.groupBoxVerticalAxis, "groupBoxVerticalAxis");
            this.groupBoxVerticalAxis.Controls.Add(this.panelCheckBoxShowVerticalAxis);
            this.groupBoxVerticalAxis.Controls.Add(this.checkBoxShowVerticalAxis);
            this.groupBoxVerticalAxis.Name = "groupBoxVerticalAxis";
            this.groupBoxVerticalAxis.TabStop = false;
            // 
            // panelCheckBoxShowVerticalAxis
            // 
            resources.ApplyResources(this.panelCheckBoxShowVerticalAxis, "panelCheckBoxShowVerticalAxis");
            this.panelCheckBoxShowVerticalAxis.Controls.Add(this.checkBoxMajorMarksByY);
            this.panelCheckBoxShowVerticalAxis.Controls.Add(this.fontSettingsVerticalAxis);
            this.panelCheckBoxShowVerticalAxis.Controls.Add(this.checkBoxMinorMarksByY);
            this.panelCheckBoxShowVerticalAxis.Controls.Add(this.checkBoxValuesByY);
            this.panelCheckBoxShowVerticalAxis.Controls.Add(this.checkBoxUnitsByY);
            this.panelCheckBoxShowVerticalAxis.Name = "panelCheckBoxShowVerticalAxis";
            // 
            // checkBoxMajorMarksByY
            // 
            resources.ApplyResources(this.checkBoxMajorMarksByY, "checkBoxMajorMarksByY");
            this.checkBoxMajorMarksByY.Name = "checkBoxMajorMarksByY";
            this.checkBoxMajorMarksByY.UseVisualStyleBackColor = true;
            // 
            // fontSettingsVerticalAxis
            // 
            resources.ApplyResources(this.fontSettingsVerticalAxis, "fontSettingsVerticalAxis");
            this.fontSettingsVerticalAxis.Font4Edit = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fontSettingsVerticalAxis.Name = "fontSettingsVerticalAxis";
            // 
            // checkBoxMinorMarksByY
            // 
            resources.ApplyResources(this.checkBoxMinorMarksByY, "checkBoxMinorMarksByY");
            this.checkBoxMinorMarksByY.Name = "checkBoxMinorMarksByY";
            this.checkBoxMinorMarksByY.UseVisualStyleBackColor = true;
            // 
            // checkBoxValuesByY
            // 
            resources.ApplyResources(this.checkBoxValuesByY, "checkBoxValuesByY");
            this.checkBoxValuesByY.Name = "checkBoxValuesByY";
            this.checkBoxValuesByY.UseVisualStyleBackColor = true;
            // 
            // checkBoxUnitsByY
            // 
            resources.ApplyResources(this.checkBoxUnitsByY, "checkBoxUnitsByY");
            this.checkBoxUnitsByY.Name = "checkBoxUnitsByY";
            this.checkBoxUnitsByY.UseVisualStyleBackColor = true;
            // 
            // checkBoxShowVerticalAxis
            // 
            resources.ApplyResources(this.checkBoxShowVerticalAxis, "checkBoxShowVerticalAxis");
            this.checkBoxShowVerticalAxis.Name = "checkBoxShowVerticalAxis";
            this.checkBoxShowVerticalAxis.UseVisualStyleBackColor = true;
            // 
            // tabPageProfile
            // 
            this.tabPageProfile.Controls.Add(this.groupBoxMainArea);
            resources.ApplyResources(this.tabPageProfile, "tabPageProfile");
            this.tabPageProfile.Name = "tabPageProfile";
            this.tabPageProfile.UseVisualStyleBackColor = true;
            // 
            // groupBoxMainArea
            // 
            resources.ApplyResources(this.groupBoxMainArea, "groupBoxMainArea");
            this.groupBoxMainArea.Controls.Add(this.tableLayoutPanel2);
            this.groupBoxMainArea.Controls.Add(this.grbTerrain);
            this.groupBoxMainArea.Name = "groupBoxMainArea";
            this.groupBoxMainArea.TabStop = false;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.ctrlReferenceHeightLine, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this.SettingMainAreaNoValue, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.SettingMainAreaBackGround, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.checkBoxShowBackground, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.checkBoxShowNoValueArea, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblReferenceHeightLine, 2, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // ctrlReferenceHeightLine
            // 
            resources.ApplyResources(this.ctrlReferenceHeightLine, "ctrlReferenceHeightLine");
            this.ctrlReferenceHeightLine.Color = System.Drawing.Color.Transparent;
            this.ctrlReferenceHeightLine.HelpFactory = null;
            this.ctrlReferenceHeightLine.Name = "ctrlReferenceHeightLine";
            this.ctrlReferenceHeightLine.SampleBackColor = System.Drawing.Color.White;
            this.ctrlReferenceHeightLine.UseVisualStyleBackColor = true;
            // 
            // SettingMainAreaNoValue
            // 
            resources.ApplyResources(this.SettingMainAreaNoValue, "SettingMainAreaNoValue");
            this.SettingMainAreaNoValue.Color = System.Drawing.Color.Transparent;
            this.SettingMainAreaNoValue.HelpFactory = null;
            this.SettingMainAreaNoValue.Name = "SettingMainAreaNoValue";
            this.SettingMainAreaNoValue.SampleBackColor = System.Drawing.Color.White;
            this.SettingMainAreaNoValue.UseVisualStyleBackColor = true;
            // 
            // SettingMainAreaBackGround
            // 
            resources.ApplyResources(this.SettingMainAreaBackGround, "SettingMainAreaBackGround");
            this.SettingMainAreaBackGround.Color = System.Drawing.Color.Transparent;
            this.SettingMainAreaBackGround.HelpFactory = null;
            this.SettingMainAreaBackGround.Name = "SettingMainAreaBackGround";
            this.SettingMainAreaBackGround.SampleBackColor = System.Drawing.Color.White;
            this.SettingMainAreaBackGround.UseVisualStyleBackColor = true;
            // 
            // checkBoxShowBackground
            // 
            resources.ApplyResources(this.checkBoxShowBackground, "checkBoxShowBackground");
            this.checkBoxShowBackground.Checked = true;
            this.checkBoxShowBackground.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxShowBackground.Name = "checkBoxShowBackground";
            this.checkBoxShowBackground.UseVisualStyleBackColor = true;
            // 
            // checkBoxShowNoValueArea
            // 
            resources.ApplyResources(this.checkBoxShowNoValueArea, "checkBoxShowNoValueArea");
            this.checkBoxShowNoValueArea.Checked = true;
            this.checkBoxShowNoValueArea.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxShowNoValueArea.Name = "checkBoxShowNoValueArea";
            this.checkBoxShowNoValueArea.UseVisualStyleBackColor = true;
            // 
            // lblReferenceHeightLine
            // 
            resources.ApplyResources(this.lblReferenceHeightLine, "lblReferenceHeightLine");
            this.lblReferenceHeightLine.Name = "lblReferenceHeightLine";
            // 
            // grbTerrain
            // 
            resources.ApplyResources(this.grbTerrain, "grbTerrain");
            this.grbTerrain.Controls.Add(this.pnlTerrain);
            this.grbTerrain.Controls.Add(this.checkBoxShowTerrain);
            this.grbTerrain.Name = "grbTerrain";
            this.grbTerrain.TabStop = false;
            // 
            // pnlTerrain
            // 
            resources.ApplyResources(this.pnlTerrain, "pnlTerrain");
            this.pnlTerrain.Controls.Add(this.rbtnTerrainLineAreaVisible, 2, 0);
            this.pnlTerrain.Controls.Add(this.rbtnTerrainGradientAreaVisible, 1, 0);
            this.pnlTerrain.Controls.Add(this.rbtnTerrainAreaVisible, 0, 0);
            this.pnlTerrain.Controls.Add(this.ButtonAreaTerrain, 0, 1);
            this.pnlTerrain.Controls.Add(this.lineSettingMainAreaTerrainLine, 2, 1);
            this.pnlTerrain.Controls.Add(this.ButtonGradientTerrain, 1, 1);
            this.pnlTerrain.Name = "pnlTerrain";
            // 
            // rbtnTerrainLineAreaVisible
            // 
            resources.ApplyResources(this.rbtnTerrainLineAreaVisible, "rbtnTerrainLineAreaVisible");
            this.rbtnTerrainLineAreaVisible.Name = "rbtnTerrainLineAreaVisible";
            this.rbtnTerrainLineAreaVisible.TabStop = true;
            this.rbtnTerrainLineAreaVisible.UseVisualStyleBackColor = true;
            this.rbtnTerrainLineAreaVisible.CheckedChanged += new System.EventHandler(this.rbtnTerrainLineAreaVisible_CheckedChanged);
            // 
            // rbtnTerrainGradientAreaVisible
            // 
            resources.ApplyResources(this.rbtnTerrainGradientAreaVisible, "rbtnTerrainGradientAreaVisible");
            this.rbtnTerrainGradientAreaVisible.Name = "rbtnTerrainGradientAreaVisible";
            this.rbtnTerrainGradientAreaVisible.TabStop = true;
            this.rbtnTerrainGradientAreaVisible.UseVisualStyleBackColor = true;
            this.rbtnTerrainGradientAreaVisible.CheckedChanged += new System.EventHandler(this.rbtnTerrainGradientAreaVisible_CheckedChanged);
            // 
            // rbtnTerrainAreaVisible
            // 
            resources.ApplyResources(this.rbtnTerrainAreaVisible, "rbtnTerrainAreaVisible");
            this.rbtnTerrainAreaVisible.Name = "rbtnTerrainAreaVisible";
            this.rbtnTerrainAreaVisible.TabStop = true;
            this.rbtnTerrainAreaVisible.UseVisualStyleBackColor = true;
            this.rbtnTerrainAreaVisible.CheckedChanged += new System.EventHandler(this.rbtnTerrainAreaVisible_CheckedChanged);
            // 
            // ButtonAreaTerrain
            // 
            resources.ApplyResources(this.ButtonAreaTerrain, "ButtonAreaTerrain");
            this.ButtonAreaTerrain.Color = System.Drawing.Color.Transparent;
            this.ButtonAreaTerrain.HelpFactory = null;
            this.ButtonAreaTerrain.Name = "ButtonAreaTerrain";
            this.ButtonAreaTerrain.SampleBackColor = System.Drawing.Color.White;
            this.ButtonAreaTerrain.UseVisualStyleBackColor = true;
            // 
            // lineSettingMainAreaTerrainLine
            // 
            resources.ApplyResources(this.lineSettingMainAreaTerrainLine, "lineSettingMainAreaTerrainLine");
            this.lineSettingMainAreaTerrainLine.Color = System.Drawing.Color.Transparent;
            this.lineSettingMainAreaTerrainLine.HelpFactory = null;
            this.lineSettingMainAreaTerrainLine.Name = "lineSettingMainAreaTerrainLine";
            this.lineSettingMainAreaTerrainLine.SampleBackColor = System.Drawing.Color.White;
            this.lineSettingMainAreaTerrainLine.UseVisualStyleBackColor = true;
            // 
            // ButtonGradientTerrain
            // 
            resources.ApplyResources(this.ButtonGradientTerrain, "ButtonGradientTerrain");
            this.ButtonGradientTerrain.Color = System.Drawing.Color.Transparent;
            this.ButtonGradientTerrain.HelpFactory = null;
            this.ButtonGradientTerrain.Name = "ButtonGradientTerrain";
            this.ButtonGradientTerrain.SampleBackColor = System.Drawing.Color.White;
            this.ButtonGradientTerrain.UseVisualStyleBackColor = true;
            // 
            // checkBoxShowTerrain
            // 
            resources.ApplyResources(this.checkBoxShowTerrain, "checkBoxShowTerrain");
            this.checkBoxShowTerrain.Checked = true;
            this.checkBoxShowTerrain.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxShowTerrain.Name = "checkBoxShowTerrain";
            this.checkBoxShowTerrain.UseVisualStyleBackColor = true;
            // 
            // tabPageProfileObject
            // 
            this.tabPageProfileObject.Controls.Add(this.groupBoxModelObject);
            resources.ApplyResources(this.tabPageProfileObject, "tabPageProfileObject");
            this.tabPageProfileObject.Name = "tabPageProfileObject";
            this.tabPageProfileObject.UseVisualStyleBackColor = true;
            // 
            // groupBoxModelObject
            // 
            resources.ApplyResources(this.groupBoxModelObject, "groupBoxModelObject");
            this.groupBoxModelObject.Controls.Add(this.tableLayoutPanel1);
            this.groupBoxModelObject.Name = "groupBoxModelObject";
            this.groupBoxModelObject.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.checkBoxShowPipe, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lineSettingRegulationObject, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.areaSettingCrossingPipeObject, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.lineSettingWeirObject, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.lineSettingPipeObject, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lineSettingPumpObject, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.lineSettingSelectedManholeObject, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.lineSettingChangedManholeObject, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.lineSettingManholeObject, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxShowRegulation, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.label2, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxShowWeir, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.label10, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxShowPump, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxShowManhole, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxShowCrossingPipe, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.lineSettingSelectedPipeObject, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.lineSettingChangedPipeObject, 3, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // checkBoxShowPipe
            // 
            resources.ApplyResources(this.checkBoxShowPipe, "checkBoxShowPipe");
            this.checkBoxShowPipe.Checked = true;
            this.checkBoxShowPipe.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxShowPipe.Name = "checkBoxShowPipe";
            this.checkBoxShowPipe.UseVisualStyleBackColor = true;
            // 
            // lineSettingRegulationObject
            // 
            resources.ApplyResources(this.lineSettingRegulationObject, "lineSettingRegulationObject");
            this.lineSettingRegulationObject.Color = System.Drawing.Color.Transparent;
            this.lineSettingRegulationObject.HelpFactory = null;
            this.lineSettingRegulationObject.Name = "lineSettingRegulationObject";
            this.lineSettingRegulationObject.SampleBackColor = System.Drawing.Color.White;
            this.lineSettingRegulationObject.UseVisualStyleBackColor = true;
            // 
            // areaSettingCrossingPipeObject
            // 
            resources.ApplyResources(this.areaSettingCrossingPipeObject, "areaSettingCrossingPipeObject");
            this.areaSettingCrossingPipeObject.Color = System.Drawing.Color.Transparent;
            this.areaSettingCrossingPipeObject.HelpFactory = null;
            this.areaSettingCrossingPipeObject.Name = "areaSettingCrossingPipeObject";
            this.areaSettingCrossingPipeObject.SampleBackColor = System.Drawing.Color.White;
            this.areaSettingCrossingPipeObject.UseVisualStyleBackColor = true;
            // 
            // lineSettingWeirObject
            // 
            resources.ApplyResources(this.lineSettingWeirObject, "lineSettingWeirObject");
            this.lineSettingWeirObject.Color = System.Drawing.Color.Transparent;
            this.lineSettingWeirObject.HelpFactory = null;
            this.lineSettingWeirObject.Name = "lineSettingWeirObject";
            this.lineSettingWeirObject.SampleBackColor = System.Drawing.Color.White;
            this.lineSettingWeirObject.UseVisualStyleBackColor = true;
            // 
            // lineSettingPipeObject
            // 
            resources.ApplyResources(this.lineSettingPipeObject, "lineSettingPipeObject");
            this.lineSettingPipeObject.Color = System.Drawing.Color.Transparent;
            this.lineSettingPipeObject.HelpFactory = null;
            this.lineSettingPipeObject.Name = "lineSettingPipeObject";
            this.lineSettingPipeObject.SampleBackColor = System.Drawing.Color.White;
            this.lineSettingPipeObject.UseVisualStyleBackColor = true;
            // 
            // lineSettingPumpObject
            // 
            resources.ApplyResources(this.lineSettingPumpObject, "lineSettingPumpObject");
            this.lineSettingPumpObject.Color = System.Drawing.Color.Transparent;
            this.lineSettingPumpObject.HelpFactory = null;
            this.lineSettingPumpObject.Name = "lineSettingPumpObject";
            this.lineSettingPumpObject.SampleBackColor = System.Drawing.Color.White;
            this.lineSettingPumpObject.UseVisualStyleBackColor = true;
            // 
            // lineSettingSelectedManholeObject
            // 
            resources.ApplyResources(this.lineSettingSelectedManholeObject, "lineSettingSelectedManholeObject");
            this.lineSettingSelectedManholeObject.Color = System.Drawing.Color.Transparent;
            this.lineSettingSelectedManholeObject.HelpFactory = null;
            this.lineSettingSelectedManholeObject.Name = "lineSettingSelectedManholeObject";
            this.lineSettingSelectedManholeObject.SampleBackColor = System.Drawing.Color.White;
            this.lineSettingSelectedManholeObject.UseVisualStyleBackColor = true;
            // 
            // lineSettingChangedManholeObject
            // 
            resources.ApplyResources(this.lineSettingChangedManholeObject, "lineSettingChangedManholeObject");
            this.lineSettingChangedManholeObject.Color = System.Drawing.Color.Transparent;
            this.lineSettingChangedManholeObject.HelpFactory = null;
            this.lineSettingChangedManholeObject.Name = "lineSettingChangedManholeObject";
            this.lineSettingChangedManholeObject.SampleBackColor = System.Drawing.Color.White;
            this.lineSettingChangedManholeObject.UseVisualStyleBackColor = true;
            // 
            // lineSettingManholeObject
            // 
            resources.ApplyResources(this.lineSettingManholeObject, "lineSettingManholeObject");
            this.lineSettingManholeObject.Color = System.Drawing.Color.Transparent;
            this.lineSettingManholeObject.HelpFactory = null;
            this.lineSettingManholeObject.Name = "lineSettingManholeObject";
            this.lineSettingManholeObject.SampleBackColor = System.Drawing.Color.White;
            this.lineSettingManholeObject.UseVisualStyleBackColor = true;
            // 
            // checkBoxShowRegulation
            // 
            resources.ApplyResources(this.checkBoxShowRegulation, "checkBoxShowRegulation");
            this.checkBoxShowRegulation.Checked = true;
            this.checkBoxShowRegulation.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxShowRegulation.Name = "checkBoxShowRegulation";
            this.checkBoxShowRegulation.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // checkBoxShowWeir
            // 
            resources.ApplyResources(this.checkBoxShowWeir, "checkBoxShowWeir");
            this.checkBoxShowWeir.Checked = true;
            this.checkBoxShowWeir.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxShowWeir.Name = "checkBoxShowWeir";
            this.checkBoxShowWeir.UseVisualStyleBackColor = true;
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // checkBoxShowPump
            // 
            resources.ApplyResources(this.checkBoxShowPump, "checkBoxShowPump");
            this.checkBoxShowPump.Checked = true;
            this.checkBoxShowPump.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxShowPump.Name = "checkBoxShowPump";
            this.checkBoxShowPump.UseVisualStyleBackColor = true;
            // 
            // checkBoxShowManhole
            // 
            resources.ApplyResources(this.checkBoxShowManhole, "checkBoxShowManhole");
            this.checkBoxShowManhole.Checked = true;
            this.checkBoxShowManhole.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxShowManhole.Name = "checkBoxShowManhole";
            this.checkBoxShowManhole.UseVisualStyleBackColor = true;
            // 
            // checkBoxShowCrossingPipe
            // 
            resources.ApplyResources(this.checkBoxShowCrossingPipe, "checkBoxShowCrossingPipe");
            this.checkBoxShowCrossingPipe.Checked = true;
            this.checkBoxShowCrossingPipe.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxShowCrossingPipe.Name = "checkBoxShowCrossingPipe";
            this.checkBoxShowCrossingPipe.UseVisualStyleBackColor = true;
            // 
            // lineSettingSelectedPipeObject
            // 
            resources.ApplyResources(this.lineSettingSelectedPipeObject, "lineSettingSelectedPipeObject");
            this.lineSettingSelectedPipeObject.Color = System.Drawing.Color.Transparent;
            this.lineSettingSelectedPipeObject.HelpFactory = null;
            this.lineSettingSelectedPipeObject.Name = "lineSettingSelectedPipeObject";
            this.lineSettingSelectedPipeObject.SampleBackColor = System.Drawing.Color.White;
            this.lineSettingSelectedPipeObject.UseVisualStyleBackColor = true;
            // 
            // lineSettingChangedPipeObject
            // 
            resources.ApplyResources(this.lineSettingChangedPipeObject, "lineSettingChangedPipeObject");
            this.lineSettingChangedPipeObject.Color = System.Drawing.Color.Transparent;
            this.lineSettingChangedPipeObject.HelpFactory = null;
            this.lineSettingChangedPipeObject.Name = "lineSettingChangedPipeObject";
            this.lineSettingChangedPipeObject.SampleBackColor = System.Drawing.Color.White;
            this.lineSettingChangedPipeObject.UseVisualStyleBackColor = true;
            // 
            // tabLegendLine
            // 
            this.tabLegendLine.Controls.Add(this.groupBoxLegendLineObjects);
            resources.ApplyResources(this.tabLegendLine, "tabLegendLine");
            this.tabLegendLine.Name = "tabLegendLine";
            this.tabLegendLine.UseVisualStyleBackColor = true;
            // 
            // groupBoxLegendLineObjects
            // 
            resources.ApplyResources(this.groupBoxLegendLineObjects, "groupBoxLegendLineObjects");
            this.groupBoxLegendLineObjects.Controls.Add(this.tableLayoutPanel3);
            this.groupBoxLegendLineObjects.Controls.Add(this.groupBoxLegendLineText);
            this.groupBoxLegendLineObjects.Name = "groupBoxLegendLineObjects";
            this.groupBoxLegendLineObjects.TabStop = false;
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.label1, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.lineSettingLegendSelectPipe, 2, 1);
            this.tableLayoutPanel3.Controls.Add(this.checkBoxShowRegulationLegend, 0, 6);
            this.tableLayoutPanel3.Controls.Add(this.symbolSettingRegulationLegend, 1, 6);
            this.tableLayoutPanel3.Controls.Add(this.symbolSettingSMLegend, 2, 2);
            this.tableLayoutPanel3.Controls.Add(this.symbolSettingWeirLegend, 1, 5);
            this.tableLayoutPanel3.Controls.Add(this.checkBoxShowWeirLegend, 0, 5);
            this.tableLayoutPanel3.Controls.Add(this.lineSettingLegendPipe, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.checkBoxShowPumpLegend, 0, 4);
            this.tableLayoutPanel3.Controls.Add(this.symbolSettingPumpLegend, 1, 4);
            this.tableLayoutPanel3.Controls.Add(this.symbolSettingManholeLegend, 1, 2);
            this.tableLayoutPanel3.Controls.Add(this.symbolSettingCrossingPipeLegend, 1, 3);
            this.tableLayoutPanel3.Controls.Add(this.checkBoxShowPipeLegend, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.checkBoxShowManholeLegend, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.checkBoxShowCrossingPipeLegend, 0, 3);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lineSettingLegendSelectPipe
            // 
            resources.ApplyResources(this.lineSettingLegendSelectPipe, "lineSettingLegendSelectPipe");
            this.lineSettingLegendSelectPipe.Color = System.Drawing.Color.Transparent;
            this.lineSettingLegendSelectPipe.HelpFactory = null;
            this.lineSettingLegendSelectPipe.Name = "lineSettingLegendSelectPipe";
            this.lineSettingLegendSelectPipe.SampleBackColor = System.Drawing.Color.White;
            this.lineSettingLegendSelectPipe.UseVisualStyleBackColor = true;
            // 
            // checkBoxShowRegulationLegend
            // 
            resources.ApplyResources(this.checkBoxShowRegulationLegend, "checkBoxShowRegulationLegend");
            this.checkBoxShowRegulationLegend.Name = "checkBoxShowRegulationLegend";
            this.checkBoxShowRegulationLegend.UseVisualStyleBackColor = true;
            // 
            // symbolSettingRegulationLegend
            // 
            resources.ApplyResources(this.symbolSettingRegulationLegend, "symbolSettingRegulationLegend");
            this.symbolSettingRegulationLegend.Color = System.Drawing.Color.Transparent;
            this.symbolSettingRegulationLegend.HelpFactory = null;
            this.symbolSettingRegulationLegend.Name = "symbolSettingRegulationLegend";
            this.symbolSettingRegulationLegend.SampleBackColor = System.Drawing.Color.White;
            this.symbolSettingRegulationLegend.UseVisualStyleBackColor = true;
            // 
            // symbolSettingSMLegend
            // 
            resources.ApplyResources(this.symbolSettingSMLegend, "symbolSettingSMLegend");
            this.symbolSettingSMLegend.Color = System.Drawing.Color.Transparent;
            this.symbolSettingSMLegend.HelpFactory = null;
            this.symbolSettingSMLegend.Name = "symbolSettingSMLegend";
            this.symbolSettingSMLegend.SampleBackColor = System.Drawing.Color.White;
            this.symbolSettingSMLegend.UseVisualStyleBackColor = true;
            // 
            // symbolSettingWeirLegend
            // 
            resources.ApplyResources(this.symbolSettingWeirLegend, "symbolSettingWeirLegend");
            this.symbolSettingWeirLegend.Color = System.Drawing.Color.Transparent;
            this.symbolSettingWeirLegend.HelpFactory = null;
            this.symbolSettingWeirLegend.Name = "symbolSettingWeirLegend";
            this.symbolSettingWeirLegend.SampleBackColor = System.Drawing.Color.White;
            this.symbolSettingWeirLegend.UseVisualStyleBackColor = true;
            // 
            // checkBoxShowWeirLegend
            // 
            resources.ApplyResources(this.checkBoxShowWeirLegend, "checkBoxShowWeirLegend");
            this.checkBoxShowWeirLegend.Name = "checkBoxShowWeirLegend";
            this.checkBoxShowWeirLegend.UseVisualStyleBackColor = true;
            // 
            // lineSettingLegendPipe
            // 
            resources.ApplyResources(this.lineSettingLegendPipe, "lineSettingLegendPipe");
            this.lineSettingLegendPipe.Color = System.Drawing.Color.Transparent;
            this.lineSettingLegendPipe.HelpFactory = null;
            this.lineSettingLegendPipe.Name = "lineSettingLegendPipe";
            this.lineSettingLegendPipe.SampleBackColor = System.Drawing.Color.White;
            this.lineSettingLegendPipe.UseVisualStyleBackColor = true;
            // 
            // checkBoxShowPumpLegend
            // 
            resources.ApplyResources(this.checkBoxShowPumpLegend, "checkBoxShowPumpLegend");
            this.checkBoxShowPumpLegend.Name = "checkBoxShowPumpLegend";
            this.checkBoxShowPumpLegend.UseVisualStyleBackColor = true;
            // 
            // symbolSettingPumpLegend
            // 
            resources.ApplyResources(this.symbolSettingPumpLegend, "symbolSettingPumpLegend");
            this.symbolSettingPumpLegend.Color = System.Drawing.Color.Transparent;
            this.symbolSettingPumpLegend.HelpFactory = null;
            this.symbolSettingPumpLegend.Name = "symbolSettingPumpLegend";
            this.symbolSettingPumpLegend.SampleBackColor = System.Drawing.Color.White;
            this.symbolSettingPumpLegend.UseVisualStyleBackColor = true;
            // 
            // symbolSettingManholeLegend
            // 
            resources.ApplyResources(this.symbolSettingManholeLegend, "symbolSettingManholeLegend");
            this.symbolSettingManholeLegend.Color = System.Drawing.Color.Transparent;
            this.symbolSettingManholeLegend.HelpFactory = null;
            this.symbolSettingManholeLegend.Name = "symbolSettingManholeLegend";
            this.symbolSettingManholeLegend.SampleBackColor = System.Drawing.Color.White;
            this.symbolSettingManholeLegend.UseVisualStyleBackColor = true;
            // 
            // symbolSettingCrossingPipeLegend
            // 
            resources.ApplyResources(this.symbolSettingCrossingPipeLegend, "symbolSettingCrossingPipeLegend");
            this.symbolSettingCrossingPipeLegend.Color = System.Drawing.Color.Transparent;
            this.symbolSettingCrossingPipeLegend.HelpFactory = null;
            this.symbolSettingCrossingPipeLegend.Name = "symbolSettingCrossingPipeLegend";
            this.symbolSettingCrossingPipeLegend.SampleBackColor = System.Drawing.Color.White;
            this.symbolSettingCrossingPipeLegend.UseVisualStyleBackColor = true;
            // 
            // checkBoxShowPipeLegend
            // 
            resources.ApplyResources(this.checkBoxShowPipeLegend, "checkBoxShowPipeLegend");
            this.checkBoxShowPipeLegend.Checked = true;
            this.checkBoxShowPipeLegend.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxShowPipeLegend.Name = "checkBoxShowPipeLegend";
            this.checkBoxShowPipeLegend.UseVisualStyleBackColor = true;
            // 
            // checkBoxShowManholeLegend
            // 
            resources.ApplyResources(this.checkBoxShowManholeLegend, "checkBoxShowManholeLegend");
            this.checkBoxShowManholeLegend.Checked = true;
            this.checkBoxShowManholeLegend.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxShowManholeLegend.Name = "checkBoxShowManholeLegend";
            this.checkBoxShowManholeLegend.UseVisualStyleBackColor = true;
            // 
            // checkBoxShowCrossingPipeLegend
            // 
            resources.ApplyResources(this.checkBoxShowCrossingPipeLegend, "checkBoxShowCrossingPipeLegend");
            this.checkBoxShowCrossingPipeLegend.Checked = true;
            this.checkBoxShowCrossingPipeLegend.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxShowCrossingPipeLegend.Name = "checkBoxShowCrossingPipeLegend";
            this.checkBoxShowCrossingPipeLegend.UseVisualStyleBackColor = true;
            // 
            // groupBoxLegendLineText
            // 
            resources.ApplyResources(this.groupBoxLegendLineText, "groupBoxLegendLineText");
            this.groupBoxLegendLineText.Controls.Add(this.checkBoxShowTextLegend);
            this.groupBoxLegendLineText.Controls.Add(this.textSettingLegend);
            this.groupBoxLegendLineText.Name = "groupBoxLegendLineText";
            this.groupBoxLegendLineText.TabStop = false;
            // 
            // checkBoxShowTextLegend
            // 
            resources.ApplyResources(this.checkBoxShowTextLegend, "checkBoxShowTextLegend");
            this.checkBoxShowTextLegend.Name = "checkBoxShowTextLegend";
            this.checkBoxShowTextLegend.UseVisualStyleBackColor = true;
            // 
            // textSettingLegend
            // 
            this.textSettingLegend.Color = System.Drawing.Color.Transparent;
            this.textSettingLegend.HelpFactory = null;
            resources.ApplyResources(this.textSettingLegend, "textSettingLegend");
            this.textSettingLegend.Name = "textSettingLegend";
            this.textSettingLegend.SampleBackColor = System.Drawing.Color.White;
            this.textSettingLegend.UseVisualStyleBackColor = true;
            // 
            // tabPageTable
            // 
            this.tabPageTable.Controls.Add(this.groupBox7);
            this.tabPageTable.Controls.Add(this.groupBox4);
            resources.ApplyResources(this.tabPageTable, "tabPageTable");
            this.tabPageTable.Name = "tabPageTable";
            this.tabPageTable.UseVisualStyleBackColor = true;
            // 
            // groupBox7
            // 
            resources.ApplyResources(this.groupBox7, "groupBox7");
            this.groupBox7.Controls.Add(this.label4);
            this.groupBox7.Controls.Add(this.checkBoxIsDrawTable);
            this.groupBox7.Controls.Add(this.cellSettingButton);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.TabStop = false;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // checkBoxIsDrawTable
            // 
            resources.ApplyResources(this.checkBoxIsDrawTable, "checkBoxIsDrawTable");
            this.checkBoxIsDrawTable.Name = "checkBoxIsDrawTable";
            this.checkBoxIsDrawTable.UseVisualStyleBackColor = true;
            // 
            // cellSettingButton
            // 
            resources.ApplyResources(this.cellSettingButton, "cellSettingButton");
            this.cellSettingButton.Color = System.Drawing.Color.Transparent;
            this.cellSettingButton.HelpFactory = null;
            this.cellSettingButton.Name = "cellSettingButton";
            this.cellSettingButton.SampleBackColor = System.Drawing.Color.White;
            this.cellSettingButton.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Controls.Add(this.lvTableRows);
            this.groupBox4.Controls.Add(this.grbParameters);
            this.groupBox4.Controls.Add(this.btnTableSettingMoveDown);
            this.groupBox4.Controls.Add(this.btnUnselectAllTableParams);
            this.groupBox4.Controls.Add(this.btnSelectAllTableParams);
            this.groupBox4.Controls.Add(this.btnTableSettingMoveUp);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // lvTableRows
            // 
            resources.ApplyResources(this.lvTableRows, "lvTableRows");
            this.lvTableRows.CheckBoxes = true;
            this.lvTableRows.FullRowSelect = true;
            this.lvTableRows.HideSelection = false;
            this.lvTableRows.Name = "lvTableRows";
            this.lvTableRows.UseCompatibleStateImageBehavior = false;
            this.lvTableRows.View = System.Windows.Forms.View.List;
            // 
            // grbParameters
            // 
            resources.ApplyResources(this.grbParameters, "grbParameters");
            this.grbParameters.Controls.Add(this.numPrecision);
            this.grbParameters.Controls.Add(this.numMaxTextSize);
            this.grbParameters.Controls.Add(this.lblPrecision);
            this.grbParameters.Controls.Add(this.lblMaxTextSize);
            this.grbParameters.Name = "grbParameters";
            this.grbParameters.TabStop = false;
            // 
            // numPrecision
            // 
            resources.ApplyResources(this.numPrecision, "numPrecision");
            this.numPrecision.DataType = FOG.Common.FogNumericControl.NumericType.Integer;
            this.numPrecision.Max = int.MaxValue;
            this.numPrecision.Min = int.MinValue;
            this.numPrecision.Name = "numPrecision";
            this.numPrecision.Precision = -1;
            this.numPrecision.TabStop = false;
            this.numPrecision.Value = null;
            // 
            // numMaxTextSize
            // 
            resources.ApplyResources(this.numMaxTextSize, "numMaxTextSize");
            this.numMaxTextSize.DataType = FOG.Common.FogNumericControl.NumericType.Integer;
            this.numMaxTextSize.Max = int.MaxValue;
            this.numMaxTextSize.Min = int.MinValue;
            this.numMaxTextSize.Name = "numMaxTextSize";
            this.numMaxTextSize.Precision = -1;
            this.numMaxTextSize.TabStop = false;
            this.numMaxTextSize.Value = null;
            // 
            // lblPrecision
            // 
            resources.ApplyResources(this.lblPrecision, "lblPrecision");
            this.lblPrecision.Name = "lblPrecision";
            // 
            // lblMaxTextSize
            // 
            resources.ApplyResources(this.lblMaxTextSize, "lblMaxTextSize");
            this.lblMaxTextSize.Name = "lblMaxTextSize";
            // 
            // btnTableSettingMoveDown
            // 
            resources.ApplyResources(this.btnTableSettingMoveDown, "btnTableSettingMoveDown");
            this.btnTableSettingMoveDown.BackColor = System.Drawing.SystemColors.Control;
            this.btnTableSettingMoveDown.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnTableSettingMoveDown.FlatAppearance.BorderSize = 0;
            this.btnTableSettingMoveDown.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnTableSettingMoveDown.ImageList = this.imageList;
            this.btnTableSettingMoveDown.Name = "btnTableSettingMoveDown";
            this.btnTableSettingMoveDown.UseVisualStyleBackColor = true;
            // 
            // btnUnselectAllTableParams
            // 
            resources.ApplyResources(this.btnUnselectAllTableParams, "btnUnselectAllTableParams");
            this.btnUnselectAllTableParams.BackColor = System.Drawing.SystemColors.Control;
            this.btnUnselectAllTableParams.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnUnselectAllTableParams.FlatAppearance.BorderSize = 0;
            this.btnUnselectAllTableParams.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnUnselectAllTableParams.ImageList = this.imageList;
            this.btnUnselectAllTableParams.Name = "btnUnselectAllTableParams";
            this.btnUnselectAllTableParams.UseVisualStyleBackColor = true;
            // 
            // btnSelectAllTableParams
            // 
            resources.ApplyResources(this.btnSelectAllTableParams, "btnSelectAllTableParams");
            this.btnSelectAllTableParams.BackColor = System.Drawing.SystemColors.Control;
            this.btnSelectAllTableParams.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnSelectAllTableParams.FlatAppearance.BorderSize = 0;
            this.btnSelectAllTableParams.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnSelectAllTableParams.ImageList = this.imageList;
            this.btnSelectAllTableParams.Name = "btnSelectAllTableParams";
            this.btnSelectAllTableParams.UseVisualStyleBackColor = true;
            // 
            // btnTableSettingMoveUp
            // 
            resources.ApplyResources(this.btnTableSettingMoveUp, "btnTableSettingMoveUp");
            this.btnTableSettingMoveUp.BackColor = System.Drawing.SystemColors.Control;
            this.btnTableSettingMoveUp.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnTableSettingMoveUp.FlatAppearance.BorderSize = 0;
            this.btnTableSettingMoveUp.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnTableSettingMoveUp.ImageList = this.imageList;
            this.btnTableSettingMoveUp.Name = "btnTableSettingMoveUp";
            this.btnTableSettingMoveUp.UseVisualStyleBackColor = true;
            // 
            // tabPageSimulation
            // 
            this.tabPageSimulation.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.tabPageSimulation, "tabPageSimulation");
            this.tabPageSimulation.Name = "tabPageSimulation";
            this.tabPageSimulation.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.lvCurves);
            this.groupBox1.Controls.Add(this.btnUnselectAllCurves);
            this.groupBox1.Controls.Add(this.btnSelectAllCurves);
            this.groupBox1.Controls.Add(this.areaSettingLegendCurve);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.IsVisibleLegendCurveArea);
            this.groupBox1.Controls.Add(this.curveInfoSetting);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // lvCurves
            // 
            resources.ApplyResources(this.lvCurves, "lvCurves");
            this.lvCurves.CheckBoxes = true;
            this.lvCurves.FullRowSelect = true;
            this.lvCurves.HideSelection = false;
            this.lvCurves.Name = "lvCurves";
            this.lvCurves.UseCompatibleStateImageBehavior = false;
            this.lvCurves.View = System.Windows.Forms.View.List;
            // 
            // btnUnselectAllCurves
            // 
            resources.ApplyResources(this.btnUnselectAllCurves, "btnUnselectAllCurves");
            this.btnUnselectAllCurves.BackColor = System.Drawing.SystemColors.Control;
            this.btnUnselectAllCurves.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnUnselectAllCurves.FlatAppearance.BorderSize = 0;
            this.btnUnselectAllCurves.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnUnselectAllCurves.ImageList = this.imageList;
            this.btnUnselectAllCurves.Name = "btnUnselectAllCurves";
            this.btnUnselectAllCurves.UseVisualStyleBackColor = true;
            // 
            // btnSelectAllCurves
            // 
            resources.ApplyResources(this.btnSelectAllCurves, "btnSelectAllCurves");
            this.btnSelectAllCurves.BackColor = System.Drawing.SystemColors.Control;
            this.btnSelectAllCurves.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnSelectAllCurves.FlatAppearance.BorderSize = 0;
            this.btnSelectAllCurves.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnSelectAllCurves.ImageList = this.imageList;
            this.btnSelectAllCurves.Name = "btnSelectAllCurves";
            this.btnSelectAllCurves.UseVisualStyleBackColor = true;
            // 
            // areaSettingLegendCurve
            // 
            resources.ApplyResources(this.areaSettingLegendCurve, "areaSettingLegendCurve");
            this.areaSettingLegendCurve.Color = System.Drawing.Color.Transparent;
            this.areaSettingLegendCurve.HelpFactory = null;
            this.areaSettingLegendCurve.Name = "areaSettingLegendCurve";
            this.areaSettingLegendCurve.SampleBackColor = System.Drawing.Color.White;
            this.areaSettingLegendCurve.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // IsVisibleLegendCurveArea
            // 
            resources.ApplyResources(this.IsVisibleLegendCurveArea, "IsVisibleLegendCurveArea");
            this.IsVisibleLegendCurveArea.Name = "IsVisibleLegendCurveArea";
            this.IsVisibleLegendCurveArea.UseVisualStyleBackColor = true;
            // 
            // curveInfoSetting
            // 
            resources.ApplyResources(this.curveInfoSetting, "curveInfoSetting");
            this.curveInfoSetting.Name = "curveInfoSetting";
            // 
            // tabLayout
            // 
            this.tabLayout.Controls.Add(this.groupBox3);
            this.tabLayout.Controls.Add(this.groupBox2);
            resources.ApplyResources(this.tabLayout, "tabLayout");
            this.tabLayout.Name = "tabLayout";
            this.tabLayout.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.chkLayoutXScaling);
            this.groupBox3.Controls.Add(this.pnLayoutXScale);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // chkLayoutXScaling
            // 
            resources.ApplyResources(this.chkLayoutXScaling, "chkLayoutXScaling");
            this.chkLayoutXScaling.Name = "chkLayoutXScaling";
            this.chkLayoutXScaling.UseVisualStyleBackColor = true;
            // 
            // pnLayoutXScale
            // 
            this.pnLayoutXScale.Controls.Add(this.label9);
            this.pnLayoutXScale.Controls.Add(this.txtLayoutXScale);
            resources.ApplyResources(this.pnLayoutXScale, "pnLayoutXScale");
            this.pnLayoutXScale.Name = "pnLayoutXScale";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // txtLayoutXScale
            // 
            resources.ApplyResources(this.txtLayoutXScale, "txtLayoutXScale");
            this.txtLayoutXScale.Max = double.MaxValue;
            this.txtLayoutXScale.Min = double.MinValue;
            this.txtLayoutXScale.Name = "txtLayoutXScale";
            this.txtLayoutXScale.Precision = -1;
            this.txtLayoutXScale.Value = null;
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.chkLayoutLinkToExtent);
            this.groupBox2.Controls.Add(this.chkLayoutLinkToData);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // chkLayoutLinkToExtent
            // 
            resources.ApplyResources(this.chkLayoutLinkToExtent, "chkLayoutLinkToExtent");
            this.chkLayoutLinkToExtent.Name = "chkLayoutLinkToExtent";
            this.chkLayoutLinkToExtent.UseVisualStyleBackColor = true;
            // 
            // chkLayoutLinkToData
            // 
            resources.ApplyResources(this.chkLayoutLinkToData, "chkLayoutLinkToData");
            this.chkLayoutLinkToData.Name = "chkLayoutLinkToData";
            this.chkLayoutLinkToData.UseVisualStyleBackColor = true;
            // 
            // checkBox1
            // 
            resources.ApplyResources(this.checkBox1, "checkBox1");
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // checkBox2
            // 
            resources.ApplyResources(this.checkBox2, "checkBox2");
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // checkBox3
            // 
            resources.ApplyResources(this.checkBox3, "checkBox3");
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.UseVisualStyleBackColor = true;
            // 
            // checkBox4
            // 
            resources.ApplyResources(this.checkBox4, "checkBox4");
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.UseVisualStyleBackColor = true;
            // 
            // checkBox5
            // 
            resources.ApplyResources(this.checkBox5, "checkBox5");
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.UseVisualStyleBackColor = true;
            // 
            // button21
            // 
            resources.ApplyResources(this.button21, "button21");
            this.button21.Name = "button21";
            this.button21.UseVisualStyleBackColor = true;
            // 
            // button22
            // 
            resources.ApplyResources(this.button22, "button22");
            this.button22.Name = "button22";
            this.button22.UseVisualStyleBackColor = true;
            // 
            // checkBox9
            // 
            resources.ApplyResources(this.checkBox9, "checkBox9");
            this.checkBox9.Name = "checkBox9";
            this.checkBox9.UseVisualStyleBackColor = true;
            // 
            // button23
            // 
            resources.ApplyResources(this.button23, "button23");
            this.button23.Name = "button23";
            this.button23.UseVisualStyleBackColor = true;
            // 
            // button24
            // 
            resources.ApplyResources(this.button24, "button24");
            this.button24.Name = "button24";
            this.button24.UseVisualStyleBackColor = true;
            // 
            // checkBox10
            // 
            resources.ApplyResources(this.checkBox10, "checkBox10");
            this.checkBox10.Name = "checkBox10";
            this.checkBox10.UseVisualStyleBackColor = true;
            // 
            // button25
            // 
            resources.ApplyResources(this.button25, "button25");
            this.button25.Name = "button25";
            this.button25.UseVisualStyleBackColor = true;
            // 
            // button26
            // 
            resources.ApplyResources(this.button26, "button26");
            this.button26.Name = "button26";
            this.button26.UseVisualStyleBackColor = true;
            // 
            // checkBox11
            // 
            resources.ApplyResources(this.checkBox11, "checkBox11");
            this.checkBox11.Name = "checkBox11";
            this.checkBox11.UseVisualStyleBackColor = true;
            // 
            // button27
            // 
            resources.ApplyResources(this.button27, "button27");
            this.button27.Name = "button27";
            this.button27.UseVisualStyleBackColor = true;
            // 
            // button28
            // 
            resources.ApplyResources(this.button28, "button28");
            this.button28.Name = "button28";
            this.button28.UseVisualStyleBackColor = true;
            // 
            // checkBox12
            // 
            resources.ApplyResources(this.checkBox12, "checkBox12");
            this.checkBox12.Name = "checkBox12";
            this.checkBox12.UseVisualStyleBackColor = true;
            // 
            // button29
            // 
            resources.ApplyResources(this.button29, "button29");
            this.button29.Name = "button29";
            this.button29.UseVisualStyleBackColor = true;
            // 
            // button30
            // 
            resources.ApplyResources(this.button30, "button30");
            this.button30.Name = "button30";
            this.button30.UseVisualStyleBackColor = true;
            // 
            // checkBox13
            // 
            resources.ApplyResources(this.checkBox13, "checkBox13");
            this.checkBox13.Name = "checkBox13";
            this.checkBox13.UseVisualStyleBackColor = true;
            // 
            // button31
            // 
            resources.ApplyResources(this.button31, "button31");
            this.button31.Name = "button31";
            this.button31.UseVisualStyleBackColor = true;
            // 
            // button32
            // 
            resources.ApplyResources(this.button32, "button32");
            this.button32.Name = "button32";
            this.button32.UseVisualStyleBackColor = true;
            // 
            // checkBox14
            // 
            resources.ApplyResources(this.checkBox14, "checkBox14");
            this.checkBox14.Name = "checkBox14";
            this.checkBox14.UseVisualStyleBackColor = true;
            // 
            // btnApply
            // 
            resources.ApplyResources(this.btnApply, "btnApply");
            this.btnApply.Name = "btnApply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.ApplyButtonClick);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.OkButtonClick);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.CausesValidation = false;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.CancelButtonClick);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.HelpButtonClick);
            // 
            // ProfileOptionsDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.tabSettings);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ProfileOptionsDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.tabSettings.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.groupBoxEditorLPOptions.ResumeLayout(false);
            this.tabPageZoom.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.pnlDynamicScaling.ResumeLayout(false);
            this.pnlDynamicScaling.PerformLayout();
            this.pnlManualExtent.ResumeLayout(false);
            this.pnlManualExtent.PerformLayout();
            this.tabPageAxisGrid.ResumeLayout(false);
            this.grbGridlines.ResumeLayout(false);
            this.groupBoxVerticalGridlines.ResumeLayout(false);
            this.groupBoxVerticalGridlines.PerformLayout();
            this.panelCheckBoxGridlinesByY.ResumeLayout(false);
            this.panelCheckBoxGridlinesByY.PerformLayout();
            this.groupBoxHorizontalGridlines.ResumeLayout(false);
            this.groupBoxHorizontalGridlines.PerformLayout();
            this.panelCheckBoxGridlinesByX.ResumeLayout(false);
            this.panelCheckBoxGridlinesByX.PerformLayout();
            this.grbAxis.ResumeLayout(false);
            this.groupBoxHorizontalAxis.ResumeLayout(false);
            this.groupBoxHorizontalAxis.PerformLayout();
            this.panelCheckBoxShowHorizontalAxis.ResumeLayout(false);
            this.panelCheckBoxShowHorizontalAxis.PerformLayout();
            this.groupBoxVerticalAxis.ResumeLayout(false);
            this.groupBoxVerticalAxis.PerformLayout();
            this.panelCheckBoxShowVerticalAxis.ResumeLayout(false);
            this.panelCheckBoxShowVerticalAxis.PerformLayout();
            this.tabPageProfile.ResumeLayout(false);
            this.groupBoxMainArea.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.grbTerrain.ResumeLayout(false);
            this.grbTerrain.PerformLayout();
            this.pnlTerrain.ResumeLayout(false);
            this.pnlTerrain.PerformLayout();
            this.tabPageProfileObject.ResumeLayout(false);
            this.groupBoxModelObject.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tabLegendLine.ResumeLayout(false);
            this.groupBoxLegendLineObjects.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.groupBoxLegendLineText.ResumeLayout(false);
            this.groupBoxLegendLineText.PerformLayout();
            this.tabPageTable.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.grbParameters.ResumeLayout(false);
            this.grbParameters.PerformLayout();
            this.tabPageSimulation.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabLayout.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.pnLayoutXScale.ResumeLayout(false);
            this.pnLayoutXScale.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabSettings;
        private System.Windows.Forms.TabPage tabPageGeneral;
        private System.Windows.Forms.TabPage tabPageZoom;
        private System.Windows.Forms.TabPage tabPageAxisGrid;
        private System.Windows.Forms.TabPage tabPageProfile;
        private System.Windows.Forms.TabPage tabLegendLine;
        private System.Windows.Forms.GroupBox groupBoxVerticalGridlines;
        private System.Windows.Forms.GroupBox groupBoxHorizontalGridlines;
        private System.Windows.Forms.GroupBox groupBoxVerticalAxis;
        private System.Windows.Forms.GroupBox groupBoxHorizontalAxis;
        private System.Windows.Forms.CheckBox checkBoxUnitsByX;
        private System.Windows.Forms.CheckBox checkBoxValuesByX;
        private System.Windows.Forms.CheckBox checkBoxMinorMarksByX;
        private System.Windows.Forms.CheckBox checkBoxMajorMarksByX;
        private System.Windows.Forms.CheckBox checkBoxMinorGridlinesByY;
        private System.Windows.Forms.CheckBox checkBoxMajorGridlinesByY;
        private System.Windows.Forms.CheckBox checkBoxMinorGridlinesByX;
        private System.Windows.Forms.CheckBox checkBoxMajorGridlinesByX;
        private System.Windows.Forms.CheckBox checkBoxUnitsByY;
        private System.Windows.Forms.CheckBox checkBoxValuesByY;
        private System.Windows.Forms.CheckBox checkBoxMajorMarksByY;
        private System.Windows.Forms.CheckBox checkBoxMinorMarksByY;
        private System.Windows.Forms.CheckBox checkBoxGridlinesByX;
        private System.Windows.Forms.CheckBox checkBoxShowVerticalAxis;
        private System.Windows.Forms.CheckBox checkBoxShowHorizontalAxis;
        private System.Windows.Forms.CheckBox checkBoxGridlinesByY;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.CheckBox checkBox4;
        private System.Windows.Forms.CheckBox checkBox5;
        private System.Windows.Forms.GroupBox groupBoxMainArea;
        private System.Windows.Forms.CheckBox checkBoxShowBackground;
        private System.Windows.Forms.CheckBox checkBoxShowTerrain;
        private System.Windows.Forms.CheckBox checkBoxShowNoValueArea;
        private System.Windows.Forms.GroupBox groupBoxLegendLineObjects;
        private System.Windows.Forms.CheckBox checkBoxShowRegulationLegend;
        private System.Windows.Forms.CheckBox checkBoxShowWeirLegend;
        private System.Windows.Forms.CheckBox checkBoxShowManholeLegend;
        private System.Windows.Forms.CheckBox checkBoxShowCrossingPipeLegend;
        private System.Windows.Forms.CheckBox checkBoxShowPipeLegend;
        private System.Windows.Forms.Button button21;
        private System.Windows.Forms.Button button22;
        private System.Windows.Forms.CheckBox checkBox9;
        private System.Windows.Forms.Button button23;
        private System.Windows.Forms.Button button24;
        private System.Windows.Forms.CheckBox checkBox10;
        private System.Windows.Forms.Button button25;
        private System.Windows.Forms.Button button26;
        private System.Windows.Forms.CheckBox checkBox11;
        private System.Windows.Forms.Button button27;
        private System.Windows.Forms.Button button28;
        private System.Windows.Forms.CheckBox checkBox12;
        private System.Windows.Forms.Button button29;
        private System.Windows.Forms.Button button30;
        private System.Windows.Forms.CheckBox checkBox13;
        private System.Windows.Forms.Button button31;
        private System.Windows.Forms.Button button32;
        private System.Windows.Forms.CheckBox checkBox14;
        private System.Windows.Forms.GroupBox groupBoxLegendLineText;
        private System.Windows.Forms.CheckBox checkBoxShowTextLegend;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.CheckBox checkBoxRestrictFullExtent;
        private System.Windows.Forms.CheckBox checkBoxFullExtentByX;
        private System.Windows.Forms.CheckBox checkBoxFullExtentByY;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox checkBoxShowPumpLegend;
        private FOG.GraphControls.Settings.FontSettingControl fontSettingsVerticalAxis;
        private FOG.GraphControls.Settings.FontSettingControl fontSettingsHorizontalAxis;
        private System.Windows.Forms.CheckBox checkBoxRelationFactor;
        private FOG.Common.FogNumericControl numRelationFactor;
        private System.Windows.Forms.GroupBox groupBoxEditorLPOptions;
        private System.Windows.Forms.ComboBox comboBoxEditorLPOptions;
        private System.Windows.Forms.TabPage tabPageProfileObject;
        private System.Windows.Forms.GroupBox groupBoxModelObject;
        private System.Windows.Forms.CheckBox checkBoxShowRegulation;
        private System.Windows.Forms.CheckBox checkBoxShowWeir;
        private System.Windows.Forms.CheckBox checkBoxShowManhole;
        private System.Windows.Forms.CheckBox checkBoxShowPump;
        private System.Windows.Forms.CheckBox checkBoxShowCrossingPipe;
        private System.Windows.Forms.CheckBox checkBoxShowPipe;
        private System.Windows.Forms.TabPage tabPageSimulation;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TabPage tabPageTable;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button btnTableSettingMoveDown;
        private System.Windows.Forms.Button btnTableSettingMoveUp;
        private System.Windows.Forms.Button buttonSetDefaultOption;
        private FOG.GraphControls.Settings.LineSettingButton lineSettingGridlinesMinorByX;
        private FOG.GraphControls.Settings.LineSettingButton lineSettingGridlinesMajorByX;
        private FOG.GraphControls.Settings.LineSettingButton lineSettingGridlinesMinorByY;
        private FOG.GraphControls.Settings.LineSettingButton lineSettingGridlinesMajorByY;
        private FOG.GraphControls.Settings.LineSettingButton lineSettingMainAreaTerrainLine;
        private FOG.GraphControls.Settings.LineSettingButton lineSettingRegulationObject;
        private FOG.GraphControls.Settings.LineSettingButton lineSettingWeirObject;
        private FOG.GraphControls.Settings.LineSettingButton lineSettingManholeObject;
        private FOG.GraphControls.Settings.LineSettingButton lineSettingPumpObject;
        private FOG.GraphControls.Settings.LineSettingButton lineSettingPipeObject;
        private FOG.GraphControls.Settings.LineSettingButton lineSettingLegendPipe;
        private FOG.GraphControls.Settings.SymbolSettingButton symbolSettingWeirLegend;
        private FOG.GraphControls.Settings.SymbolSettingButton symbolSettingManholeLegend;
        private FOG.GraphControls.Settings.SymbolSettingButton symbolSettingPumpLegend;
        private FOG.GraphControls.Settings.SymbolSettingButton symbolSettingCrossingPipeLegend;
        private FOG.GraphControls.Settings.TextSettingButton textSettingLegend;
        private FOG.GraphControls.Settings.LineSettingButton lineSettingLegendSelectPipe;
        private FOG.GraphControls.Settings.SymbolSettingButton symbolSettingRegulationLegend;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label2;
        private FOG.GraphControls.Settings.LineSettingButton lineSettingChangedManholeObject;
        private FOG.GraphControls.Settings.LineSettingButton lineSettingChangedPipeObject;
        private FOG.GraphControls.Settings.LineSettingButton lineSettingSelectedManholeObject;
        private FOG.GraphControls.Settings.LineSettingButton lineSettingSelectedPipeObject;
        private FOG.GraphControls.Settings.SymbolSettingButton symbolSettingSMLegend;
        private FOG.GraphControls.Settings.AreaSettingButton areaSettingCrossingPipeObject;
        private FOG.GraphControls.Settings.OpacityAreaSettingButton SettingMainAreaNoValue;
        private FOG.GraphControls.Settings.OpacityAreaSettingButton SettingMainAreaBackGround;
        private FOG.GraphControls.Settings.OpacityAreaSettingButton ButtonAreaTerrain;
        private FOG.GraphControls.Settings.GradientAreaSettingButton ButtonGradientTerrain;
        private FOG.GraphControls.Settings.CellSettingButton cellSettingButton;
        private FOG.GraphControls.Settings.CurveInfoSettingControl curveInfoSetting;
        private System.Windows.Forms.CheckBox IsVisibleLegendCurveArea;
        private System.Windows.Forms.CheckBox checkBoxIsDrawTable;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private FOG.GraphControls.Settings.OpacityAreaSettingButton areaSettingLegendCurve;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Panel panelCheckBoxGridlinesByY;
        private System.Windows.Forms.Panel panelCheckBoxGridlinesByX;
        private System.Windows.Forms.Panel panelCheckBoxShowVerticalAxis;
        private System.Windows.Forms.Panel panelCheckBoxShowHorizontalAxis;
        private System.Windows.Forms.Button btnSelectAllTableParams;
        private System.Windows.Forms.Button btnUnselectAllTableParams;
        private System.Windows.Forms.Button btnUnselectAllCurves;
        private System.Windows.Forms.Button btnSelectAllCurves;
        private System.Windows.Forms.Button btnAddOption;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Button btnDeleteOption;
        private System.Windows.Forms.Button btnRenameOption;
        private System.Windows.Forms.Label label7;
        private FOG.Common.FogNumericControl txtMaxX;
        private System.Windows.Forms.Label label6;
        private FOG.Common.FogNumericControl txtMinX;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label8;
        private FOG.Common.FogNumericControl txtMaxY;
        private FOG.Common.FogNumericControl txtMinY;
        private System.Windows.Forms.Panel pnlManualExtent;
        private System.Windows.Forms.GroupBox grbParameters;
        private FOG.Common.FogNumericControl numPrecision;
        private FOG.Common.FogNumericControl numMaxTextSize;
        private System.Windows.Forms.Label lblPrecision;
        private System.Windows.Forms.Label lblMaxTextSize;
        private FOG.GraphControls.Settings.LineSettingButton ctrlReferenceHeightLine;
        private System.Windows.Forms.TableLayoutPanel pnlTerrain;
        private System.Windows.Forms.GroupBox grbTerrain;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label lblReferenceHeightLine;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.GroupBox grbGridlines;
        private System.Windows.Forms.GroupBox grbAxis;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.RadioButton rbtnTerrainAreaVisible;
        private System.Windows.Forms.RadioButton rbtnTerrainGradientAreaVisible;
        private System.Windows.Forms.RadioButton rbtnTerrainLineAreaVisible;
        private System.Windows.Forms.Panel pnlDynamicScaling;
        private System.Windows.Forms.RadioButton rbDynamicScaling;
        private System.Windows.Forms.RadioButton rbManualExtent;
        private System.Windows.Forms.TabPage tabLayout;
        private System.Windows.Forms.GroupBox groupBox3;
        private FOG.Common.FogNumericControl txtLayoutXScale;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.CheckBox chkLayoutXScaling;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox chkLayoutLinkToExtent;
        private System.Windows.Forms.CheckBox chkLayoutLinkToData;
        private System.Windows.Forms.Panel pnLayoutXScale;
        private System.Windows.Forms.ListView lvTableRows;
        private System.Windows.Forms.ListView lvCurves;
    }
}
