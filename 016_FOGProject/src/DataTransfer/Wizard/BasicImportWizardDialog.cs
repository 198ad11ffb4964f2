using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;
using FOG.Project.DataTransfer.Workspaces;

namespace FOG.Project.DataTransfer.Wizard
{
    /// <summary>
    /// Single-page import window: the source workspace (a folder, file geodatabase or file) is
    /// chosen, each network and site element is paired with a source table through the wizard
    /// mediator, and OK validates and imports through the Importer in the chosen import mode.
    /// </summary>
    public class BasicImportWizardDialog : ImportWizardDialog
    {
        private readonly ImportWizardMediator m_mediator;
        private readonly IEnumerable<string> m_structureNames;
        private readonly IEnumerable<string> m_siteNames;

        private readonly TextBox m_pathTextBox = new TextBox();
        private readonly Button m_browseFolderButton = new Button();
        private readonly Button m_browseFileButton = new Button();
        private readonly ComboBox m_importModeComboBox = new ComboBox();
        private readonly CheckBox m_convertValuesCheckBox = new CheckBox();
        private readonly TabControl m_tabs = new TabControl();
        private readonly Panel m_networkPanel = new Panel();
        private readonly Panel m_sitePanel = new Panel();
        private readonly Button m_okButton = new Button();
        private readonly Button m_cancelButton = new Button();
        private readonly ToolTip m_toolTip = new ToolTip();
        private readonly ErrorProvider m_errorProvider = new ErrorProvider();

        private ImportedWorkspaceLayer m_workspaceLayer;

        public BasicImportWizardDialog(ICalveNia project, IEnumerable<string> structureNames, IEnumerable<string> siteNames)
            : base(project, structureNames, siteNames)
        {
            m_structureNames = structureNames ?? Enumerable.Empty<string>();
            m_siteNames = siteNames ?? Enumerable.Empty<string>();
            m_mediator = new ImportWizardMediator(project)
                {
                    ParentWindow = this,
                    DialogTooltip = m_toolTip,
                    DialogErrorProvider = m_errorProvider
                };
            InitializeControls();
        }

        /// <summary>
        /// Imports the data; set before the dialog is shown.
        /// </summary>
        public ICalveNiaDataImporter Importer { get; set; }

        private void InitializeControls()
        {
            SuspendLayout();

            var sourceLabel = new Label { Text = Resources.IMPORT_CAPTION, AutoSize = true, Location = new Point(10, 14) };
            m_pathTextBox.Location = new Point(110, 10);
            m_pathTextBox.Width = 420;
            m_pathTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_pathTextBox.ReadOnly = true;
            m_browseFolderButton.Text = "Folder...";
            m_browseFolderButton.Location = new Point(540, 9);
            m_browseFolderButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_browseFolderButton.Click += OnBrowseFolder;
            m_browseFileButton.Text = "File...";
            m_browseFileButton.Location = new Point(620, 9);
            m_browseFileButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_browseFileButton.Click += OnBrowseFile;

            m_importModeComboBox.Location = new Point(110, 42);
            m_importModeComboBox.Width = 260;
            m_importModeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            m_convertValuesCheckBox.Location = new Point(390, 42);
            m_convertValuesCheckBox.AutoSize = true;
            m_convertValuesCheckBox.Text = "Convert values";
            m_convertValuesCheckBox.Checked = true;

            m_tabs.Location = new Point(10, 76);
            m_tabs.Size = new Size(690, 330);
            m_tabs.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_networkPanel.Dock = DockStyle.Fill;
            m_networkPanel.AutoScroll = true;
            m_sitePanel.Dock = DockStyle.Fill;
            m_sitePanel.AutoScroll = true;
            var networkPage = new TabPage("Network");
            networkPage.Controls.Add(m_networkPanel);
            var sitePage = new TabPage("Site");
            sitePage.Controls.Add(m_sitePanel);
            m_tabs.TabPages.Add(networkPage);
            m_tabs.TabPages.Add(sitePage);

            m_okButton.Text = "OK";
            m_okButton.Location = new Point(540, 416);
            m_okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            m_okButton.Enabled = false;
            m_okButton.Click += OnOk;
            m_cancelButton.Text = "Cancel";
            m_cancelButton.Location = new Point(620, 416);
            m_cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            m_cancelButton.DialogResult = DialogResult.Cancel;

            ClientSize = new Size(710, 450);
            Controls.AddRange(new Control[]
                {
                    sourceLabel, m_pathTextBox, m_browseFolderButton, m_browseFileButton,
                    m_importModeComboBox, m_convertValuesCheckBox, m_tabs, m_okButton, m_cancelButton
                });
            AcceptButton = m_okButton;
            CancelButton = m_cancelButton;
            StartPosition = FormStartPosition.CenterParent;

            ResumeLayout(false);
            PerformLayout();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The rows are laid out to the panels' size, so they are made once the window has it.
            m_mediator.InitializeImportModeCombo(m_importModeComboBox);
            m_mediator.InitializePageControls(m_structureNames, m_siteNames);
            m_mediator.CreateNetworkControls(m_networkPanel, null);
            m_mediator.CreateSiteControls(m_sitePanel, null);
        }

        private void OnBrowseFolder(object sender, EventArgs e)
        {
            using (var dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    OpenWorkspace(dialog.SelectedPath);
                }
            }
        }

        private void OnBrowseFile(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { CheckFileExists = true })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    OpenWorkspace(dialog.FileName);
                }
            }
        }

        private void OpenWorkspace(string path)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                ImportedWorkspaceLayer layer = new ImportedWorkspaceFactory(m_project).OpenWorkspaceLayer(path);
                if (layer == null)
                {
                    return;
                }

                m_mediator.ResetControls(m_networkPanel);
                m_mediator.ResetControls(m_sitePanel);
                m_workspaceLayer = layer;
                m_pathTextBox.Text = path;
                m_mediator.ChangeAssociatedDataset(m_networkPanel, layer);
                m_mediator.ChangeAssociatedDataset(m_sitePanel, layer);
                m_okButton.Enabled = true;
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void OnOk(object sender, EventArgs e)
        {
            if (m_workspaceLayer == null || Importer == null)
            {
                return;
            }

            int maxSteps = 0;
            var associations = m_mediator.GetAssociationsForFeatureClasses(m_networkPanel, m_workspaceLayer, ref maxSteps);
            foreach (var association in m_mediator.GetAssociationsForFeatureClasses(m_sitePanel, m_workspaceLayer, ref maxSteps))
            {
                associations[association.Key] = association.Value;
            }
            if (associations.Count == 0)
            {
                return;
            }

            var parameters = new CalveNiaDataImportParameters
                {
                    TransferMode = m_mediator.SelectedMode,
                    Associations = associations,
                    MaxStepsToImport = maxSteps,
                    MapSpatialReference = m_appContext.FocusMap.SpatialReference,
                    ImportWorkspace = m_workspaceLayer.Workspace,
                    TryToConvertValues = m_convertValuesCheckBox.Checked,
                    AdditionalOptions = new ImportOptions()
                };

            try
            {
                Cursor = Cursors.WaitCursor;
                IFogDatabasePreImportValidationResult validation = Importer.PreValidateImport(parameters, null);
                if (!validation.IsSuccessful)
                {
                    Cursor = Cursors.Default;
                    string messages = string.Join(Environment.NewLine, validation.GetAllMessages().ToArray());
                    if (MessageBox.Show(this, messages, Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
                    {
                        return;
                    }
                    Cursor = Cursors.WaitCursor;
                }

                Importer.ImportData(parameters, null);
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                CommonUtils.ShowErrorMessage(this, ex.Message);
                return;
            }
            finally
            {
                Cursor = Cursors.Default;
            }

            if (Importer.Warnings != null && Importer.Warnings.Count > 0)
            {
                MessageBox.Show(this, string.Join(Environment.NewLine, Importer.Warnings.ToArray()), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
