/*
 * Lets the user pick a source table or feature class in an ArcGIS catalog dialog, choose one
 * target FOG element from a column of radio buttons, map its fields, and run the import through
 * the parent wizard dialog. Init must run first. It builds the PluginImportWizardMediator and the
 * workspace factory, and the mediator fills the target panel, whose ControlAdded handler collects
 * the radio buttons. Browsing opens a workspace layer, stores the chosen ITable in
 * txtSourceFilePath.Tag, and then re-checks which targets are shape-compatible. The selected radio
 * button's Tag is an IDataTransferDatasetAssociation that carries the source name and field
 * mapping, and DoImport turns it into import parameters.
 */
namespace FOG.Project.DorneTia.DataTransfer.Wizard
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    using ESRI.ArcGIS.CatalogUI;
    using ESRI.ArcGIS.Geodatabase;
    using ESRI.ArcGIS.Geometry;

    using FOG.Common;
    using FOG.Interfaces;
    using FOG.Project.DataTransfer;
    using FOG.Project.DataTransfer.Workspaces;
    using FOG.Project.DorneTia.Properties;

    internal class PluginImportControl : UserControl
    {
        /// <summary>
        /// Filled lazily by PanelTargetElement_ControlAdded as radio buttons are added to the
        /// target panel, and null until the first one arrives. Every selection and validation
        /// method reads the checked state from this list.
        /// </summary>
        private List<RadioButton> m_fogElementRadioButtons;

        /// <summary>
        /// Set only when the dialog passed to the constructor is an HeImportWizardDialog; otherwise
        /// it stays null. It supplies shape-type validation, error messages, the OK button state
        /// and the import run itself.
        /// </summary>
        private readonly HeImportWizardDialog m_parentImportWizardDialog;

        private readonly ErrorProvider m_errorProvider;

        /// <summary>
        /// Created by Init together with m_pluginImportWorkspaceFactory, so both are null until
        /// Init has been called.
        /// </summary>
        private PluginImportWizardMediator m_pluginImportWizardMediator;

        private HeWorkspaceFactory m_pluginImportWorkspaceFactory;

        /// <summary>
        /// The workspace opened by the last browse. It is reset to null when opening throws and
        /// after a completed import, and DoImport does nothing while it is null.
        /// </summary>
        private HeImportWorkspaceLayer m_pluginWorkspaceLayer;

        /// <summary>
        /// Gets the panel, containing radioButton/s, representing target FOG elements.
        /// </summary>
        public Panel PanelTargetElements
        {
            get
            {
                return m_pnlTargetElement;
            }
        }

        /// <summary>
        /// Gets the <see cref="PluginImportWizardMediator"/> instance.
        /// </summary>
        internal PluginImportWizardMediator PluginImportWizardMediator
        {
            get
            {
                return m_pluginImportWizardMediator;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PluginImportControl"/> class.
        /// </summary>
        public PluginImportControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PluginImportControl"/> class.
        /// </summary>
        /// <param name="parentImportWizardDialog">
        /// The parent import wizard dialog.
        /// </param>
        /// <param name="errorProvider">
        /// The error provider.
        /// </param>
        public PluginImportControl(ImportWizardDialog parentImportWizardDialog, ErrorProvider errorProvider)
        {
            InitializeComponent();
            if (parentImportWizardDialog is HeImportWizardDialog)
            {
                m_parentImportWizardDialog = parentImportWizardDialog as HeImportWizardDialog;
            }

            m_errorProvider = errorProvider;
        }

        /// <summary>
        /// Initialize plugin components.
        /// </summary>
        /// <param name="heImportWizardMediator">
        /// The he import wizard mediator.
        /// </param>
        /// <param name="container">
        /// Panel, containing plugin elements.
        /// </param>
        /// <param name="originalSpatialReference">
        /// Original spatial reference.
        /// </param>
        /// <param name="pluginElementNames">
        /// The plugin element names.
        /// </param>
        internal void Init(HeImportWizardMediator heImportWizardMediator, 
            Panel container, 
            ISpatialReference originalSpatialReference, 
            List<string> pluginElementNames)
        {
            // The mediator receives this control so that GetAssociationsForFeatureClasses can
            // later read the selected association back through
            // GetSelectedDataTransferDatasetAssociation.
            m_pluginImportWizardMediator = new PluginImportWizardMediator(heImportWizardMediator, this);
            m_pluginImportWorkspaceFactory = new HeWorkspaceFactory(heImportWizardMediator.GetCalveNia());
            // Creates one disabled radio button per element name inside container. Each button's
            // Tag holds a fresh IDataTransferDatasetAssociation whose FogElementName is that name.
            PluginImportWizardMediator.CreatePluginControls(container, originalSpatialReference, pluginElementNames);
        }

        /// <summary>
        /// Browses for a single table or feature class, opens its workspace and records the choice.
        /// The finally block runs on success, cancel and failure alike, re-checking target
        /// compatibility, the field-mapping button and the OK button so the form matches the new
        /// source or its absence.
        /// </summary>
        private void m_btnShowFileOpenDialog_Click(object sender, EventArgs e)
        {
            IGxDialog gxDialog = new GxDialogClass();

            try
            {
                // Set up for and call DoModalOpen() to display the dialog and browse for a shapefile
                gxDialog.AllowMultiSelect = false;
                gxDialog.Title = Resources.CAPTION_CHOOSE_SHAPEFILE_OR_FEATURECLASS;
                var objectFilters = (ESRI.ArcGIS.Catalog.IGxObjectFilterCollection)gxDialog;
                ESRI.ArcGIS.Catalog.IGxObjectFilter filter = new ESRI.ArcGIS.Catalog.GxFilterTablesAndFeatureClassesClass();
                objectFilters.AddFilter(filter, false);
                ESRI.ArcGIS.Catalog.IEnumGxObject pEnumGxObject;
                // DoModalOpen returns false when the user cancels. The earlier selection then
                // stays as it was, and only the button states are recomputed in finally.
                if (gxDialog.DoModalOpen(Handle.ToInt32(), out pEnumGxObject))
                {
                    Application.DoEvents(); 
                    Application.DoEvents();
                    if (pEnumGxObject != null)
                    {
                        // Associations are cleared before the new workspace is opened, so source
                        // names and field mappings from an earlier dataset do not carry over.
                        PluginImportWizardMediator.ResetControls(m_pnlTargetElement);
                        m_pluginWorkspaceLayer = (HeImportWorkspaceLayer)m_pluginImportWorkspaceFactory.OpenWorkspaceLayer(pEnumGxObject);
                        // ShowWorkspace writes the workspace directory into both Text and Tag of
                        // the path box, and the lines below overwrite them with the dataset's full
                        // name and its ITable. If the selection is not a dataset, Tag stays a
                        // string, and every later check that expects an ITable treats the source
                        // as missing.
                        ShowWorkspace(m_pluginWorkspaceLayer, m_pnlTargetElement, txtSourceFilePath);

                        // Get the Name of chosen dataset
                        var gxObject = pEnumGxObject.Next();
                        var gxDataset = gxObject as ESRI.ArcGIS.Catalog.IGxDataset;
                        if (gxDataset != null)
                        {
                            txtSourceFilePath.Text = gxObject.FullName;
                            txtSourceFilePath.Tag = gxDataset.Dataset as ITable;
                            CommonUtils.ReleaseComObject(gxObject);
                            m_parentImportWizardDialog.ClearErrorProvider();
                        }

                        CommonUtils.ReleaseComObject(pEnumGxObject);
                    }
                }

                CommonUtils.ReleaseComObject(filter);
            }
            catch (Exception exc)
            {
                // On any failure the source is dropped. Tag no longer holds an ITable, so the
                // finally block disables every target radio button, and the error icon on the path
                // box shows the exception message.
                m_pluginWorkspaceLayer = null;
                txtSourceFilePath.Tag = null;
                m_errorProvider.SetIconAlignment(txtSourceFilePath, ErrorIconAlignment.MiddleRight);
                m_errorProvider.SetError(txtSourceFilePath, exc.Message);
            }
            finally
            {
                CommonUtils.ReleaseComObject(gxDialog);
                UpdateSourceInfosInTargetFeatureClasses();
                SetButtonFieldMappingEnable();
                UpdateButtonOKEnableInDialog();
            }
        }

        /// <summary>
        /// The update button ok enable in dialog.
        /// </summary>
        private void UpdateButtonOKEnableInDialog()
        {
            // Import can be performed if an element is chosen to transfer data into
            bool isDatasetAssociationChosen = true;
            // OK needs both a non-empty source path and a checked target radio button; with an
            // empty path the checked state is ignored.
            if (GetSelectedRadioButton() == null)
            {
                isDatasetAssociationChosen = false;
            }

            m_parentImportWizardDialog.SetButtonOkEnable(string.IsNullOrEmpty(txtSourceFilePath.Text)
                    ? false
                    : isDatasetAssociationChosen);
        }

        /// <summary>
        /// Updates the source infos in target feature classes.
        /// </summary>
        private void UpdateSourceInfosInTargetFeatureClasses()
        {
            // Runs after each browse. For every target radio button it decides enablement from
            // shape-type compatibility with the chosen source table, and writes the source name
            // into the button's association.
            ITable sourceFeatureClass = null;
            if (txtSourceFilePath.Tag != null && txtSourceFilePath.Tag is ITable)
            {
                sourceFeatureClass = txtSourceFilePath.Tag as ITable;
            }

            foreach (RadioButton radioButton in m_fogElementRadioButtons)
            {
                bool isShapeTypeCompatible = false;
                IDataTransferDatasetAssociation dataTransferInfo = null;

                // Without a source ITable nothing is validated, so every button ends up disabled
                // and its association is left untouched.
                if (sourceFeatureClass != null)
                {
                    string targetFeatureClassName = string.Empty;
                    if (radioButton.Tag != null && radioButton.Tag is IDataTransferDatasetAssociation)
                    {
                        dataTransferInfo = radioButton.Tag as IDataTransferDatasetAssociation;
                        targetFeatureClassName = dataTransferInfo.FogElementName;
                    }

                    if (!string.IsNullOrEmpty(targetFeatureClassName))
                    {
                        // The parent dialog compares the source table with the target element
                        // name. A target without an association or a name stays incompatible.
                        isShapeTypeCompatible = m_parentImportWizardDialog.ValidateDoShapeTypesMatch(sourceFeatureClass, targetFeatureClassName);
                    }
                }

                radioButton.Enabled = isShapeTypeCompatible;
                // A checked button that has just been disabled is unchecked, which raises
                // CheckedChanged and lets the mediator's handler clear its error text.
                if (radioButton.Checked && !radioButton.Enabled)
                {
                    radioButton.Checked = false;
                }
                if (dataTransferInfo != null)
                {
                    // The plugin dataset name matching the chosen source table is used as the
                    // source for every target.
                    IEnumerable<string> names = m_pluginWorkspaceLayer.GetDatasetNamesByType(ImportContentType.FogPlugins);
                    // Example: with plugin names {"Wells", "Roads"} and a chosen table named
                    // "wells", the result is "Wells", and a name not in the list falls back to the
                    // table's own name. A source that is not an IDataset takes the first plugin
                    // name, or null when there is none.
                    var chosenDataset = sourceFeatureClass as IDataset;
                    dataTransferInfo.ExternalFeatureClassName = chosenDataset != null
                        ? names.FirstOrDefault(name => string.Equals(name, chosenDataset.Name, StringComparison.OrdinalIgnoreCase)) ?? chosenDataset.Name
                        : names.FirstOrDefault();
                    dataTransferInfo.ButtonEnabled = isShapeTypeCompatible;
                }
            }
        }

        /// <summary>
        /// Check import parameters.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>. True - if everything is ok.
        /// </returns>
        internal bool PluginParametersCheck()
        {
            // An empty source path fails silently, while a missing target shows a message before
            // returning false.
            if (string.IsNullOrEmpty(txtSourceFilePath.Text))
            {
                return false;
            }

            string targetTableName = GetSelectedTargetFeatureClassName();
            if (string.IsNullOrEmpty(targetTableName))
            {
                CommonUtils.ShowErrorMessage(m_pnlTargetElement, Resources.IMPORT_TARGET_IS_MISSED);
                return false;
            }

            // Both flags are read from the error text the mediator left on the selected radio
            // button. They are matched by substring because that text may hold both messages
            // joined by a space.
            bool someFieldsAreNotMappedOrRequiredFieldsAreNotMapped = 
                m_parentImportWizardDialog
                    .GetMediator()
                    .DialogErrorProvider.GetError(GetSelectedRadioButton())
                    .Contains(Common.Properties.Resources.SOME_FIELDS_ARE_NOT_ASSOCIATED);
            bool notCompatibleCoordinateSystem = 
                m_parentImportWizardDialog
                    .GetMediator()
                    .DialogErrorProvider.GetError(GetSelectedRadioButton())
                    .Contains(Common.Properties.Resources.NOT_COMPATIBLE_COORDINATE_SYSTEM);
            DialogResult result = m_parentImportWizardDialog.ShowErrorMessages(someFieldsAreNotMappedOrRequiredFieldsAreNotMapped, notCompatibleCoordinateSystem);
            // Incomplete field mapping alone does not block the import; ShowErrorMessages is told
            // about it, but the user's answer counts only for an incompatible coordinate system,
            // and then only Yes lets the import go ahead.
            return !notCompatibleCoordinateSystem || result == DialogResult.Yes;
        }

        /// <summary>
        /// The do import.
        /// </summary>
        /// <param name="importProvider">
        /// The import provider.
        /// </param>
        internal void DoImport(IImportProvider importProvider)
        {
            // Prepare for import
            if (m_pluginWorkspaceLayer == null || m_pluginWorkspaceLayer.ExternalFeatureClasses.Count <= 0)
            {
                return;
            }

            // The mediator adds the row count of the selected source table to this value, giving
            // the step maximum for the import progress.
            int rowCountToImport = 0;

            // Create associations from set fields
            Dictionary<string, ICalveNiaTableImportInfo> associations =
                m_pluginImportWizardMediator.GetAssociationsForFeatureClasses(
                    m_pluginWorkspaceLayer, ref rowCountToImport);

            // Prepare import parameters and run actual import
            IHeProjectDataImportParameters importParameters = 
                new HeDataImportParameters()
                    {
                        Associations = associations, 
                        MaxStepsToImport = rowCountToImport, 
                        TryToConvertValues = true, 
                        MapSpatialReference = m_parentImportWizardDialog.AppContext.FocusMap.SpatialReference, 
                        ImportWorkspace = m_pluginWorkspaceLayer.Workspace, 
                        AdditionalOptions = 
                            new ImportOptions()
                                {
                                    ImportAreaValues = false, 
                                    ConvertValues = true
                                }
                    };

            // No association is produced when the selected target lacks an element or source name,
            // or when the source name is not among the layer's external feature classes. In that
            // case nothing is imported and the form is left as it was.
            if (associations.Count == 0)
            {
                return;
            }

            // After the import the form returns to its starting state: no workspace layer, an
            // empty path, cleared associations and errors, and a disabled OK button. Another
            // import therefore needs a new browse.
            m_parentImportWizardDialog.RunImport(importParameters);
            m_pluginWorkspaceLayer = null;

            // Assigns the empty string to Text and then the same value to Tag, so Tag no longer
            // holds an ITable.
            txtSourceFilePath.Tag = txtSourceFilePath.Text = string.Empty;
            PluginImportWizardMediator.ResetControls(m_pnlTargetElement);
            m_parentImportWizardDialog.SetButtonOkEnable(false);
        }

        /// <summary>
        /// Uses LINQ to find the first checked radio button and returns its association. It returns
        /// null when no button is checked or the Tag is not an association.
        /// GetSelectedDataTransferDatasetAssociation reaches the same result through
        /// GetSelectedRadioButton.
        /// </summary>
        private IDataTransferDatasetAssociation GetSelectedTransferDatasetAssociation()
        {
            IDataTransferDatasetAssociation assignedDataTransferInfo = null;
            RadioButton selectedRadioButton = 
                m_fogElementRadioButtons.FirstOrDefault(
                    (RadioButton radioButton) => radioButton.Checked);
            if (selectedRadioButton != null
                && selectedRadioButton.Tag != null
                && selectedRadioButton.Tag is IDataTransferDatasetAssociation)
            {
                assignedDataTransferInfo = selectedRadioButton.Tag as IDataTransferDatasetAssociation;
            }

            return assignedDataTransferInfo;
        }

        /// <summary>
        /// The get selected target feature class name.
        /// </summary>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        private string GetSelectedTargetFeatureClassName()
        {
            // Returns an empty string, not null, when nothing is selected, which is why callers
            // test the result with IsNullOrEmpty.
            var targetFeatureClassName = string.Empty;
            IDataTransferDatasetAssociation assignedDataTransferInfo = GetSelectedTransferDatasetAssociation();
            if (assignedDataTransferInfo != null)
            {
                targetFeatureClassName = assignedDataTransferInfo.FogElementName;
            }

            return targetFeatureClassName;
        }

        /// <summary>
        /// Save created RadioButtons in panel to local variable.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void PanelTargetElement_ControlAdded(object sender, ControlEventArgs e)
        {
            // Only radio buttons are collected; the field-mapping button in the same panel is
            // skipped. The mediator attached its own CheckedChanged handler before the button was
            // added, so that handler runs first and the error text is already updated when this
            // control refreshes its buttons.
            if (e.Control is RadioButton)
            {
                if (m_fogElementRadioButtons == null)
                {
                    m_fogElementRadioButtons = new List<RadioButton>();
                }

                m_fogElementRadioButtons.Add(e.Control as RadioButton);
                (e.Control as RadioButton).CheckedChanged += RadioButtonOnCheckedChanged;
            }
        }

        /// <summary>
        /// The radio button on checked changed.
        /// </summary>
        /// <param name="sender">
        /// Sender.
        /// </param>
        /// <param name="eventArgs">
        /// The event args.
        /// </param>
        private void RadioButtonOnCheckedChanged(object sender, EventArgs eventArgs)
        {
            SetButtonFieldMappingEnable();
            UpdateButtonOKEnableInDialog();
        }

        /// <summary>
        /// The set button field mapping enable.
        /// </summary>
        private void SetButtonFieldMappingEnable()
        {
            ITable inputFeatureClass = null;
            if (txtSourceFilePath.Tag != null && txtSourceFilePath.Tag is ITable)
            {
                inputFeatureClass = txtSourceFilePath.Tag as ITable;
            }

            // Field mapping needs both a source ITable and a selected target that has an element
            // name.
            m_btnFieldMapping.Enabled = inputFeatureClass != null && !string.IsNullOrEmpty(GetSelectedTargetFeatureClassName());
        }

        private void m_btnFieldMapping_Click(object sender, EventArgs e)
        {
            // The association is read before the radio-button check. A null association is also
            // tolerated, because ShowFieldsMappingDialog returns at once for it.
            IDataTransferDatasetAssociation associationInfo = GetSelectedDataTransferDatasetAssociation();
            RadioButton radioButton = GetSelectedRadioButton();
            if (radioButton == null)
            {
                return;
            }

            PluginImportWizardMediator.ShowFieldsMappingDialog(associationInfo, m_pluginWorkspaceLayer, radioButton);
			// The OK state is refreshed after the mapping dialog closes, whether it was accepted
			// or cancelled.
			UpdateButtonOKEnableInDialog();
        }

        /// <summary>
        /// Reports the current selected <see cref="IDataTransferDatasetAssociation"/> that will be used for data transfer.
        /// </summary>
        /// <returns>
        /// The <see cref="IDataTransferDatasetAssociation"/>.
        /// </returns>
        public IDataTransferDatasetAssociation GetSelectedDataTransferDatasetAssociation()
        {
            IDataTransferDatasetAssociation currentDataTransferInfo = null;
            RadioButton currentSelectedRadioButton = GetSelectedRadioButton();
            if (currentSelectedRadioButton != null
                && currentSelectedRadioButton.Tag != null 
                && currentSelectedRadioButton.Tag is IDataTransferDatasetAssociation)
            {
                currentDataTransferInfo = (IDataTransferDatasetAssociation)currentSelectedRadioButton.Tag;
            }

            return currentDataTransferInfo;
        }

        /// <summary>
        /// The get selected radio button.
        /// </summary>
        /// <returns>
        /// The <see cref="RadioButton"/>.
        /// </returns>
        private RadioButton GetSelectedRadioButton()
        {
            RadioButton currentSelectedRadioButton = null;
            // Returns the first checked button, in the order buttons were added to the panel, or
            // null when none is checked.
            foreach (RadioButton radioButton in m_fogElementRadioButtons)
            {
                if (radioButton.Checked)
                {
                    currentSelectedRadioButton = radioButton;
                    break;
                }
            }

            return currentSelectedRadioButton;
        }

        /// <summary>
        /// Shows valid feature classes from a workspace inside the panel.
        /// </summary>
        /// <param name="workspaceLayer">
        ///     The workspace layer that holds all the data. It is assigned to the panel for further use.
        /// </param>
        /// <param name="panel">
        ///     The <see cref="Panel"/> to show the FCLs on.
        /// </param>
        /// <param name="pathControl">
        ///     The textbox holding the open file name.
        /// </param>
        internal void ShowWorkspace(HeImportWorkspaceLayer workspaceLayer, Panel panel, Control pathControl)
        {
            // A layer with no external feature classes is still attached to the panel, but the
            // path box gets an error icon saying it is not a workspace or is empty.
            if (workspaceLayer != null)
            {
                if (workspaceLayer.ExternalFeatureClasses.Count == 0)
                {
                    m_errorProvider.SetIconAlignment(pathControl, ErrorIconAlignment.MiddleRight);
                    m_errorProvider.SetError(pathControl, Common.Properties.Resources.DIRECTORY_IS_NOT_WORKSPACE_OR_EMPTY);
                }
                PluginImportWizardMediator.ChangeAssociatedDataset(panel, workspaceLayer);
                // Text and Tag both receive the workspace directory; the browse handler later
                // overwrites them when a dataset was selected.
                pathControl.Tag = pathControl.Text = workspaceLayer.Workspace.WorkspaceDirectory;
            }
            else
            {
                // A null layer clears both Text and Tag to the empty string.
                pathControl.Tag = pathControl.Text = string.Empty;
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// True if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PluginImportControl));
            this.m_pnlTargetElement = new System.Windows.Forms.Panel();
            this.m_btnFieldMapping = new System.Windows.Forms.Button();
            this.lblSourceFilePath = new System.Windows.Forms.Label();
            this.txtSourceFilePath = new FOG.Common.FOGTextControl(this.components);
            this.m_btnShowFileOpenDialog = new System.Windows.Forms.Button();
            this.m_pnlTargetElement.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_pnlTargetElement
            // 
            resources.ApplyResources(this.m_pnlTargetElement, "m_pnlTargetElement");
            this.m_pnlTargetElement.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_pnlTargetElement.Controls.Add(this.m_btnFieldMapping);
            this.m_pnlTargetElement.Name = "m_pnlTargetElement";
            this.m_pnlTargetElement.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.PanelTargetElement_ControlAdded);
            // 
            // m_btnFieldMapping
            // 
            resources.ApplyResources(this.m_btnFieldMapping, "m_btnFieldMapping");
            this.m_btnFieldMapping.Name = "m_btnFieldMapping";
            this.m_btnFieldMapping.UseVisualStyleBackColor = true;
            this.m_btnFieldMapping.Click += new System.EventHandler(this.m_btnFieldMapping_Click);
            // 
            // lblSourceFilePath
            // 
            resources.ApplyResources(this.lblSourceFilePath, "lblSourceFilePath");
            this.lblSourceFilePath.Name = "lblSourceFilePath";
            // 
            // txtSourceFilePath
            // 
            resources.ApplyResources(this.txtSourceFilePath, "txtSourceFilePath");
            this.txtSourceFilePath.Editable = false;
            this.txtSourceFilePath.Name = "txtSourceFilePath";
            this.txtSourceFilePath.ReadOnly = true;
            this.txtSourceFilePath.Value = "";
            // 
            // m_btnShowFileOpenDialog
            // 
            resources.ApplyResources(this.m_btnShowFileOpenDialog, "m_btnShowFileOpenDialog");
            this.m_btnShowFileOpenDialog.Name = "m_btnShowFileOpenDialog";
            this.m_btnShowFileOpenDialog.UseVisualStyleBackColor = true;
            this.m_btnShowFileOpenDialog.Click += new System.EventHandler(this.m_btnShowFileOpenDialog_Click);
            // 
            // PluginImportControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_pnlTargetElement);
            this.Controls.Add(this.lblSourceFilePath);
            this.Controls.Add(this.txtSourceFilePath);
            this.Controls.Add(this.m_btnShowFileOpenDialog);
            this.Name = "PluginImportControl";
            this.m_pnlTargetElement.ResumeLayout(false);
            this.m_pnlTargetElement.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Hosts the target radio buttons and the field-mapping button. Its ControlAdded event,
        /// wired in InitializeComponent, feeds m_fogElementRadioButtons.
        /// </summary>
        private System.Windows.Forms.Panel m_pnlTargetElement;
        private System.Windows.Forms.Label lblSourceFilePath;
        /// <summary>
        /// Read-only. Text holds the chosen path, and Tag holds the chosen ITable, a path string or
        /// an empty string; the enablement checks test Tag with "is ITable".
        /// </summary>
        private FOG.Common.FOGTextControl txtSourceFilePath;
        private System.Windows.Forms.Button m_btnShowFileOpenDialog;
        private System.Windows.Forms.Button m_btnFieldMapping;
        #endregion
    }
}
