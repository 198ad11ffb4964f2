/*
 * Provides a dockable editor for time series grouped by type. The user picks a type in the combo
 * box, which rebuilds the item list and the grid's columns from that type's metadata. Picking an
 * item fills the name, comment, duration and time step fields, loads its rows into the grid and
 * hands it to the chart. Every edit writes straight into the selected IFOGTimeSeries, and Apply
 * saves the whole collection inside an edit operation. OnCreate must run before any ShowWindow
 * call, because nearly every path goes through m_fogExtension. The m_isNewRowInitializing flag
 * stops programmatic grid fills from being written back to the item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Framework;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;
using FOG.Interfaces.Settings;
using ESRI.ArcGIS.Geodatabase;
using FOG.GraphControls.Settings;
using System.Globalization;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Carto;
using ApplicationContext = FOG.Common.ApplicationContext;

namespace FOG.GraphControls
{
    public partial class FOGTimeSeriesEditor : IndependentLocalizableControl, IFogControlled, ICalveNiaChangeListener, IFogSpecificDatasetEditor
    {
        #region class TypeInfo
        /// <summary>
        /// Pairs a type id with its display name. ToString returns the name, so the combo box shows
        /// the name while SelectType and the handlers read Type.
        /// </summary>
        private class TypeInfo
        {
            public readonly short Type;
            public readonly string Name;
            public TypeInfo(short type, string name)
            {
                Type = type;
                Name = name;
            }
            public override string ToString()
            {
                return Name;
            }
        }
        #endregion
        #region Constants
        /// <summary>
        /// Passed to TSEditorFormSetting in InitializeSettings to create this editor's settings
        /// object.
        /// </summary>
        private const string TASK_SETTINGS_NAME = "fogTS";
        #endregion

        #region Private fields
        //
        private ITSEditorFormSetting m_settings;
        /// <summary>
        /// The delegates are created once and kept, so ActivateUndoRedo(false) can remove the same
        /// instances that ActivateUndoRedo(true) added.
        /// </summary>
        private IFOGEditorEvents_OnUndoEventHandler m_editorUndoEventHandler;
        private IFOGEditorEvents_OnRedoEventHandler m_editorRedoEventHandler;
        /// <summary>
        /// Set in OnCreate and cleared in OnDestroy. HelpFactory, DockableWindow, Initialize and
        /// ActivateUndoRedo all dereference it, so they only work between those two calls.
        /// </summary>
        private IFogExtension m_fogExtension;
        //
        private IFogUser m_user;
        /// <summary>
        /// Set in Initialize and cleared in Uninitialize. btnApply_Click reads its workspace when
        /// saving.
        /// </summary>
        private ICalveNia m_project;
        /// <summary>
        /// Wraps the application hook. Apply uses it for the edit-session question, for starting
        /// and stopping edit operations and for messages.
        /// </summary>
        private ApplicationContext m_appContext;
        // флаг, что происходит создание новой строки, при добавлении новой сторки в таблицу, 
        // невозможно определить, какая ячейка была изменена после удаления строки, так как пропадает 
        // контекст выделенной строки.
        private bool m_isNewRowInitializing = false;
        #endregion

        #region Constructor
        /// <summary>
        /// Builds the controls and makes the Assign button image transparent, keyed on the colour
        /// of its top-left pixel. Loads default settings and wires all handlers after the controls
        /// exist.
        /// </summary>
        public FOGTimeSeriesEditor()
            : base()
        {
            InitializeComponent();
            ((Bitmap)this.btnAssign.Image).MakeTransparent(((Bitmap)this.btnAssign.Image).GetPixel(0, 0));

            // 
            InitializeSettings();
           
            // Editing controls start disabled. The type and item selection handlers and
            // SetDependentControlState enable them again as far as the current selection allows.
            btnAddItem.Enabled = false;
            btnDeleteItem.Enabled = false;
            txtItemName.Enabled = false;
            txtComment.Enabled = false;
            txtDuration.Enabled = false;
            txtTimeStep.Enabled = false;
            pnlToolBar.Enabled = false;

            btnCancel.Click += new EventHandler(btnCancel_Click);
            btnApply.Click += new EventHandler(btnApply_Click);
            btnOK.Click += new EventHandler(btnOK_Click);
            //
            cmbType.SelectedIndexChanged += new EventHandler(cmbType_SelectedIndexChanged);
            ltbItems.SelectedIndexChanged += new EventHandler(ltbItems_SelectedIndexChanged);
            btnAddItem.Click += new EventHandler(btnAddItem_Click);
            btnDeleteItem.Click += new EventHandler(btnDeleteItem_Click);
            // The name box has both a Validating handler, which can reject the text and keep
            // focus, and a Validated handler, which commits it. The comment box only commits, so
            // any text is accepted.
            txtComment.Validated += new EventHandler(txtComment_Validated);
            txtItemName.Validated += new EventHandler(txtItemName_Validated);
            txtItemName.Validating += new CancelEventHandler(txtItemName_Validating);
            // txtDuration is disabled here and nothing in this class enables it again. Its text is
            // rewritten from item.TimeDuration after every table change.
            txtDuration.Validating += new CancelEventHandler(txtDuration_Validating);
            txtTimeStep.Validating += new CancelEventHandler(txtTimeStep_Validating);
            //
            btnAddRow.Click += new EventHandler(btnAddRow_Click);
            btnDeleteRow.Click += new EventHandler(btnDeleteRow_Click);
            btnAddDay.Click += new EventHandler(btnAddDay_Click);
            btnCopyDay.Click += new EventHandler(btnCopyDay_Click);
            btnDeleteDay.Click += new EventHandler(btnDeleteDay_Click);
            btnClearTable.Click += new EventHandler(btnClearTable_Click);
            btnAssign.Click += new EventHandler(btnAssign_Click);
            btnSaveToFile.Click += new EventHandler(btnSaveToFile_Click);
            btnLoadFromFile.Click += new EventHandler(btnLoadFromFile_Click);
            //
            dgvValues.CellParsing += new DataGridViewCellParsingEventHandler(dgvValues_CellParsing);
            dgvValues.CellValueChanged += new DataGridViewCellEventHandler(dgvValues_CellValueChanged);
            dgvValues.KeyDown += new KeyEventHandler(dgvValues_KeyDown);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Assigned in Initialize from the current project's TimeSeriesSet and set to null in
        /// Uninitialize. Handlers check it for null before use.
        /// </summary>
        [Bindable(false)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IFOGTimeSeriesSet ObjectCollection { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Bindable(false)]
        public ITSEditorFormSetting Settings
        {
            // Creates default settings on first read if none were assigned.
            get
            {
                if (m_settings == null)
                    InitializeSettings();
                return m_settings;
            }
            set
            {
                // A null assignment is ignored. A real one also pushes its graph-control section
                // to the chart, so the chart always follows the current settings.
                if (value != null)
                {
                    m_settings = value;
                    chart.Settings = m_settings.TSEditor.GraphControl;
                }
            }
        }

        protected override IHelpFactory HelpFactory
        {
            // Dereferences m_fogExtension, so it throws before OnCreate or after OnDestroy.
            get { return m_fogExtension.HelpFactory; }
        }

        [Browsable(false)]
        [Bindable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override string Text
        {
            // Always returns Caption. The setter discards its value, so the designer or resources
            // cannot change the title.
            get { return Caption; }
            set { }
        }

        protected IDockableWindow DockableWindow
        {
            // Returns null when no project is open. ShowWindow checks for that before using the
            // window.
            get
            {
                if (m_fogExtension.ProjectRepository.CurrentProject == null)
                    return null;
                return m_fogExtension.ProjectRepository.CurrentProject.Structure.TimeSeriesSet.EditorDockableWindow;
            }
        }

        [Bindable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string Caption
        {
            get { return Resources.CAPTION_TIME_SERIES_EDITOR; }
        }

        [Bindable(false)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ChildHwnd
        {
            // Reading Handle forces the control's window handle to be created if it does not exist
            // yet.
            get { return base.Handle.ToInt32(); }
        }

        [Browsable(false)]
        [Bindable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object UserData
        {
            // Returns the control itself as the payload for the host.
            get { return this; }
        }

        FogHelpCodes IFogSpecificDatasetEditor.HelpCode
        {
            get { return base.HelpCode; }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// The hook is cast with 'as', so a hook that is not an IApplication gives a context built
        /// on null. Registers with the button manager and then subscribes to the editor's undo and
        /// redo events.
        /// </summary>
        public void OnCreate(object hook)
        {
            IApplication application = hook as IApplication;
            m_appContext = new ApplicationContext(application);
            m_fogExtension = m_appContext.GetFogExtension();
            m_fogExtension.ButtonManager.AddControl(this);
            ActivateUndoRedo(true);
        }
        public void OnDestroy()
        {
            // Unsubscribes before m_fogExtension is cleared, because ActivateUndoRedo needs it to
            // reach the editor events.
            ActivateUndoRedo(false);
            m_fogExtension = null;
            m_appContext = null;
        }
        void ICalveNiaChangeListener.CurrentProjectChanged()
        {
            // Switching projects closes the window. That runs Uninitialize, which drops the
            // references to the old project's collection.
            ShowWindow(false);
        }
        void IFogControlled.ChangeEnableState(bool enabled)
        {
        }
        /// <summary>
        /// Does nothing when there is no project. Showing runs Initialize only when the window is
        /// hidden, so repeated show calls do not reload the collection. Hiding always runs
        /// Uninitialize, even when the window was already hidden.
        /// </summary>
        public void ShowWindow(bool value)
        {
            if (DockableWindow == null)
                return;
            bool isVisible = DockableWindow.IsVisible();
            if (value)
            {
                if (!isVisible)
                {
                    Initialize();
                    DockableWindow.Show(true);
                }
            }
            else
            {
                if (isVisible)
                    DockableWindow.Show(false);
                Uninitialize();
            }
        }
        /// <summary>
        /// Opens the window, then selects the item's type, which refills ltbItems through the combo
        /// handler, and then the item itself. The order matters because the item is only in the
        /// list after its type is selected.
        /// </summary>
        public void ShowWindow(int oid)
        {
            ShowWindow(true);
            if (this.ObjectCollection != null)
            {
                IFOGTimeSeries item = this.ObjectCollection.Get(oid);
                if (item != null)
                {
                    SelectType(item.Type);
                    ltbItems.SelectedItem = item;
                }
            }
        }
        /// <summary>
        /// Opens the window and preselects the given type. If no type matches, the current
        /// selection stays.
        /// </summary>
        public void ShowWindow(short type)
        {
            ShowWindow(true);
            SelectType(type);
        }
        /// <summary>
        /// Resolves the string id to an OID through FindOidById, then selects type and item as the
        /// OID overload does.
        /// </summary>
        public void ShowWindow(string id)
        {
            ShowWindow(true);
            if (this.ObjectCollection == null)
                return;
            IFOGTimeSeries item = this.ObjectCollection.Get(this.ObjectCollection.FindOidById(id));
            if (item == null)
                return;
            SelectType(item.Type);
            ltbItems.SelectedItem = item;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Linear search over the combo entries. With no match the selection is left unchanged. A
        /// match that changes the index fires cmbType_SelectedIndexChanged, which rebuilds the list
        /// and the grid.
        /// </summary>
        private void SelectType(short type)
        {
            foreach (TypeInfo info in cmbType.Items)
            {
                if (info.Type == type)
                {
                    cmbType.SelectedItem = info;
                    break;
                }
            }
        }
        #region Events triggers
        /// <summary>Dataset has been changed</summary>
        public event DatasetChanged OnChangeDatabase;
        /// <summary>Вызов обработчика события изменения данных.</summary>
        /// <param name="type">Type of specific object</param>
        /// <param name="guid">Global unique id of specific object</param>
        private void OnDatabaseChanged(short type, string guid)
        {
            // Raised only after a successful Apply, with the selected type (-1 if none) and the
            // selected item's GUID (null if none).
            if (OnChangeDatabase != null)
            {
                OnChangeDatabase(type, guid);
            }
        }
        #endregion
        #region Undo/Redo
        /// <summary>
        /// Активация перехватчиков для возможности использовать функции отмены/отмены отмены.
        /// </summary>
        /// <param name="activate">Активировать.</param>
        private void ActivateUndoRedo(bool activate)
        {
            // Any exception is swallowed, for example when the extension or its editor is not
            // available. The window then simply runs without undo and redo hooks.
            try
            {
                if (activate)
                {
                    // Для перехвата события отмены.
                    if (m_editorUndoEventHandler == null) 
                        m_editorUndoEventHandler = new IFOGEditorEvents_OnUndoEventHandler(Undo);
                    m_fogExtension.Editor.EditorEvents.OnUndo += m_editorUndoEventHandler;
                    // Для перехвата события возобновить изменения.
                    if (m_editorRedoEventHandler == null) 
                        m_editorRedoEventHandler = new IFOGEditorEvents_OnRedoEventHandler(Redo);
                    m_fogExtension.Editor.EditorEvents.OnRedo += m_editorRedoEventHandler;
                }
                else
                {
                    // Для перехвата события отмены.
                    if (m_editorUndoEventHandler != null) 
                        m_fogExtension.Editor.EditorEvents.OnUndo -= m_editorUndoEventHandler;
                    // Для перехвата события возобновить изменения.
                    if (m_editorRedoEventHandler != null) 
                        m_fogExtension.Editor.EditorEvents.OnRedo -= m_editorRedoEventHandler;
                }
            }
            catch (Exception) { }
        }
        /// <summary>Undo</summary>
        private void Undo()
        {
            // Reading DockableWindow dereferences m_fogExtension, which is only valid while the
            // subscription made in OnCreate is active.
            IDockableWindow window = this.DockableWindow;
        }
        /// <summary>Redo</summary>
        private void Redo()
        {
            IDockableWindow window = this.DockableWindow;
        }
        #endregion
        #region Settings
        private void InitializeSettings()
        {
            // Goes through the Settings setter so the chart receives the graph settings too, then
            // resets every value to its default.
            Settings = new TSEditorFormSetting(TASK_SETTINGS_NAME);
            this.Settings.DiscardAllValuesToDefaults();
        }
        #endregion
        #region Inicialization/deinicialization
        private void Initialize()
        {
            // Exceptions in this block are swallowed. If loading fails, ObjectCollection can stay
            // null, and the type-list block below then fails inside its own try and leaves the
            // combo box empty.
            try
            {
                m_user = m_fogExtension.ConfigurationManager.CurrentUser;
                m_project = m_fogExtension.ProjectRepository.CurrentProject;
                #region Set collections
                this.ObjectCollection = m_project.Structure.TimeSeriesSet;
                this.ObjectCollection.Load();
                #endregion
                #region User Settings loading
                if (m_user != null)
                    m_user.LoadSettings();
                #endregion
                #region Dock window
                // The first time the window is shown it floats and is moved with the values 200,
                // 200, 800, 600.
                if (!DockableWindow.IsVisible())
                {
                    DockableWindow.Dock(esriDockFlags.esriDockFloat);
                    ((IWindowPosition)DockableWindow).Move(200, 200, 800, 600);
                }
                #endregion
            }
            catch (Exception) { }
            // BeginUpdate and EndUpdate hold redraw while the types are refilled. Selecting the
            // default type during the fill fires the combo handler, which builds the item list and
            // the grid columns.
            cmbType.BeginUpdate();
            try
            {
                cmbType.Items.Clear();
                TypeInfo item;
                // Types come from GetTypesInfo(true); the one equal to TypeObject.Default becomes
                // the initial selection.
                foreach (ISpecificObjectTypeInfo typeItem in this.ObjectCollection.TypeObject.GetTypesInfo(true))
                {
                    item = new TypeInfo(typeItem.ID, typeItem.Name);
                    cmbType.Items.Add(item);
                    if (typeItem.ID == this.ObjectCollection.TypeObject.Default)
                        cmbType.SelectedItem = item;
                }
            }
            catch (Exception) { }
            cmbType.EndUpdate();
        }
        private void Uninitialize()
        {
            // Resets every control to the empty state and removes the grid columns too, so no rows
            // or headers from the closed project remain. The references are dropped last.
            cmbType.BeginUpdate();
            cmbType.Items.Clear();
            cmbType.EndUpdate();
            //
            ltbItems.BeginUpdate();
            ltbItems.Items.Clear();
            ltbItems.EndUpdate();
            //
            txtItemName.Clear();
            txtComment.Clear();
            txtDuration.Clear();
            txtTimeStep.Clear();
            //
            dgvValues.BeginInit();
            dgvValues.Rows.Clear();
            dgvValues.Columns.Clear();
            dgvValues.EndInit();
            //
            chart.TimeSeries = null;
            //
            this.ObjectCollection = null;
            this.m_project = null;
            this.m_user = null;
        }
        #endregion
        #region Button controls handlers
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Apply runs first. The window is then hidden even if Apply returned early because the
            // user declined an edit session or an error was shown.
            btnApply_Click(btnApply, e);
            this.ShowWindow(false);
        }
        private void btnApply_Click(object sender, EventArgs e)
        {
            try
            {
                // Does nothing unless the collection reports unsaved changes.
                if ((this.ObjectCollection != null) && this.ObjectCollection.IsExistChanges)
                {
                    IWorkspace ws = m_project.Structure.Workspace;
                    bool hasOperation = false;
                    // Outside an edit session the user is asked first. No aborts without saving;
                    // Yes starts editing and opens an operation.
                    bool workspaceInEdit = m_appContext.IsWorkspaceInEditState(ws);
                    if (!workspaceInEdit)
                    {
                        DialogResult r = m_appContext.ShowMessage(Resources.QUESTION_TO_TURN_EDIT_SESSION_ON,
                            Resources.SAVING, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                            MessageBoxDefaultButton.Button1);
                        if (r == DialogResult.No) return;
                        m_appContext.StartEditing(ws);
                        m_appContext.StartEditOperation();
                        hasOperation = true;
                    }
                    else if (!((IWorkspaceEdit2)ws).IsInEditOperation)
                    {
                        m_appContext.StartEditOperation();
                        hasOperation = true;
                    }
                    this.ObjectCollection.Save();
                    if (hasOperation)
                        m_appContext.StopEditOperation(Resources.UNDO_REDO_TIME_SERIES_UPDATING);
                    // Listeners receive the type of the combo selection, or -1, and the selected
                    // item's GUID, or null.
                    OnDatabaseChanged(cmbType.SelectedItem != null ? ((TypeInfo)cmbType.SelectedItem).Type : (short)-1,
                        this.ltbItems.SelectedItem != null ? ((IFOGTimeSeries)this.ltbItems.SelectedItem).GUID : null);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including in Save, is shown as a message with the full exception
                // text, and the window stays as it is.
                CommonUtils.ShowErrorMessage(this, ex.ToString());
                return;
            }
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.ShowWindow(false);
        }
        #endregion
        #region Types and items controls handlers
        private void cmbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebuilds everything below the type selection. Item-level controls are disabled until
            // an item is picked, and Add is enabled only when a type is selected.
            TypeInfo info = (TypeInfo)cmbType.SelectedItem;
            //
            btnAddItem.Enabled = info != null;
            btnDeleteItem.Enabled = false;
            pnlToolBar.Enabled = false;
            txtItemName.Enabled = false;
            txtComment.Enabled = false;
            //
            UpdateListBox(info == null ? (short)-1 : info.Type);
            //
            txtItemName.Clear();
            txtComment.Clear();
            txtDuration.Clear();
            txtTimeStep.Clear();
            //
            dgvValues.BeginInit();
            // Clearing the columns also removes the two columns created by the designer. From here
            // on the grid has only the columns of the selected type.
            dgvValues.Rows.Clear();
            dgvValues.Columns.Clear();
            if (info != null)
            {
                IFOGSpecificObjectType objType = this.ObjectCollection.TypeObject;
                if (objType != null)
                {
                    // Assigning ID on the shared TypeObject switches it to this type, so the
                    // Names4Type, Units4Type, ReadOnly4Type and Count4Type reads below describe
                    // it.
                    objType.ID = info.Type;
                    string[] backColumns = objType.Names4Type;
                    string[] backUnits = objType.Units4Type;
                    bool[] backReadOnly = objType.ReadOnly4Type;
                    //
                    for (int i = 0; i < objType.Count4Type; i++)
                    {
                        // The header defaults to the 1-based position and is replaced by the
                        // type's column name when one exists. A unit other than empty or "-" is
                        // added on a second line. Example: name "Flow" and unit "m3/s" give
                        // "Flow\r\n[m3/s]"; for i = 1 with no name and unit "-" the header is "2".
                        string headerText = (i + 1).ToString();
                        if ((backColumns.Length > i) && !String.IsNullOrEmpty(backColumns[i]))
                            headerText = backColumns[i];
                        if ((backUnits.Length > i) && !String.IsNullOrEmpty(backUnits[i]) && (backUnits[i] != "-"))
                            headerText += String.Format("\r\n[{0}]", backUnits[i]);
                        DataGridViewColumn dgvc = new DataGridViewTextBoxColumn()
                        {
                            AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill,
                            HeaderText = headerText,
                            Name = i.ToString(),
                            ReadOnly = backReadOnly.Length > i ? backReadOnly[i] : false,
                            Resizable = DataGridViewTriState.True,
                            SortMode = DataGridViewColumnSortMode.NotSortable,
                            MinimumWidth = 25
                        };
                        dgvValues.Columns.Add(dgvc);
                    }
                }
            }
            dgvValues.EndInit();
            //
            SetDependentControlState();
            //
            this.chart.TimeSeries = null;
        }
        private void ltbItems_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Durations and steps are stored in seconds and shown as TimeSpan text. For example,
            // 3600 shows as "01:00:00" and 90000 as "1.01:00:00".
            IFOGTimeSeries item = (IFOGTimeSeries)ltbItems.SelectedItem;
            if (item != null)
            {
                txtItemName.Text = item.ToString();
                txtComment.Text = item.Description == null ? String.Empty : item.Description;
                //
                txtDuration.Text = TimeSpan.FromSeconds(item.TimeDuration).ToString();
                txtTimeStep.Text = TimeSpan.FromSeconds(item.TimeStep).ToString();
            }
            else
            {
                txtItemName.Clear();
                txtComment.Clear();
                txtDuration.Clear();
                txtTimeStep.Clear();
            }
            //
            UpdateTableContent(item);
            //
            btnDeleteItem.Enabled = 
            btnAddRow.Enabled = 
            txtComment.Enabled =
            txtItemName.Enabled = (ltbItems.SelectedIndex > -1);
            //
            SetDependentControlState();
            //
            this.chart.TimeSeries = item;
        }
        private void btnAddItem_Click(object sender, EventArgs e)
        {
            // The button is only enabled while a type is selected, so info is not null here. Add
            // returns the new OID and Get fetches the object.
            if (this.ObjectCollection != null)
            {
                TypeInfo info = (TypeInfo)cmbType.SelectedItem;
                IFOGTimeSeries newItem = this.ObjectCollection.Get(this.ObjectCollection.Add(info.Type));
                // The list is sorted, so it is refilled rather than appended to. Selecting the new
                // item then fills the fields and the grid through the list handler.
                UpdateListBox(info.Type);
                ltbItems.SelectedItem = newItem;
            }
        }
        private void btnDeleteItem_Click(object sender, EventArgs e)
        {
            IFOGTimeSeries item = (IFOGTimeSeries)ltbItems.SelectedItem;
            if ((item != null) && (this.ObjectCollection != null))
            {
                // The item is removed from the collection first, then from the list. The selection
                // moves to the item that took its place, or to the previous one. Example: with 3
                // items, deleting index 2 leaves 2 items and selects index 1. Deleting the only
                // item leaves nothing selected.
                this.ObjectCollection.Delete(item.OID);
                int index = ltbItems.SelectedIndex;
                ltbItems.Items.RemoveAt(index);
                if (ltbItems.Items.Count > index)
                    ltbItems.SelectedIndex = index;
                else
                    if (ltbItems.Items.Count > index - 1)
                        ltbItems.SelectedIndex = index - 1;
            }
        }
        #endregion
        #region Name/comment controls handlers
        private void txtItemName_Validating(object sender, CancelEventArgs e)
        {
            // Trims the text, then rejects an empty name or one that IsExistAnotherID reports for
            // a different OID. Cancelling keeps focus in the box and selects the text so it can be
            // retyped.
            IFOGTimeSeries fSet = (IFOGTimeSeries)ltbItems.SelectedItem;
            if ((fSet != null) && (this.ObjectCollection != null))
            {
                string name = txtItemName.Text.Trim();
                if (name.Length == 0)
                {
                    e.Cancel = true;
                    MessageBox.Show(this, Resources.ERROR_NAME_CANT_BE_EMPTY,
                        Resources.CAPTION_WRONG_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                    if (this.ObjectCollection.IsExistAnotherID(fSet.OID, name))
                    {
                        e.Cancel = true;
                        MessageBox.Show(this, Resources.ERROR_SPECIFIED_NAME_BELONGS_TO_OTHER_ITEM,
                            Resources.CAPTION_WRONG_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
            }
            if (e.Cancel)
                txtItemName.SelectAll();
        }
        private void txtItemName_Validated(object sender, EventArgs e)
        {
            IFOGTimeSeries fSet = (IFOGTimeSeries)ltbItems.SelectedItem;
            if ((fSet != null) && (this.ObjectCollection != null))
            {
                // Commits only an actual change. The list is refilled because it is sorted by
                // display text and the name may now sort elsewhere, and the same object is
                // selected again.
                string name = txtItemName.Text.Trim();
                if (fSet.ID != name)
                {
                    fSet.ID = name;
                    UpdateListBox(((TypeInfo)cmbType.SelectedItem).Type);
                    ltbItems.SelectedItem = fSet;
                }
            }
        }
        void txtComment_Validated(object sender, EventArgs e)
        {
            IFOGTimeSeries fSet = (IFOGTimeSeries)ltbItems.SelectedItem;
            if ((fSet != null) && (this.ObjectCollection != null))
            {
                // The trimmed text is stored only when it differs. A null description compared
                // with empty text counts as different, so it becomes an empty string.
                string cmnt = txtComment.Text.Trim();
                if (!String.Equals(fSet.Description, cmnt))
                {
                    fSet.Description = cmnt;
                }
            }
        }
        private void txtTimeStep_Validating(object sender, CancelEventArgs e)
        {
            // Never cancels, so focus always leaves the box. Valid TimeSpan text is stored as
            // total seconds, e.g. "00:15:00" becomes 900. Empty or unparsable text, since empty
            // becomes null and fails to parse, is replaced by the current step.
            IFOGTimeSeries fSet = (IFOGTimeSeries)ltbItems.SelectedItem;
            if ((fSet != null) && (this.ObjectCollection != null))
            {
                string ts = txtTimeStep.Text.Trim();
                if (ts.Length == 0) ts = null;

                TimeSpan timeSpan;
                if (TimeSpan.TryParse(ts, out timeSpan))
                {
                    if (fSet.TimeStep != timeSpan.TotalSeconds)
                    {
                        fSet.TimeStep = timeSpan.TotalSeconds;
                    }
                }
                else
                {
                    txtTimeStep.Text = TimeSpan.FromSeconds(fSet.TimeStep).ToString();
                }
            }
        }
        private void txtDuration_Validating(object sender, CancelEventArgs e)
        {
        }
        #endregion
        #region Table controls handlers
        private void btnAddRow_Click(object sender, EventArgs e)
        {
            // Focus moves to the grid first, so the selected cell below becomes the current
            // selection. The flag keeps Rows.Add from firing a write-back of the new row into the
            // item.
            dgvValues.Select();
            this.m_isNewRowInitializing = true;
            IFOGTimeSeries item = (IFOGTimeSeries)ltbItems.SelectedItem;
            if (item != null)
            {
                dgvValues.BeginInit();
                // The row is added to the model first, and the grid row is built from the model's
                // last row. Grid row indices and model row indices stay aligned.
                item.Add();
                int newrow = dgvValues.Rows.Add(item.Table.GetTimeAsStringAndData(item.Table.RowCount - 1));
                DataGridViewColumn column = dgvValues.Columns.FirstColumn(DataGridViewElementStates.Visible);
                if (column != null)
                    dgvValues.Rows[newrow].Cells[column.Index].Selected = true;
                dgvValues.EndInit();
                //
                this.chart.TimeSeries = item;
                //
                txtDuration.Text = TimeSpan.FromSeconds(item.TimeDuration).ToString();
            }
            // Reset even when no item was selected, so later user edits are written back again.
            this.m_isNewRowInitializing = false;
        }
        private void btnDeleteRow_Click(object sender, EventArgs e)
        {
            dgvValues.Select();
            IFOGTimeSeries item = (IFOGTimeSeries)ltbItems.SelectedItem;
            if (item != null)
            {
                dgvValues.BeginInit();
                // The grid row and the model row at the current cell's index are removed together,
                // which keeps both sides aligned.
                DataGridViewCell cell = dgvValues.CurrentCell;
                if (cell != null)
                {
                    int rowindex = cell.RowIndex;
                    dgvValues.Rows.RemoveAt(rowindex);
                    item.DeleteRow(rowindex);
                    txtDuration.Text = TimeSpan.FromSeconds(item.TimeDuration).ToString();
                }
                dgvValues.EndInit();
                //
                this.chart.TimeSeries = item;
            }
        }
        private void btnAddDay_Click(object sender, EventArgs e)
        {
            dgvValues.Select();
            IFOGTimeSeries item = (IFOGTimeSeries)ltbItems.SelectedItem;
            if (item != null)
            {
                // The row count before AddDay is the index of the first new row. Example: with 24
                // rows, row 24 is selected after the rebuild if it exists.
                int lastRow = item.Table.RowCount;
                item.AddDay();
                UpdateTableContent(item);
                int visRowCount = dgvValues.Rows.GetRowCount(DataGridViewElementStates.Visible);
                if ((lastRow > -1) && (lastRow < visRowCount))
                {
                    DataGridViewColumn column = dgvValues.Columns.FirstColumn(DataGridViewElementStates.Visible);
                    if (column != null)
                        dgvValues.Rows[lastRow].Cells[column.Index].Selected = true;
                }
                //
                this.chart.TimeSeries = item;
                //
                txtDuration.Text = TimeSpan.FromSeconds(item.TimeDuration).ToString();
            }
        }
        private void btnCopyDay_Click(object sender, EventArgs e)
        {
            dgvValues.Select();
            IFOGTimeSeries item = (IFOGTimeSeries)ltbItems.SelectedItem;
            if (item != null)
            {
                DataGridViewCell cell = dgvValues.CurrentCell;
                if (cell != null)
                {
                    // Copies the day that contains the current row. The grid is rebuilt from the
                    // model because the copy adds rows the grid does not have.
                    int dnum = item.GetDay(cell.RowIndex);
                    item.CopyDay(dnum);
                    UpdateTableContent(item);
                    //
                    txtDuration.Text = TimeSpan.FromSeconds(item.TimeDuration).ToString();
                }
                //
                this.chart.TimeSeries = item;
            }
        }
        private void btnDeleteDay_Click(object sender, EventArgs e)
        {
            dgvValues.Select();
            IFOGTimeSeries item = (IFOGTimeSeries)ltbItems.SelectedItem;
            if (item != null)
            {
                DataGridViewCell cell = dgvValues.CurrentCell;
                if (cell != null)
                {
                    int dnum = item.GetDay(cell.RowIndex);
                    // A negative first index means the day was not found, and nothing is deleted.
                    int minrow = item.GetFirstIndexOfDay(dnum);
                    if (minrow >= 0)
                    {
                        item.DeleteDay(dnum);
                        UpdateTableContent(item);
                        //
                        DataGridViewColumn column = dgvValues.Columns.FirstColumn(DataGridViewElementStates.Visible);
                        // After the rebuild the row just before the removed day is selected, or
                        // row 0 if the day started at 0. Example: deleting a day on rows 24–47
                        // selects row 23.
                        if ((column != null) && (dgvValues.RowCount > 0))
                            dgvValues.Rows[(minrow != 0) ? (minrow - 1) : 0].Cells[column.Index].Selected = true;
                        //
                        txtDuration.Text = TimeSpan.FromSeconds(item.TimeDuration).ToString();
                    }
                }
                //
                this.chart.TimeSeries = item;
            }
        }
        private void btnClearTable_Click(object sender, EventArgs e)
        {
            IFOGTimeSeries item = (IFOGTimeSeries)ltbItems.SelectedItem;
            if (item != null)
            {
                // Unlike the other table actions this one does not move focus to the grid. If the
                // cleared table reports IsEmpty, the rebuild leaves the grid without rows.
                item.Clear();
                UpdateTableContent(item);
                //
                this.chart.TimeSeries = item;
                //
                txtDuration.Text = TimeSpan.FromSeconds(item.TimeDuration).ToString();
            }
        }
        private void btnAssign_Click(object sender, EventArgs e)
        {
            dgvValues.Select();
            IFOGTimeSeries item = (IFOGTimeSeries)ltbItems.SelectedItem;
            if (item != null)
            {
                // Asks for a double with 1.0 as the starting value. Cancelling changes nothing.
                using (FOGInputNumberDialog dlg = new FOGInputNumberDialog(FogNumericControl.NumericType.Double, Resources.ASSIGN_ALL_VALUE_TO, 1.0d))
                {
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        // The flag stops each cell assignment from triggering a row write-back.
                        // The model is updated directly in the same loop.
                        m_isNewRowInitializing = true;
                        int visColumn = dgvValues.Columns.FirstColumn(
                            DataGridViewElementStates.Visible, 
                            DataGridViewElementStates.ReadOnly).Index;
                        // Writes one value into every row from 0 to item.Count − 1, both in the
                        // grid and in the model. This relies on the grid rows matching the model
                        // rows one to one.
                        for (int i = 0; i < item.Count; i++)
                        {
                            dgvValues.Rows[i].Cells[visColumn].Value = dlg.DoubleValue;
                            item.SetDataValue(i, dlg.DoubleValue);
                        }
                        m_isNewRowInitializing = false;
                        this.chart.TimeSeries = item;
                    }
                }
            }
        }
        private void btnSaveToFile_Click(object sender, EventArgs e)
        {
            IFOGTimeSeries item = (IFOGTimeSeries)ltbItems.SelectedItem;
            if (item != null)
            {
                using (SaveFileDialog saveFileDialog = new SaveFileDialog())
                {
                    // Writes the selected item with item.SaveTo. SetDependentControlState disables
                    // this button on every refresh.
                    saveFileDialog.Title = Resources.CAPTION_SAVE_TIME_SERIES;
                    saveFileDialog.CheckFileExists = true;
                    saveFileDialog.CheckPathExists = true;
                    saveFileDialog.DereferenceLinks = true;
                    saveFileDialog.Filter = FileDialogFilterManager.AllFilesFilter;
                    saveFileDialog.ShowHelp = false;
                    saveFileDialog.SupportMultiDottedExtensions = true;
                    saveFileDialog.ValidateNames = true;
                    saveFileDialog.OverwritePrompt = true;
                    if (saveFileDialog.ShowDialog(this) == 
                        DialogResult.OK)
                    {
                        item.SaveTo(saveFileDialog.FileName);
                    }
                }
            }
        }
        private void btnLoadFromFile_Click(object sender, EventArgs e)
        {
            IFOGTimeSeries item = (IFOGTimeSeries)ltbItems.SelectedItem;
            if (item != null)
            {
                using (OpenFileDialog openFileDialog = new OpenFileDialog())
                {
                    // Reads a single file into the selected item, then rebuilds the grid and the
                    // duration from the loaded data. SetDependentControlState disables this button
                    // on every refresh.
                    openFileDialog.Title = Resources.CAPTION_OPEN_TIME_SERIES_FILE;
                    openFileDialog.CheckFileExists = true;
                    openFileDialog.CheckPathExists = true;
                    openFileDialog.DereferenceLinks = true;
                    openFileDialog.Filter = FileDialogFilterManager.AllFilesFilter;
                    openFileDialog.Multiselect = false;
                    openFileDialog.ShowHelp = false;
                    openFileDialog.SupportMultiDottedExtensions = true;
                    openFileDialog.ValidateNames = true;
                    if (openFileDialog.ShowDialog(this) == 
                        DialogResult.OK)
                    {
                        item.LoadFrom(openFileDialog.FileName);
                        UpdateTableContent(item);
                        //
                        txtDuration.Text = TimeSpan.FromSeconds(item.TimeDuration).ToString();
                    }
                }
            }
        }
        #endregion
        #region DataGridView (table) controls handlers
        private void dgvValues_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Skipped while the grid is filled by code. Otherwise the edited row is written back
            // to the item.
            if (!m_isNewRowInitializing)
            {
                IFOGTimeSeries item = (IFOGTimeSeries)ltbItems.SelectedItem;
                if ((item != null) && (item.Table != null))
                {
                    // Only columns 0 and 1 are written back. Column 0 is time text, converted to
                    // seconds by the item's converter, and column 1 is the data value, even when
                    // the type defines more columns.
                    IFogTimeInfoConverter rowInfo = item.Converter;
                    object[] values = new object[dgvValues.Columns.Count];
                    foreach (DataGridViewColumn c in dgvValues.Columns)
                    {
                        values[c.Index] = dgvValues[c.Index, e.RowIndex].Value;
                    }
                    item.SetTime(e.RowIndex, rowInfo.GetTimeInSecodsFromString(values[0].ToString()));
                    item.SetDataValue(e.RowIndex, Convert.ToDouble(values[1]));
                    //
                    txtDuration.Text = TimeSpan.FromSeconds(item.TimeDuration).ToString();
                    // The item is flagged as updated after its time and value are set, and the
                    // duration and chart are refreshed from it.
                    item.IsUpdated = true;
                    //
                    this.chart.TimeSeries = item;
                }
            }
        }
        private void dgvValues_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            // Column 0 holds the time text, which is left to the grid as typed.
            if (e.ColumnIndex == 0)
                return;
            double value;
            // Tries the current culture first and then the invariant culture. NumberStyles.Float
            // allows no group separators, so in a culture with a decimal comma "2.5" fails the
            // first parse and is read as 2.5 by the second. Text that fails both becomes 0.0.
            if (Double.TryParse((string)e.Value, NumberStyles.Float, 
                CultureInfo.CurrentCulture, out value) || 
                Double.TryParse((string)e.Value, NumberStyles.Float, 
                CultureInfo.InvariantCulture, out value))
            {
                e.Value = value;
            }
            else
            {
                e.Value = 0.0d;
            }
            // Tells the grid to keep e.Value as the parsed double instead of running its own
            // conversion.
            e.ParsingApplied = true;
        }
        private void dgvValues_KeyDown(object sender, KeyEventArgs e)
        {
            // Paste is Ctrl+V or Shift+Insert; copy is Ctrl+C or Ctrl+Insert.
            bool ctrlV = ((e.Control && (e.KeyCode == Keys.V))) ||
                ((e.Shift && (e.KeyCode == Keys.Insert)));
            bool ctrlC = (e.Control && (e.KeyCode == Keys.C)) || 
                (e.Control && (e.KeyCode == Keys.Insert));
            if (ctrlV)
            {
                if (Clipboard.ContainsText())
                {
                    string cont = Clipboard.GetText();
                    if (!String.IsNullOrEmpty(cont))
                    {
                        IFOGTimeSeries timeSeries = (IFOGTimeSeries)this.ltbItems.SelectedItem;
                        if ((timeSeries != null) && (timeSeries.Table != null))
                        {
                            // Tabs, vertical tabs and line breaks are all separators and empty
                            // entries are dropped. A pasted block becomes one flat sequence, so
                            // "1\t2\r\n3" gives three values for consecutive rows.
                            string[] conts = cont.Split("\t\v\r\n".ToCharArray(), 
                                StringSplitOptions.RemoveEmptyEntries);
                            //
                            #region Check selection
                            int minX = int.MaxValue, curColumn = -1, startY = -1, endY = -1;
                            // The paste target is the topmost selected cell that is not in a
                            // read-only column or the time column. Its column becomes the only
                            // column written.
                            if (dgvValues.SelectedCells.Count > 0)
                            {
                                int curX, curColumn0;
                                for (curX = 0; curX < dgvValues.SelectedCells.Count; curX++)
                                {
                                    curColumn0 = dgvValues.SelectedCells[curX].ColumnIndex;
                                    if ((minX > dgvValues.SelectedCells[curX].RowIndex) && 
                                        (curColumn0 != 0) &&
                                        (!dgvValues.Columns[curColumn0].ReadOnly))
                                    {
                                        minX = dgvValues.SelectedCells[curX].RowIndex;
                                        curColumn = curColumn0;
                                    }
                                }
                                // No selected cell outside the time column and read-only columns,
                                // so nothing is pasted.
                                if (minX == int.MaxValue) minX = -1;
                                //
                                startY = curX = minX;
                                if ((minX >= 0))
                                {
                                    // The paste runs down the target column only as long as its
                                    // cells stay selected. Example: with rows 3, 4, 5 and 7
                                    // selected in column 1, the run is rows 3–5.
                                    for (; (curX < dgvValues.RowCount) && dgvValues.Rows[curX].Cells[curColumn].Selected; curX++) ;
                                    endY = curX - 1;
                                }
                            }
                            else
                            {
                                minX = -1;
                            }
                            #endregion
                            if ((minX >= 0) && (startY >= 0) && (curColumn >= 0))
                            {
                                m_isNewRowInitializing = true;
                                // Stops at whichever ends first, the pasted values or the selected
                                // run. Entries that fail both culture parses are skipped but still
                                // use up a row. Example: "10\n20\n30\n40" on rows 3–5 writes 10,
                                // 20 and 30; 40 is dropped.
                                for (int curData = 0, timeX = minX; (curData < conts.Length) && (timeX <= endY); curData++, timeX++)
                                {
                                    double pastedValue;
                                    if (Double.TryParse(conts[curData], NumberStyles.Float, 
                                        CultureInfo.CurrentCulture, out pastedValue) || 
                                        Double.TryParse(conts[curData], NumberStyles.Float, 
                                        CultureInfo.InvariantCulture, out pastedValue))
                                    {
                                        timeSeries.SetDataValue(timeX, pastedValue);
                                        dgvValues.Rows[timeX].Cells[curColumn].Value = pastedValue;
                                    }
                                }
                                m_isNewRowInitializing = false;
                                //
                                this.chart.TimeSeries = timeSeries;
                            }
                        }
                    }
                }
            }
            else if (ctrlC)
            {
                // The keyboard copy goes through the same code as the context menu entry.
                copyToolStripMenuItem_Click(null, EventArgs.Empty);
            }
        }
        private void SetDependentControlState()
        {
            // Enabled states come from the visible column and row counts, the row of the first
            // selected cell and the list selection. With no columns the whole toolbar panel is
            // disabled. Row-dependent actions also need at least one visible row.
            int visibleColCount = dgvValues.Columns.CountColumns(DataGridViewElementStates.Visible);
            int visibleRowCount = dgvValues.Rows.GetRowCount(DataGridViewElementStates.Visible);
            int currentRowIndex = dgvValues.SelectedCells.Count > 0 ? dgvValues.SelectedCells[0].RowIndex:-1;
            IFOGTimeSeries selectedItem = (IFOGTimeSeries)this.ltbItems.SelectedItem;
            bool selectedItemNotNull = (selectedItem != null);
            txtTimeStep.Enabled = selectedItemNotNull;
            pnlToolBar.Enabled = visibleColCount > 0;
            btnAddRow.Enabled = (visibleColCount > 0) && selectedItemNotNull;
            btnDeleteRow.Enabled = (currentRowIndex > -1) && selectedItemNotNull;
            btnAddDay.Enabled = (visibleColCount > 0) && (selectedItem != null);
            btnCopyDay.Enabled = (visibleColCount > 0) && (visibleRowCount > 0);
            btnDeleteDay.Enabled = (visibleColCount > 0) && (visibleRowCount > 0);
            btnClearTable.Enabled = (visibleColCount > 0) && (visibleRowCount > 0);
            btnAssign.Enabled = (visibleColCount > 0) && (visibleRowCount > 0);
            // Save and load are switched off on every refresh, so their handlers only run when
            // another path enables the buttons.
            btnLoadFromFile.Enabled = false;
            btnSaveToFile.Enabled = false;
        }
        private void UpdateListBox(short type)
        {
            ltbItems.BeginUpdate();
            ltbItems.Items.Clear();
            // A type of -1 means no type selected and leaves the list empty. The ListBox is
            // sorted, so items appear in display-text order, not collection order.
            if (type > -1)
            {
                foreach (IFOGTimeSeries item in this.ObjectCollection.GetItems(type))
                {
                    ltbItems.Items.Add(item);
                }
            }
            ltbItems.EndUpdate();
        }
        private void UpdateTableContent(IFOGTimeSeries specObj)
        {
            // The flag stays set for the whole rebuild, so no added row is written back to the
            // item. A null item or an empty table leaves the grid without rows.
            m_isNewRowInitializing = true;
            dgvValues.BeginInit();
            dgvValues.Rows.Clear();
            if (specObj != null)
            {
                var table = specObj.Table;
                if ((table != null) && !table.IsEmpty)
                {
                    for (int i = 0; i < table.RowCount; i++)
                    {
                        object[] values = table.GetTimeAsStringAndData(i);
                        if (values != null)
                        {
                            dgvValues.Rows.Add(values);
                        }
                    }
                }
            }
            dgvValues.EndInit();
            m_isNewRowInitializing = false;
        }
        #endregion
        #region ContextMenu Events Handlers
        /// <summary>Обработчик события клика пункта меню копирования содержимого ячеек таблицы 
        /// в буфер обмена.</summary>
        /// <param name="sender">Объект, вызвавший событие.</param>
        /// <param name="e">Аргументы события.</param>
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The clipboard is cleared first, so an empty selection leaves it empty instead of
            // holding older text.
            Clipboard.Clear();
            SortedList<int, string> list = new SortedList<int, string>();
            for (int i = 0; i < dgvValues.SelectedCells.Count; i++)
            {
                DataGridViewCell cell = dgvValues.SelectedCells[i];
                // A time-column cell is put in front of its row's line. Other cells are appended
                // with a leading tab in the order SelectedCells yields them. Example: a selected
                // time "00:30" and value 5 on the same row give "00:30\t5"; the value alone gives
                // "\t5".
                string timeSaver = cell.ColumnIndex == 0 ? cell.Value.ToString() : "\t" + cell.Value;
                if (!list.ContainsKey(cell.RowIndex))
                    list.Add(cell.RowIndex, timeSaver);
                else
                    list[cell.RowIndex] = cell.ColumnIndex == 0 ?
                        timeSaver + list[cell.RowIndex] : list[cell.RowIndex] + timeSaver;
            }
            // SortedList keys on the row index, so lines come out top to bottom however the cells
            // were selected.
            StringBuilder sb = new StringBuilder();
            foreach (string item in list.Values)
            {
                sb.AppendLine(item);
            }
            if (sb.Length > 0)
                Clipboard.SetText(sb.ToString());
        }
        #endregion
        #region Click on header of columns selecting/unselecting
        private void dgvValues_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A left click on a visible header selects every cell in that column, or deselects
            // them all if they were all already selected. With no rows nothing changes.
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                if (dgvValues.Columns[e.ColumnIndex].Visible)
                {
                    bool select = true;
                    for (int i = 0; i < dgvValues.RowCount; i++)
                    {
                        select &= dgvValues.Rows[i].Cells[e.ColumnIndex].Selected;
                    }
                    for (int i = 0; i < dgvValues.RowCount; i++)
                    {
                        dgvValues.Rows[i].Cells[e.ColumnIndex].Selected = !select;
                    }
                }
            }
        }
        #endregion
        #endregion
    }
}
