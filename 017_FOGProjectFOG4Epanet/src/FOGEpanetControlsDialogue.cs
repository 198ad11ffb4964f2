/*
 * A modal Windows Forms editor for EPANET control statements stored as text blobs in geodatabase
 * tables of a project. The constructor uses the dialog type to pick the table and blob field to
 * edit and the table to list read-only, then looks up both elements and listens for project
 * changes. OnLoad puts the first row's blob into the rich text box, fills the grid with one row
 * per read-only record, and hooks editor start/stop events that switch the OK button. OK writes
 * the text back inside a workspace edit operation, and OnFormClosed removes every handler added
 * earlier.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace FOG.Project.FOG4Epanet
{
    #region Class FOGEpanetControlsDialogue

    /// <summary>
    /// Creates and show an editor to the user defined Rule-based and Simple controls.
    /// </summary>
    /// <example>
    /// <code>
    /// using (FOGEpanetControlsDialogue dlg = new FOGEpanetControlsDialogue(
    ///    m_project, FOGEpanetControlsDialogue.fogEpanetControlsDialogType.UserRuleBasedControls))
    ///    dlg.ShowDialog();
    /// </code>
    /// </example>
    internal sealed class FOGEpanetControlsDialogue : StandardApplicationDialog
    {
        #region private read-only members

        /// <summary>
        /// Project whose Structure supplies the elements, workspace, editor events and repository;
        /// set to null once the form closes.
        /// </summary>
        private ICalveNia m_project;
        private FOG.Common.ApplicationContext m_appContext;
        private IFogElement m_editedfogElement;
        private IFogElement m_readOnlyfogElement;
        private readonly string m_editedElementName;
        private readonly string m_readOnlyElementName;
        private readonly string m_editedBlobFieldName;
        private readonly string m_readOnlyBlobFieldName;
        /// <summary>
        /// Fixed at construction; decides the captions, the selected tab, the grid headers and
        /// whether OK writes anything.
        /// </summary>
        private readonly fogEpanetControlsDialogType m_dlgType;        

        #endregion private read-only members

        #region designer members

        private IContainer components;
        private RichTextBox rtbEdited;
        private Button btnCancel;
        private Button btnOK;
        private TabControl tbcTypes;
        private TabPage tPageEdited;
        private TabPage tPageReadOnly;
        private DataGridView dgvReadOnly;
        private DataGridViewTextBoxColumn columnID;
        private DataGridViewTextBoxColumn columnData;

        #endregion designer members

        #region public ctor & .Net methods

        /// <summary>
        /// User values open on the editable tab and let OK save; System values open on the
        /// read-only tab, and OK then closes without writing.
        /// </summary>
        public enum fogEpanetControlsDialogType { UserSimpleControls, SystemSimpleControls, UserRuleBasedControls, SystemRuleBasedControls };

        /// <summary>
        /// Initializes a new instance of <see cref="FOGEpanetControlsDialogue"/>
        /// </summary>
        /// <param name="dlgType"><see cref="fogEpanetControlsDialogType"/> value.</param>
        /// <param name="project"><see cref="ICalveNia"/> instance. Can't be null.</param>
        public FOGEpanetControlsDialogue(ICalveNia project, fogEpanetControlsDialogType dlgType)
        {
            // Must run first, because the branches below set the caption and selection of tab
            // pages it creates.
            InitializeComponent();
            m_project = project;
            // Dereferences the project at once, so a null project throws here.
            m_appContext = new FOG.Common.ApplicationContext(project.ConfigurationManager.Application);
            m_dlgType = dlgType;

            if (dlgType == fogEpanetControlsDialogType.UserSimpleControls ||
                dlgType == fogEpanetControlsDialogType.SystemSimpleControls)
            {
                Text = Properties.Resources.CAPTION_SIMPLE_CONTROLS_EDITOR;
                m_editedElementName = EpanetStructureConstants.Simulation.ELEMENT_NAME;
                m_editedBlobFieldName = EpanetStructureConstants.Simulation.SIMPLE_CONTROLS;

                m_readOnlyElementName = EpanetStructureConstants.SimpleControls.ELEMENT_NAME;
                m_readOnlyBlobFieldName = EpanetStructureConstants.SimpleControls.STATEMENTS;
                tPageEdited.Text = Properties.Resources.USER_SIMPLE_CONTROLS;
                tPageReadOnly.Text = Properties.Resources.SYSTEM_SIMPLE_CONTROLS;
                // For example, SystemSimpleControls opens on the read-only page, while
                // UserSimpleControls opens on the text editor.
                tbcTypes.SelectedTab = dlgType == fogEpanetControlsDialogType.UserSimpleControls
                    ? tPageEdited : tPageReadOnly;
            }
            else if (dlgType == fogEpanetControlsDialogType.UserRuleBasedControls ||
                dlgType == fogEpanetControlsDialogType.SystemRuleBasedControls)
            {
                Text = Properties.Resources.RULE_BASED_CONTROLS_EDITOR;
                m_editedElementName = EpanetStructureConstants.Simulation.ELEMENT_NAME;
                m_editedBlobFieldName = EpanetStructureConstants.Simulation.RULE_BASED_CONTROLS;

                tPageEdited.Text = Properties.Resources.USER_SIMPLE_CONTROLS;
                tbcTypes.SelectedTab = dlgType == fogEpanetControlsDialogType.UserRuleBasedControls
                    ? tPageEdited : tPageReadOnly;
                // The rule-based editor keeps only the editable page.
                tbcTypes.TabPages.Remove(tPageReadOnly);
            }

            // Lookup or subscription failures are swallowed, so either element field can stay
            // null.
            try
            {
                m_editedfogElement = m_project.Structure[m_editedElementName];
                m_readOnlyfogElement = m_project.Structure[m_readOnlyElementName];
                var structureRep = project.Structure.Extension.ProjectRepository;
                structureRep.OnCurrentProjectChanged += ProjectRepository_OnCurrentProjectChanged;
            }
            catch { }
        }

        private void ProjectRepository_OnCurrentProjectChanged()
        {
            // Routes a project switch through the Cancel path so the dialog closes without writing
            // to the new project.
            btnCancel.PerformClick();
        }

        #endregion public ctor & .Net methods

        #region private event handlers

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The edit operation is created for every dialog type, though only the User types
            // start editing.
            var wsEdit = FOG.Common.FogWorkspaceEditingOperation.Create(m_editedfogElement.Workspace);
            try
            {
                if (m_dlgType == fogEpanetControlsDialogType.UserRuleBasedControls ||
                    m_dlgType == fogEpanetControlsDialogType.UserSimpleControls)
                {
                    wsEdit.StartEditing();
                    // No filter is given, so the cursor covers the whole table, but only its first
                    // row receives the text.
                    using (var cur = FOG.Common.FOGCursor.MakeUpdateCursor(m_editedfogElement.ESRITable, null))
                    {
                        if (cur.GetNext())
                        {
                            FOG.Common.GdbUtils.SetRowBlobValue(cur.CurrentRow,
                                m_editedfogElement.Fields.FindESRIIndex(m_editedBlobFieldName), this.rtbEdited.Text);
                            cur.UpdateCurrent();
                        }
                    }
                    // Stopping here saves the edit under this message; on any exception the edit
                    // operation is aborted instead and the dialog stays open.
                    wsEdit.StopEditing(Properties.Resources.MESSAGE_CONTROLS_EDITOR_STATEMENTS_UPDATE);
                }
            }
            catch (Exception ex)
            {
                wsEdit.AbortEditing();
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                DialogResult = DialogResult.None;
                return;
            }
            // Reached when the write succeeded or was skipped; the dialog then closes with OK.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void editor_OnStartEditing()
        {
            // OK is usable only while an edit session is open on the workspace.
            btnOK.Enabled = true;
        }

        private void editor_OnStopEditing(bool save)
        {
            btnOK.Enabled = false;
        }

        #endregion private event handlers

        #region Protected methods

        protected override void OnLoad(EventArgs e)
        {
            // Sets the starting state of OK; the editor events hooked below change it afterwards.
            btnOK.Enabled = m_appContext.IsWorkspaceInEditState(m_project.Structure.Workspace);
            try
            {
                // Only the first row is read; a null or empty blob clears the text box.
                if (!m_editedfogElement.IsEmpty)
                {
                    using (var cursor = FOG.Common.FOGCursor.MakeSearchCursor(
                        m_editedfogElement.ESRITable, null, true))
                    {
                        if (cursor.GetNext())
                        {
                            string content = FOG.Common.GdbUtils.GetRowBlobValueAsString(
                                cursor.CurrentRow, m_editedfogElement.Fields.FindESRIIndex(m_editedBlobFieldName));
                            if (!string.IsNullOrEmpty(content))
                                rtbEdited.Text = content;
                            else
                                rtbEdited.Text = string.Empty;
                        }
                    }
                }

                // Null when the constructor lookup failed or no read-only element name was chosen.
                if (m_readOnlyfogElement != null)
                {
                    using (var cursor = FOG.Common.FOGCursor.MakeSearchCursor(
                        m_readOnlyfogElement.ESRITable, null, true))
                    {
                        // Simple-control dialogs get column titles; all other types leave both
                        // headers blank.
                        columnID.HeaderText = m_dlgType == fogEpanetControlsDialogType.UserSimpleControls ||
                            m_dlgType == fogEpanetControlsDialogType.SystemSimpleControls
                            ? Properties.Resources.CONTROL_ID : string.Empty;

                        columnData.HeaderText = m_dlgType == fogEpanetControlsDialogType.UserSimpleControls ||
                            m_dlgType == fogEpanetControlsDialogType.SystemSimpleControls
                            ? "Statements" : string.Empty;

                        // Each record becomes one grid row; records whose ID is null or empty are
                        // skipped.
                        foreach (IRow row in cursor.Rows)
                        {
                            string id = FOG.Common.GdbUtils.GetRowValue(
                                row, m_readOnlyfogElement.Fields.FaceIDField.ESRIIndex) as string;
                            if (!string.IsNullOrEmpty(id))
                            {
                                DataGridViewRow dgvRow = new DataGridViewRow();
                                DataGridViewCell cell1 = new DataGridViewTextBoxCell();
                                cell1.Value = id;
                                DataGridViewCell cell2 = new DataGridViewTextBoxCell();

                                // A null blob is shown as an empty cell, so the row is still
                                // added.
                                cell2.Value = FOG.Common.GdbUtils.GetRowBlobValueAsString(
                                    row, m_readOnlyfogElement.Fields.FindESRIIndex(m_readOnlyBlobFieldName)) ?? string.Empty;
                                dgvRow.Cells.AddRange(cell1, cell2);
                                dgvReadOnly.Rows.Add(dgvRow);
                            }
                        }
                    }
                }
            }
            catch { }

            // Runs even if loading failed, so the OK button still follows edit sessions.
            try
            {
                var editorEvent = m_project.Structure.Extension.Editor.EditorEvents;
                editorEvent.OnStartEditing += editor_OnStartEditing;
                editorEvent.OnStopEditing += editor_OnStopEditing;
            }
            catch { }

            base.OnLoad(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Handlers are removed after the base closing logic; any failure during removal is
            // ignored.
            base.OnFormClosed(e);
            try
            {
                var editorEvent = m_project.Structure.Extension.Editor.EditorEvents;
                editorEvent.OnStartEditing -= editor_OnStartEditing;
                editorEvent.OnStopEditing -= editor_OnStopEditing;
                var structure = m_project.Structure.Extension.ProjectRepository;
                structure.OnCurrentProjectChanged -= ProjectRepository_OnCurrentProjectChanged;
            }
            catch (Exception) { }
            // Drops the references so the closed form does not keep the project objects alive.
            m_project = null;
            m_editedfogElement = null;
            m_readOnlyfogElement = null;
            // Hands focus back to the main application window before the context is released.
            m_appContext.ActivateApplicationWindow();
            m_appContext = null;
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer's component container along with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Protected methods

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the controls; the grid is read-only with wrapping cells, the data column fills
        /// the remaining width, and Cancel is the form's CancelButton, so Escape closes the dialog
        /// through btnCancel_Click.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FOGEpanetControlsDialogue));
            DataGridViewCellStyle rowsCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle dataCellStyle = new DataGridViewCellStyle();
            this.rtbEdited = new RichTextBox();
            this.btnCancel = new Button();
            this.btnOK = new Button();
            this.tbcTypes = new TabControl();
            this.tPageEdited = new TabPage();
            this.tPageReadOnly = new TabPage();
            this.dgvReadOnly = new DataGridView();
            this.columnID = new DataGridViewTextBoxColumn();
            this.columnData = new DataGridViewTextBoxColumn();
            this.tbcTypes.SuspendLayout();
            this.tPageEdited.SuspendLayout();
            this.tPageReadOnly.SuspendLayout();
            ((ISupportInitialize)(this.dgvReadOnly)).BeginInit();
            this.SuspendLayout();
            // 
            // rtbEdited
            // 
            resources.ApplyResources(this.rtbEdited, "rtbEdited");
            this.rtbEdited.BorderStyle = BorderStyle.FixedSingle;
            this.rtbEdited.EnableAutoDragDrop = true;
            this.rtbEdited.Name = "rtbEdited";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.CausesValidation = false;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // tbcTypes
            // 
            resources.ApplyResources(this.tbcTypes, "tbcTypes");
            this.tbcTypes.Controls.Add(this.tPageEdited);
            this.tbcTypes.Controls.Add(this.tPageReadOnly);
            this.tbcTypes.HotTrack = true;
            this.tbcTypes.Multiline = true;
            this.tbcTypes.Name = "tbcTypes";
            this.tbcTypes.SelectedIndex = 0;
            // 
            // tPageEdited
            // 
            this.tPageEdited.Controls.Add(this.rtbEdited);
            resources.ApplyResources(this.tPageEdited, "tPageEdited");
            this.tPageEdited.Name = "tPageEdited";
            this.tPageEdited.UseVisualStyleBackColor = true;
            // 
            // tPageReadOnly
            // 
            this.tPageReadOnly.Controls.Add(this.dgvReadOnly);
            resources.ApplyResources(this.tPageReadOnly, "tPageReadOnly");
            this.tPageReadOnly.Name = "tPageReadOnly";
            this.tPageReadOnly.UseVisualStyleBackColor = true;
            // 
            // dgvReadOnly
            // 
            this.dgvReadOnly.AllowUserToAddRows = false;
            this.dgvReadOnly.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.dgvReadOnly, "dgvReadOnly");
            this.dgvReadOnly.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCellsExceptHeader;
            this.dgvReadOnly.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            this.dgvReadOnly.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvReadOnly.Columns.AddRange(new DataGridViewColumn[] {
                this.columnID,
                this.columnData});
            this.dgvReadOnly.EditMode = DataGridViewEditMode.EditProgrammatically;
            this.dgvReadOnly.MultiSelect = false;
            this.dgvReadOnly.Name = "dgvReadOnly";
            this.dgvReadOnly.ReadOnly = true;
            this.dgvReadOnly.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            rowsCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            rowsCellStyle.WrapMode = DataGridViewTriState.True;
            this.dgvReadOnly.RowsDefaultCellStyle = rowsCellStyle;
            this.dgvReadOnly.ShowCellErrors = false;
            this.dgvReadOnly.ShowCellToolTips = false;
            this.dgvReadOnly.ShowEditingIcon = false;
            this.dgvReadOnly.ShowRowErrors = false;
            // 
            // columnID
            // 
            this.columnID.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.columnID, "columnID");
            this.columnID.Name = "columnID";
            this.columnID.ReadOnly = true;
            // 
            // columnData
            // 
            this.columnData.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataCellStyle.WrapMode = DataGridViewTriState.True;
            this.columnData.DefaultCellStyle = dataCellStyle;
            resources.ApplyResources(this.columnData, "columnData");
            this.columnData.Name = "columnData";
            this.columnData.ReadOnly = true;
            // 
            // FOGEpanetControlsDialogue
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.CancelButton = this.btnCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.tbcTypes);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Name = "FOGEpanetControlsDialogue";
            this.tbcTypes.ResumeLayout(false);
            this.tPageEdited.ResumeLayout(false);
            this.tPageReadOnly.ResumeLayout(false);
            ((ISupportInitialize)(this.dgvReadOnly)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion Windows Form Designer generated code
    }

    #endregion Class FOGEpanetControlsDialogue
}
