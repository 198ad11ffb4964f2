/*
 * Edits the crossing-section profiles of the current project in a dockable window: a sorted list
 * of profiles, a type combo, name and comment boxes, a grid of numeric rows for the selected
 * profile, and a chart of that profile. Initialize(IFogApplication, IApplication) must run first,
 * because it sets m_fogExtension and m_appContext, which every later path uses. ShowWindow(true)
 * loads the collection and fills the lists, and ShowWindow(false) hides the window and clears
 * everything. Edits go straight into the in-memory profile objects. Apply writes the collection
 * inside a workspace edit operation and raises OnChangeDatabase.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using ESRI.ArcGIS.Framework;
using FOG.Interfaces;
using FOG.Interfaces.Settings;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using ESRI.ArcGIS.ArcMapUI;
using System.Windows.Forms;
using System.Globalization;
using FOG.GraphControls.Settings;
using FOG.GraphControls.Settings;
using ApplicationContext = FOG.Common.ApplicationContext;

namespace FOG.GraphControls
{
	public partial class FogCrossingSectionEditor : IndependentLocalizableControl, 	IFogControlled,	ICalveNiaChangeListener,	IFogSpecificDatasetEditor
	{
		/// <summary>
		/// Pairs a type id with its display name; cmbType holds these, and since the combo is
		/// sorted they appear ordered by Name, which ToString returns.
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

		/// <summary>
		/// Key passed to CrossSectionEditorFormSetting whenever the settings object is created.
		/// </summary>
		private const string NAME_TASK_SETTINGS = "fogCS";
		private ICrossSectionEditorFormSetting m_settings;
		private IFogExtension m_fogExtension;
		private IFogApplication m_fogApplication;
		private IFogUser m_user;
		private ICalveNia m_project;
		private ApplicationContext m_appContext;
		/// <summary>
		/// Captured in the constructor so ValidateTable can restore the designer colour after it
		/// has shown an error in red.
		/// </summary>
		private readonly Color m_normalStatusColor;
        /// <summary>
        /// True while grid rows are written from code; dgvValues_CellValueChanged returns early
        /// then, so those writes are not copied back into the profile table and don't set IsUpdate.
        /// </summary>
        private bool m_isNewRowInitializing;
		/// <summary>
		/// Kept in fields so that the same delegate instances added in ActivateUndoRedo(true) can
		/// later be removed with -=.
		/// </summary>
		private IFOGEditorEvents_OnUndoEventHandler m_editorUndoEventHandler;
		private IFOGEditorEvents_OnRedoEventHandler m_editorRedoEventHandler;

		#region ctor
		public FogCrossingSectionEditor()
		{
			InitializeComponent();

			// The editing controls stay disabled until a profile is selected in ltbItems, whose
			// handler turns them on.
			btnDeleteItem.Enabled = false;
			btnDeleteSelectedRow.Enabled = false;
			txtItemName.Enabled = false;
			txtComment.Enabled = false;

			m_normalStatusColor = m_statusLabel.ForeColor;

			// Must follow InitializeComponent, because the Settings setter passes the graph
			// settings to chart, which must already exist.
			InitializeSettings();

			btnCancel.Click += btnCancel_Click;
			btnApply.Click += btnApply_Click;
			btnOK.Click += btnOK_Click;

			cmbType.SelectedIndexChanged += cmbType_SelectedIndexChanged;

			ltbItems.SelectedIndexChanged += ltbItems_SelectedIndexChanged;
			btnAddItem.Click += btnAddItem_Click;
			btnDeleteItem.Click += btnDeleteItem_Click;

			dgvValues.SelectionChanged += dgvValues_SelectionChanged;
			dgvValues.CellParsing += dgvValues_CellParsing;
			dgvValues.CellValueChanged += dgvValues_CellValueChanged;
			btnAddRow.Click += btnAddRow_Click;
			btnDeleteSelectedRow.Click += btnDeleteSelectedRow_Click;
			btnMoveUp.Click += btnMoveUp_Click;
			btnMoveDown.Click += btnMoveDown_Click;

			txtComment.Validated += txtComment_Validated;
			txtItemName.Validated += txtItemName_Validated;
			txtItemName.Validating += txtItemName_Validating;

            this.HelpCode = FogHelpCodes.CrossGraphControlEditor;
		}

		protected void InitializeSettings()
		{
			// Values are reset to defaults every time this runs.
			Settings = new CrossSectionEditorFormSetting(NAME_TASK_SETTINGS);
			Settings.DiscardAllValuesToDefaults();
		}
		#endregion

		#region Properties

		[Bindable(false), Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		private IFOGSpecificObjectsCollection ObjectCollection { get; set; }


		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Bindable(false)]
		private ICrossSectionEditorFormSetting Settings
		{
			get 
			{
				// Re-creates the settings if m_settings has been cleared, as Dispose does.
				if (m_settings == null)
					InitializeSettings();

				return m_settings; 
			}
			set
			{
				// A null assignment is ignored, so both m_settings and chart keep their previous
				// settings.
				if (value != null)
				{
					m_settings = value;
					chart.Settings = m_settings.CSEditor.GraphControl;
				}
			}
		}

		[Bindable(false), Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override string Text
		{
			get { return Caption; }
			set { /* do nothing */ }
		}
		#endregion

		#region ICalveNiaChangeListener, IFogControlled implementation
		/// <summary>
		/// The loaded collection belongs to the old project, so the window is hidden and all state
		/// cleared, but only if the new project exposes a dockable window.
		/// </summary>
		void ICalveNiaChangeListener.CurrentProjectChanged()
		{
			if (DockableWindow != null)
				ShowWindow(false);
		}

        void IFogControlled.ChangeEnableState(bool enabled)
        {
        }
		#endregion

		FogHelpCodes IFogSpecificDatasetEditor.HelpCode
		{
			get { return base.HelpCode; }
		}

		/// <summary>
		/// Showing loads data only when the window was hidden, so repeated calls don't reload, and
		/// opens it floating at Move(200, 200, 800, 600); hiding always runs Uninitialize, even if
		/// the window was already hidden.
		/// </summary>
		public void ShowWindow(bool value)
		{
			bool isVisible = DockableWindow.IsVisible();
			if (value)
			{
				if (!isVisible)
				{
					Initialize();
					DockableWindow.Show(true);
					DockableWindow.Dock(esriDockFlags.esriDockFloat);
					((IWindowPosition)DockableWindow).Move(200, 200, 800, 600);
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
		/// The profile selection is cleared before the combo changes, because
		/// cmbType_SelectedIndexChanged writes the chosen type into the selected profile and would
		/// otherwise change the old one; selecting the item afterwards fills the form through
		/// ltbItems_SelectedIndexChanged.
		/// </summary>
		public void ShowWindow(int oid)
		{
			ShowWindow(true);

			if (ObjectCollection != null)
			{
				var item = ObjectCollection.Get(oid);
				if (item != null)
				{
					ltbItems.SelectedIndex = -1;
					foreach (TypeInfo typeInfo in cmbType.Items)
						if (item.RenderingType == typeInfo.Type)
						{
							cmbType.SelectedItem = typeInfo;
							break;
						}
					ltbItems.SelectedItem = item;
				}
			}
		}
		/// <summary>
		/// Selects only the type and leaves no profile selected, so the grid ends up with no
		/// columns or rows.
		/// </summary>
		public void ShowWindow(short type)
		{
			ShowWindow(true);
			ltbItems.SelectedIndex = -1;

			foreach (TypeInfo typeInfo in cmbType.Items)
				if (typeInfo.Type == type)
				{
					cmbType.SelectedItem = typeInfo;
					break;
				}
		}
		/// <summary>
		/// Finds the profile by its id through FindOidById and returns silently when the collection
		/// isn't loaded or no item matches.
		/// </summary>
		public void ShowWindow(string id)
		{
			ShowWindow(true);

			if (ObjectCollection == null)
				return;

			IFOGSpecificObject item = ObjectCollection.Get(ObjectCollection.FindOidById(id));
			if (item == null)
				return;
			ltbItems.SelectedIndex = -1;

			foreach (TypeInfo typeInfo in cmbType.Items)
				if (item.RenderingType == typeInfo.Type)
				{
					cmbType.SelectedItem = typeInfo;
					break;
				}
			ltbItems.SelectedItem = item;
		}

		public event DatasetChanged OnChangeDatabase;

		/// <summary>
		/// Raised after a save, with the selected type or -1 and the selected profile's GUID or
		/// null.
		/// </summary>
		private void OnDatabaseChanged(short type, string guid)
		{
			if (OnChangeDatabase != null)
				OnChangeDatabase(type, guid);
		}

		/// <summary>
		/// Read from the current project on each access; null when there is no project or it has no
		/// crossing-sections collection.
		/// </summary>
		private IDockableWindow DockableWindow
		{
			get
			{
				ICalveNia project = m_fogExtension.ProjectRepository.CurrentProject;
				if (project != null && project.Structure.CrossingSections != null)
					return project.Structure.CrossingSections.EditorDockableWindow;
				return null;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Caption { get { return FOG.Common.Properties.Resources.CAPTION_CROSSING_SECTION_EDITOR; } }


		#region IFogControl Members
		/// <summary>
		/// Stores the host references and subscribes the undo and redo handlers; every other member
		/// depends on the fields set here.
		/// </summary>
		public void Initialize(IFogApplication fogApplication, IApplication application)
		{
			m_fogApplication = fogApplication;
			m_appContext = new ApplicationContext(application);
			m_fogExtension = m_fogApplication.ExtensionEnvironment.GetExtension(application);


			ActivateUndoRedo(true);
		}

		private void Initialize()
		{
			#region Устанавливаем доступность управляющих элементов
			// Load errors are reported and leave the window empty.
			try
			{
				// User settings load only after the collection loaded, and are skipped when there
				// is no current user.
				m_user = m_fogExtension.ConfigurationManager.CurrentUser;

				m_project = m_fogExtension.ProjectRepository.CurrentProject;
				ObjectCollection = m_project.Structure.CrossingSections;
				ObjectCollection.Load();

				if (m_user != null)
					m_user.LoadSettings();
			}
			catch (Exception exception)
			{
				ObjectCollection = null;
				m_appContext.ShowErrorMessage(exception.ToString());
				return;
			}

			// EndUpdate sits outside the try, so the combo resumes drawing even when reading the
			// types throws.
			cmbType.BeginUpdate();
			try
			{
				cmbType.Items.Clear();
				foreach (ISpecificObjectTypeInfo item in ObjectCollection.TypeObject.GetTypesInfo(false))
					cmbType.Items.Add(new TypeInfo(item.ID, item.Name));
			}
			catch (Exception) { }
			cmbType.EndUpdate();

			// After the list is refilled no profile is selected, so the editing controls,
			// including the type combo, are disabled.
			UpdateListBox();

			btnDeleteItem.Enabled = false;
			txtItemName.Enabled = false;
			cmbType.Enabled = false;
			txtComment.Enabled = false;
			btnAddRow.Enabled = false;
			#endregion
		}

		/// <summary>
		/// Handlers are created once and reused. On deactivation only created handlers are removed.
		/// Any exception from the editor events is swallowed.
		/// </summary>
		private void ActivateUndoRedo(bool activate)
		{			
			try
			{
				if (activate)
				{
					if (m_editorUndoEventHandler == null)
						m_editorUndoEventHandler = Undo;
					m_fogExtension.Editor.EditorEvents.OnUndo += m_editorUndoEventHandler;
					


					if (m_editorRedoEventHandler == null)
						m_editorRedoEventHandler = Redo;
					m_fogExtension.Editor.EditorEvents.OnRedo += m_editorRedoEventHandler;
				}
				else
				{
					if (m_editorUndoEventHandler != null)
						m_fogExtension.Editor.EditorEvents.OnUndo -= m_editorUndoEventHandler;
					if (m_editorRedoEventHandler != null)
						m_fogExtension.Editor.EditorEvents.OnRedo -= m_editorRedoEventHandler;
				}
			}
			catch (Exception) {}
		}

		protected override IHelpFactory HelpFactory
		{
			get { return m_fogExtension.HelpFactory; }
		}

		#endregion

		private void Undo()
		{
			IDockableWindow window = DockableWindow;
		}

		private void Redo()
		{
			IDockableWindow window = DockableWindow;
		}

		/// <summary>
		/// Clears lists, text, grid and chart and drops the collection, project and user;
		/// m_fogExtension and m_appContext stay, so the window can be shown again.
		/// </summary>
		private void Uninitialize()
		{
			cmbType.BeginUpdate();
			cmbType.Items.Clear();
			cmbType.EndUpdate();
			ltbItems.BeginUpdate();
			ltbItems.Items.Clear();
			ltbItems.EndUpdate();

			txtItemName.Clear();
			txtComment.Clear();
			((ISupportInitialize)dgvValues).BeginInit();
			dgvValues.Rows.Clear();
			dgvValues.Columns.Clear();
			((ISupportInitialize)dgvValues).EndInit();

			chart.CrossingSection = null;
			chart.ZoomAll();

			ObjectCollection = null;
			m_project = null;
			m_user = null;
		}

		#region события использующие в своей основе события контролов
		private void btnOK_Click(Object sender, EventArgs e)
		{
			// Apply runs first and the window stays open if Apply was refused or failed, so
			// unsaved changes are kept.
			btnApply_Click(btnApply, e);
			if (ObjectCollection != null && ObjectCollection.IsExistChanges)
				return;
			ShowWindow(false);
		}
		/// <summary>
		/// Runs only when the collection has unsaved changes. Outside an edit session the user is
		/// asked first, and No returns with the changes kept. Otherwise an edit operation is opened
		/// if none is active. startOperation records whether this method owns the operation.
		/// </summary>
		private void btnApply_Click(Object sender, EventArgs e)
		{
			try
			{
				if (ObjectCollection != null && ObjectCollection.IsExistChanges)
				{
					IWorkspace ws = m_project.Structure.Workspace as IWorkspace;
					bool startOperation = false;
					if (!m_appContext.IsWorkspaceInEditState(ws))
					{
						DialogResult dialogResult = m_appContext.ShowMessage(
							FOG.Common.Properties.Resources.QUESTION_TO_TURN_EDIT_SESSION_ON,
							FOG.Common.Properties.Resources.SAVING,
							MessageBoxButtons.YesNo,
							MessageBoxIcon.Question,
							MessageBoxDefaultButton.Button1);
						if (dialogResult == DialogResult.No)
							return;
						m_appContext.StartEditing(ws);
						m_appContext.StartEditOperation();
						startOperation = true;
					}
					else if (!((IWorkspaceEdit2)ws).IsInEditOperation)
					{
						m_appContext.StartEditOperation();
						startOperation = true;
					}

					// If Save throws, the operation started above is aborted, and the error is
					// shown in the catch.
					try
					{
						ObjectCollection.Save();
					}
					catch
					{
						if (startOperation)
							m_appContext.AbortEditOperation();
						throw;
					}

					// Only an operation opened here is stopped, using the tabular-update text as
					// its undo label; an operation that was already running is left open.
					if (startOperation)
						m_appContext.StopEditOperation(FOG.Common.Properties.Resources.UNDO_REDO_TABULAR_DATA_UPDATING);

					OnDatabaseChanged(cmbType.SelectedItem != null ? ((TypeInfo)cmbType.SelectedItem).Type : (short)-1, ltbItems.SelectedItem != null ? ((IFOGSpecificObject)ltbItems.SelectedItem).GUID : null);
				}
			}
			catch (Exception exception)
			{
				m_appContext.ShowErrorMessage(exception.ToString());
			}
		}
		private void btnCancel_Click(Object sender, EventArgs e)
		{
			ShowWindow(false);
		}

		/// <summary>
		/// Setting the combo to the profile's type fires cmbType_SelectedIndexChanged, which writes
		/// the same type back and rebuilds the grid before it is rebuilt here. A null ID is shown
		/// with a placeholder. Every editing control is enabled only while a profile is selected.
		/// </summary>
		private void ltbItems_SelectedIndexChanged(object sender, EventArgs e)
		{
			IFOGSpecificObject item = (IFOGSpecificObject)ltbItems.SelectedItem;
			if (item != null)
			{
				txtItemName.Text = item.ID ?? FOG.Common.Properties.Resources.NO_NAME_BRACED;
				for (int i = 0; i < cmbType.Items.Count; i++)
				{
					if (((TypeInfo) cmbType.Items[i]).Type == item.RenderingType)
					{
						cmbType.SelectedIndex = i;
						break;
					}
				}
				txtComment.Text = item.Description??string.Empty;
			}
			else
			{
				txtItemName.Clear();
				cmbType.SelectedIndex = -1;
				txtComment.Clear();
			}
			UpdateTableColumnList(item);
			btnDeleteItem.Enabled = btnAddRow.Enabled = cmbType.Enabled = txtComment.Enabled = txtItemName.Enabled = ltbItems.SelectedIndex > -1;
			SetTableButtonState();
			chart.CrossingSection = item;
		}
		/// <summary>
		/// The combo box is also changed in code: ShowWindow clears the profile selection first, and
		/// selecting a profile writes the profile's own type back to it.
		/// </summary>
		private void cmbType_SelectedIndexChanged(object sender, EventArgs e)
		{
			dgvValues.ClearSelection();
			IFOGSpecificObject item = (IFOGSpecificObject)ltbItems.SelectedItem;
			if (item != null)
			{
				TypeInfo typeInfo = (TypeInfo) cmbType.SelectedItem;
				if (typeInfo != null)
					item.RenderingType = typeInfo.Type;
			}
			UpdateTableColumnList(item);
			SetTableButtonState();
			chart.ZoomAll();
		}
		/// <summary>
		/// After removal the same index is reselected, or the previous one when the last item went.
		/// For example, with 3 items and index 2 deleted, Count 2 &gt; 2 fails and 2 &gt; 1 selects
		/// index 1; deleting the only item selects -1, which clears the form.
		/// </summary>
		private void btnDeleteItem_Click(object sender, EventArgs e)
		{
			IFOGSpecificObject item = (IFOGSpecificObject)ltbItems.SelectedItem;
			if (item != null)
				if (ObjectCollection != null)
				{
					ObjectCollection.Delete(item.OID);
					int selectedIndex = ltbItems.SelectedIndex;
					ltbItems.Items.RemoveAt(selectedIndex);
					if (ltbItems.Items.Count > selectedIndex)
					{
						ltbItems.SelectedIndex = selectedIndex;
					}
					else if (ltbItems.Items.Count > (selectedIndex - 1))
					{
						ltbItems.SelectedIndex = selectedIndex - 1;
					}
				}
		}
		/// <summary>
		/// Add returns the new OID. The list is rebuilt because it is sorted, then the new item is
		/// selected, which fills the form.
		/// </summary>
		private void btnAddItem_Click(object sender, EventArgs e)
		{
			if (ObjectCollection != null)
			{
				IFOGSpecificObject item = ObjectCollection.Get(ObjectCollection.Add());
				UpdateListBox();
				ltbItems.SelectedItem = item;
			}
		}

		private void dgvValues_SelectionChanged(object sender, EventArgs e)
		{
			SetTableButtonState();
		}
		/// <summary>
		/// rowCount is the index of the last visible row. With 4 rows and row 3 selected, 3 &lt; 3
		/// fails and nothing moves. After the grid is refilled, the cell one row lower is selected
		/// so the selection follows the moved row. Exceptions are swallowed.
		/// </summary>
		private void btnMoveDown_Click(object sender, EventArgs e)
		{
			try
			{
				int row = -1;
				int column = -1;

				if (dgvValues.SelectedCells.Count > 0)
				{
					row = dgvValues.SelectedCells[0].RowIndex;
					column = dgvValues.SelectedCells[0].ColumnIndex;
				}
				int rowCount = dgvValues.Rows.GetRowCount(DataGridViewElementStates.Visible)-1;
				if (row< rowCount)
				{
					IFOGSpecificObject item = (IFOGSpecificObject)ltbItems.SelectedItem;
					if (item != null)
					{
						item.Table.MoveDown(row);
						UpdateTableContent(item);
						dgvValues.Rows[row+1].Cells[column].Selected = true;
						SetTableButtonState();
						chart.ZoomAll();
						ValidateTable(item);
					}
				}
			}
			catch
			{}
		}
		/// <summary>
		/// Mirrors btnMoveDown_Click; the first row (row 0) can't move up, and the selection
		/// follows the row to row - 1.
		/// </summary>
		private void btnMoveUp_Click(object sender, EventArgs e)
		{
			try
			{
				int row = -1;
				int column = -1;

				if (dgvValues.SelectedCells.Count > 0)
				{
					row = dgvValues.SelectedCells[0].RowIndex;
					column = dgvValues.SelectedCells[0].ColumnIndex;
				}
				if (row > 0)
				{
					IFOGSpecificObject item = (IFOGSpecificObject) ltbItems.SelectedItem;
					if (item != null)
					{
						item.Table.MoveUp(row);
						UpdateTableContent(item);
						dgvValues.Rows[row - 1].Cells[column].Selected = true;
						SetTableButtonState();
						chart.ZoomAll();
						ValidateTable(item);
					}
				}

			}
			catch
			{
				
			}
		}
		/// <summary>
		/// Uses CurrentCell rather than SelectedCells and removes the same index from both the
		/// table and the grid, so the two stay aligned without a refill.
		/// </summary>
		private void btnDeleteSelectedRow_Click(object sender, EventArgs e)
		{
			IFOGSpecificObject item = (IFOGSpecificObject)ltbItems.SelectedItem;
			if (item != null)
			{
                ((ISupportInitialize)dgvValues).BeginInit();
				DataGridViewCell cell = dgvValues.CurrentCell;
				if (cell != null)
				{
					int row = cell.RowIndex;
					if (item.Table != null)
						item.Table.Delete(row);
					dgvValues.Rows.RemoveAt(row);
					ValidateTable(item);
				}
				((ISupportInitialize)dgvValues).EndInit();
				chart.ZoomAll();
			}
		}
		/// <summary>
		/// Appends a zero-filled row with one value per visible column to the table and shows the
		/// same zeros. The flag stops CellValueChanged from writing these back. The first visible
		/// cell is then selected.
		/// </summary>
		private void btnAddRow_Click(object sender, EventArgs e)
		{
		    m_isNewRowInitializing = true;
			IFOGSpecificObject item = (IFOGSpecificObject)ltbItems.SelectedItem;
			if (item != null)
			{
				((ISupportInitialize)dgvValues).BeginInit();
				int columnCount = dgvValues.Columns.CountColumns(DataGridViewElementStates.Visible);
				double[] values = new double[columnCount];
				if (item.Table != null)
					item.Table.Add(values);
				DataGridViewRow row = dgvValues.Rows[dgvValues.Rows.Add()];
				for (int i = 0; i < columnCount; i++)
					row.Cells[i].Value = values[i];
				var column = dgvValues.Columns.FirstColumn(DataGridViewElementStates.Visible);
				row.Cells[column.Index].Selected = true;
				ValidateTable(item);
				((ISupportInitialize)dgvValues).EndInit();
			}
            m_isNewRowInitializing = false;
			chart.ZoomAll();
		}

		/// <summary>
		/// A trimmed name that is empty or used by another item cancels validation, which keeps
		/// focus in the box with its text selected.
		/// </summary>
		private void txtItemName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			IFOGSpecificObject item = (IFOGSpecificObject)ltbItems.SelectedItem;
			if (item != null && ObjectCollection != null)
			{
				string newName = txtItemName.Text.Trim();
				if (newName.Length == 0)
				{
					e.Cancel = true;
					CommonUtils.ShowErrorMessage(this, FOG.Common.Properties.Resources.ERROR_NAME_CANT_BE_EMPTY);
				}
				else if (ObjectCollection.IsExistAnotherID(item.OID, newName))
				{
					e.Cancel = true;
					CommonUtils.ShowErrorMessage(this, FOG.Common.Properties.Resources.ERROR_SPECIFIED_NAME_BELONGS_TO_OTHER_ITEM);
				}
			}
			if (e.Cancel)
				txtItemName.SelectAll();
		}
		/// <summary>
		/// Stores the trimmed name only when it changed, then rebuilds the sorted list and
		/// reselects the item, since its position may move.
		/// </summary>
		private void txtItemName_Validated(object sender, EventArgs e)
		{
			IFOGSpecificObject item = (IFOGSpecificObject)ltbItems.SelectedItem;
			if (item != null && ObjectCollection != null)
			{
				string newName = txtItemName.Text.Trim();
				if (item.ID != newName)
				{
					item.ID = newName;
					UpdateListBox();
					ltbItems.SelectedItem = item;
				}
			}
		}
		/// <summary>
		/// The trimmed comment is written only when it differs from the stored description.
		/// </summary>
		private void txtComment_Validated(object sender, EventArgs e)
		{
			IFOGSpecificObject item = (IFOGSpecificObject)ltbItems.SelectedItem;
			if (item != null && ObjectCollection != null)
			{
				string newComment = txtComment.Text.Trim();
				if (!string.Equals(item.Description, newComment))
					item.Description = newComment;
			}
		}

		/// <summary>
		/// The new value is written into the row array returned by Table.Get and IsUpdate is set;
		/// an empty cell is stored as 0. The cast to double relies on dgvValues_CellParsing having
		/// converted the text.
		/// </summary>
		private void dgvValues_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
		    if (m_isNewRowInitializing)
                return;
			IFOGSpecificObject item = (IFOGSpecificObject)ltbItems.SelectedItem;
			if (item != null && item.Table != null)
			{
				double[] values = item.Table.Get(e.RowIndex);
				values[e.ColumnIndex] = (double)(dgvValues[e.ColumnIndex, e.RowIndex].Value??0d);
                item.Table.IsUpdate = true;
				chart.ZoomAll();
				ValidateTable(item);
			}
		}
		/// <summary>
		/// Tries the current culture first, then the invariant one, so "1.5" still parses under a
		/// comma-decimal culture. Unparsable text becomes 0.0. ParsingApplied keeps the grid from
		/// parsing it again.
		/// </summary>
		private void dgvValues_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
		{
			string value = (string)e.Value;
			double result;
    
			if (double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out result) ||
				double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
					e.Value = result;
			else
				e.Value = 0.0;
			e.ParsingApplied = true;
		}
		#endregion

		#region private методы
		/// <summary>
		/// For example, with 3 rows and row 2 selected: Move Down is off (2 &lt; 2 fails), Move Up
		/// and Delete are on; with no selection all three are off.
		/// </summary>
		private void SetTableButtonState()
		{
			int rowCount = dgvValues.Rows.GetRowCount(DataGridViewElementStates.Visible);

			int row = dgvValues.SelectedCells.Count > 0 ? dgvValues.SelectedCells[0].RowIndex : -1;

			btnMoveDown.Enabled = row>-1 && row<rowCount-1;
			btnMoveUp.Enabled = row>0;
			btnDeleteSelectedRow.Enabled = row > -1;
		}

		private void UpdateListBox()
		{
			ltbItems.BeginUpdate();
			ltbItems.Items.Clear();
			foreach(IFOGSpecificObject o in ObjectCollection.GetItems())
				ltbItems.Items.Add(o);
			ltbItems.EndUpdate();
		}

		/// <summary>
		/// Rebuilds one column per Count4Type entry. The header is the given name or the 1-based
		/// index, with the unit on a second line in brackets unless it is empty or "-"; for
		/// example, no name and unit "m" at i = 0 gives "1\r\n[m]". ReadOnly4Type sets ReadOnly,
		/// and Name is the 0-based index.
		/// </summary>
		private void UpdateTableColumnList(IFOGSpecificObject specObj)
		{
			((ISupportInitialize)dgvValues).BeginInit();
			dgvValues.Rows.Clear();
			dgvValues.Columns.Clear();

			if (specObj != null)
			{
				IFOGSpecificObjectType objType = specObj.TypeObject;
				if (objType != null)
				{
					string[] names = objType.Names4Type;
					string[] units = objType.Units4Type;
					bool[] visible = objType.ReadOnly4Type;
					for (int i = 0; i < objType.Count4Type; i++)
					{
						string name = (i+1).ToString();
						if (names.Length > i && !string.IsNullOrEmpty(names[i]))
							name = names[i];
						if (units.Length > i && !string.IsNullOrEmpty(units[i]) && units[i] != "-")
							name += string.Format("\r\n[{0}]", units[i]);

						DataGridViewColumn column = new DataGridViewTextBoxColumn();
						column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
						column.HeaderText = name;
						column.Name = i.ToString();
						column.ReadOnly = visible.Length > i && visible[i];
						column.Resizable = DataGridViewTriState.True;
						column.SortMode = DataGridViewColumnSortMode.NotSortable;
						column.MinimumWidth = 25;

						dgvValues.Columns.Add(column);
					}
				}
			}
			((ISupportInitialize)dgvValues).EndInit();
			UpdateTableContent(specObj);
		}
		
		/// <summary>
		/// Fills visible columns in order from each row array. A shorter array leaves the remaining
		/// cells null, and extra values are ignored. The flag suppresses write-back while cells are
		/// set.
		/// </summary>
		private void UpdateTableContent(IFOGSpecificObject specObj)
		{
		    m_isNewRowInitializing = true;
			((ISupportInitialize)dgvValues).BeginInit();
			dgvValues.Rows.Clear();

			if (specObj != null && specObj.Table != null)
			{
				DataGridViewColumnCollection columns = dgvValues.Columns;
				int rowCount = specObj.Table.RowCount;
				for (int i = 0; i < rowCount; i++)
				{
					double[] body = specObj.Table.Get(i);
					if (body != null)
					{
						DataGridViewRow row = dgvValues.Rows[dgvValues.Rows.Add()];
						var column = columns.FirstColumn(DataGridViewElementStates.Visible);
						int j = 0;
						while(column!= null)
						{
							row.Cells[column.Index].Value = body.Length > j ? (object)body[j++] : null;
							column = columns.NextColumn(column,DataGridViewElementStates.Visible,DataGridViewElementStates.None);
						}
					}
				}
			}

			((ISupportInitialize)dgvValues).EndInit();
			m_isNewRowInitializing = false;
		}

		/// <summary>
		/// The status label shows valid in the normal colour, invalid in red, or no coordinates in
		/// the normal colour when the profile has no table.
		/// </summary>
		private void ValidateTable(IFOGSpecificObject specificObject)
		{
			if (specificObject.Table != null)
			{
				if (specificObject.Table.Validate())
				{
					m_statusLabel.ForeColor = m_normalStatusColor;
					m_statusLabel.Text = FOG.Common.Properties.Resources.MESSAGE_CROSS_SECTION_IS_CORRECT;
				}
				else
				{
					m_statusLabel.ForeColor = Color.Red;
					m_statusLabel.Text = FOG.Common.Properties.Resources.MESSAGE_CROSS_SECTION_IS_INCORRECT;
				}
			}
			else
			{
				m_statusLabel.ForeColor = m_normalStatusColor;
				m_statusLabel.Text = FOG.Common.Properties.Resources.MESSAGE_CROSS_SECTION_DOES_NOT_CONTAINS_ANY_COORDINATE;
			}
		}
		#endregion
	}
}
