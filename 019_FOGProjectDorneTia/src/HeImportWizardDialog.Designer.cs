using System.ComponentModel;
using System.Windows.Forms;
using FOG.Common;
using FOG.Common.Controls;
using FOG.Project.DataTransfer;
using FOG.Project.DorneTia.Controls;
using FOG.Project.DorneTia.DataTransfer.Wizard;
using FOG.Project.DorneTia.Properties;
namespace FOG.Project.DorneTia {
    partial class HeImportWizardDialog {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        private ComboBox cmbImportMode;
        private CheckBox chbConvertValues;
        private Label lblImportMode;
        private Button btnCancel;
        private Button btnOK;
        private ToolTip tltImportWizard;
        private GroupBox grbSettings;
        private ErrorProvider errorProvider;
        private CheckBox m_chkShowAllWarnings;
        private Button btnHelp;
        private SaveFileDialog sfdSaveMappingDialog;
        private OpenFileDialog ofdOpenMappingDialog;
        private Label lblPrefix;
        private CheckBox chbAddPrefixToExistingOnly;
        private TextBox txbPrefix;
        private Panel pnlMainImportSettings;
        private TabControl m_tcImport;
        private TabPage m_tbpNewtorkAndStructures;
        private Panel pnlNetworkMapping;
        private Button btnSaveNetworkMapping;
        private FOGTextControl txtNetworkMappingFilePath;
        private Button btnLoadNetworkMapping;
        private CheckBox m_chkImportAreaValues;
        private Panel m_pnlNetwork;
        private Label lblWorkspacePath;
        private FOGTextControl txtNetworkWorkspacePath;
        private Button m_btnShowNetworkOpenDialog;
        private TabPage m_tbpArea;
        private Panel pnlAreaMapping;
        private FOGTextControl txtAreaMappingFilePath;
        private Button btnLoadAreaMapping;
        private Button btnSaveAreaMapping;
        private TextBox m_txtOriginalSpatialReference;
        private FOGTextControl m_txtAreaWorkspacePath;
        private Label m_lblDefaultSpatialReference;
        private Label label1;
        private Button m_btnGetSpatialReference;
        private Button m_btnShowAreaOpenDialog;
        private Panel m_pnlArea;
        private TabPage m_tbpIdbf;
        private Button btnIdbfSelectNone;
        private Button btnIdbfSelectAll;
        private Panel m_pnlIdbf;
        private HeNativeImportSectionCheckBox chkIdbfEtran2D;
        private HeNativeImportSectionCheckBox chkIdbfKostra;
        private HeNativeImportSectionCheckBox chkIdbfCrossSectionsList;
        private HeNativeImportSectionCheckBox chkIdbfZebevParameters;
        private HeNativeImportSectionCheckBox chkIdbfHystemParameters;
        private HeNativeImportSectionCheckBox chkIdbfExtranParameters;
        private HeNativeImportSectionCheckBox chkIdbfGroups;
        private HeNativeImportSectionCheckBox chkIdbfRules;
        private HeNativeImportSectionCheckBox chkIdbfPollutants;
        private HeNativeImportSectionCheckBox chkIdbfPointSource;
        private HeNativeImportSectionCheckBox chkIdnfFlowPatterns;
        private HeNativeImportSectionCheckBox chkIdbfEvaporations;
        private HeNativeImportSectionCheckBox chkIdbfSoilTypes;
        private HeNativeImportSectionCheckBox chkIdbfRunoffParameters;
        private HeNativeImportSectionCheckBox chkIdbfSettlementTypes;
        private HeNativeImportSectionCheckBox chkIdbfStreets;
        private HeNativeImportSectionCheckBox chkIdbfCrossSections;
        private HeNativeImportSectionCheckBox chkIdbfRainSeries;
        private HeNativeImportSectionCheckBox chkIdbfRaingauges;
        private HeNativeImportSectionCheckBox chkIdbfAreas;
        private HeNativeImportSectionCheckBox chkIdbfNetwork;
        private Label lblIdbfDatabase;
        private FilePathControl m_idbfFileName;
        private TabPage m_tbpAuxiliaries;
        private Panel m_pnlAuxiliaries;
        private Label label3;
        private FOGTextControl m_txtAuxiliaryWorkspacePath;
        private Button m_btnShowAuxiliaryOpenDialog;
        private Panel pnlAuxiliaryMapping;
        private Button btnSaveAuxiliaryMapping;
        private FOGTextControl txtAuxiliaryMappingFilePath;
        private Button btnLoadAuxiliaryMapping;
        private HeNativeImportSectionCheckBox chkExternalAreas;
        private HeNativeImportSectionCheckBox chkIdbfOtterKoenigerParameter;
        private HeNativeImportSectionCheckBox chkIdbfRainRaster;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            components = new Container();

            Label label2;
            ComponentResourceManager resources = new ComponentResourceManager(typeof(HeImportWizardDialog));
            Label lblMappingFile;
            Label lblAuxiliaryMapping;
            cmbImportMode = new ComboBox();
            chbConvertValues = new CheckBox();
            lblImportMode = new Label();
            btnCancel = new Button();
            btnOK = new Button();
            tltImportWizard = new ToolTip(components);
            chbAddPrefixToExistingOnly = new CheckBox();

            txtAreaMappingFilePath = new FOGTextControl(components);
            btnLoadAreaMapping = new Button();
            btnSaveAreaMapping = new Button();
            m_txtAreaWorkspacePath = new FOGTextControl(components);
            m_btnGetSpatialReference = new Button();
            m_btnShowAreaOpenDialog = new Button();
            btnSaveNetworkMapping = new Button();
            txtNetworkMappingFilePath = new FOGTextControl(components);
            btnLoadNetworkMapping = new Button();
            txtNetworkWorkspacePath = new FOGTextControl(components);
            m_btnShowNetworkOpenDialog = new Button();
            m_txtAuxiliaryWorkspacePath = new FOGTextControl(components);
            m_btnShowAuxiliaryOpenDialog = new Button();
            btnSaveAuxiliaryMapping = new Button();
            txtAuxiliaryMappingFilePath = new FOGTextControl(components);
            btnLoadAuxiliaryMapping = new Button();

            grbSettings = new GroupBox();
            pnlMainImportSettings = new Panel();
            txbPrefix = new TextBox();
            lblPrefix = new Label();
            m_chkShowAllWarnings = new CheckBox();
            btnHelp = new Button();
            m_tbpIdbf = new TabPage();
            btnIdbfSelectNone = new Button();
            btnIdbfSelectAll = new Button();
            m_pnlIdbf = new Panel();
            chkIdbfRainRaster = new HeNativeImportSectionCheckBox();
            chkIdbfOtterKoenigerParameter = new HeNativeImportSectionCheckBox();
            chkExternalAreas = new HeNativeImportSectionCheckBox();
            chkIdbfEtran2D = new HeNativeImportSectionCheckBox();
            chkIdbfKostra = new HeNativeImportSectionCheckBox();
            chkIdbfCrossSectionsList = new HeNativeImportSectionCheckBox();
            chkIdbfZebevParameters = new HeNativeImportSectionCheckBox();
            chkIdbfHystemParameters = new HeNativeImportSectionCheckBox();
            chkIdbfExtranParameters = new HeNativeImportSectionCheckBox();
            chkIdbfGroups = new HeNativeImportSectionCheckBox();
            chkIdbfRules = new HeNativeImportSectionCheckBox();
            chkIdbfPollutants = new HeNativeImportSectionCheckBox();
            chkIdbfPointSource = new HeNativeImportSectionCheckBox();
            chkIdnfFlowPatterns = new HeNativeImportSectionCheckBox();
            chkIdbfEvaporations = new HeNativeImportSectionCheckBox();
            chkIdbfSoilTypes = new HeNativeImportSectionCheckBox();
            chkIdbfRunoffParameters = new HeNativeImportSectionCheckBox();
            chkIdbfSettlementTypes = new HeNativeImportSectionCheckBox();
            chkIdbfStreets = new HeNativeImportSectionCheckBox();
            chkIdbfCrossSections = new HeNativeImportSectionCheckBox();
            chkIdbfRainSeries = new HeNativeImportSectionCheckBox();
            chkIdbfRaingauges = new HeNativeImportSectionCheckBox();
            chkIdbfAreas = new HeNativeImportSectionCheckBox();
            chkIdbfNetwork = new HeNativeImportSectionCheckBox();
            lblIdbfDatabase = new Label();
            m_idbfFileName = new FilePathControl();
            m_tbpArea = new TabPage();
            pnlAreaMapping = new Panel();
            m_txtOriginalSpatialReference = new TextBox();
            m_lblDefaultSpatialReference = new Label();
            label1 = new Label();
            m_pnlArea = new Panel();
            m_tbpNewtorkAndStructures = new TabPage();
            pnlNetworkMapping = new Panel();
            m_chkImportAreaValues = new CheckBox();
            m_pnlNetwork = new Panel();
            lblWorkspacePath = new Label();
            m_tcImport = new TabControl();
            m_tbpAuxiliaries = new TabPage();
            pnlAuxiliaryMapping = new Panel();
            label3 = new Label();
            m_pnlAuxiliaries = new Panel();
            errorProvider = new ErrorProvider(components);
            sfdSaveMappingDialog = new SaveFileDialog();
            ofdOpenMappingDialog = new OpenFileDialog();
            label2 = new Label();
            lblMappingFile = new Label();
            lblAuxiliaryMapping = new Label();
            grbSettings.SuspendLayout();
            pnlMainImportSettings.SuspendLayout();
            m_tbpIdbf.SuspendLayout();
            m_pnlIdbf.SuspendLayout();
            m_tbpArea.SuspendLayout();
            pnlAreaMapping.SuspendLayout();
            m_tbpNewtorkAndStructures.SuspendLayout();
            pnlNetworkMapping.SuspendLayout();
            m_tcImport.SuspendLayout();
            m_tbpAuxiliaries.SuspendLayout();
            pnlAuxiliaryMapping.SuspendLayout();
            ((ISupportInitialize)(errorProvider)).BeginInit();
            SuspendLayout();
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            errorProvider.SetError(label2, resources.GetString("label2.Error"));
            errorProvider.SetIconAlignment(label2, ((ErrorIconAlignment)(resources.GetObject("label2.IconAlignment"))));
            errorProvider.SetIconPadding(label2, ((int)(resources.GetObject("label2.IconPadding"))));
            label2.Name = "label2";
            tltImportWizard.SetToolTip(label2, resources.GetString("label2.ToolTip"));
            // 
            // lblMappingFile
            // 
            resources.ApplyResources(lblMappingFile, "lblMappingFile");
            errorProvider.SetError(lblMappingFile, resources.GetString("lblMappingFile.Error"));
            errorProvider.SetIconAlignment(lblMappingFile, ((ErrorIconAlignment)(resources.GetObject("lblMappingFile.IconAlignment"))));
            errorProvider.SetIconPadding(lblMappingFile, ((int)(resources.GetObject("lblMappingFile.IconPadding"))));
            lblMappingFile.Name = "lblMappingFile";
            tltImportWizard.SetToolTip(lblMappingFile, resources.GetString("lblMappingFile.ToolTip"));
            // 
            // lblAuxiliaryMapping
            // 
            resources.ApplyResources(lblAuxiliaryMapping, "lblAuxiliaryMapping");
            errorProvider.SetError(lblAuxiliaryMapping, resources.GetString("lblAuxiliaryMapping.Error"));
            errorProvider.SetIconAlignment(lblAuxiliaryMapping, ((ErrorIconAlignment)(resources.GetObject("lblAuxiliaryMapping.IconAlignment"))));
            errorProvider.SetIconPadding(lblAuxiliaryMapping, ((int)(resources.GetObject("lblAuxiliaryMapping.IconPadding"))));
            lblAuxiliaryMapping.Name = "lblAuxiliaryMapping";
            tltImportWizard.SetToolTip(lblAuxiliaryMapping, resources.GetString("lblAuxiliaryMapping.ToolTip"));
            // 
            // cmbImportMode
            // 
            resources.ApplyResources(cmbImportMode, "cmbImportMode");
            cmbImportMode.DropDownStyle = ComboBoxStyle.DropDownList;
            errorProvider.SetError(cmbImportMode, resources.GetString("cmbImportMode.Error"));
            cmbImportMode.FormattingEnabled = true;
            errorProvider.SetIconAlignment(cmbImportMode, ((ErrorIconAlignment)(resources.GetObject("cmbImportMode.IconAlignment"))));
            errorProvider.SetIconPadding(cmbImportMode, ((int)(resources.GetObject("cmbImportMode.IconPadding"))));
            cmbImportMode.Name = "cmbImportMode";
            tltImportWizard.SetToolTip(cmbImportMode, resources.GetString("cmbImportMode.ToolTip"));
            // 
            // chbConvertValues
            // 
            resources.ApplyResources(chbConvertValues, "chbConvertValues");
            errorProvider.SetError(chbConvertValues, resources.GetString("chbConvertValues.Error"));
            errorProvider.SetIconAlignment(chbConvertValues, ((ErrorIconAlignment)(resources.GetObject("chbConvertValues.IconAlignment"))));
            errorProvider.SetIconPadding(chbConvertValues, ((int)(resources.GetObject("chbConvertValues.IconPadding"))));
            chbConvertValues.Name = "chbConvertValues";
            tltImportWizard.SetToolTip(chbConvertValues, resources.GetString("chbConvertValues.ToolTip"));
            chbConvertValues.UseVisualStyleBackColor = true;
            // 
            // lblImportMode
            // 
            resources.ApplyResources(lblImportMode, "lblImportMode");
            errorProvider.SetError(lblImportMode, resources.GetString("lblImportMode.Error"));
            errorProvider.SetIconAlignment(lblImportMode, ((ErrorIconAlignment)(resources.GetObject("lblImportMode.IconAlignment"))));
            errorProvider.SetIconPadding(lblImportMode, ((int)(resources.GetObject("lblImportMode.IconPadding"))));
            lblImportMode.Name = "lblImportMode";
            tltImportWizard.SetToolTip(lblImportMode, resources.GetString("lblImportMode.ToolTip"));
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.CausesValidation = false;
            btnCancel.DialogResult = DialogResult.Cancel;
            errorProvider.SetError(btnCancel, resources.GetString("btnCancel.Error"));
            errorProvider.SetIconAlignment(btnCancel, ((ErrorIconAlignment)(resources.GetObject("btnCancel.IconAlignment"))));
            errorProvider.SetIconPadding(btnCancel, ((int)(resources.GetObject("btnCancel.IconPadding"))));
            btnCancel.Name = "btnCancel";
            tltImportWizard.SetToolTip(btnCancel, resources.GetString("btnCancel.ToolTip"));
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += btnCancel_Click;
            // 
            // btnOK
            // 
            resources.ApplyResources(btnOK, "btnOK");
            errorProvider.SetError(btnOK, resources.GetString("btnOK.Error"));
            errorProvider.SetIconAlignment(btnOK, ((ErrorIconAlignment)(resources.GetObject("btnOK.IconAlignment"))));
            errorProvider.SetIconPadding(btnOK, ((int)(resources.GetObject("btnOK.IconPadding"))));
            btnOK.Name = "btnOK";
            tltImportWizard.SetToolTip(btnOK, resources.GetString("btnOK.ToolTip"));
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += btnOK_Click;
            // 
            // chbAddPrefixToExistingOnly
            // 
            resources.ApplyResources(chbAddPrefixToExistingOnly, "chbAddPrefixToExistingOnly");
            errorProvider.SetError(chbAddPrefixToExistingOnly, resources.GetString("chbAddPrefixToExistingOnly.Error"));
            errorProvider.SetIconAlignment(chbAddPrefixToExistingOnly, ((ErrorIconAlignment)(resources.GetObject("chbAddPrefixToExistingOnly.IconAlignment"))));
            errorProvider.SetIconPadding(chbAddPrefixToExistingOnly, ((int)(resources.GetObject("chbAddPrefixToExistingOnly.IconPadding"))));
            chbAddPrefixToExistingOnly.Name = "chbAddPrefixToExistingOnly";
            tltImportWizard.SetToolTip(chbAddPrefixToExistingOnly, resources.GetString("chbAddPrefixToExistingOnly.ToolTip"));
            chbAddPrefixToExistingOnly.UseVisualStyleBackColor = true;
            // 
            // txtAreaMappingFilePath
            // 
            resources.ApplyResources(txtAreaMappingFilePath, "txtAreaMappingFilePath");
            txtAreaMappingFilePath.Editable = true;
            errorProvider.SetError(txtAreaMappingFilePath, resources.GetString("txtAreaMappingFilePath.Error"));
            errorProvider.SetIconAlignment(txtAreaMappingFilePath, ((ErrorIconAlignment)(resources.GetObject("txtAreaMappingFilePath.IconAlignment"))));
            errorProvider.SetIconPadding(txtAreaMappingFilePath, ((int)(resources.GetObject("txtAreaMappingFilePath.IconPadding"))));
            txtAreaMappingFilePath.Name = "txtAreaMappingFilePath";
            tltImportWizard.SetToolTip(txtAreaMappingFilePath, resources.GetString("txtAreaMappingFilePath.ToolTip"));
            txtAreaMappingFilePath.Value = "";
            // 
            // btnLoadAreaMapping
            // 
            resources.ApplyResources(btnLoadAreaMapping, "btnLoadAreaMapping");
            errorProvider.SetError(btnLoadAreaMapping, resources.GetString("btnLoadAreaMapping.Error"));
            errorProvider.SetIconAlignment(btnLoadAreaMapping, ((ErrorIconAlignment)(resources.GetObject("btnLoadAreaMapping.IconAlignment"))));
            errorProvider.SetIconPadding(btnLoadAreaMapping, ((int)(resources.GetObject("btnLoadAreaMapping.IconPadding"))));
            btnLoadAreaMapping.Name = "btnLoadAreaMapping";
            tltImportWizard.SetToolTip(btnLoadAreaMapping, resources.GetString("btnLoadAreaMapping.ToolTip"));
            btnLoadAreaMapping.UseVisualStyleBackColor = true;
            btnLoadAreaMapping.Click += btnLoadAreaMapping_Click;
            // 
            // btnSaveAreaMapping
            // 
            resources.ApplyResources(btnSaveAreaMapping, "btnSaveAreaMapping");
            errorProvider.SetError(btnSaveAreaMapping, resources.GetString("btnSaveAreaMapping.Error"));
            errorProvider.SetIconAlignment(btnSaveAreaMapping, ((ErrorIconAlignment)(resources.GetObject("btnSaveAreaMapping.IconAlignment"))));
            errorProvider.SetIconPadding(btnSaveAreaMapping, ((int)(resources.GetObject("btnSaveAreaMapping.IconPadding"))));
            btnSaveAreaMapping.Name = "btnSaveAreaMapping";
            tltImportWizard.SetToolTip(btnSaveAreaMapping, resources.GetString("btnSaveAreaMapping.ToolTip"));
            btnSaveAreaMapping.UseVisualStyleBackColor = true;
            btnSaveAreaMapping.Click += btnSaveAreaMapping_Click;
            // 
            // m_txtAreaWorkspacePath
            // 
            resources.ApplyResources(m_txtAreaWorkspacePath, "m_txtAreaWorkspacePath");
            m_txtAreaWorkspacePath.Editable = true;
            errorProvider.SetError(m_txtAreaWorkspacePath, resources.GetString("m_txtAreaWorkspacePath.Error"));
            errorProvider.SetIconAlignment(m_txtAreaWorkspacePath, ((ErrorIconAlignment)(resources.GetObject("m_txtAreaWorkspacePath.IconAlignment"))));
            errorProvider.SetIconPadding(m_txtAreaWorkspacePath, ((int)(resources.GetObject("m_txtAreaWorkspacePath.IconPadding"))));
            m_txtAreaWorkspacePath.Name = "m_txtAreaWorkspacePath";
            tltImportWizard.SetToolTip(m_txtAreaWorkspacePath, resources.GetString("m_txtAreaWorkspacePath.ToolTip"));
            m_txtAreaWorkspacePath.Value = "";
            m_txtAreaWorkspacePath.Leave += m_txtAreaWorkspacePath_Leave;
            // 
            // m_btnGetSpatialReference
            // 
            resources.ApplyResources(m_btnGetSpatialReference, "m_btnGetSpatialReference");
            errorProvider.SetError(m_btnGetSpatialReference, resources.GetString("m_btnGetSpatialReference.Error"));
            errorProvider.SetIconAlignment(m_btnGetSpatialReference, ((ErrorIconAlignment)(resources.GetObject("m_btnGetSpatialReference.IconAlignment"))));
            errorProvider.SetIconPadding(m_btnGetSpatialReference, ((int)(resources.GetObject("m_btnGetSpatialReference.IconPadding"))));
            m_btnGetSpatialReference.Name = "m_btnGetSpatialReference";
            tltImportWizard.SetToolTip(m_btnGetSpatialReference, resources.GetString("m_btnGetSpatialReference.ToolTip"));
            m_btnGetSpatialReference.UseVisualStyleBackColor = true;
            m_btnGetSpatialReference.Click += m_btnGetSpatialReference_Click;
            // 
            // m_btnShowAreaOpenDialog
            // 
            resources.ApplyResources(m_btnShowAreaOpenDialog, "m_btnShowAreaOpenDialog");
            errorProvider.SetError(m_btnShowAreaOpenDialog, resources.GetString("m_btnShowAreaOpenDialog.Error"));
            errorProvider.SetIconAlignment(m_btnShowAreaOpenDialog, ((ErrorIconAlignment)(resources.GetObject("m_btnShowAreaOpenDialog.IconAlignment"))));
            errorProvider.SetIconPadding(m_btnShowAreaOpenDialog, ((int)(resources.GetObject("m_btnShowAreaOpenDialog.IconPadding"))));
            m_btnShowAreaOpenDialog.Name = "m_btnShowAreaOpenDialog";
            tltImportWizard.SetToolTip(m_btnShowAreaOpenDialog, resources.GetString("m_btnShowAreaOpenDialog.ToolTip"));
            m_btnShowAreaOpenDialog.UseVisualStyleBackColor = true;
            m_btnShowAreaOpenDialog.Click += m_btnShowAreaOpenDialog_Click;
            // 
            // btnSaveNetworkMapping
            // 
            resources.ApplyResources(btnSaveNetworkMapping, "btnSaveNetworkMapping");
            errorProvider.SetError(btnSaveNetworkMapping, resources.GetString("btnSaveNetworkMapping.Error"));
            errorProvider.SetIconAlignment(btnSaveNetworkMapping, ((ErrorIconAlignment)(resources.GetObject("btnSaveNetworkMapping.IconAlignment"))));
            errorProvider.SetIconPadding(btnSaveNetworkMapping, ((int)(resources.GetObject("btnSaveNetworkMapping.IconPadding"))));
            btnSaveNetworkMapping.Name = "btnSaveNetworkMapping";
            tltImportWizard.SetToolTip(btnSaveNetworkMapping, resources.GetString("btnSaveNetworkMapping.ToolTip"));
            btnSaveNetworkMapping.UseVisualStyleBackColor = true;
            btnSaveNetworkMapping.Click += btnSaveNetworkMapping_Click;
            // 
            // txtNetworkMappingFilePath
            // 
            resources.ApplyResources(txtNetworkMappingFilePath, "txtNetworkMappingFilePath");
            txtNetworkMappingFilePath.Editable = true;
            errorProvider.SetError(txtNetworkMappingFilePath, resources.GetString("txtNetworkMappingFilePath.Error"));
            errorProvider.SetIconAlignment(txtNetworkMappingFilePath, ((ErrorIconAlignment)(resources.GetObject("txtNetworkMappingFilePath.IconAlignment"))));
            errorProvider.SetIconPadding(txtNetworkMappingFilePath, ((int)(resources.GetObject("txtNetworkMappingFilePath.IconPadding"))));
            txtNetworkMappingFilePath.Name = "txtNetworkMappingFilePath";
            tltImportWizard.SetToolTip(txtNetworkMappingFilePath, resources.GetString("txtNetworkMappingFilePath.ToolTip"));
            txtNetworkMappingFilePath.Value = "";
            // 
            // btnLoadNetworkMapping
            // 
            resources.ApplyResources(btnLoadNetworkMapping, "btnLoadNetworkMapping");
            errorProvider.SetError(btnLoadNetworkMapping, resources.GetString("btnLoadNetworkMapping.Error"));
            errorProvider.SetIconAlignment(btnLoadNetworkMapping, ((ErrorIconAlignment)(resources.GetObject("btnLoadNetworkMapping.IconAlignment"))));
            errorProvider.SetIconPadding(btnLoadNetworkMapping, ((int)(resources.GetObject("btnLoadNetworkMapping.IconPadding"))));
            btnLoadNetworkMapping.Name = "btnLoadNetworkMapping";
            tltImportWizard.SetToolTip(btnLoadNetworkMapping, resources.GetString("btnLoadNetworkMapping.ToolTip"));
            btnLoadNetworkMapping.UseVisualStyleBackColor = true;
            btnLoadNetworkMapping.Click += btnLoadNetworkMapping_Click;
            // 
            // txtNetworkWorkspacePath
            // 
            resources.ApplyResources(txtNetworkWorkspacePath, "txtNetworkWorkspacePath");
            txtNetworkWorkspacePath.Editable = true;
            errorProvider.SetError(txtNetworkWorkspacePath, resources.GetString("txtNetworkWorkspacePath.Error"));
            errorProvider.SetIconAlignment(txtNetworkWorkspacePath, ((ErrorIconAlignment)(resources.GetObject("txtNetworkWorkspacePath.IconAlignment"))));
            errorProvider.SetIconPadding(txtNetworkWorkspacePath, ((int)(resources.GetObject("txtNetworkWorkspacePath.IconPadding"))));
            txtNetworkWorkspacePath.Name = "txtNetworkWorkspacePath";
            tltImportWizard.SetToolTip(txtNetworkWorkspacePath, resources.GetString("txtNetworkWorkspacePath.ToolTip"));
            txtNetworkWorkspacePath.Value = "";
            txtNetworkWorkspacePath.Leave += txtNetworkWorkspacePath_Leave;
            // 
            // m_btnShowNetworkOpenDialog
            // 
            resources.ApplyResources(m_btnShowNetworkOpenDialog, "m_btnShowNetworkOpenDialog");
            errorProvider.SetError(m_btnShowNetworkOpenDialog, resources.GetString("m_btnShowNetworkOpenDialog.Error"));
            errorProvider.SetIconAlignment(m_btnShowNetworkOpenDialog, ((ErrorIconAlignment)(resources.GetObject("m_btnShowNetworkOpenDialog.IconAlignment"))));
            errorProvider.SetIconPadding(m_btnShowNetworkOpenDialog, ((int)(resources.GetObject("m_btnShowNetworkOpenDialog.IconPadding"))));
            m_btnShowNetworkOpenDialog.Name = "m_btnShowNetworkOpenDialog";
            tltImportWizard.SetToolTip(m_btnShowNetworkOpenDialog, resources.GetString("m_btnShowNetworkOpenDialog.ToolTip"));
            m_btnShowNetworkOpenDialog.UseVisualStyleBackColor = true;
            m_btnShowNetworkOpenDialog.Click += m_btnShowNetworkOpenDialog_Click;
            // 
            // m_txtAuxiliaryWorkspacePath
            // 
            resources.ApplyResources(m_txtAuxiliaryWorkspacePath, "m_txtAuxiliaryWorkspacePath");
            m_txtAuxiliaryWorkspacePath.Editable = true;
            errorProvider.SetError(m_txtAuxiliaryWorkspacePath, resources.GetString("m_txtAuxiliaryWorkspacePath.Error"));
            errorProvider.SetIconAlignment(m_txtAuxiliaryWorkspacePath, ((ErrorIconAlignment)(resources.GetObject("m_txtAuxiliaryWorkspacePath.IconAlignment"))));
            errorProvider.SetIconPadding(m_txtAuxiliaryWorkspacePath, ((int)(resources.GetObject("m_txtAuxiliaryWorkspacePath.IconPadding"))));
            m_txtAuxiliaryWorkspacePath.Name = "m_txtAuxiliaryWorkspacePath";
            tltImportWizard.SetToolTip(m_txtAuxiliaryWorkspacePath, resources.GetString("m_txtAuxiliaryWorkspacePath.ToolTip"));
            m_txtAuxiliaryWorkspacePath.Value = "";
            m_txtAuxiliaryWorkspacePath.Leave += m_txtAuxiliaryWorkspacePath_Leave;
            // 
            // m_btnShowAuxiliaryOpenDialog
            // 
            resources.ApplyResources(m_btnShowAuxiliaryOpenDialog, "m_btnShowAuxiliaryOpenDialog");
            errorProvider.SetError(m_btnShowAuxiliaryOpenDialog, resources.GetString("m_btnShowAuxiliaryOpenDialog.Error"));
            errorProvider.SetIconAlignment(m_btnShowAuxiliaryOpenDialog, ((ErrorIconAlignment)(resources.GetObject("m_btnShowAuxiliaryOpenDialog.IconAlignment"))));
            errorProvider.SetIconPadding(m_btnShowAuxiliaryOpenDialog, ((int)(resources.GetObject("m_btnShowAuxiliaryOpenDialog.IconPadding"))));
            m_btnShowAuxiliaryOpenDialog.Name = "m_btnShowAuxiliaryOpenDialog";
            tltImportWizard.SetToolTip(m_btnShowAuxiliaryOpenDialog, resources.GetString("m_btnShowAuxiliaryOpenDialog.ToolTip"));
            m_btnShowAuxiliaryOpenDialog.UseVisualStyleBackColor = true;
            m_btnShowAuxiliaryOpenDialog.Click += m_btnShowAuxiliaryOpenDialog_Click;
            // 
            // btnSaveAuxiliaryMapping
            // 
            resources.ApplyResources(btnSaveAuxiliaryMapping, "btnSaveAuxiliaryMapping");
            errorProvider.SetError(btnSaveAuxiliaryMapping, resources.GetString("btnSaveAuxiliaryMapping.Error"));
            errorProvider.SetIconAlignment(btnSaveAuxiliaryMapping, ((ErrorIconAlignment)(resources.GetObject("btnSaveAuxiliaryMapping.IconAlignment"))));
            errorProvider.SetIconPadding(btnSaveAuxiliaryMapping, ((int)(resources.GetObject("btnSaveAuxiliaryMapping.IconPadding"))));
            btnSaveAuxiliaryMapping.Name = "btnSaveAuxiliaryMapping";
            tltImportWizard.SetToolTip(btnSaveAuxiliaryMapping, resources.GetString("btnSaveAuxiliaryMapping.ToolTip"));
            btnSaveAuxiliaryMapping.UseVisualStyleBackColor = true;
            btnSaveAuxiliaryMapping.Click += btnSaveAuxiliaryMapping_Click;
            // 
            // txtAuxiliaryMappingFilePath
            // 
            resources.ApplyResources(txtAuxiliaryMappingFilePath, "txtAuxiliaryMappingFilePath");
            txtAuxiliaryMappingFilePath.Editable = true;
            errorProvider.SetError(txtAuxiliaryMappingFilePath, resources.GetString("txtAuxiliaryMappingFilePath.Error"));
            errorProvider.SetIconAlignment(txtAuxiliaryMappingFilePath, ((ErrorIconAlignment)(resources.GetObject("txtAuxiliaryMappingFilePath.IconAlignment"))));
            errorProvider.SetIconPadding(txtAuxiliaryMappingFilePath, ((int)(resources.GetObject("txtAuxiliaryMappingFilePath.IconPadding"))));
            txtAuxiliaryMappingFilePath.Name = "txtAuxiliaryMappingFilePath";
            tltImportWizard.SetToolTip(txtAuxiliaryMappingFilePath, resources.GetString("txtAuxiliaryMappingFilePath.ToolTip"));
            txtAuxiliaryMappingFilePath.Value = "";
            // 
            // btnLoadAuxiliaryMapping
            // 
            resources.ApplyResources(btnLoadAuxiliaryMapping, "btnLoadAuxiliaryMapping");
            errorProvider.SetError(btnLoadAuxiliaryMapping, resources.GetString("btnLoadAuxiliaryMapping.Error"));
            errorProvider.SetIconAlignment(btnLoadAuxiliaryMapping, ((ErrorIconAlignment)(resources.GetObject("btnLoadAuxiliaryMapping.IconAlignment"))));
            errorProvider.SetIconPadding(btnLoadAuxiliaryMapping, ((int)(resources.GetObject("btnLoadAuxiliaryMapping.IconPadding"))));
            btnLoadAuxiliaryMapping.Name = "btnLoadAuxiliaryMapping";
            tltImportWizard.SetToolTip(btnLoadAuxiliaryMapping, resources.GetString("btnLoadAuxiliaryMapping.ToolTip"));
            btnLoadAuxiliaryMapping.UseVisualStyleBackColor = true;
            btnLoadAuxiliaryMapping.Click += btnLoadAuxiliaryMapping_Click;
            // 
            // grbSettings
            // 
            resources.ApplyResources(grbSettings, "grbSettings");
            grbSettings.Controls.Add(pnlMainImportSettings);
            grbSettings.Controls.Add(m_chkShowAllWarnings);
            grbSettings.Controls.Add(chbConvertValues);
            grbSettings.Controls.Add(lblImportMode);
            grbSettings.Controls.Add(cmbImportMode);
            errorProvider.SetError(grbSettings, resources.GetString("grbSettings.Error"));
            errorProvider.SetIconAlignment(grbSettings, ((ErrorIconAlignment)(resources.GetObject("grbSettings.IconAlignment"))));
            errorProvider.SetIconPadding(grbSettings, ((int)(resources.GetObject("grbSettings.IconPadding"))));
            grbSettings.Name = "grbSettings";
            grbSettings.TabStop = false;
            tltImportWizard.SetToolTip(grbSettings, resources.GetString("grbSettings.ToolTip"));
            // 
            // pnlMainImportSettings
            // 
            resources.ApplyResources(pnlMainImportSettings, "pnlMainImportSettings");
            pnlMainImportSettings.Controls.Add(chbAddPrefixToExistingOnly);
            pnlMainImportSettings.Controls.Add(txbPrefix);
            pnlMainImportSettings.Controls.Add(lblPrefix);
            errorProvider.SetError(pnlMainImportSettings, resources.GetString("pnlMainImportSettings.Error"));
            errorProvider.SetIconAlignment(pnlMainImportSettings, ((ErrorIconAlignment)(resources.GetObject("pnlMainImportSettings.IconAlignment"))));
            errorProvider.SetIconPadding(pnlMainImportSettings, ((int)(resources.GetObject("pnlMainImportSettings.IconPadding"))));
            pnlMainImportSettings.Name = "pnlMainImportSettings";
            tltImportWizard.SetToolTip(pnlMainImportSettings, resources.GetString("pnlMainImportSettings.ToolTip"));
            // 
            // txbPrefix
            // 
            resources.ApplyResources(txbPrefix, "txbPrefix");
            errorProvider.SetError(txbPrefix, resources.GetString("txbPrefix.Error"));
            errorProvider.SetIconAlignment(txbPrefix, ((ErrorIconAlignment)(resources.GetObject("txbPrefix.IconAlignment"))));
            errorProvider.SetIconPadding(txbPrefix, ((int)(resources.GetObject("txbPrefix.IconPadding"))));
            txbPrefix.Name = "txbPrefix";
            tltImportWizard.SetToolTip(txbPrefix, resources.GetString("txbPrefix.ToolTip"));
            // 
            // lblPrefix
            // 
            resources.ApplyResources(lblPrefix, "lblPrefix");
            errorProvider.SetError(lblPrefix, resources.GetString("lblPrefix.Error"));
            errorProvider.SetIconAlignment(lblPrefix, ((ErrorIconAlignment)(resources.GetObject("lblPrefix.IconAlignment"))));
            errorProvider.SetIconPadding(lblPrefix, ((int)(resources.GetObject("lblPrefix.IconPadding"))));
            lblPrefix.Name = "lblPrefix";
            tltImportWizard.SetToolTip(lblPrefix, resources.GetString("lblPrefix.ToolTip"));
            // 
            // m_chkShowAllWarnings
            // 
            resources.ApplyResources(m_chkShowAllWarnings, "m_chkShowAllWarnings");
            m_chkShowAllWarnings.Checked = true;
            m_chkShowAllWarnings.CheckState = CheckState.Checked;
            errorProvider.SetError(m_chkShowAllWarnings, resources.GetString("m_chkShowAllWarnings.Error"));
            errorProvider.SetIconAlignment(m_chkShowAllWarnings, ((ErrorIconAlignment)(resources.GetObject("m_chkShowAllWarnings.IconAlignment"))));
            errorProvider.SetIconPadding(m_chkShowAllWarnings, ((int)(resources.GetObject("m_chkShowAllWarnings.IconPadding"))));
            m_chkShowAllWarnings.Name = "m_chkShowAllWarnings";
            tltImportWizard.SetToolTip(m_chkShowAllWarnings, resources.GetString("m_chkShowAllWarnings.ToolTip"));
            m_chkShowAllWarnings.UseVisualStyleBackColor = true;
            // 
            // btnHelp
            // 
            resources.ApplyResources(btnHelp, "btnHelp");
            errorProvider.SetError(btnHelp, resources.GetString("btnHelp.Error"));
            errorProvider.SetIconAlignment(btnHelp, ((ErrorIconAlignment)(resources.GetObject("btnHelp.IconAlignment"))));
            errorProvider.SetIconPadding(btnHelp, ((int)(resources.GetObject("btnHelp.IconPadding"))));
            btnHelp.Name = "btnHelp";
            tltImportWizard.SetToolTip(btnHelp, resources.GetString("btnHelp.ToolTip"));
            btnHelp.UseVisualStyleBackColor = true;
            btnHelp.Click += btnHelp_Click;
            // 
            // m_tbpIdbf
            // 
            resources.ApplyResources(m_tbpIdbf, "m_tbpIdbf");
            m_tbpIdbf.Controls.Add(btnIdbfSelectNone);
            m_tbpIdbf.Controls.Add(btnIdbfSelectAll);
            m_tbpIdbf.Controls.Add(m_pnlIdbf);
            m_tbpIdbf.Controls.Add(lblIdbfDatabase);
            m_tbpIdbf.Controls.Add(m_idbfFileName);
            m_tbpIdbf.Name = "m_tbpIdbf";
            tltImportWizard.SetToolTip(m_tbpIdbf, resources.GetString("m_tbpIdbf.ToolTip"));
            m_tbpIdbf.UseVisualStyleBackColor = true;
            // 
            // btnIdbfSelectNone
            // 
            resources.ApplyResources(btnIdbfSelectNone, "btnIdbfSelectNone");
            errorProvider.SetError(btnIdbfSelectNone, resources.GetString("btnIdbfSelectNone.Error"));
            errorProvider.SetIconAlignment(btnIdbfSelectNone, ((ErrorIconAlignment)(resources.GetObject("btnIdbfSelectNone.IconAlignment"))));
            errorProvider.SetIconPadding(btnIdbfSelectNone, ((int)(resources.GetObject("btnIdbfSelectNone.IconPadding"))));
            btnIdbfSelectNone.Name = "btnIdbfSelectNone";
            tltImportWizard.SetToolTip(btnIdbfSelectNone, resources.GetString("btnIdbfSelectNone.ToolTip"));
            btnIdbfSelectNone.UseVisualStyleBackColor = true;
            btnIdbfSelectNone.Click += btnIdbfSelectNone_Click;
            // 
            // btnIdbfSelectAll
            // 
            resources.ApplyResources(btnIdbfSelectAll, "btnIdbfSelectAll");
            errorProvider.SetError(btnIdbfSelectAll, resources.GetString("btnIdbfSelectAll.Error"));
            errorProvider.SetIconAlignment(btnIdbfSelectAll, ((ErrorIconAlignment)(resources.GetObject("btnIdbfSelectAll.IconAlignment"))));
            errorProvider.SetIconPadding(btnIdbfSelectAll, ((int)(resources.GetObject("btnIdbfSelectAll.IconPadding"))));
            btnIdbfSelectAll.Name = "btnIdbfSelectAll";
            tltImportWizard.SetToolTip(btnIdbfSelectAll, resources.GetString("btnIdbfSelectAll.ToolTip"));
            btnIdbfSelectAll.UseVisualStyleBackColor = true;
            btnIdbfSelectAll.Click += btnIdbfSelectAll_Click;
            // 
            // m_pnlIdbf
            // 
            resources.ApplyResources(m_pnlIdbf, "m_pnlIdbf");
            m_pnlIdbf.BorderStyle = BorderStyle.FixedSingle;
            m_pnlIdbf.Controls.Add(chkIdbfRainRaster);
            m_pnlIdbf.Controls.Add(chkIdbfOtterKoenigerParameter);
            m_pnlIdbf.Controls.Add(chkExternalAreas);
            m_pnlIdbf.Controls.Add(chkIdbfEtran2D);
            m_pnlIdbf.Controls.Add(chkIdbfKostra);
            m_pnlIdbf.Controls.Add(chkIdbfCrossSectionsList);
            m_pnlIdbf.Controls.Add(chkIdbfZebevParameters);
            m_pnlIdbf.Controls.Add(chkIdbfHystemParameters);
            m_pnlIdbf.Controls.Add(chkIdbfExtranParameters);
            m_pnlIdbf.Controls.Add(chkIdbfGroups);
            m_pnlIdbf.Controls.Add(chkIdbfRules);
            m_pnlIdbf.Controls.Add(chkIdbfPollutants);
            m_pnlIdbf.Controls.Add(chkIdbfPointSource);
            m_pnlIdbf.Controls.Add(chkIdnfFlowPatterns);
            m_pnlIdbf.Controls.Add(chkIdbfEvaporations);
            m_pnlIdbf.Controls.Add(chkIdbfSoilTypes);
            m_pnlIdbf.Controls.Add(chkIdbfRunoffParameters);
            m_pnlIdbf.Controls.Add(chkIdbfSettlementTypes);
            m_pnlIdbf.Controls.Add(chkIdbfStreets);
            m_pnlIdbf.Controls.Add(chkIdbfCrossSections);
            m_pnlIdbf.Controls.Add(chkIdbfRainSeries);
            m_pnlIdbf.Controls.Add(chkIdbfRaingauges);
            m_pnlIdbf.Controls.Add(chkIdbfAreas);
            m_pnlIdbf.Controls.Add(chkIdbfNetwork);
            errorProvider.SetError(m_pnlIdbf, resources.GetString("m_pnlIdbf.Error"));
            errorProvider.SetIconAlignment(m_pnlIdbf, ((ErrorIconAlignment)(resources.GetObject("m_pnlIdbf.IconAlignment"))));
            errorProvider.SetIconPadding(m_pnlIdbf, ((int)(resources.GetObject("m_pnlIdbf.IconPadding"))));
            m_pnlIdbf.Name = "m_pnlIdbf";
            tltImportWizard.SetToolTip(m_pnlIdbf, resources.GetString("m_pnlIdbf.ToolTip"));
            // 
            // chkIdbfRainRaster
            // 
            resources.ApplyResources(chkIdbfRainRaster, "chkIdbfRainRaster");
            chkIdbfRainRaster.Checked = true;
            chkIdbfRainRaster.CheckState = CheckState.Checked;
            errorProvider.SetError(chkIdbfRainRaster, resources.GetString("chkIdbfRainRaster.Error"));
            errorProvider.SetIconAlignment(chkIdbfRainRaster, ((ErrorIconAlignment)(resources.GetObject("chkIdbfRainRaster.IconAlignment"))));
            errorProvider.SetIconPadding(chkIdbfRainRaster, ((int)(resources.GetObject("chkIdbfRainRaster.IconPadding"))));
            chkIdbfRainRaster.Name = "chkIdbfRainRaster";
            chkIdbfRainRaster.Section = FOG.Project.DorneTia.DataTransfer.HeNativeImportSection.RainRaster;
            tltImportWizard.SetToolTip(chkIdbfRainRaster, resources.GetString("chkIdbfRainRaster.ToolTip"));
            chkIdbfRainRaster.UseVisualStyleBackColor = true;
            // 
            // chkIdbfOtterKoenigerParameter
            // 
            resources.ApplyResources(chkIdbfOtterKoenigerParameter, "chkIdbfOtterKoenigerParameter");
            errorProvider.SetError(chkIdbfOtterKoenigerParameter, resources.GetString("chkIdbfOtterKoenigerParameter.Error"));
            errorProvider.SetIconAlignment(chkIdbfOtterKoenigerParameter, ((ErrorIconAlignment)(resources.GetObject("chkIdbfOtterKoenigerParameter.IconAlignment"))));
            errorProvider.SetIconPadding(chkIdbfOtterKoenigerParameter, ((int)(resources.GetObject("chkIdbfOtterKoenigerParameter.IconPadding"))));
            chkIdbfOtterKoenigerParameter.Name = "chkIdbfOtterKoenigerParameter";
            chkIdbfOtterKoenigerParameter.Section = FOG.Project.DorneTia.DataTransfer.HeNativeImportSection.OtterKoenigerParameterSets;
            tltImportWizard.SetToolTip(chkIdbfOtterKoenigerParameter, resources.GetString("chkIdbfOtterKoenigerParameter.ToolTip"));
            chkIdbfOtterKoenigerParameter.UseVisualStyleBackColor = true;
            // 
            // chkExternalAreas
            // 
            resources.ApplyResources(chkExternalAreas, "chkExternalAreas");
            chkExternalAreas.Checked = true;
            chkExternalAreas.CheckState = CheckState.Checked;
            errorProvider.SetError(chkExternalAreas, resources.GetString("chkExternalAreas.Error"));
            errorProvider.SetIconAlignment(chkExternalAreas, ((ErrorIconAlignment)(resources.GetObject("chkExternalAreas.IconAlignment"))));
            errorProvider.SetIconPadding(chkExternalAreas, ((int)(resources.GetObject("chkExternalAreas.IconPadding"))));
            chkExternalAreas.Name = "chkExternalAreas";
            chkExternalAreas.Section = FOG.Project.DorneTia.DataTransfer.HeNativeImportSection.ExternalAreas;
            tltImportWizard.SetToolTip(chkExternalAreas, resources.GetString("chkExternalAreas.ToolTip"));
            chkExternalAreas.UseVisualStyleBackColor = true;
            // 
            // chkIdbfEtran2D
            // 
            resources.ApplyResources(chkIdbfEtran2D, "chkIdbfEtran2D");
            errorProvider.SetError(chkIdbfEtran2D, resources.GetString("chkIdbfEtran2D.Error"));
            errorProvider.SetIconAlignment(chkIdbfEtran2D, ((ErrorIconAlignment)(resources.GetObject("chkIdbfEtran2D.IconAlignment"))));
            errorProvider.SetIconPadding(chkIdbfEtran2D, ((int)(resources.GetObject("chkIdbfEtran2D.IconPadding"))));
            chkIdbfEtran2D.Name = "chkIdbfEtran2D";
            chkIdbfEtran2D.Section = FOG.Project.DorneTia.DataTransfer.HeNativeImportSection.Extran2DParameterSets;
            tltImportWizard.SetToolTip(chkIdbfEtran2D, resources.GetString("chkIdbfEtran2D.ToolTip"));
            chkIdbfEtran2D.UseVisualStyleBackColor = true;
            // 
            // chkIdbfKostra
            // 
            resources.ApplyResources(chkIdbfKostra, "chkIdbfKostra");
            errorProvider.SetError(chkIdbfKostra, resources.GetString("chkIdbfKostra.Error"));
            errorProvider.SetIconAlignment(chkIdbfKostra, ((ErrorIconAlignment)(resources.GetObject("chkIdbfKostra.IconAlignment"))));
            errorProvider.SetIconPadding(chkIdbfKostra, ((int)(resources.GetObject("chkIdbfKostra.IconPadding"))));
            chkIdbfKostra.Name = "chkIdbfKostra";
            chkIdbfKostra.Section = FOG.Project.DorneTia.DataTransfer.HeNativeImportSection.KostraData;
            tltImportWizard.SetToolTip(chkIdbfKostra, resources.GetString("chkIdbfKostra.ToolTip"));
            chkIdbfKostra.UseVisualStyleBackColor = true;
            // 
            // chkIdbfCrossSectionsList
            // 
            resources.ApplyResources(chkIdbfCrossSectionsList, "chkIdbfCrossSectionsList");
            errorProvider.SetError(chkIdbfCrossSectionsList, resources.GetString("chkIdbfCrossSectionsList.Error"));
            errorProvider.SetIconAlignment(chkIdbfCrossSectionsList, ((ErrorIconAlignment)(resources.GetObject("chkIdbfCrossSectionsList.IconAlignment"))));
            errorProvider.SetIconPadding(chkIdbfCrossSectionsList, ((int)(resources.GetObject("chkIdbfCrossSectionsList.IconPadding"))));
            chkIdbfCrossSectionsList.Name = "chkIdbfCrossSectionsList";
            chkIdbfCrossSectionsList.Section = FOG.Project.DorneTia.DataTransfer.HeNativeImportSection.CrossSectionLists;
            tltImportWizard.SetToolTip(chkIdbfCrossSectionsList, resources.GetString("chkIdbfCrossSectionsList.ToolTip"));
            chkIdbfCrossSectionsList.UseVisualStyleBackColor = true;
            // 
            // chkIdbfZebevParameters
            // 
            resources.ApplyResources(chkIdbfZebevParameters, "chkIdbfZebevParameters");
            errorProvider.SetError(chkIdbfZebevParameters, resources.GetString("chkIdbfZebevParameters.Error"));
            errorProvider.SetIconAlignment(chkIdbfZebevParameters, ((ErrorIconAlignment)(resources.GetObject("chkIdbfZebevParameters.IconAlignment"))));
            errorProvider.SetIconPadding(chkIdbfZebevParameters, ((int)(resources.GetObject("chkIdbfZebevParameters.IconPadding"))));
            chkIdbfZebevParameters.Name = "chkIdbfZebevParameters";
            chkIdbfZebevParameters.Section = FOG.Project.DorneTia.DataTransfer.HeNativeImportSection.ZebevParameterSets;
            tltImportWizard.SetToolTip(chkIdbfZebevParameters, resources.GetString("chkIdbfZebevParameters.ToolTip"));
            chkIdbfZebevParameters.UseVisualStyleBackColor = true;
            // 
            // chkIdbfHystemParameters
            // 
            resources.ApplyResources(chkIdbfHystemParameters, "chkIdbfHystemParameters");
            errorProvider.SetError(chkIdbfHystemParameters, resources.GetString("chkIdbfHystemParameters.Error"));
            errorProvider.SetIconAlignment(chkIdbfHystemParameters, ((ErrorIconAlignment)(resources.GetObject("chkIdbfHystemParameters.IconAlignment"))));
            errorProvider.SetIconPadding(chkIdbfHystemParameters, ((int)(resources.GetObject("chkIdbfHystemParameters.IconPadding"))));
            chkIdbfHystemParameters.Name = "chkIdbfHystemParameters";
            chkIdbfHystemParameters.Section = FOG.Project.DorneTia.DataTransfer.HeNativeImportSection.HystemParameterSets;
            tltImportWizard.SetToolTip(chkIdbfHystemParameters, resources.GetString("chkIdbfHystemParameters.ToolTip"));
            chkIdbfHystemParameters.UseVisualStyleBackColor = true;
            // 
            // chkIdbfExtranParameters
            // 
            resources.ApplyResources(chkIdbfExtranParameters, "chkIdbfExtranParameters");
            errorProvider.SetError(chkIdbfExtranParameters, resources.GetString("chkIdbfExtranParameters.Error"));
            errorProvider.SetIconAlignment(chkIdbfExtranParameters, ((ErrorIconAlignment)(resources.GetObject("chkIdbfExtranParameters.IconAlignment"))));
            errorProvider.SetIconPadding(chkIdbfExtranParameters, ((int)(resources.GetObject("chkIdbfExtranParameters.IconPadding"))));
            chkIdbfExtranParameters.Name = "chkIdbfExtranParameters";
            chkIdbfExtranParameters.Section = FOG.Project.DorneTia.DataTransfer.HeNativeImportSection.ExtranParameterSets;
            tltImportWizard.SetToolTip(chkIdbfExtranParameters, resources.GetString("chkIdbfExtranParameters.ToolTip"));
            chkIdbfExtranParameters.UseVisualStyleBackColor = true;
            // 
            // chkIdbfGroups
            // 
            resources.ApplyResources(chkIdbfGroups, "chkIdbfGroups");
            chkIdbfGroups.Checked = true;
            chkIdbfGroups.CheckState = CheckState.Checked;
            errorProvider.SetError(chkIdbfGroups, resources.GetString("chkIdbfGroups.Error"));
            errorProvider.SetIconAlignment(chkIdbfGroups, ((ErrorIconAlignment)(resources.GetObject("chkIdbfGroups.IconAlignment"))));
            errorProvider.SetIconPadding(chkIdbfGroups, ((int)(resources.GetObject("chkIdbfGroups.IconPadding"))));
            chkIdbfGroups.Name = "chkIdbfGroups";
            chkIdbfGroups.Section = FOG.Project.DorneTia.DataTransfer.HeNativeImportSection.Groups;
            tltImportWizard.SetToolTip(chkIdbfGroups, resources.GetString("chkIdbfGroups.ToolTip"));
            chkIdbfGroups.UseVisualStyleBackColor = true;
            // 
            // chkIdbfRules
            // 
            resources.ApplyResources(chkIdbfRules, "chkIdbfRules");
            chkIdbfRules.Checked = true;
            chkIdbfRules.CheckState = CheckState.Checked;
            errorProvider.SetError(chkIdbfRules, resources.GetString("chkIdbfRules.Error"));
            errorProvider.SetIconAlignment(chkIdbfRules, ((ErrorIconAlignment)(resources.GetObject("chkIdbfRules.IconAlignment"))));
            errorProvider.SetIconPadding(chkIdbfRules, ((int)(resources.GetObject("chkIdbfRules.IconPadding"))));
            chkIdbfRules.Name = "chkIdbfRules";
            chkIdbfRules.Section = FOG.Project.DorneTia.DataTransfer.HeNativeImportSection.Rules;
            tltImportWizard.SetToolTip(chkIdbfRules, resources.GetString("chkIdbfRules.ToolTip"));
            chkIdbfRules.UseVisualStyleBackColor = true;
            // 
            // chkIdbfPollutants
            // 
            resources.ApplyResources(chkIdbfPollutants, "chkIdbfPollutants");
            chkIdbfPollutants.Checked = true;
            chkIdbfPollutants.CheckState = CheckState.Checked;
            errorProvider.SetError(chkIdbfPollutants, resources.GetString("chkIdbfPollutants.Error"));
            errorProvider.SetIconAlignment(chkIdbfPollutants, ((ErrorIconAlignment)(resources.GetObject("chkIdbfPollutants.IconAlignment"))));
            errorProvider.SetIconPadding(chkIdbfPollutants, ((int)(resources.GetObject("chkIdbfPollutants.IconPadding"))));
            chkIdbfPollutants.Name = "chkIdbfPollutants";
            chkIdbfPollutants.Section = FOG.Project.DorneTia.DataTransfer.HeNativeImportSection.Pollutants;
            tltImportWizard.SetToolTip(chkIdbfPollutants, resources.GetString("chkIdbfPollutants.ToolTip"));
            chkIdbfPollutants.UseVisualStyleBackColor = true;
            // 
            // chkIdbfPointSource
            // 
            resources.ApplyResources(chkIdbfPointSource, "chkIdbfPointSource");
            chkIdbfPointSource.Checked = true;
            chkIdbfPointSource.CheckState = CheckState.Checked;
            errorProvider.SetError(chkIdbfPointSource, resources.GetString("chkIdbfPointSource.Error"));
            errorProvider.SetIconAlignment(chkIdbfPointSource, ((ErrorIconAlignment)(resources.GetObject("chkIdbfPointSource.IconAlignment"))));
            errorProvider.SetIconPadding(chkIdbfPointSource, ((int)(resources.GetObject("chkIdbfPointSource.IconPadding"))));
            chkIdbfPointSource.Name = "chkIdbfPointSource";
            chkIdbfPointSource.Section = FOG.Project.DorneTia.DataTransfer.HeNativeImportSection.PointSources;
            tltImportWizard.SetToolTip(chkIdbfPointSource, resources.GetString("chkIdbfPointSource.ToolTip"));
            chkIdbfPointSource.UseVisualStyleBackColor = true;
            // 
            // chkIdnfFlowPatterns
            // 
            resources.ApplyResources(chkIdnfFlowPatterns, "chkIdnfFlowPatterns");
            chkIdnfFlowPatterns.Checked = true;
            chkIdnfFlowPatterns.CheckState = CheckState.Checked;
            errorProvider.SetError(chkIdnfFlowPatterns, resources.GetString("chkIdnfFlowPatterns.Error"));
            errorProvider.SetIconAlignment(chkIdnfFlowPatterns, ((ErrorIconAlignment)(resources.GetObject("chkIdnfFlowPatterns.IconAlignment"))));
            errorProvider.SetIconPadding(chkIdnfFlowPatterns, ((int)(resources.GetObject("chkIdnfFlowPatterns.IconPadding"))));
            chkIdnfFlowPatterns.Name = "chkIdnfFlowPatterns";
            chkIdnfFlowPatterns.Section = FOG.Project.DorneTia.DataTransfer.HeNativeImportSection.DryWeatherFlowPattern;
            tltImportWizard.SetToolTip(chkIdnfFlowPatterns, resources.GetString("chkIdnfFlowPatterns.ToolTip"));
            chkIdnfFlowPatterns.UseVisualStyleBackColor = true;
            // 
            // chkIdbfEvaporations
            // 
            resources.ApplyResources(chkIdbfEvaporations, "chkIdbfEvaporations");
            chkIdbfEvaporations.Checked = true;
            chkIdbfEvaporations.CheckState = CheckState.Checked;
            errorProvider.SetError(chkIdbfEvaporations, resources.GetString("chkIdbfEvaporations.Error"));
            errorProvider.SetIconAlignment(chkIdbfEvaporations, ((ErrorIconAlignment)(resources.GetObject("chkIdbfEvaporations.IconAlignment"))));
            errorProvider.SetIconPadding(chkIdbfEvaporations, ((int)(resources.GetObject("chkIdbfEvaporations.IconPadding"))));
            chkIdbfEvaporations.Name = "chkIdbfEvaporations";
            chkIdbfEvaporations.Section = FOG.Project.DorneTia.DataTransfer.HeNativeImportSection.Evaporations;
            tltImportWizard.SetToolTip(chkIdbfEvaporations, resources.GetString("chkIdbfEvaporations.ToolTip"));
            chkIdbfEvaporations.UseVisualStyleBackColor = true;
            // 
            // chkIdbfSoilTypes
            // 
            resources.ApplyResources(chkIdbfSoilTypes, "chkIdbfSoilTypes");
            chkIdbfSoilTypes.Checked = true;
            chkIdbfSoilTypes.CheckState = CheckState.Checked;
            errorProvider.SetError(chkIdbfSoilTypes, resources.GetString("chkIdbfSoilTypes.Error"));
            errorProvider.SetIconAlignment(chkIdbfSoilTypes, ((ErrorIconAlignment)(resources.GetObject("chkIdbfSoilTypes.IconAlignment"))));
            errorProvider.SetIconPadding(chkIdbfSoilTypes, ((int)(resources.GetObject("chkIdbfSoilTypes.IconPadding"))));
            chkIdbfSoilTypes.Name = "chkIdbfSoilTypes";
            chkIdbfSoilTypes.Section = FOG.Project.DorneTia.DataTransfer.HeNativeImportSection.SoilTypes;
            tltImportWizard.SetToolTip(chkIdbfSoilTypes, resources.GetString("chkIdbfSoilTypes.ToolTip"));
            chkIdbfSoilTypes.UseVisualStyleBackColor = true;
            // 
            // chkIdbfRunoffParameters
            // 
            resources.ApplyResources(chkIdbfRunoffParameters, "chkIdbfRunoffParameters");
            chkIdbfRunoffParameters.Checked = true;
            chkIdbfRunoffParameters.CheckState = CheckState.Checked;
            errorProvider.SetError(chkIdbfRunoffParameters, resources.GetString("chkIdbfRunoffParameters.Error"));
            errorProvider.SetIconAlignment(chkIdbfRunoffParameters, ((ErrorIconAlignment)(resources.GetObject("chkIdbfRunoffParameters.IconAlignment"))));
            errorProvider.SetIconPadding(chkIdbfRunoffParameters, ((int)(resources.GetObject("chkIdbfRunoffParameters.IconPadding"))));
            chkIdbfRunoffParameters.Name = "chkIdbfRunoffParameters";
            chkIdbfRunoffParameters.Section = FOG.Project.DorneTia.DataTransfer.HeNativeImportSection.RunoffParameters;
            tltImportWizard.SetToolTip(chkIdbfRunoffParameters, resources.GetString("chkIdbfRunoffParameters.ToolTip"));
            chkIdbfRunoffParameters.UseVisualStyleBackColor = true;
            // 
            // chkIdbfSettlementTypes
            // 
            resources.ApplyResources(chkIdbfSettlementTypes, "chkIdbfSettlementTypes");
            chkIdbfSettlementTypes.Checked = true;
            chkIdbfSettlementTypes.CheckState = CheckState.Checked;
            errorProvider.SetError(chkIdbfSettlementTypes, resources.GetString("chkIdbfSettlementTypes.Error"));
            errorProvider.SetIconAlignment(chkIdbfSettlementTypes, ((ErrorIconAlignment)(resources.GetObject("chkIdbfSettlementTypes.IconAlignment"))));
            errorProvider.SetIconPadding(chkIdbfSettlementTypes, ((int)(resources.GetObject("chkIdbfSettlementTypes.IconPadding"))));
            chkIdbfSettlementTypes.Name = "chkIdbfSettlementTypes";
            chkIdbfSettlementTypes.Section = FOG.Project.DorneTia.DataTransfer.HeNativeImportSection.SettlementType;
            tltImportWizard.SetToolTip(chkIdbfSettlementTypes, resources.GetString("chkIdbfSettlementTypes.ToolTip"));
            chkIdbfSettlementTypes.UseVisualStyleBackColor = true;
            // 
            // chkIdbfStreets
            // 
            resources.ApplyResources(chkIdbfStreets, "chkIdbfStreets");
            chkIdbfStreets.Checked = true;
            chkIdbfStreets.CheckState = CheckState.Checked;
            errorProvider.SetError(chkIdbfStreets, resources.GetString("chkIdbfStreets.Error"));
            errorProvider.SetIconAlignment(chkIdbfStreets, ((ErrorIconAlignment)(resources.GetObject("chkIdbfStreets.IconAlignment"))));
            errorProvider.SetIconPadding(chkIdbfStreets, ((int)(resources.GetObject("chkIdbfStreets.IconPadding"))));
            chkIdbfStreets.Name = "chkIdbfStreets";
            chkIdbfStreets.Section = FOG.Project.DorneTia.DataTransfer.HeNativeImportSection.Streets;
            tltImportWizard.SetToolTip(chkIdbfStreets, resources.GetString("chkIdbfStreets.ToolTip"));
            chkIdbfStreets.UseVisualStyleBackColor = true;
            // 
            // chkIdbfCrossSections
            // 
            resources.ApplyResources(chkIdbfCrossSections, "chkIdbfCrossSections");
            chkIdbfCrossSections.Checked = true;
            chkIdbfCrossSections.CheckState = CheckState.Checked;
            errorProvider.SetError(chkIdbfCrossSections, resources.GetString("chkIdbfCrossSections.Error"));
            errorProvider.SetIconAlignment(chkIdbfCrossSections, ((ErrorIconAlignment)(resources.GetObject("chkIdbfCrossSections.IconAlignment"))));
            errorProvider.SetIconPadding(chkIdbfCrossSections, ((int)(resources.GetObject("chkIdbfCrossSections.IconPadding"))));
            chkIdbfCrossSections.Name = "chkIdbfCrossSections";
            chkIdbfCrossSections.Section = FOG.Project.DorneTia.DataTransfer.HeNativeImportSection.CrossSectionsSections;
            tltImportWizard.SetToolTip(chkIdbfCrossSections, resources.GetString("chkIdbfCrossSections.ToolTip"));
            chkIdbfCrossSections.UseVisualStyleBackColor = true;
            // 
            // chkIdbfRainSeries
            // 
            resources.ApplyResources(chkIdbfRainSeries, "chkIdbfRainSeries");
            chkIdbfRainSeries.Checked = true;
            chkIdbfRainSeries.CheckState = CheckState.Checked;
            errorProvider.SetError(chkIdbfRainSeries, resources.GetString("chkIdbfRainSeries.Error"));
            errorProvider.SetIconAlignment(chkIdbfRainSeries, ((ErrorIconAlignment)(resources.GetObject("chkIdbfRainSeries.IconAlignment"))));
            errorProvider.SetIconPadding(chkIdbfRainSeries, ((int)(resources.GetObject("chkIdbfRainSeries.IconPadding"))));
            chkIdbfRainSeries.Name = "chkIdbfRainSeries";
            chkIdbfRainSeries.Section = FOG.Project.DorneTia.DataTransfer.HeNativeImportSection.RainSeries;
            tltImportWizard.SetToolTip(chkIdbfRainSeries, resources.GetString("chkIdbfRainSeries.ToolTip"));
            chkIdbfRainSeries.UseVisualStyleBackColor = true;
            // 
            // chkIdbfRaingauges
            // 
            resources.ApplyResources(chkIdbfRaingauges, "chkIdbfRaingauges");
            chkIdbfRaingauges.Checked = true;
            chkIdbfRaingauges.CheckState = CheckState.Checked;
            errorProvider.SetError(chkIdbfRaingauges, resources.GetString("chkIdbfRaingauges.Error"));
            errorProvider.SetIconAlignment(chkIdbfRaingauges, ((ErrorIconAlignment)(resources.GetObject("chkIdbfRaingauges.IconAlignment"))));
            errorProvider.SetIconPadding(chkIdbfRaingauges, ((int)(resources.GetObject("chkIdbfRaingauges.IconPadding"))));
            chkIdbfRaingauges.Name = "chkIdbfRaingauges";
            chkIdbfRaingauges.Section = FOG.Project.DorneTia.DataTransfer.HeNativeImportSection.Raingauges;
            tltImportWizard.SetToolTip(chkIdbfRaingauges, resources.GetString("chkIdbfRaingauges.ToolTip"));
            chkIdbfRaingauges.UseVisualStyleBackColor = true;
            // 
            // chkIdbfAreas
            // 
            resources.ApplyResources(chkIdbfAreas, "chkIdbfAreas");
            chkIdbfAreas.Checked = true;
            chkIdbfAreas.CheckState = CheckState.Checked;
            errorProvider.SetError(chkIdbfAreas, resources.GetString("chkIdbfAreas.Error"));
            errorProvider.SetIconAlignment(chkIdbfAreas, ((ErrorIconAlignment)(resources.GetObject("chkIdbfAreas.IconAlignment"))));
            errorProvider.SetIconPadding(chkIdbfAreas, ((int)(resources.GetObject("chkIdbfAreas.IconPadding"))));
            chkIdbfAreas.Name = "chkIdbfAreas";
            chkIdbfAreas.Section = FOG.Project.DorneTia.DataTransfer.HeNativeImportSection.Areas;
            tltImportWizard.SetToolTip(chkIdbfAreas, resources.GetString("chkIdbfAreas.ToolTip"));
            chkIdbfAreas.UseVisualStyleBackColor = true;
            // 
            // chkIdbfNetwork
            // 
            resources.ApplyResources(chkIdbfNetwork, "chkIdbfNetwork");
            chkIdbfNetwork.Checked = true;
            chkIdbfNetwork.CheckState = CheckState.Checked;
            errorProvider.SetError(chkIdbfNetwork, resources.GetString("chkIdbfNetwork.Error"));
            errorProvider.SetIconAlignment(chkIdbfNetwork, ((ErrorIconAlignment)(resources.GetObject("chkIdbfNetwork.IconAlignment"))));
            errorProvider.SetIconPadding(chkIdbfNetwork, ((int)(resources.GetObject("chkIdbfNetwork.IconPadding"))));
            chkIdbfNetwork.Name = "chkIdbfNetwork";
            chkIdbfNetwork.Section = FOG.Project.DorneTia.DataTransfer.HeNativeImportSection.NetworkElements;
            tltImportWizard.SetToolTip(chkIdbfNetwork, resources.GetString("chkIdbfNetwork.ToolTip"));
            chkIdbfNetwork.UseVisualStyleBackColor = true;
            // 
            // lblIdbfDatabase
            // 
            resources.ApplyResources(lblIdbfDatabase, "lblIdbfDatabase");
            errorProvider.SetError(lblIdbfDatabase, resources.GetString("lblIdbfDatabase.Error"));
            errorProvider.SetIconAlignment(lblIdbfDatabase, ((ErrorIconAlignment)(resources.GetObject("lblIdbfDatabase.IconAlignment"))));
            errorProvider.SetIconPadding(lblIdbfDatabase, ((int)(resources.GetObject("lblIdbfDatabase.IconPadding"))));
            lblIdbfDatabase.Name = "lblIdbfDatabase";
            tltImportWizard.SetToolTip(lblIdbfDatabase, resources.GetString("lblIdbfDatabase.ToolTip"));
            // 
            // m_idbfFileName
            // 
            resources.ApplyResources(m_idbfFileName, "m_idbfFileName");
            m_idbfFileName.AllowNotExistingFiles = false;
            m_idbfFileName.DefaultExtension = ".idbf";
            errorProvider.SetError(m_idbfFileName, resources.GetString("m_idbfFileName.Error"));
            m_idbfFileName.FilePath = "";
            m_idbfFileName.FileTypeName = "HystemExtran 7 database";
            errorProvider.SetIconAlignment(m_idbfFileName, ((ErrorIconAlignment)(resources.GetObject("m_idbfFileName.IconAlignment"))));
            errorProvider.SetIconPadding(m_idbfFileName, ((int)(resources.GetObject("m_idbfFileName.IconPadding"))));
            m_idbfFileName.IsSaveDialog = false;
            m_idbfFileName.Name = "m_idbfFileName";
            tltImportWizard.SetToolTip(m_idbfFileName, resources.GetString("m_idbfFileName.ToolTip"));
            // 
            // m_tbpArea
            // 
            resources.ApplyResources(m_tbpArea, "m_tbpArea");
            m_tbpArea.Controls.Add(pnlAreaMapping);
            m_tbpArea.Controls.Add(m_txtOriginalSpatialReference);
            m_tbpArea.Controls.Add(m_txtAreaWorkspacePath);
            m_tbpArea.Controls.Add(m_lblDefaultSpatialReference);
            m_tbpArea.Controls.Add(label1);
            m_tbpArea.Controls.Add(m_btnGetSpatialReference);
            m_tbpArea.Controls.Add(m_btnShowAreaOpenDialog);
            m_tbpArea.Controls.Add(m_pnlArea);
            m_tbpArea.Name = "m_tbpArea";
            tltImportWizard.SetToolTip(m_tbpArea, resources.GetString("m_tbpArea.ToolTip"));
            m_tbpArea.UseVisualStyleBackColor = true;
            // 
            // pnlAreaMapping
            // 
            resources.ApplyResources(pnlAreaMapping, "pnlAreaMapping");
            pnlAreaMapping.Controls.Add(txtAreaMappingFilePath);
            pnlAreaMapping.Controls.Add(label2);
            pnlAreaMapping.Controls.Add(btnLoadAreaMapping);
            pnlAreaMapping.Controls.Add(btnSaveAreaMapping);
            errorProvider.SetError(pnlAreaMapping, resources.GetString("pnlAreaMapping.Error"));
            errorProvider.SetIconAlignment(pnlAreaMapping, ((ErrorIconAlignment)(resources.GetObject("pnlAreaMapping.IconAlignment"))));
            errorProvider.SetIconPadding(pnlAreaMapping, ((int)(resources.GetObject("pnlAreaMapping.IconPadding"))));
            pnlAreaMapping.Name = "pnlAreaMapping";
            tltImportWizard.SetToolTip(pnlAreaMapping, resources.GetString("pnlAreaMapping.ToolTip"));
            // 
            // m_txtOriginalSpatialReference
            // 
            resources.ApplyResources(m_txtOriginalSpatialReference, "m_txtOriginalSpatialReference");
            errorProvider.SetError(m_txtOriginalSpatialReference, resources.GetString("m_txtOriginalSpatialReference.Error"));
            errorProvider.SetIconAlignment(m_txtOriginalSpatialReference, ((ErrorIconAlignment)(resources.GetObject("m_txtOriginalSpatialReference.IconAlignment"))));
            errorProvider.SetIconPadding(m_txtOriginalSpatialReference, ((int)(resources.GetObject("m_txtOriginalSpatialReference.IconPadding"))));
            m_txtOriginalSpatialReference.Name = "m_txtOriginalSpatialReference";
            m_txtOriginalSpatialReference.ReadOnly = true;
            tltImportWizard.SetToolTip(m_txtOriginalSpatialReference, resources.GetString("m_txtOriginalSpatialReference.ToolTip"));
            // 
            // m_lblDefaultSpatialReference
            // 
            resources.ApplyResources(m_lblDefaultSpatialReference, "m_lblDefaultSpatialReference");
            errorProvider.SetError(m_lblDefaultSpatialReference, resources.GetString("m_lblDefaultSpatialReference.Error"));
            errorProvider.SetIconAlignment(m_lblDefaultSpatialReference, ((ErrorIconAlignment)(resources.GetObject("m_lblDefaultSpatialReference.IconAlignment"))));
            errorProvider.SetIconPadding(m_lblDefaultSpatialReference, ((int)(resources.GetObject("m_lblDefaultSpatialReference.IconPadding"))));
            m_lblDefaultSpatialReference.Name = "m_lblDefaultSpatialReference";
            tltImportWizard.SetToolTip(m_lblDefaultSpatialReference, resources.GetString("m_lblDefaultSpatialReference.ToolTip"));
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            errorProvider.SetError(label1, resources.GetString("label1.Error"));
            errorProvider.SetIconAlignment(label1, ((ErrorIconAlignment)(resources.GetObject("label1.IconAlignment"))));
            errorProvider.SetIconPadding(label1, ((int)(resources.GetObject("label1.IconPadding"))));
            label1.Name = "label1";
            tltImportWizard.SetToolTip(label1, resources.GetString("label1.ToolTip"));
            // 
            // m_pnlArea
            // 
            resources.ApplyResources(m_pnlArea, "m_pnlArea");
            m_pnlArea.BorderStyle = BorderStyle.FixedSingle;
            errorProvider.SetError(m_pnlArea, resources.GetString("m_pnlArea.Error"));
            errorProvider.SetIconAlignment(m_pnlArea, ((ErrorIconAlignment)(resources.GetObject("m_pnlArea.IconAlignment"))));
            errorProvider.SetIconPadding(m_pnlArea, ((int)(resources.GetObject("m_pnlArea.IconPadding"))));
            m_pnlArea.Name = "m_pnlArea";
            tltImportWizard.SetToolTip(m_pnlArea, resources.GetString("m_pnlArea.ToolTip"));
            // 
            // m_tbpNewtorkAndStructures
            // 
            resources.ApplyResources(m_tbpNewtorkAndStructures, "m_tbpNewtorkAndStructures");
            m_tbpNewtorkAndStructures.Controls.Add(pnlNetworkMapping);
            m_tbpNewtorkAndStructures.Controls.Add(m_chkImportAreaValues);
            m_tbpNewtorkAndStructures.Controls.Add(m_pnlNetwork);
            m_tbpNewtorkAndStructures.Controls.Add(lblWorkspacePath);
            m_tbpNewtorkAndStructures.Controls.Add(txtNetworkWorkspacePath);
            m_tbpNewtorkAndStructures.Controls.Add(m_btnShowNetworkOpenDialog);
            m_tbpNewtorkAndStructures.Name = "m_tbpNewtorkAndStructures";
            tltImportWizard.SetToolTip(m_tbpNewtorkAndStructures, resources.GetString("m_tbpNewtorkAndStructures.ToolTip"));
            m_tbpNewtorkAndStructures.UseVisualStyleBackColor = true;
            // 
            // pnlNetworkMapping
            // 
            resources.ApplyResources(pnlNetworkMapping, "pnlNetworkMapping");
            pnlNetworkMapping.Controls.Add(btnSaveNetworkMapping);
            pnlNetworkMapping.Controls.Add(txtNetworkMappingFilePath);
            pnlNetworkMapping.Controls.Add(lblMappingFile);
            pnlNetworkMapping.Controls.Add(btnLoadNetworkMapping);
            errorProvider.SetError(pnlNetworkMapping, resources.GetString("pnlNetworkMapping.Error"));
            errorProvider.SetIconAlignment(pnlNetworkMapping, ((ErrorIconAlignment)(resources.GetObject("pnlNetworkMapping.IconAlignment"))));
            errorProvider.SetIconPadding(pnlNetworkMapping, ((int)(resources.GetObject("pnlNetworkMapping.IconPadding"))));
            pnlNetworkMapping.Name = "pnlNetworkMapping";
            tltImportWizard.SetToolTip(pnlNetworkMapping, resources.GetString("pnlNetworkMapping.ToolTip"));
            // 
            // m_chkImportAreaValues
            // 
            resources.ApplyResources(m_chkImportAreaValues, "m_chkImportAreaValues");
            errorProvider.SetError(m_chkImportAreaValues, resources.GetString("m_chkImportAreaValues.Error"));
            errorProvider.SetIconAlignment(m_chkImportAreaValues, ((ErrorIconAlignment)(resources.GetObject("m_chkImportAreaValues.IconAlignment"))));
            errorProvider.SetIconPadding(m_chkImportAreaValues, ((int)(resources.GetObject("m_chkImportAreaValues.IconPadding"))));
            m_chkImportAreaValues.Name = "m_chkImportAreaValues";
            tltImportWizard.SetToolTip(m_chkImportAreaValues, resources.GetString("m_chkImportAreaValues.ToolTip"));
            m_chkImportAreaValues.UseVisualStyleBackColor = true;
            m_chkImportAreaValues.CheckedChanged += m_chkImportAreaValues_CheckedChanged;
            // 
            // m_pnlNetwork
            // 
            resources.ApplyResources(m_pnlNetwork, "m_pnlNetwork");
            m_pnlNetwork.BorderStyle = BorderStyle.FixedSingle;
            errorProvider.SetError(m_pnlNetwork, resources.GetString("m_pnlNetwork.Error"));
            errorProvider.SetIconAlignment(m_pnlNetwork, ((ErrorIconAlignment)(resources.GetObject("m_pnlNetwork.IconAlignment"))));
            errorProvider.SetIconPadding(m_pnlNetwork, ((int)(resources.GetObject("m_pnlNetwork.IconPadding"))));
            m_pnlNetwork.Name = "m_pnlNetwork";
            tltImportWizard.SetToolTip(m_pnlNetwork, resources.GetString("m_pnlNetwork.ToolTip"));
            // 
            // lblWorkspacePath
            // 
            resources.ApplyResources(lblWorkspacePath, "lblWorkspacePath");
            errorProvider.SetError(lblWorkspacePath, resources.GetString("lblWorkspacePath.Error"));
            errorProvider.SetIconAlignment(lblWorkspacePath, ((ErrorIconAlignment)(resources.GetObject("lblWorkspacePath.IconAlignment"))));
            errorProvider.SetIconPadding(lblWorkspacePath, ((int)(resources.GetObject("lblWorkspacePath.IconPadding"))));
            lblWorkspacePath.Name = "lblWorkspacePath";
            tltImportWizard.SetToolTip(lblWorkspacePath, resources.GetString("lblWorkspacePath.ToolTip"));
            // 
            // m_tcImport
            // 
            resources.ApplyResources(m_tcImport, "m_tcImport");
            m_tcImport.Controls.Add(m_tbpNewtorkAndStructures);
            m_tcImport.Controls.Add(m_tbpArea);
            m_tcImport.Controls.Add(m_tbpIdbf);
            m_tcImport.Controls.Add(m_tbpAuxiliaries);
            errorProvider.SetError(m_tcImport, resources.GetString("m_tcImport.Error"));
            m_tcImport.HotTrack = true;
            errorProvider.SetIconAlignment(m_tcImport, ((ErrorIconAlignment)(resources.GetObject("m_tcImport.IconAlignment"))));
            errorProvider.SetIconPadding(m_tcImport, ((int)(resources.GetObject("m_tcImport.IconPadding"))));
            m_tcImport.Multiline = true;
            m_tcImport.Name = "m_tcImport";
            m_tcImport.SelectedIndex = 0;
            tltImportWizard.SetToolTip(m_tcImport, resources.GetString("m_tcImport.ToolTip"));
            m_tcImport.SelectedIndexChanged += OnSelectedTabIndexChanged;
            // 
            // m_tbpAuxiliaries
            // 
            resources.ApplyResources(m_tbpAuxiliaries, "m_tbpAuxiliaries");
            m_tbpAuxiliaries.Controls.Add(pnlAuxiliaryMapping);
            m_tbpAuxiliaries.Controls.Add(label3);
            m_tbpAuxiliaries.Controls.Add(m_txtAuxiliaryWorkspacePath);
            m_tbpAuxiliaries.Controls.Add(m_btnShowAuxiliaryOpenDialog);
            m_tbpAuxiliaries.Controls.Add(m_pnlAuxiliaries);
            m_tbpAuxiliaries.Name = "m_tbpAuxiliaries";
            tltImportWizard.SetToolTip(m_tbpAuxiliaries, resources.GetString("m_tbpAuxiliaries.ToolTip"));
            m_tbpAuxiliaries.UseVisualStyleBackColor = true;
            // 
            // pnlAuxiliaryMapping
            // 
            resources.ApplyResources(pnlAuxiliaryMapping, "pnlAuxiliaryMapping");
            pnlAuxiliaryMapping.Controls.Add(btnSaveAuxiliaryMapping);
            pnlAuxiliaryMapping.Controls.Add(txtAuxiliaryMappingFilePath);
            pnlAuxiliaryMapping.Controls.Add(lblAuxiliaryMapping);
            pnlAuxiliaryMapping.Controls.Add(btnLoadAuxiliaryMapping);
            errorProvider.SetError(pnlAuxiliaryMapping, resources.GetString("pnlAuxiliaryMapping.Error"));
            errorProvider.SetIconAlignment(pnlAuxiliaryMapping, ((ErrorIconAlignment)(resources.GetObject("pnlAuxiliaryMapping.IconAlignment"))));
            errorProvider.SetIconPadding(pnlAuxiliaryMapping, ((int)(resources.GetObject("pnlAuxiliaryMapping.IconPadding"))));
            pnlAuxiliaryMapping.Name = "pnlAuxiliaryMapping";
            tltImportWizard.SetToolTip(pnlAuxiliaryMapping, resources.GetString("pnlAuxiliaryMapping.ToolTip"));
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            errorProvider.SetError(label3, resources.GetString("label3.Error"));
            errorProvider.SetIconAlignment(label3, ((ErrorIconAlignment)(resources.GetObject("label3.IconAlignment"))));
            errorProvider.SetIconPadding(label3, ((int)(resources.GetObject("label3.IconPadding"))));
            label3.Name = "label3";
            tltImportWizard.SetToolTip(label3, resources.GetString("label3.ToolTip"));
            // 
            // m_pnlAuxiliaries
            // 
            resources.ApplyResources(m_pnlAuxiliaries, "m_pnlAuxiliaries");
            m_pnlAuxiliaries.BorderStyle = BorderStyle.FixedSingle;
            errorProvider.SetError(m_pnlAuxiliaries, resources.GetString("m_pnlAuxiliaries.Error"));
            errorProvider.SetIconAlignment(m_pnlAuxiliaries, ((ErrorIconAlignment)(resources.GetObject("m_pnlAuxiliaries.IconAlignment"))));
            errorProvider.SetIconPadding(m_pnlAuxiliaries, ((int)(resources.GetObject("m_pnlAuxiliaries.IconPadding"))));
            m_pnlAuxiliaries.Name = "m_pnlAuxiliaries";
            tltImportWizard.SetToolTip(m_pnlAuxiliaries, resources.GetString("m_pnlAuxiliaries.ToolTip"));
            // 
            // errorProvider
            // 
            errorProvider.ContainerControl = this;
            resources.ApplyResources(errorProvider, "errorProvider");
            // 
            // sfdSaveMappingDialog
            // 
            sfdSaveMappingDialog.CreatePrompt = true;
            sfdSaveMappingDialog.DefaultExt = "xml";
            resources.ApplyResources(sfdSaveMappingDialog, "sfdSaveMappingDialog");
            // 
            // ofdOpenMappingDialog
            // 
            resources.ApplyResources(ofdOpenMappingDialog, "ofdOpenMappingDialog");
            // 
            // HeImportWizardDialog
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Inherit;
            CancelButton = btnCancel;
            Controls.Add(btnHelp);
            Controls.Add(grbSettings);
            Controls.Add(m_tcImport);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            Name = "HeImportWizardDialog";
            SizeGripStyle = SizeGripStyle.Show;
            tltImportWizard.SetToolTip(this, resources.GetString("$this.ToolTip"));
            grbSettings.ResumeLayout(false);
            grbSettings.PerformLayout();
            pnlMainImportSettings.ResumeLayout(false);
            pnlMainImportSettings.PerformLayout();
            m_tbpIdbf.ResumeLayout(false);
            m_tbpIdbf.PerformLayout();
            m_pnlIdbf.ResumeLayout(false);
            m_pnlIdbf.PerformLayout();
            m_tbpArea.ResumeLayout(false);
            m_tbpArea.PerformLayout();
            pnlAreaMapping.ResumeLayout(false);
            pnlAreaMapping.PerformLayout();
            m_tbpNewtorkAndStructures.ResumeLayout(false);
            m_tbpNewtorkAndStructures.PerformLayout();
            pnlNetworkMapping.ResumeLayout(false);
            pnlNetworkMapping.PerformLayout();
            m_tcImport.ResumeLayout(false);
            m_tbpAuxiliaries.ResumeLayout(false);
            m_tbpAuxiliaries.PerformLayout();
            pnlAuxiliaryMapping.ResumeLayout(false);
            pnlAuxiliaryMapping.PerformLayout();
            ((ISupportInitialize)(errorProvider)).EndInit();
            ResumeLayout(false);

        }
    }
}
