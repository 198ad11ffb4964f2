/*
 * Provides a dialog that edits the project's tabular data objects. The user picks a type in the
 * combo box, which lists that type's items and builds one grid column per value field. Picking an
 * item loads its rows into the grid and shows the item in the chart. Edits to names, comments,
 * rows and cells go to the in-memory objects of ObjectCollection, and Apply or OK writes the whole
 * collection to the geodatabase inside an edit operation. OnBeforeShowEditor must run first to
 * load the collection, and OnAfterCloseEditor clears the controls and drops the project
 * references.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common.Properties;
using FOG.GraphControls.Controls.TabularData;
using FOG.Interfaces;
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls
{
	public class FogOldTabularDataEditor:FogTabularDataEditor
	{
		#region Designer-generated code

		/// <summary>
		/// Owns the image list; disposed in Dispose along with everything registered to it.
		/// </summary>
		private IContainer components;
        private SplitContainer splitContainer1;
        private ComboBox cmbType;
        private Label lblType;
        private ListBox ltbItems;
        private Label lblItems;
        private Button btnDeleteItem;
        private Button btnAddItem;
        private TextBox txtItemName;
        private Label lblName;
        private TextBox txtComment;
        private Label lblComment;
        private Label lblValues;
        private DataGridView dgvValues;
        private Button btnDeleteSelectedRow;
        private Button btnAddRow;
        private Button btnMoveDown;
        private Button btnMoveUp;
        private ImageList imageList;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private Button btnCancel;
        private Button btnApply;
        private Button btnOK;

		/// <summary>
		/// Preview of the selected item, assigned through CrossingSection; cleared whenever the
		/// type changes or the editor closes.
		/// </summary>
		private CSGraphControl chart;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The grid's two designer columns exist only until a type is chosen, because
		/// cmbType_SelectedIndexChanged replaces all columns. Users cannot add or delete grid rows
		/// directly, so rows change only through the row buttons. Both lists are sorted by display
		/// text.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FogOldTabularDataEditor));
			DataGridViewCellStyle headerCellStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle column1CellStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle column2CellStyle = new DataGridViewCellStyle();
			this.splitContainer1 = new SplitContainer();
			this.dgvValues = new DataGridView();
			this.Column1 = new DataGridViewTextBoxColumn();
			this.Column2 = new DataGridViewTextBoxColumn();
			this.lblValues = new Label();
			this.txtComment = new TextBox();
			this.lblComment = new Label();
			this.txtItemName = new TextBox();
			this.lblName = new Label();
			this.btnMoveDown = new Button();
			this.imageList = new ImageList(this.components);
			this.btnMoveUp = new Button();
			this.btnDeleteSelectedRow = new Button();
			this.btnAddRow = new Button();
			this.btnDeleteItem = new Button();
			this.btnAddItem = new Button();
			this.ltbItems = new ListBox();
			this.lblItems = new Label();
			this.cmbType = new ComboBox();
			this.lblType = new Label();
			this.chart = new CSGraphControl();
			this.btnCancel = new Button();
			this.btnApply = new Button();
			this.btnOK = new Button();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((ISupportInitialize)(this.dgvValues)).BeginInit();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			resources.ApplyResources(this.splitContainer1, "splitContainer1");
			this.splitContainer1.BorderStyle = BorderStyle.Fixed3D;
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.dgvValues);
			this.splitContainer1.Panel1.Controls.Add(this.lblValues);
			this.splitContainer1.Panel1.Controls.Add(this.txtComment);
			this.splitContainer1.Panel1.Controls.Add(this.lblComment);
			this.splitContainer1.Panel1.Controls.Add(this.txtItemName);
			this.splitContainer1.Panel1.Controls.Add(this.lblName);
			this.splitContainer1.Panel1.Controls.Add(this.btnMoveDown);
			this.splitContainer1.Panel1.Controls.Add(this.btnMoveUp);
			this.splitContainer1.Panel1.Controls.Add(this.btnDeleteSelectedRow);
			this.splitContainer1.Panel1.Controls.Add(this.btnAddRow);
			this.splitContainer1.Panel1.Controls.Add(this.btnDeleteItem);
			this.splitContainer1.Panel1.Controls.Add(this.btnAddItem);
			this.splitContainer1.Panel1.Controls.Add(this.ltbItems);
			this.splitContainer1.Panel1.Controls.Add(this.lblItems);
			this.splitContainer1.Panel1.Controls.Add(this.cmbType);
			this.splitContainer1.Panel1.Controls.Add(this.lblType);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.chart);
			// 
			// dgvValues
			// 
			this.dgvValues.AllowUserToAddRows = false;
			this.dgvValues.AllowUserToDeleteRows = false;
			this.dgvValues.AllowUserToResizeRows = false;
			resources.ApplyResources(this.dgvValues, "dgvValues");
			this.dgvValues.BorderStyle = BorderStyle.None;
			headerCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			headerCellStyle.BackColor = SystemColors.Control;
			headerCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			headerCellStyle.ForeColor = SystemColors.WindowText;
			headerCellStyle.SelectionBackColor = SystemColors.Highlight;
			headerCellStyle.SelectionForeColor = SystemColors.HighlightText;
			headerCellStyle.WrapMode = DataGridViewTriState.True;
			this.dgvValues.ColumnHeadersDefaultCellStyle = headerCellStyle;
			this.dgvValues.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvValues.Columns.AddRange(new DataGridViewColumn[] {
			this.Column1,
			this.Column2});
			this.dgvValues.MultiSelect = false;
			this.dgvValues.Name = "dgvValues";
			this.dgvValues.RowHeadersVisible = false;
			this.dgvValues.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.dgvValues.SelectionMode = DataGridViewSelectionMode.CellSelect;
			// 
			// Column1
			// 
			this.Column1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			column1CellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			this.Column1.DefaultCellStyle = column1CellStyle;
			resources.ApplyResources(this.Column1, "Column1");
			this.Column1.Name = "Column1";
			this.Column1.SortMode = DataGridViewColumnSortMode.NotSortable;
			// 
			// Column2
			// 
			this.Column2.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			column2CellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			this.Column2.DefaultCellStyle = column2CellStyle;
			resources.ApplyResources(this.Column2, "Column2");
			this.Column2.Name = "Column2";
			this.Column2.SortMode = DataGridViewColumnSortMode.NotSortable;
			// 
			// lblValues
			// 
			resources.ApplyResources(this.lblValues, "lblValues");
			this.lblValues.Name = "lblValues";
			// 
			// txtComment
			// 
			resources.ApplyResources(this.txtComment, "txtComment");
			this.txtComment.Name = "txtComment";
			// 
			// lblComment
			// 
			resources.ApplyResources(this.lblComment, "lblComment");
			this.lblComment.Name = "lblComment";
			// 
			// txtItemName
			// 
			resources.ApplyResources(this.txtItemName, "txtItemName");
			this.txtItemName.Name = "txtItemName";
			// 
			// lblName
			// 
			resources.ApplyResources(this.lblName, "lblName");
			this.lblName.Name = "lblName";
			// 
			// btnMoveDown
			// 
			resources.ApplyResources(this.btnMoveDown, "btnMoveDown");
			this.btnMoveDown.ImageList = this.imageList;
			this.btnMoveDown.Name = "btnMoveDown";
			this.btnMoveDown.UseVisualStyleBackColor = true;
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = Color.FromArgb(212, 208, 200);
			this.imageList.Images.SetKeyName(0, "add.bmp");
			this.imageList.Images.SetKeyName(1, "delete.bmp");
			this.imageList.Images.SetKeyName(2, "movedown.bmp");
			this.imageList.Images.SetKeyName(3, "moveup.bmp");
			this.imageList.Images.SetKeyName(4, "rename.bmp");
			this.imageList.Images.SetKeyName(5, "select.bmp");
			this.imageList.Images.SetKeyName(6, "unselect.bmp");
			// 
			// btnMoveUp
			// 
			resources.ApplyResources(this.btnMoveUp, "btnMoveUp");
			this.btnMoveUp.ImageList = this.imageList;
			this.btnMoveUp.Name = "btnMoveUp";
			this.btnMoveUp.UseVisualStyleBackColor = true;
			// 
			// btnDeleteSelectedRow
			// 
			resources.ApplyResources(this.btnDeleteSelectedRow, "btnDeleteSelectedRow");
			this.btnDeleteSelectedRow.ImageList = this.imageList;
			this.btnDeleteSelectedRow.Name = "btnDeleteSelectedRow";
			this.btnDeleteSelectedRow.UseVisualStyleBackColor = true;
			// 
			// btnAddRow
			// 
			resources.ApplyResources(this.btnAddRow, "btnAddRow");
			this.btnAddRow.ImageList = this.imageList;
			this.btnAddRow.Name = "btnAddRow";
			this.btnAddRow.UseVisualStyleBackColor = true;
			// 
			// btnDeleteItem
			// 
			resources.ApplyResources(this.btnDeleteItem, "btnDeleteItem");
			this.btnDeleteItem.ImageList = this.imageList;
			this.btnDeleteItem.Name = "btnDeleteItem";
			this.btnDeleteItem.UseVisualStyleBackColor = true;
			// 
			// btnAddItem
			// 
			resources.ApplyResources(this.btnAddItem, "btnAddItem");
			this.btnAddItem.ImageList = this.imageList;
			this.btnAddItem.Name = "btnAddItem";
			this.btnAddItem.UseVisualStyleBackColor = true;
			// 
			// ltbItems
			// 
			resources.ApplyResources(this.ltbItems, "ltbItems");
			this.ltbItems.FormattingEnabled = true;
			this.ltbItems.Name = "ltbItems";
			this.ltbItems.Sorted = true;
			// 
			// lblItems
			// 
			resources.ApplyResources(this.lblItems, "lblItems");
			this.lblItems.Name = "lblItems";
			// 
			// cmbType
			// 
			resources.ApplyResources(this.cmbType, "cmbType");
			this.cmbType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbType.FormattingEnabled = true;
			this.cmbType.Name = "cmbType";
			this.cmbType.Sorted = true;
			// 
			// lblType
			// 
			resources.ApplyResources(this.lblType, "lblType");
			this.lblType.Name = "lblType";
			// 
			// chart
			// 
			this.chart.AllowDrawSelectionRectangle = false;
			this.chart.BackColor = Color.White;
			this.chart.CrossingSectionImage = null;
			resources.ApplyResources(this.chart, "chart");
			this.chart.Name = "chart";
			this.chart.ToolsManager = null;
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnApply
			// 
			resources.ApplyResources(this.btnApply, "btnApply");
			this.btnApply.Name = "btnApply";
			this.btnApply.UseVisualStyleBackColor = true;
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Name = "btnOK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// FogOldTabularDataEditor
			// 
			this.AutoScaleMode = AutoScaleMode.Inherit;
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnApply);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.splitContainer1);
			this.MinimumSize = new Size(500, 500);
			this.Name = "FogOldTabularDataEditor";
			resources.ApplyResources(this, "$this");
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel1.PerformLayout();
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			((ISupportInitialize)(this.dgvValues)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		public FogOldTabularDataEditor()
		{
            InitializeComponent();

			// Item and row controls stay disabled until an item is selected in the list box.
			btnDeleteItem.Enabled = false;
			btnDeleteSelectedRow.Enabled = false;
			txtItemName.Enabled = false;
			txtComment.Enabled = false;

            InitializeSettings();

			// subscribe to form controls events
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

			// Validating runs before Validated, so a rejected name cancels the focus change and
			// the rename in txtItemName_Validated never happens.
			txtComment.Validated += txtComment_Validated;
			txtItemName.Validated += txtItemName_Validated;
			txtItemName.Validating += txtItemName_Validating;
		}

        // While the grid is filled from code, cell changes are not written back to the item.
        private bool m_isNewRowInitializing;

        #region properties

        /// <summary>
        /// Set in OnBeforeShowEditor and nulled on close or destroy; handlers test it for null
        /// before touching items.
        /// </summary>
        [Bindable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public IFOGSpecificObjectsCollection ObjectCollection { get; set; }

		#endregion

		protected override void AssignSettingsToChart(ICrossSectionEditorFormSetting settings)
		{
			chart.Settings = settings.CSEditor.GraphControl;
		}

		/// <summary>
		/// Any load failure is only reported. The type list is refreshed after the try block either
		/// way, and its own empty catch absorbs a null collection.
		/// </summary>
		protected override void OnBeforeShowEditor()
		{
            try
            {
                base.OnBeforeShowEditor();

                ObjectCollection = m_project.Structure.TabularData;
                ObjectCollection.Load();

                BindStartStopEditorEvents();

                if (m_user != null)
                {
                    m_user.LoadSettings();
                }

                SetDefaultWindowPositionIfNecessary();
            }
            catch (Exception ex)
            {
                m_appContext.ShowErrorMessage(ex.ToString());
            }

		    UpdateTabularDataTypes();
		}

		/// <summary>
		/// Resets every control and drops the project, user and collection so nothing from this
		/// session remains when the editor is shown again.
		/// </summary>
		protected override void OnAfterCloseEditor()
		{
            base.OnAfterCloseEditor();

		    UnbindStartStopEditorEvents();

		    cmbType.BeginUpdate();
		    cmbType.Items.Clear();
		    cmbType.EndUpdate();

		    ltbItems.BeginUpdate();
		    ltbItems.Items.Clear();
		    ltbItems.EndUpdate();

		    txtItemName.Clear();
		    txtComment.Clear();
		    
            // Columns are cleared too, since they are rebuilt per type on the next type selection.
            dgvValues.BeginInit();
		    dgvValues.Rows.Clear();
		    dgvValues.Columns.Clear();
		    dgvValues.EndInit();

		    chart.CrossingSection = null;
            chart.ZoomAll();

		    m_project = null;
		    m_user = null;
			ObjectCollection = null;
		}

		/// <summary>
		/// Setting SelectedItem raises cmbType_SelectedIndexChanged, which refills the item list
		/// and grid columns for that type.
		/// </summary>
		protected override void SelectItemsType(short typeCode)
		{
			foreach (TypeInfo item in cmbType.Items)
			{
				if (item.Type == typeCode)
				{
					cmbType.SelectedItem = item;
					break;
				}
			}
		}

		/// <summary>
		/// The type is selected before the item because changing the type rebuilds the list box;
		/// selecting the item first would be wiped out.
		/// </summary>
		protected override void SelectItem(string id)
		{
			if (ObjectCollection == null) return;    
		
			IFOGSpecificObject obj = ObjectCollection.Get(ObjectCollection.FindOidById(id));

			if (obj == null) return;
		
			foreach (TypeInfo item in cmbType.Items)
			{
				if (obj.RenderingType != item.Type) continue;
			
				cmbType.SelectedItem = item;
				break;
			}

			ltbItems.SelectedItem = obj;
		}

		/// <summary>
		/// Same as the id overload, but looks the object up directly by its object id.
		/// </summary>
		protected override void SelectItem(int oid)
		{
			if (ObjectCollection != null)
			{
				IFOGSpecificObject obj = ObjectCollection.Get(oid);
				if (obj != null)
				{
					foreach (TypeInfo item in cmbType.Items)
					{
						if (obj.RenderingType != item.Type) continue;

						cmbType.SelectedItem = item;
						break;
					}

					ltbItems.SelectedItem = obj;
				}
			}
		}

        protected override void OnDestroy()
		{		
			ObjectCollection = null;

            base.OnDestroy();
		}

		/// <summary>
		/// Rebuilds the type combo inside BeginUpdate/EndUpdate. Selecting the collection's default
		/// type raises the selection handler, which fills the item list. Any exception is
		/// swallowed, leaving the combo with whatever types were added before it.
		/// </summary>
		private void UpdateTabularDataTypes()
		{
			cmbType.BeginUpdate();
            try
            {
                cmbType.Items.Clear();
                //Обновляются типы списков таблиц
                foreach (ISpecificObjectTypeInfo info in ObjectCollection.TypeObject.GetTypesInfo(false))
                {
                    TypeInfo typ = new TypeInfo(info.ID, info.Name);
                    cmbType.Items.Add(typ);

                    if (info.ID == ObjectCollection.TypeObject.Default)
                    {
                        cmbType.SelectedItem = typ;
                    }
                }
            }
            catch (System.Exception)
            {
            }
            cmbType.EndUpdate();
		}

		#region Event handlers

		/// <summary>
		/// Runs the Apply logic, then hides the window whether or not Apply saved anything.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			btnApply_Click(btnApply, e);
			ShowWindow(false);
		}

		/// <summary>
		/// Nothing happens unless the collection reports changes. If no edit session is open, the
		/// user is asked to start one; answering No abandons the save. needStopOperation is set
		/// only when this method opened the operation, so an operation that was already running is
		/// left open for its owner. After saving, listeners get the current type, or -1, and the
		/// item GUID, or null.
		/// </summary>
		private void btnApply_Click(object sender, EventArgs e)
		{
			if (ObjectCollection != null && ObjectCollection.IsExistChanges)
			{			
				IWorkspace workspace = (IWorkspace)m_project.Structure.Workspace;
				bool needStopOperation = false;

				// открытие сессии редактирования при необходимости
			    if (!m_appContext.IsWorkspaceInEditState(workspace))
				{
					DialogResult dialRes = MessageBox.Show(Resources.QUESTION_TO_TURN_EDIT_SESSION_ON, 
                                                           Resources.SAVING, 
                                                           MessageBoxButtons.YesNo, 
                                                           MessageBoxIcon.Question, 
                                                           MessageBoxDefaultButton.Button1);

					if (dialRes == DialogResult.No)
					{
						return;
					}

                    m_appContext.StartEditing(workspace);
                    m_appContext.StartEditOperation();
					needStopOperation = true;
				}
                //Если операция не начата -> начинаем ее
                else if (!((IWorkspaceEdit2)workspace).IsInEditOperation)
				{					
                    m_appContext.StartEditOperation();
					needStopOperation = true;
				}

                //Запись в базу координат
				ObjectCollection.Save();

				// закрытие сессии редактирования при необходимости
				if (needStopOperation)
					//заканчиваем операцию
                    m_appContext.StopEditOperation(Resources.UNDO_REDO_TABULAR_DATA_UPDATING);

				OnDatabaseChanged((cmbType.SelectedItem != null) ? ((TypeInfo)cmbType.SelectedItem).Type : (short)-1,
                          (ltbItems.SelectedItem != null) ? ((IFOGSpecificObject)ltbItems.SelectedItem).GUID : null);
			}
		}

		/// <summary>
		/// Hides the window without saving; unsaved edits stay in the in-memory collection.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			ShowWindow(false);
		}

		/// <summary>
		/// Disables every item and row control, lists the new type's items and rebuilds the grid
		/// columns from the type description. Assigning specType.ID switches the shared TypeObject
		/// to this type before its per-type arrays are read.
		/// </summary>
		private void cmbType_SelectedIndexChanged(object sender, EventArgs e)
		{
			btnDeleteItem.Enabled = btnAddRow.Enabled = btnDeleteSelectedRow.Enabled = btnMoveDown.Enabled = btnMoveUp.Enabled = txtItemName.Enabled = txtComment.Enabled = false;
			TypeInfo ord = (TypeInfo)cmbType.SelectedItem;
			UpdateListBox((ord != null) ? ord.Type : (short)-1);

			// clear
			txtItemName.Clear();
			txtComment.Clear();
			dgvValues.BeginInit();
			dgvValues.Rows.Clear();
			dgvValues.Columns.Clear();
			// create column collection
			if (ord != null)
			{
				IFOGSpecificObjectType specType = ObjectCollection.TypeObject;
				if (specType != null)
				{
					specType.ID = ord.Type;
					
					string[] names = specType.Names4Type;
					string[] units = specType.Units4Type;
					bool[] readOnlyes = specType.ReadOnly4Type;

					// Example: names {"X", ""}, units {"m", "-"} and Count4Type 2 give the headers
					// "X\r\n[m]" and "2". A "-" unit is not shown.
					for (int i = 0; i < specType.Count4Type; i++)
					{
						string name = (i + 1).ToString();
						if (names.Length > i && String.IsNullOrEmpty(names[i]) == false)
							name = names[i];

						if (units.Length > i && string.IsNullOrEmpty(units[i]) == false && units[i] != "-")
							name += string.Format("\r\n[{0}]", units[i]);

						DataGridViewColumn column = new DataGridViewTextBoxColumn();
						column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
						column.HeaderText = name;
						// Column Name is the field's zero-based index as text. The column is
						// read-only only when ReadOnly4Type has an entry for it that is true.
						column.Name = i.ToString();
						column.ReadOnly = readOnlyes.Length > i && readOnlyes[i];
						column.Resizable = DataGridViewTriState.True;
						column.SortMode = DataGridViewColumnSortMode.NotSortable;
						column.MinimumWidth = 25;
						dgvValues.Columns.Add(column);
					}
				}
			}
			dgvValues.EndInit();
			SetTableButtonState();
			chart.CrossingSection = null;
		}

		/// <summary>
		/// Fills name, comment and grid from the selected item, or clears them when the selection
		/// is empty. Item controls are enabled only while an item is selected.
		/// </summary>
		private void ltbItems_SelectedIndexChanged(object sender, EventArgs e)
		{
			IFOGSpecificObject obj = (IFOGSpecificObject)ltbItems.SelectedItem;
			if (obj != null)
			{
				txtItemName.Text = obj.ID ?? "<no name>";
				txtComment.Text = obj.Description ?? string.Empty;
			}
			else
			{
				txtItemName.Clear();
				txtComment.Clear();
			}

			UpdateTableContent(obj);

            btnDeleteItem.Enabled = btnAddRow.Enabled = txtComment.Enabled = txtItemName.Enabled = ltbItems.SelectedIndex > -1;

			SetTableButtonState();

			chart.CrossingSection = obj;
		}

		/// <summary>
		/// Removes the item from the collection and the list, then selects the item that took its
		/// place, or the previous one. Example: deleting index 2 of 3 leaves 2 items and selects
		/// index 1; deleting the only item sets SelectedIndex to -1, which clears the selection.
		/// </summary>
		private void btnDeleteItem_Click(object sender, EventArgs e)
		{
			IFOGSpecificObject specific = (IFOGSpecificObject)ltbItems.SelectedItem;
			if (specific != null && ObjectCollection != null)
			{
				ObjectCollection.Delete(specific.OID);
				int index = ltbItems.SelectedIndex;
				ltbItems.Items.RemoveAt(index);
				if (ltbItems.Items.Count > index)
				{
					ltbItems.SelectedIndex = index;
				}
                else if (ltbItems.Items.Count > index - 1)
                {
                    ltbItems.SelectedIndex = index - 1;
                }
			}
		}

		/// <summary>
		/// Add returns the new object id. The list is rebuilt because it is sorted, and the new
		/// item is then selected, which loads it into the grid.
		/// </summary>
		private void btnAddItem_Click(object sender, EventArgs e)
		{
			if (ObjectCollection != null)
			{
				TypeInfo selType = (TypeInfo)cmbType.SelectedItem;
				if (selType == null) return;
				IFOGSpecificObject obj = ObjectCollection.Get(ObjectCollection.Add(selType.Type));
				UpdateListBox(selType.Type);
				ltbItems.SelectedItem = obj;
			}
		}

        //видимость кнопок подключения удаления перехода
        void dgvValues_SelectionChanged(object sender, EventArgs e)
        {
            SetTableButtonState();
        }

        //обработчик кнопки Переместить строку вниз
        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            try
            {
                int index = -1;
                int columnIndex = -1;
                if (dgvValues.SelectedCells.Count > 0)
                {
                    index = dgvValues.SelectedCells[0].RowIndex;
                    columnIndex = dgvValues.SelectedCells[0].ColumnIndex;
                }

                int lastIdx = dgvValues.Rows.GetRowCount(DataGridViewElementStates.Visible) - 1;
                if (index < lastIdx)
                {
                    IFOGSpecificObject val = (IFOGSpecificObject)ltbItems.SelectedItem;
                    if (val != null)
                    {
                        val.Table.MoveDown(index);
                        UpdateTableContent(val);
                        dgvValues.Rows[index + 1].Cells[columnIndex].Selected = true;
                        SetTableButtonState();
                        chart.ZoomAll();
                    }
                }
            }
            catch
            {
            }
        }

        //обработчик кнопки Переместить строку вверх
        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            try
            {
                int index = -1;
                int columnIndex = -1;
                if (dgvValues.SelectedCells.Count > 0)
                {
                    index = dgvValues.SelectedCells[0].RowIndex;
                    columnIndex = dgvValues.SelectedCells[0].ColumnIndex;
                }

                if (index > 0)
                {
                    IFOGSpecificObject obj = (IFOGSpecificObject)ltbItems.SelectedItem;
                    if (obj != null)
                    {
                        obj.Table.MoveUp(index);
                        UpdateTableContent(obj);
                        dgvValues.Rows[index - 1].Cells[columnIndex].Selected = true;
                        SetTableButtonState();
                        chart.ZoomAll();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Deletes the grid row at the current cell and the table row at the same index, so both
        /// stay in the same order.
        /// </summary>
        private void btnDeleteSelectedRow_Click(object sender, EventArgs e)
        {
            IFOGSpecificObject obj = (IFOGSpecificObject)ltbItems.SelectedItem;
            if (obj != null)
            {
                dgvValues.BeginInit();
                DataGridViewCell currentCell = dgvValues.CurrentCell;
                if (currentCell != null)
                {
                    int rowIndex = currentCell.RowIndex;
                    dgvValues.Rows.RemoveAt(rowIndex);
                    if (obj.Table != null)
                    {
                        obj.Table.Delete(rowIndex);
                    }
                }
                dgvValues.EndInit();
                chart.ZoomAll();
            }
        }

        /// <summary>
        /// The flag keeps dgvValues_CellValueChanged from writing back while the new zero-filled
        /// row is copied into the cells. The array is sized to the visible column count, and the
        /// first visible cell is selected.
        /// </summary>
        private void btnAddRow_Click(object sender, EventArgs e)
        {
            this.m_isNewRowInitializing = true;

            IFOGSpecificObject obj = (IFOGSpecificObject)ltbItems.SelectedItem;
            if (obj != null)
            {
                dgvValues.BeginInit();
                int columnsCount = dgvValues.Columns.CountColumns(DataGridViewElementStates.Visible);
                double[] row = new double[columnsCount];
                if (obj.Table != null)
                {
                    obj.Table.Add(row);
                }

                DataGridViewRow r = dgvValues.Rows[dgvValues.Rows.Add()];
                for (int i = 0; i < columnsCount; ++i)
                {
                    r.Cells[i].Value = row[i];
                }
                DataGridViewColumn c = dgvValues.Columns.FirstColumn(DataGridViewElementStates.Visible);
                r.Cells[c.Index].Selected = true;
                dgvValues.EndInit();
            }
            this.m_isNewRowInitializing = false;
            chart.ZoomAll();
        }

		/// <summary>
		/// Rejects an empty name, or one another object id already uses, with a message. The text
		/// is then selected so the user can retype it.
		/// </summary>
		private void txtItemName_Validating(object sender, CancelEventArgs e)
		{
			IFOGSpecificObject specific = (IFOGSpecificObject)ltbItems.SelectedItem;
			if (specific != null && ObjectCollection != null)
			{
				string id = txtItemName.Text.Trim();

				if (id.Length == 0)
				{
					e.Cancel = true;
					MessageBox.Show(this, Resources.ERROR_NAME_CANT_BE_EMPTY, Resources.CAPTION_WRONG_NAME,
					                MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				else if (ObjectCollection.IsExistAnotherID(specific.OID, id))
				{
					e.Cancel = true;
					MessageBox.Show(this, Resources.ERROR_SPECIFIED_NAME_BELONGS_TO_OTHER_ITEM, Resources.CAPTION_WRONG_NAME,
					                MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}

			if (e.Cancel)
				txtItemName.SelectAll();
		}

		/// <summary>
		/// Rebuilds the list after a rename because the list box sorts by name, then reselects the
		/// renamed item. A missing type selection fails the cast, and that exception is swallowed.
		/// </summary>
		private void txtItemName_Validated(object sender, EventArgs e)
		{
			IFOGSpecificObject specific = (IFOGSpecificObject)ltbItems.SelectedItem;
			if (specific != null && ObjectCollection != null)
			{
				string id = txtItemName.Text.Trim();
				if (specific.ID != id)
				{
					specific.ID = id;
					try
					{
						UpdateListBox(((TypeInfo)cmbType.SelectedItem).Type);
					}
					catch (Exception)
					{
					}
					
					ltbItems.SelectedItem = specific;
				}
			}
		}

		/// <summary>
		/// The comment is trimmed and assigned only when it differs, so tabbing through the field
		/// without editing changes nothing.
		/// </summary>
		private void txtComment_Validated(object sender, EventArgs e)
		{
			IFOGSpecificObject specific = (IFOGSpecificObject)ltbItems.SelectedItem;
			if (specific != null && ObjectCollection != null)
			{
				string comment = txtComment.Text.Trim();
				if (String.Equals(specific.Description, comment) == false)
				{
					specific.Description = comment;
				}
			}
		}

        /// <summary>
        /// Stores the edited cell into the array returned by Table.Get for that row and sets
        /// IsUpdate. A null cell becomes 0. The cast relies on dgvValues_CellParsing having turned
        /// the text into a double.
        /// </summary>
        void dgvValues_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (!this.m_isNewRowInitializing)
            {
                IFOGSpecificObject obj = (IFOGSpecificObject)ltbItems.SelectedItem;
                if (obj != null && obj.Table != null)
                {
                    int columnsCount = dgvValues.Columns.CountColumns(DataGridViewElementStates.Visible);
                    double[] row = obj.Table.Get(e.RowIndex);

                    row[e.ColumnIndex] = (double)(dgvValues[e.ColumnIndex, e.RowIndex].Value ?? 0d);

                    obj.Table.IsUpdate = true;

                    chart.ZoomAll();
                }
            }
        }

        /// <summary>
        /// Tries the current culture first, then the invariant one. Example: under a comma-decimal
        /// culture "1.5" fails the first parse, because Float does not allow group separators, and
        /// the second gives 1.5. Unparseable text becomes 0.0. ParsingApplied stops the grid from
        /// parsing the text itself.
        /// </summary>
        void dgvValues_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            string str = (string)e.Value;
            double val;
            if (double.TryParse(str, NumberStyles.Float, CultureInfo.CurrentCulture, out val) ||
                double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out val))
            {
                e.Value = val;
            }
            else
            {
                e.Value = 0.0;
            }
            e.ParsingApplied = true;
        }

		#endregion

		#region Private utils methods

        //обновление доступности кнопок работы с таблицей: шаг вверх, шаг вниз, удал перех
        private void SetTableButtonState()
        {
            int all = dgvValues.Rows.GetRowCount(DataGridViewElementStates.Visible);
            int cur = dgvValues.SelectedCells.Count > 0 ? dgvValues.SelectedCells[0].RowIndex : -1;

            btnMoveDown.Enabled = cur > -1 && cur < all - 1;
            btnMoveUp.Enabled = cur > 0;
            btnDeleteSelectedRow.Enabled = cur > -1;
        }

		/// <summary>
		/// A negative type code only empties the list; this is how the type handler clears it when
		/// no type is selected.
		/// </summary>
		private void UpdateListBox(short type)
		{
			ltbItems.BeginUpdate();
			ltbItems.Items.Clear();
			if (type > -1)
			{
				foreach (IFOGSpecificObject item in ObjectCollection.GetItems(type))
				{
					ltbItems.Items.Add(item);
				}
			}
			ltbItems.EndUpdate();
		}

		/// <summary>
		/// Reloads the grid from the item's table with the write-back flag raised. Values fill
		/// visible columns in display order, rows that come back null are skipped, and a short row
		/// leaves the remaining cells empty. Example: {1, 2} under 3 columns gives 1, 2 and an
		/// empty cell.
		/// </summary>
		private void UpdateTableContent(IFOGSpecificObject specObj)
		{
            m_isNewRowInitializing = true;
            dgvValues.BeginInit();
		    dgvValues.Rows.Clear();
            if (specObj != null && specObj.Table != null)
            {
                DataGridViewColumnCollection columns = dgvValues.Columns;
                for (int i = 0; i < specObj.Table.RowCount; i++)
                {
                    double[] row = specObj.Table.Get(i);
                    if (row == null) continue;

                    DataGridViewRow r = dgvValues.Rows[dgvValues.Rows.Add()];
                    DataGridViewColumn c = columns.FirstColumn(DataGridViewElementStates.Visible);
                    int j = 0;
                    while (c != null)
                    {
                        r.Cells[c.Index].Value = row.Length > j ? (object)row[j++] : null;
                        c = columns.NextColumn(c, DataGridViewElementStates.Visible, DataGridViewElementStates.None);
                    }
                }
            }
            dgvValues.EndInit();

            m_isNewRowInitializing = false;
		}

		#endregion Private utils methods

        #region Private types

		/// <summary>
		/// Combo box entry pairing a type code with its name. ToString supplies the shown text,
		/// which the sorted combo box also uses for ordering.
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
	}
}
