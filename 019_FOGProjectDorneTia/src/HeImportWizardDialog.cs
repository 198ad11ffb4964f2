/*
 * Imports external data into the project from one of four built-in tabs (network and structures,
 * areas, a native database file, auxiliary tables) or from plugin tabs added at load. On the three
 * workspace tabs, the user opens a workspace by leaving the path box or through a browse dialog.
 * The mediator then fills that tab's panel with rows that map external datasets and fields to
 * project elements, and the OK button follows whether the opened layer has feature classes. OK
 * runs a tab-specific check, then the tab's import, which builds parameters from the panel's
 * associations and passes them to Importer through RunImport; afterwards that tab's workspace
 * state is reset. Mappings can be saved to and loaded from XML files per tab, and the order
 * matters: the mediator is built after InitializeComponent, OnLoad runs before any workspace is
 * opened, and Importer must be set before a network, area or auxiliary import.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Catalog;
using ESRI.ArcGIS.CatalogUI;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ProgressBars;
using FOG.Common.Utilities;
using FOG.Interfaces;
using FOG.Project.DataTransfer;
using FOG.Project.DataTransfer.Wizard;
using FOG.Project.DataTransfer.Workspaces;
using FOG.Project.DorneTia.Controls;
using FOG.Project.DorneTia.DataTransfer;
using FOG.Project.DorneTia.DataTransfer.WorkspaceFactories;
using FOG.Project.DorneTia.DataTransfer.Workspaces;
using FOG.Project.DorneTia.Properties;
using FOG.Project.DorneTia.DataTransfer.Wizard;
using Trace = System.Diagnostics.Trace;
namespace FOG.Project.DorneTia {
    internal partial class HeImportWizardDialog : ImportWizardDialog {
        /// <summary>
        /// Cap on the warnings listed in the warning form. With 350 warnings RunImport lists the
        /// first 200 with a truncation note, while the save-to-file step still receives all 350.
        /// </summary>
        private const int MAX_MESSAGE_LINES_COUNT = 200;

        /// <summary>
        /// One factory and one opened layer per workspace tab (network, area, auxiliary). A layer
        /// stays null until a workspace is opened for its tab, and it is set back to null after
        /// that tab's import; the OK-button logic tests exactly this.
        /// </summary>
        private HeWorkspaceFactory m_networkImportWorkspaceFactory;
        private HeImportWorkspaceLayer m_networkWorkspaceLayer;
        private HeWorkspaceFactory m_areaImportWorkspaceFactory;
        private HeImportWorkspaceLayer m_areaWorkspaceLayer;
        private HeWorkspaceFactory m_auxiliaryWorkspaceFactory;
        private HeImportWorkspaceLayer m_auxiliaryWorkspaceLayer;
        /// <summary>
        /// Mirrors chbConvertValues through the handler wired in OnLoad and feeds both
        /// TryToConvertValues and ImportOptions.ConvertValues of every workspace import.
        /// </summary>
        private bool m_tryConvertValueTypes;
        /// <summary>
        /// Builds, reads and resets the mapping panels; created once in the constructor and shared
        /// by all tabs.
        /// </summary>
        private readonly HeImportWizardMediator m_mediator;
        /// <summary>
        /// Spatial reference of the manholes layer, read in OnLoad and handed to the network, site
        /// and plugin panels as their starting reference.
        /// </summary>
        private ISpatialReference m_originalSpatialReference;

        public HeImportWizardDialog(ICalveNia project, IEnumerable<string> structureNames, 
            IEnumerable<string> siteNames, IEnumerable<string> auxiliaryImportTableNames)
            : base(project, structureNames, siteNames) {
            // Must run first, because the mediator initializer below takes the tooltip, error
            // provider and area-values checkbox, which are null until the designer code creates
            // them.
            InitializeComponent();

            m_mediator = new HeImportWizardMediator(project)
            {
                ParentWindow = this,
                DialogTooltip = tltImportWizard,
                DialogErrorProvider = errorProvider,
                ImportAreaValuesCheckbox = m_chkImportAreaValues
            };

            // Only the name lists are passed here; the panels themselves are filled later in
            // OnLoad through CreateNetworkControls, CreateSiteControls and
            // CreateAuxiliaryImportTableControls.
            m_mediator.InitializePageControls(structureNames, siteNames, auxiliaryImportTableNames);
        }

        internal void ClearErrorProvider() {
            errorProvider.Clear();
        }

        /// <summary>
        /// Any value set here is overwritten again by SetTabPageOptions on the next tab change and
        /// by the After...Workspace methods on the next workspace open.
        /// </summary>
        internal void SetButtonOkEnable(bool enable) {
            btnOK.Enabled = enable;
        }

        internal HeImportWizardMediator GetMediator() {
            return m_mediator;
        }

        /// <summary>
        /// Text of a tab to select when the form loads. OnLoad matches it against TabPage.Text, not
        /// Name, so it must be set before the form is shown; an unknown text leaves the designer's
        /// first tab selected.
        /// </summary>
        string m_preSelectedTabpageOnLoad = string.Empty;
        public void SetPreSelectedTabpageOnLoad(string tabPageName) {
            m_preSelectedTabpageOnLoad = tabPageName;
        }

        #region Properties

        public FOG.Common.ApplicationContext AppContext {
            get {
                return m_appContext;
            }
        }

        /// <summary>
        /// Used by RunImport for the network, area and auxiliary tabs without a null check, so it
        /// must be assigned before OK is pressed on those tabs.
        /// </summary>
        public ICalveNiaDataImporter Importer {
            get;
            set;
        }

        #endregion Properties

        #region Overrides

        /// <summary>
        /// Sets up everything that depends on the project: workspace factories, the import mode
        /// combo, the mediator panels, plugin tabs and the project-change subscription. The tab
        /// preselection runs last, so tabs added by AddPluginImports can also be chosen.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            m_networkImportWorkspaceFactory = new HeWorkspaceFactory(m_project);
            m_areaImportWorkspaceFactory = new HeAreaWorkspaceFactory(m_project);
            m_auxiliaryWorkspaceFactory = new HeAuxiliaryWorkspaceFactory(m_project);

            // OK stays disabled until a workspace with feature classes is opened, or until the
            // user switches to a tab that allows import without one.
            btnOK.Enabled = false;
            // The handler is attached before Checked is set to true. The designer leaves the box
            // unchecked, so the assignment below raises CheckedChanged and sets
            // m_tryConvertValueTypes to true; swapping the two steps would leave the field false
            // while the box shows checked.
            chbConvertValues.CheckedChanged += (sender, args) =>
            {
                m_tryConvertValueTypes = chbConvertValues.Checked;
            };
            chbConvertValues.Checked = true;

            m_mediator.InitializeImportModeCombo(cmbImportMode);

            // This manholes reference serves as the project reference. It is also the fallback in
            // SetCADSpatialReference and the comparison target in the area spatial reference
            // checks.
            m_originalSpatialReference = ((IFogDataLayerSet)m_project.Structure[StructureConstants.Manholes.ELEMENT_NAME]).ESRISpatialReference;

            m_mediator.CreateNetworkControls(m_pnlNetwork, m_originalSpatialReference);
            m_mediator.CreateAuxiliaryImportTableControls(m_pnlAuxiliaries);

            // The connection points row starts disabled; AfterOpenNetworkWorkspace enables it only
            // for MDB workspaces whose combo has items.
            SetLayerEnabledState(m_pnlNetwork, StructureConstants.ConnectionPoints.ELEMENT_NAME, false);

            m_mediator.CreateSiteControls(m_pnlArea, m_originalSpatialReference);
            
            CreateIdbfControls();
            AddPluginImports();

            // Any exception while subscribing is swallowed, so the dialog still opens. Once
            // subscribed, a change of the current project closes the dialog.
            try {
                m_project.Structure.Extension.ProjectRepository.OnCurrentProjectChanged +=
                    ProjectRepository_OnCurrentProjectChanged;
            } catch (Exception) { }

            if (!string.IsNullOrEmpty(m_preSelectedTabpageOnLoad)) {
                int index = 0;
                // index++ runs in enumeration order, so each tab's Text maps to its position; for
                // example, the third tab maps to 2. Duplicate Text values, such as a plugin named
                // like a built-in tab, make ToDictionary throw.
                var tpDict = m_tcImport.TabPages.Cast<TabPage>().ToDictionary(tabPage => tabPage.Text, tabPage => index++);
                int ct;

                if (tpDict.ContainsKey(m_preSelectedTabpageOnLoad)) {
                    ct = -1;
                    // After the ContainsKey test this lookup succeeds, so the -1 is always
                    // overwritten before SelectTab.
                    tpDict.TryGetValue(m_preSelectedTabpageOnLoad, out ct);
                    m_tcImport.SelectTab(ct);
                }
            }
        }

        #region Rest

        private void CreateIdbfControls() {
        }

        /// <summary>
        /// Adds one tab per import provider when the configuration manager exposes plugin
        /// factories; otherwise only the built-in tabs exist. Each tab holds its provider in Tag
        /// and a PluginImportControl as its only child, which is the shape Import, ImportData and
        /// SetTabPageOptions rely on when they read Tag and Controls[0].
        /// </summary>
        private void AddPluginImports() {
            if (!(m_project.ConfigurationManager is IFogPluginFactoriesProvider))
                return;

            var importProviders = ((IFogPluginFactoriesProvider)m_project.ConfigurationManager).PluginFactories.GetListPluginImports();

            foreach (var importProvider in importProviders) {
                var tabpage = new TabPage();
                tabpage.Name = "tbpImport_" + importProvider.ImportName;
                tabpage.Text = importProvider.ImportName;
                tabpage.Tag = importProvider;
                // Plugin tabs are added after the four built-in pages, so their indexes are 4 and
                // up. SetTabPageOptions treats every index past 3 as the plugin case.
                m_tcImport.Controls.Add(tabpage);

                tabpage.SuspendLayout();

                // The plugin control gets this form and the shared error provider and fills the
                // whole tab.
                var control = new PluginImportControl(this, errorProvider) {
                    Dock = DockStyle.Fill
                };

                tabpage.Controls.Add(control);
                tabpage.ResumeLayout(false);
                tabpage.PerformLayout();

                var importElements = importProvider.GetListImportElements();
                // A provider that returns null elements gets a tab with an empty target panel,
                // because the mediator is not asked to build any rows.
                if (importElements != null) {
                    m_mediator.CreatePluginControls(control, control.PanelTargetElements, m_originalSpatialReference, importElements);
                }
            }
        }

        /// <summary>
        /// Returns false only when the coordinate systems clash and the user did not answer Yes.
        /// Unmapped fields alone show an OK box and still allow the import.
        /// </summary>
        private bool AreaParametersCheck() {
            bool unmappedFields, incompatibleCS;
            m_mediator.CheckPanelErrors(m_pnlArea, out unmappedFields, out incompatibleCS);

            // For CAD workspaces the mediator's flag is replaced: the panel reference, as set
            // through the spatial reference button, is compared with the manholes reference,
            // ignoring any vertical coordinate system.
            if (m_areaWorkspaceLayer.Workspace.WorkspaceType == ImportWorkspaceType.CAD)
                incompatibleCS = !((ICompareCoordinateSystems)((IFogDataLayerSet)m_project.Structure[StructureConstants.Manholes.ELEMENT_NAME]).ESRISpatialReference)
                    .IsEqualNoVCS(m_mediator.GetPanelSpatialReference(m_pnlArea));

            var result = ShowErrorMessages(unmappedFields, incompatibleCS);
            return !(incompatibleCS && (result != DialogResult.Yes));
        }

        private bool NetworkParametersCheck() {
            bool unmappedFields, incompatibleCS;
            m_mediator.CheckPanelErrors(m_pnlNetwork, out unmappedFields, out incompatibleCS);

            var result = ShowErrorMessages(unmappedFields, incompatibleCS);
            return !(incompatibleCS && (result != DialogResult.Yes));
        }

        /// <summary>
        /// Always returns true. Spatial reference mismatches are not reported for auxiliary tables;
        /// only the unmapped-field notice can appear.
        /// </summary>
        private bool AuxiliaryParametersCheck() {
            bool unmappedFields, incompatibleCS;
            m_mediator.CheckPanelErrors(m_pnlAuxiliaries, out unmappedFields, out incompatibleCS);
            ShowErrorMessages(unmappedFields, false);

            return true;
        }

        /// <summary>
        /// Builds one message from both conditions and returns the user's answer, or
        /// DialogResult.None when neither applies and nothing is shown. With both set, the text is
        /// the unmapped notice, a blank line, then the coordinate notice, and the box offers Yes/No
        /// instead of OK.
        /// </summary>
        internal DialogResult ShowErrorMessages(bool hasUnmappedFields, bool hasIncompatibleSpatialReferences) {
            var sb = string.Empty;
            if (hasUnmappedFields) {
                sb += Resources.DATASETS_WITH_NO_ID_WILL_BE_IGNORED;
            }
            if (hasIncompatibleSpatialReferences) {
                // "{0}{0}" repeats the line break, so the blank line appears only when the
                // unmapped notice comes first.
                sb += String.Format("{0}{0}", hasUnmappedFields ? Environment.NewLine : string.Empty) +
                      Resources.INCOMPATIBLE_CS_ON_IMPORT;
            }

            var buttons = MessageBoxButtons.OK;
            if (hasIncompatibleSpatialReferences) {
                buttons = MessageBoxButtons.YesNo;
            }

            if (hasUnmappedFields || hasIncompatibleSpatialReferences)
                return m_appContext.ShowMessage(sb, FOG.Common.Properties.Resources.WARNING_CAPTION, buttons, MessageBoxIcon.Exclamation);

            return DialogResult.None;
        }

        /// <summary>
        /// Clears workspace state, unsubscribes from project changes and drops the app context and
        /// project references; nothing may use m_project or m_appContext after this runs.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e) {
            base.OnFormClosed(e);
            ReleaseWorkspace();

            try {
                m_project.Structure.Extension.ProjectRepository.OnCurrentProjectChanged -=
                    ProjectRepository_OnCurrentProjectChanged;
            } catch (Exception) { }

            m_appContext = null;
            m_project = null;
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Exceptions from the whole check-and-import path are traced and shown, and the dialog
        /// stays open so the user can retry.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e) {
            try {
                Import();
            } catch (Exception exc) {
                System.Diagnostics.Trace.WriteLine(exc.Message + "\n" + exc.InnerException);
                m_appContext.ShowErrorMessage(exc.Message);
            }
        }

        private void btnHelp_Click(object sender, EventArgs e) {
            ShowHelp();
        }

        /// <summary>
        /// Routed through the Cancel button so the dialog closes with DialogResult.Cancel, exactly
        /// as on a user cancel.
        /// </summary>
        private void ProjectRepository_OnCurrentProjectChanged() {
            btnCancel.PerformClick();
        }

        private void OnSelectedTabIndexChanged(object sender, EventArgs e) {
            SetTabPageOptions();
        }

        private void txtNetworkWorkspacePath_Leave(object sender, EventArgs e) {
            // OpenWorkspace returns early when the text matches the last opened directory, so
            // merely tabbing through the box does not reload the workspace.
            OpenWorkspace(m_networkImportWorkspaceFactory, ref m_networkWorkspaceLayer, txtNetworkWorkspacePath, m_pnlNetwork, pnlNetworkMapping);
            AfterOpenNetworkWorkspace();
        }

        private void m_btnShowNetworkOpenDialog_Click(object sender, EventArgs e) {
            OpenWorkspaceFromDialog(m_networkImportWorkspaceFactory, ref m_networkWorkspaceLayer, txtNetworkWorkspacePath, m_pnlNetwork, pnlNetworkMapping);
            
            // This dialog path hands the opened layer to the mediator as NetworkWorkspaceSubset;
            // the Leave path above does not set it.
            m_mediator.NetworkWorkspaceSubset = m_networkWorkspaceLayer;
            
            AfterOpenNetworkWorkspace();

            FOGLogger.Log("Workspace is ready to import");
        }

        private void m_chkImportAreaValues_CheckedChanged(object sender, EventArgs e) {
            // Warns each time the box becomes checked; unchecking is silent.
            if (m_chkImportAreaValues.Checked) {
                CommonUtils.ShowWarningMessage(this, Resources.WARNING_IMPORT_AREA_VALUES);
            }
        }

        private void m_txtAreaWorkspacePath_Leave(object sender, EventArgs e) {
            OpenWorkspace(m_areaImportWorkspaceFactory, ref m_areaWorkspaceLayer, m_txtAreaWorkspacePath, m_pnlArea, pnlAreaMapping);
            AfterOpenAreaWorkspace();
        }

        private void m_btnShowAreaOpenDialog_Click(object sender, EventArgs e) {
            OpenWorkspaceFromDialog(m_areaImportWorkspaceFactory, ref m_areaWorkspaceLayer, m_txtAreaWorkspacePath, m_pnlArea, pnlAreaMapping);
            AfterOpenAreaWorkspace();
        }

        /// <summary>
        /// Lets the user pick the source reference for CAD areas. The pick is stored on the area
        /// panel and shown in the read-only box, and rows are flagged when it is incompatible with
        /// the manholes reference. Any exception, including one from the picker, is swallowed.
        /// </summary>
        private void m_btnGetSpatialReference_Click(object sender, EventArgs e) {
            try {
                var sr = m_mediator.GetPanelSpatialReference(m_pnlArea);
                var newSr = GeometryUtils.SelectSpatialReference(sr, false, false, false, true, Handle.ToInt32());

                // A null result leaves the panel, the text and the row warnings unchanged.
                if (newSr != null) {
                    m_mediator.SetPanelSpatialReference(m_pnlArea, newSr);
                    m_txtOriginalSpatialReference.Text = newSr.Name;

                    SetWrongSpatialReferenceWarning(!SpatialReferenceUtils.AreSpatialReferencesCompatible(newSr, ((IFogDataLayerSet)m_project.Structure[StructureConstants.Manholes.ELEMENT_NAME]).ESRISpatialReference));
                }
            } catch { }
        }

        private void m_btnShowAuxiliaryOpenDialog_Click(object sender, EventArgs e) {
            OpenWorkspaceFromDialog(m_auxiliaryWorkspaceFactory, ref m_auxiliaryWorkspaceLayer, m_txtAuxiliaryWorkspacePath, m_pnlAuxiliaries, pnlAuxiliaryMapping);
            AfterOpenAuxiliaryWorkspace();
        }

        private void m_txtAuxiliaryWorkspacePath_Leave(object sender, EventArgs e) {
            OpenWorkspace(m_auxiliaryWorkspaceFactory, ref m_auxiliaryWorkspaceLayer, m_txtAuxiliaryWorkspacePath, m_pnlAuxiliaries, pnlAuxiliaryMapping);
            AfterOpenAuxiliaryWorkspace();
        }

        /// <summary>
        /// Runs the tab-specific check and imports only if it passes; the native database tab has
        /// no check. On a plugin tab Controls[0] must be a PluginImportControl, otherwise the null
        /// result throws and btnOK_Click reports it.
        /// </summary>
        private void Import() {
            bool shouldImport = false;

            if (ReferenceEquals(m_tcImport.SelectedTab, m_tbpNewtorkAndStructures)) {
                shouldImport = NetworkParametersCheck();
            } else if (ReferenceEquals(m_tcImport.SelectedTab, m_tbpArea)) {
                shouldImport = AreaParametersCheck();
            } else if (ReferenceEquals(m_tcImport.SelectedTab, m_tbpIdbf)) {
                shouldImport = true;
            } else if (ReferenceEquals(m_tcImport.SelectedTab, m_tbpAuxiliaries)) {
                shouldImport = AuxiliaryParametersCheck();
            } else if (m_tcImport.SelectedTab.Tag is IImportProvider) {
                shouldImport = (m_tcImport.SelectedTab.Controls[0] as PluginImportControl).PluginParametersCheck();
            }

            // ImportData selects the tab by the same tests in the same order, so the check and the
            // import always target the same tab.
            if (shouldImport)
                ImportData();
        }
        /// <summary>
        /// Sets the network tab from the opened layer. Area values need an SHP workspace with a
        /// checked, mapped pipes row; connection points need an MDB workspace; OK needs at least
        /// one external feature class. A null layer disables all three.
        /// </summary>
        private void AfterOpenNetworkWorkspace() {
            if (m_networkWorkspaceLayer != null) {
                m_chkImportAreaValues.Enabled =
                    m_networkWorkspaceLayer.Workspace.WorkspaceType == ImportWorkspaceType.SHP &&
                    HasImportedPipes();

                SetLayerEnabledState(m_pnlNetwork, StructureConstants.ConnectionPoints.ELEMENT_NAME,
                    m_networkWorkspaceLayer.Workspace.WorkspaceType == ImportWorkspaceType.MDB);

                btnOK.Enabled = m_networkWorkspaceLayer.ExternalFeatureClasses.Count > 0;
            } else {
                btnOK.Enabled = m_chkImportAreaValues.Enabled = false;
                SetLayerEnabledState(m_pnlNetwork, StructureConstants.ConnectionPoints.ELEMENT_NAME, false);
            }
        }

        /// <summary>
        /// The spatial reference box and button are enabled only for CAD workspaces, the only case
        /// in which AreaParametersCheck and ImportAreas use the panel reference. The text shows the
        /// reference that SetCADSpatialReference put on the panel while opening.
        /// </summary>
        private void AfterOpenAreaWorkspace() {
            if (m_areaWorkspaceLayer != null) {
                btnOK.Enabled = m_areaWorkspaceLayer.ExternalFeatureClasses.Count > 0;
                m_txtOriginalSpatialReference.Enabled =
                    m_btnGetSpatialReference.Enabled = m_areaWorkspaceLayer.Workspace.WorkspaceType ==
                                                       ImportWorkspaceType.CAD;
                m_txtOriginalSpatialReference.Text = m_mediator.GetPanelSpatialReference(m_pnlArea).Name;
            } else {
                btnOK.Enabled =
                    m_txtOriginalSpatialReference.Enabled =
                    m_btnGetSpatialReference.Enabled = false;
            }
        }

        private void AfterOpenAuxiliaryWorkspace() {
            if (m_auxiliaryWorkspaceLayer != null) {
                btnOK.Enabled = m_auxiliaryWorkspaceLayer.ExternalFeatureClasses.Count > 0;
            } else {
                btnOK.Enabled = false;
            }
        }

        /// <summary>
        /// Each tab change first re-enables the shared option controls, then each case disables
        /// what its tab does not use. Disabling pnlMainImportSettings also disables the prefix box
        /// and checkbox inside it, so enabling them above has no visible effect on the native
        /// database and plugin tabs.
        /// </summary>
        private void SetTabPageOptions() {
            chbConvertValues.Enabled = true;
            m_chkShowAllWarnings.Enabled = true;
            txbPrefix.Enabled = true;
            chbAddPrefixToExistingOnly.Enabled = true;

            switch (m_tcImport.SelectedIndex) {
                // Indexes 0 to 3 follow the order in which the designer adds the pages to
                // m_tcImport; reordering those pages requires updating these cases.
                case (0): // network and structures
                    btnOK.Enabled = (m_networkWorkspaceLayer != null)
                                    && m_networkWorkspaceLayer.ExternalFeatureClasses.Count > 0;
                    cmbImportMode.Enabled = true;
                    pnlMainImportSettings.Enabled = true;
                    break;
                case (1): // area
                    btnOK.Enabled = (m_areaWorkspaceLayer != null) && m_areaWorkspaceLayer.ExternalFeatureClasses.Count > 0;
                    cmbImportMode.Enabled = true;
                    pnlMainImportSettings.Enabled = true;
                    break;
                case (2): // idbf
                    // Native database import needs no opened workspace, so OK is enabled
                    // unconditionally on this tab.
                    btnOK.Enabled = true;
                    cmbImportMode.Enabled = true;
                    pnlMainImportSettings.Enabled = false;
                    break;
                case (3): // auxiliaries
                    btnOK.Enabled = (m_auxiliaryWorkspaceLayer != null) && m_auxiliaryWorkspaceLayer.ExternalFeatureClasses.Count > 0;
                    cmbImportMode.Enabled = true;
                    pnlMainImportSettings.Enabled = true;
                    break;
                // Plugin tabs force the first import mode and disable the options this form
                // applies, and OK follows the plugin control's own parameter check.
                default: // plugin
                    cmbImportMode.SelectedIndex = 0;
                    pnlMainImportSettings.Enabled = false;
                    chbConvertValues.Enabled = false;
                    m_chkShowAllWarnings.Enabled = false;
                    if (m_tcImport.SelectedTab.Tag is IImportProvider) {
                        var tabpage = m_tcImport.SelectedTab.Controls[0] as PluginImportControl;
                        if (tabpage != null) {
                            btnOK.Enabled = tabpage.PluginParametersCheck();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// For each row control in the area panel, finds the first ComboBox with a selection and
        /// sets or clears the error on the control before it in tab order (GetNextControl with
        /// forward false). Rows without a selected combo are left untouched, and passing false
        /// clears earlier flags.
        /// </summary>
        private void SetWrongSpatialReferenceWarning(bool show) {
            foreach (var pnl in m_pnlArea.Controls) {
                foreach (Control ctrl in ((Control)pnl).Controls) {
                    if (ctrl is ComboBox && ((ComboBox) ctrl).SelectedItem != null) {
                        var lbl = ((Control) pnl).GetNextControl(ctrl, false);
                        errorProvider.SetError(lbl, show ? FOG.Common.Properties.Resources.NOT_COMPATIBLE_COORDINATE_SYSTEM: string.Empty);
                        break;
                    }
                }

            }
        }

        /// <summary>
        /// Returns the reference of the CAD workspace's "Polygon" feature class. It returns null
        /// when the layer is null, is not CAD, lacks that key, or holds something other than a
        /// feature class under it.
        /// </summary>
        private ISpatialReference GetCadSpatialReference(HeImportWorkspaceLayer workspaceLayer) {
            if (workspaceLayer != null && workspaceLayer.Workspace.WorkspaceType == ImportWorkspaceType.CAD) {
                ImportedDataset target;

                workspaceLayer.ExternalFeatureClasses.TryGetValue("Polygon", out target);

                if (target != null && target.Data is IFeatureClass)
                    return GdbUtils.GetSpatialReference((IFeatureClass)target.Data);
            }
            return null;
        }

        /// <summary>
        /// If the user confirms the browse dialog, the panel is reset, the layer is opened from the
        /// selection and shown; if not, nothing changes, including the current layer. On failure
        /// the layer becomes null, the message appears beside the path control and the mapping
        /// panel is disabled. The COM dialog is released in every case.
        /// </summary>
        private void OpenWorkspaceFromDialog(HeWorkspaceFactory importWorkspaceFactory, ref HeImportWorkspaceLayer workspaceLayer, Control textBox, Panel owner, Panel mappingPanel) {
            IGxDialog dialog = importWorkspaceFactory.GetOpenDialog();

            try {
                IEnumGxObject enumerator;
                if (dialog.DoModalOpen(Handle.ToInt32(), out enumerator)) {
                    FOGLogger.Log("Controls reseting was started");
                    m_mediator.ResetControls(owner);
                    FOGLogger.Log("Controls were reseted");
                    FOGLogger.Log("Workspace layer creating was started");
                    workspaceLayer = (HeImportWorkspaceLayer)importWorkspaceFactory.OpenWorkspaceLayer(enumerator);
                    SetCADSpatialReference(owner, workspaceLayer);
                    FOGLogger.Log("Workspace layer was created");
                    FOGLogger.Log("Workspace showing was started");
                    ShowWorkspace(workspaceLayer, owner, textBox);
                    FOGLogger.Log("Workspace layer was shown");

                    if (mappingPanel != null)
                        mappingPanel.Enabled = workspaceLayer != null;
                }
            } catch (Exception e) {
                workspaceLayer = null;
                errorProvider.SetIconAlignment(textBox, ErrorIconAlignment.MiddleRight);
                errorProvider.SetError(textBox, e.Message);

                if (mappingPanel != null)
                    mappingPanel.Enabled = false;
            } finally { CommonUtils.ReleaseComObject(dialog); }
        }

        private void OpenWorkspace(HeWorkspaceFactory workspaceFactory, ref HeImportWorkspaceLayer workspaceLayer, Control textBox, Panel owner, Panel mappingPanel) {
            // Trimming first keeps trailing spaces from defeating the comparison with the stored
            // Tag.
            textBox.Text = textBox.Text.Trim();

            // Tag holds the directory of the last shown workspace. For example, Tag "D:\Import"
            // and text "d:\import " trim and match ignoring case, so nothing is reloaded and the
            // mapped panel keeps its state.
            if (string.Equals(textBox.Text, (string)textBox.Tag, StringComparison.CurrentCultureIgnoreCase))
                return;

            try {
                m_mediator.ResetControls(owner);
                workspaceLayer = (HeImportWorkspaceLayer)workspaceFactory.OpenWorkspaceLayer(textBox.Text);
                SetCADSpatialReference(owner, workspaceLayer);
                ShowWorkspace(workspaceLayer, owner, textBox);

                if (mappingPanel != null)
                    mappingPanel.Enabled = workspaceLayer != null;
            } catch (Exception e) {
                workspaceLayer = null;
                // Clearing Tag on failure makes the next Leave retry the same text instead of
                // skipping it.
                textBox.Tag = null;
                errorProvider.SetIconAlignment(textBox, ErrorIconAlignment.MiddleRight);
                errorProvider.SetError(textBox, e.Message);

                if (mappingPanel != null)
                    mappingPanel.Enabled = false;
            }
        }

        /// <summary>
        /// Puts a reference on the owner panel: the CAD reference read from m_areaWorkspaceLayer,
        /// whichever owner is passed, or the manholes reference when that is null or an unknown
        /// coordinate system. OpenWorkspace assigns the ref layer before calling this, so on the
        /// area tab the newly opened layer is the one read.
        /// </summary>
        private void SetCADSpatialReference(Panel owner, HeImportWorkspaceLayer workspaceLayer) {
            var sr = GetCadSpatialReference(m_areaWorkspaceLayer);
            if (sr == null || sr is IUnknownCoordinateSystem)
                sr = ((IFogDataLayerSet) m_project.Structure[StructureConstants.Manholes.ELEMENT_NAME])
                    .ESRISpatialReference;
            m_mediator.SetPanelSpatialReference(owner, sr);
        }

        /// <summary>
        /// An empty workspace is still associated with the panel but flagged beside the path. Text
        /// and Tag both take the workspace directory, which OpenWorkspace's skip test compares
        /// against; a null layer clears both.
        /// </summary>
        private void ShowWorkspace(HeImportWorkspaceLayer workspaceLayer, Panel panel, Control pathControl) {
            if (workspaceLayer != null) {
                if (workspaceLayer.ExternalFeatureClasses.Count == 0) {
                    errorProvider.SetIconAlignment(pathControl, ErrorIconAlignment.MiddleRight);
                    errorProvider.SetError(pathControl, FOG.Common.Properties.Resources.DIRECTORY_IS_NOT_WORKSPACE_OR_EMPTY);
                }

                m_mediator.ChangeAssociatedDataset(panel, workspaceLayer);
                pathControl.Tag = pathControl.Text = workspaceLayer.Workspace.WorkspaceDirectory;
            } else {
                pathControl.Tag = pathControl.Text = string.Empty;
            }
        }

        /// <summary>
        /// Sets the network and area layer fields to null, disables their mapping panels and clears
        /// ImportedWorkspaceFactory.
        /// </summary>
        private void ReleaseWorkspace() {
            m_networkWorkspaceLayer = null;
            m_areaWorkspaceLayer = null;
            m_areaWorkspaceLayer = null;
            pnlNetworkMapping.Enabled = false;
            pnlAreaMapping.Enabled = false;

            ImportedWorkspaceFactory.Clear();
        }

        /// <summary>
        /// Runs nothing without a layer that contains feature classes. After a run the layer, path
        /// and panel are reset and OK is disabled, so a second import needs the workspace opened
        /// again.
        /// </summary>
        private void ImportNetwork() {
            if (m_networkWorkspaceLayer != null && m_networkWorkspaceLayer.ExternalFeatureClasses.Count > 0) {
                int maxStepsForProgressBar = 0;

                // The mediator fills maxStepsForProgressBar while collecting the associations, and
                // it becomes MaxStepsToImport.
                var associations = m_mediator.GetAssociationsForFeatureClasses(m_pnlNetwork, m_networkWorkspaceLayer, ref maxStepsForProgressBar);
                ICalveNiaTableImportInfo importInfo;

                if (associations.ContainsKey(StructureConstants.Manholes.ELEMENT_NAME)) {
                    importInfo = associations[StructureConstants.Manholes.ELEMENT_NAME];

                    // Manholes from a plain table have no geometry, so both coordinate columns
                    // must be mapped. Map is keyed by the element's ESRI field names and holds
                    // external field names; a missing X or Y aborts the whole network import with
                    // an error.
                    if (importInfo.CorrespondingTable is IFeatureClass == false) {
                        string x, y;

                        importInfo.Map.TryGetValue(importInfo.FogElement.Fields.FindESRIName(StructureConstants.Manholes.X_COORD), out x);
                        importInfo.Map.TryGetValue(importInfo.FogElement.Fields.FindESRIName(StructureConstants.Manholes.Y_COORD), out y);

                        if (string.IsNullOrEmpty(x) || string.IsNullOrEmpty(y)) {
                            CommonUtils.ShowErrorMessage(this, Resources.CANNOT_IMPORT_MANHOLES_FROM_PURE_TABLE_WITHOUT_COORDINATES_MAPPED);
                            return;
                        }
                    }
                }

                // ImportAreaValues requires the box to be both enabled and checked, so a check
                // left over from an earlier SHP workspace is ignored once the box is disabled.
                IHeProjectDataImportParameters importParameters = new HeDataImportParameters {
                    TransferMode = m_mediator.SelectedMode,
                    Associations = associations,
                    MaxStepsToImport = maxStepsForProgressBar,
                    TryToConvertValues = m_tryConvertValueTypes,
                    MapSpatialReference = m_appContext.FocusMap.SpatialReference,
                    ImportWorkspace = m_networkWorkspaceLayer.Workspace,
                    AdditionalOptions = new ImportOptions {
                        ImportAreaValues = m_chkImportAreaValues.Enabled && m_chkImportAreaValues.Checked,
                        ConvertValues = m_tryConvertValueTypes
                    }
                };

                // An empty mapping returns without importing and without resetting the tab,
                // leaving the workspace open for further mapping.
                if (associations.Count == 0)
                    return;

                RunImport(importParameters);

                m_networkWorkspaceLayer = null;

                pnlNetworkMapping.Enabled = false;

                txtNetworkWorkspacePath.Tag = txtNetworkWorkspacePath.Text = string.Empty;

                m_mediator.ResetControls(m_pnlNetwork);

                btnOK.Enabled = false;
            }
        }

        /// <summary>
        /// Follows the network pattern, except that the empty-mapping test comes before the
        /// parameters are built and the area mapping panel is also disabled afterwards.
        /// </summary>
        private void ImportAreas() {
            if (m_areaWorkspaceLayer != null && m_areaWorkspaceLayer.ExternalFeatureClasses.Count > 0) {
                int maxStepsForProgressBar = 0;

                var associations = m_mediator.GetAssociationsForFeatureClasses(m_pnlArea, m_areaWorkspaceLayer, ref maxStepsForProgressBar);
                if (associations.Count == 0)
                    return;

                IHeProjectDataImportParameters importParameters = new HeDataImportParameters {
                    TransferMode = m_mediator.SelectedMode,
                    Associations = associations,
                    MaxStepsToImport = maxStepsForProgressBar,
                    TryToConvertValues = m_tryConvertValueTypes,
                    MapSpatialReference = m_appContext.FocusMap.SpatialReference,
                    ImportWorkspace = m_areaWorkspaceLayer.Workspace,
                    AdditionalOptions = new ImportOptions {
                        ConvertValues = m_tryConvertValueTypes
                    }
                };

                // For CAD, OriginalSpatialReference is the panel's reference and CADPath joins the
                // workspace directory with the first feature dataset name. First throws when there
                // is none, and btnOK_Click reports that.
                if (m_areaWorkspaceLayer.Workspace.WorkspaceType == ImportWorkspaceType.CAD) {
                    importParameters.AdditionalOptions.OriginalSpatialReference = m_mediator.GetPanelSpatialReference(m_pnlArea);
                    importParameters.AdditionalOptions.CADPath = System.IO.Path.Combine(m_areaWorkspaceLayer.Workspace.WorkspaceDirectory,
                        m_areaWorkspaceLayer.FeatureDatasetsNames.First());
                }

                RunImport(importParameters);

                m_areaWorkspaceLayer = null;

                m_txtAreaWorkspacePath.Tag = m_txtAreaWorkspacePath.Text = string.Empty;

                m_mediator.ResetControls(m_pnlArea);

                btnOK.Enabled = false;
                pnlAreaMapping.Enabled = false;
            }
        }

        private void ImportAuxiliaries() {
            if (m_auxiliaryWorkspaceLayer != null && m_auxiliaryWorkspaceLayer.ExternalFeatureClasses.Count > 0) {
                int maxStepsForProgressBar = 0;

                // As with the other tabs, the mediator counts progress steps while building the
                // associations.
                var associations = m_mediator.GetAssociationsForFeatureClasses(m_pnlAuxiliaries, m_auxiliaryWorkspaceLayer, ref maxStepsForProgressBar);

                IHeProjectDataImportParameters importParameters = new HeDataImportParameters {
                    TransferMode = m_mediator.SelectedMode,
                    Associations = associations,
                    MaxStepsToImport = maxStepsForProgressBar,
                    TryToConvertValues = m_tryConvertValueTypes,
                    MapSpatialReference = m_appContext.FocusMap.SpatialReference,
                    ImportWorkspace = m_auxiliaryWorkspaceLayer.Workspace,
                    AdditionalOptions = new ImportOptions {
                        ConvertValues = m_tryConvertValueTypes,
                    }
                };

                if (associations.Count == 0)
                    return;

                RunImport(importParameters);

                m_auxiliaryWorkspaceLayer = null;

                m_txtAuxiliaryWorkspacePath.Tag = m_txtAuxiliaryWorkspacePath.Text = string.Empty;

                m_mediator.ResetControls(m_pnlAuxiliaries);

                btnOK.Enabled = false;
            }
        }

        /// <summary>
        /// Applies the shared prefix options, then runs Importer under a progress dialog that is
        /// disposed before any further UI. It then zooms to the returned envelope when it is
        /// non-empty, lists warnings if show-all is checked, offers to save them and refreshes the
        /// map. A null Warnings list counts as empty.
        /// </summary>
        internal void RunImport(IHeProjectDataImportParameters importParameters) {
            importParameters.AdditionalOptions.Prefix = txbPrefix.Text;
            importParameters.AdditionalOptions.AddPrefixForExistingOnly = chbAddPrefixToExistingOnly.Checked;

            IList<string> warnings;
            IEnvelope envelope;
            using (IFogProgressBar progressBar = new ArcMapProgressDialogProgressBar(Handle.ToInt32())) {
                envelope = Importer.ImportData(importParameters, progressBar);
                warnings = Importer.Warnings ?? new List<string>();
            }

            if (!GeometryUtils.IsNullOrEmpty(envelope)) {
                m_appContext.DefaultMapContext.SetMapExtent(envelope, 5);
            }
            
            if (m_chkShowAllWarnings.Checked && warnings.Count > 0) {
                // Processes pending window messages after the progress dialog closes and before
                // the modal warning form opens.
                Application.DoEvents();

                using (var frm = new DetailedWarningForm()) {
                    // Above the cap the message reports both the total and the cap, e.g. 350 and
                    // 200, and only the first 200 are listed.
                    if (warnings.Count > MAX_MESSAGE_LINES_COUNT) {
                        frm.Message = string.Format(Resources.WARNING_LIST_TRUNKATED, warnings.Count,
                            MAX_MESSAGE_LINES_COUNT);
                        var list = warnings.Take(MAX_MESSAGE_LINES_COUNT).ToList();
                        frm.Warnings = list;
                    } else
                        frm.Warnings = warnings;
                    frm.ShowDialog(this);
                }

                SaveWarningsToFileIfDesired(warnings);
            }

            m_appContext.DefaultMapContext.Refresh();
        }

        /// <summary>
        /// Asks Yes/No, then shows a save dialog; a No answer or an empty file name ends it. Each
        /// message is written as one line, and write errors appear as a warning instead of being
        /// thrown.
        /// </summary>
        private void SaveWarningsToFileIfDesired(IList<string> messages) {
            if (messages.Count < 1) return;

            var result = m_appContext.ShowMessage(FOG.Common.Properties.Resources.QUESTION_SAVE_MESSAGES_IN_FILE,
                FOG.Common.Properties.Resources.QUESTION_CAPTION, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (result == DialogResult.No) return;

            FileDialog dialog = new SaveFileDialog();
            dialog.Filter = FOG.Common.Properties.Resources.FILTER_TEXTFILES;
            dialog.ShowDialog(m_project.OwnerHWnd);
            string fileName = dialog.FileName;
            if (string.IsNullOrEmpty(fileName)) return;

            try {
                var textFile = FileSystemContext.Default.CreateTextFile(fileName);
                foreach (var message in messages) {
                    textFile.WriteLine(message);
                }
                textFile.Flush();
                textFile.Close();
            } catch (Exception e) {
                m_appContext.ShowWarningMessage(e.Message);
            }
        }

        /// <summary>
        /// Finds the pipes row by control name among the direct children of the network panel. It
        /// counts as imported only when its child 0 checkbox is checked and its child 1 combo has a
        /// selection; any other child types make the casts throw.
        /// </summary>
        private bool HasImportedPipes() {
            var pipeFeatureClass = m_pnlNetwork.Controls.Find(StructureConstants.Pipes.ELEMENT_NAME, false).FirstOrDefault();

            return (pipeFeatureClass != null) &&
                   ((CheckBox)pipeFeatureClass.Controls.Child(0)).Checked &&
                   (((ComboBox)pipeFeatureClass.Controls.Child(1)).SelectedItem != null);
        }

        /// <summary>
        /// The row is enabled only when requested and its child 1 is a ComboBox with at least one
        /// item; a missing row is ignored.
        /// </summary>
        private void SetLayerEnabledState(Control panel, string layerName, bool enabled) {
            var layer = panel.Controls.Find(layerName, false).FirstOrDefault();
            if (layer != null) {
                var lblFC = (layer.Controls.Child(1) as ComboBox);
                layer.Enabled = enabled && lblFC != null && lblFC.Items.Count > 0;
            }
        }
        #endregion Rest
        #endregion Overrides

        #region

        /// <summary>
        /// Plugin tabs import through the control's DoImport with the provider from Tag, and the
        /// map is refreshed here because this path does not go through RunImport.
        /// </summary>
        private void ImportData() {
            if (ReferenceEquals(m_tcImport.SelectedTab, m_tbpNewtorkAndStructures)) {
                ImportNetwork();
            } else if (ReferenceEquals(m_tcImport.SelectedTab, m_tbpArea)) {
                ImportAreas();
            } else if (ReferenceEquals(m_tcImport.SelectedTab, m_tbpIdbf)) {
                ImportFromIdbf();
            } else if (ReferenceEquals(m_tcImport.SelectedTab, m_tbpAuxiliaries)) {
                ImportAuxiliaries();
            } else if ((m_tcImport.SelectedTab.Tag != null) && (m_tcImport.SelectedTab.Tag is IImportProvider)) {
                var provider = m_tcImport.SelectedTab.Tag as IImportProvider;
                var ctl = m_tcImport.SelectedTab.Controls[0] as PluginImportControl;

                if (ctl != null)
                    ctl.DoImport(provider);

                m_appContext.DefaultMapContext.Refresh();
            }
        }

        /// <summary>
        /// Passes the file path, the selected mode and the Section of each checked box to the
        /// project. The project must be a FOGHystemExtranProject; otherwise the cast throws and
        /// btnOK_Click shows the error.
        /// </summary>
        private void ImportFromIdbf() {
            var databaseFile = m_idbfFileName.FilePath;
            var importMode = m_mediator.SelectedMode;

            var binds = m_pnlIdbf.Controls;
            // Only direct children of m_pnlIdbf count, the same set that Select all and Select
            // none act on, so a new section checkbox has to be placed in this panel.
            var selectedSections =
                binds.OfType<HeNativeImportSectionCheckBox>()
                     .Where(checkBox => checkBox.Checked)
                     .Select(checkBox => checkBox.Section)
                     .ToList();

            ((FOGHystemExtranProject)m_project).ImportNativeDatabase(databaseFile, importMode, selectedSections);
        }
        #endregion

        private void btnSaveNetworkMapping_Click(object sender, EventArgs e) {
            SaveMapping(m_pnlNetwork, txtNetworkMappingFilePath, MappingTarget.Network, m_networkWorkspaceLayer);
        }

        private void btnLoadNetworkMapping_Click(object sender, EventArgs e) {
            LoadMapping(m_pnlNetwork, txtNetworkMappingFilePath, MappingTarget.Network, m_networkWorkspaceLayer);
        }

        private void btnSaveAreaMapping_Click(object sender, EventArgs e) {
            SaveMapping(m_pnlArea, txtAreaMappingFilePath, MappingTarget.Area, m_areaWorkspaceLayer);
        }

        private void btnLoadAreaMapping_Click(object sender, EventArgs e) {
            LoadMapping(m_pnlArea, txtAreaMappingFilePath, MappingTarget.Area, m_areaWorkspaceLayer);
        }

        private void btnSaveAuxiliaryMapping_Click(object sender, EventArgs e) {
            SaveMapping(m_pnlAuxiliaries, txtAuxiliaryMappingFilePath, MappingTarget.Auxiliary, m_auxiliaryWorkspaceLayer);
        }

        private void btnLoadAuxiliaryMapping_Click(object sender, EventArgs e) {
            LoadMapping(m_pnlAuxiliaries, txtAuxiliaryMappingFilePath, MappingTarget.Auxiliary, m_auxiliaryWorkspaceLayer);
        }

        /// <summary>
        /// Writes the panel's current associations as XML: one dataset entry per association that
        /// has both an element and a table, naming the project layer by DBName and the external
        /// table by name, with each mapped field pair stored as a Direct mapping. With no
        /// associations, no dialog is shown and no file is written.
        /// </summary>
        private void SaveMapping(Panel panel, TextBox mappingFilePath, MappingTarget mappingTarget, HeImportWorkspaceLayer importWorkspaceLayer) {
            try {
                int maxStepsForProgressBar = 0;

                var associations = m_mediator.GetAssociationsForFeatureClasses(panel, importWorkspaceLayer, ref maxStepsForProgressBar);
                if (associations == null || associations.Count == 0)
                    return;

                // Prefills the dialog with this tab's last used mapping path, which is updated
                // after a successful save.
                if (!string.IsNullOrEmpty(mappingFilePath.Text))
                    sfdSaveMappingDialog.FileName = mappingFilePath.Text;

                if (sfdSaveMappingDialog.ShowDialog(this) == DialogResult.OK) {
                    var mappingInfo = new WorkspaceMappingInfo { Target = mappingTarget };

                    // Each value is cast to ImportInfo, so values of any other
                    // ICalveNiaTableImportInfo type would throw here.
                    foreach (ImportInfo importInfo in associations.Values) {
                        var fogElement = importInfo.FogElement;
                        var table = importInfo.CorrespondingTable;

                        if (fogElement != null && table != null) {
                            var datasetMapping = new DatasetMappingInfo {
                                Name = ((IFogDataLayerSet)fogElement).DBName,
                                ExternalName = GdbUtils.GetTableName(table)
                            };

                            foreach (var fieldPair in importInfo.Map) {
                                datasetMapping.FieldMappingList.Add(new FieldMappingInfo {
                                    Field = fieldPair.Key,
                                    ExternalField = fieldPair.Value,
                                    MapType = FieldMappingType.Direct
                                });
                            }

                            mappingInfo.DatasetMappingInfoList.Add(datasetMapping);
                        }
                    }

                    using (var serializer = new UsualXmlSerializer(typeof(WorkspaceMappingInfo))) {
                        serializer.Open(sfdSaveMappingDialog.FileName, false);
                        serializer.Serialize(mappingInfo);
                        serializer.Close();
                    }

                    mappingFilePath.Text = sfdSaveMappingDialog.FileName;
                }
            } catch (Exception exc) {
                CommonUtils.ShowErrorMessage(this, exc.ToString());
            }
        }

        /// <summary>
        /// Reads a mapping file and applies it to the panel through the mediator. An unreadable
        /// file and a file saved for another tab give the same wrong-file warning, and the path box
        /// changes only once the target matches.
        /// </summary>
        private void LoadMapping(Panel panel, TextBox mappingFilePath, MappingTarget mappingTarget, HeImportWorkspaceLayer importWorkspaceLayer) {
            try {
                if (!string.IsNullOrEmpty(mappingFilePath.Text))
                    ofdOpenMappingDialog.FileName = mappingFilePath.Text;

                if (ofdOpenMappingDialog.ShowDialog(this) != DialogResult.OK)
                    return;

                var mappingInfo = new WorkspaceMappingInfo();

                try {
                    using (var deserializer = new UsualXmlDeserializer(typeof(WorkspaceMappingInfo))) {
                        deserializer.Open(ofdOpenMappingDialog.FileName);
                        mappingInfo = (WorkspaceMappingInfo)deserializer.Deserialize();
                        deserializer.Close();
                    }
                } catch (Exception) {
                    CommonUtils.ShowWarningMessage(this, Resources.ERROR_WRONG_MAPPING_FILE_SELECTED);
                    return;
                }

                if (mappingInfo.Target != mappingTarget) {
                    CommonUtils.ShowWarningMessage(this, Resources.ERROR_WRONG_MAPPING_FILE_SELECTED);
                    return;
                }

                mappingFilePath.Text = ofdOpenMappingDialog.FileName;
                m_mediator.UpdateMappingByExternalFile(panel, importWorkspaceLayer, mappingInfo);
            } catch (FogImportFromWorkspaceException exc) {
                CommonUtils.ShowWarningMessage(this, exc.Message);
            } catch (Exception exc) {
                CommonUtils.ShowErrorMessage(this, exc.ToString());
            }
        }

        /// <summary>
        /// A feature class source needs a target that has a feature class of the same shape type,
        /// so a polyline source against a point target gives false. A plain table source is
        /// rejected only when the target's table is a feature class.
        /// </summary>
        public bool ValidateDoShapeTypesMatch(ITable source, string targetElementName) {
            var targetElement = m_project.Structure[targetElementName];

            if (source is IFeatureClass) {
                if (((IFogDataLayerSet)targetElement).ESRIFeatureClass == null)
                    return false;

                if (((IFeatureClass)source).ShapeType != ((IFogDataLayerSet)targetElement).ESRIFeatureClass.ShapeType)
                    return false;
            } else if (((IFogDataLayerSet)targetElement).ESRITable is IFeatureClass) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks every section box in the native database panel; Select none below clears the same
        /// set.
        /// </summary>
        private void btnIdbfSelectAll_Click(object sender, EventArgs e) {
            var binds = m_pnlIdbf.Controls;
            foreach (var checkBox in binds.OfType<HeNativeImportSectionCheckBox>()) {
                checkBox.Checked = true;
            }
        }

        private void btnIdbfSelectNone_Click(object sender, EventArgs e) {
            var binds = m_pnlIdbf.Controls;
            foreach (var checkBox in binds.OfType<HeNativeImportSectionCheckBox>()) {
                checkBox.Checked = false;
            }
        }
    }
}
