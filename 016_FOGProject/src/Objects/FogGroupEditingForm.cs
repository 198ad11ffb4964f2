/*
 * Shows each group-editable element as a tab holding a grid of its objects, and saves all edits
 * together. OnLoad starts one group-editing context from the project structure and adds an empty
 * tab per group. A group's objects are loaded, and its grid built, only when its tab is first
 * selected. Cell edits go straight into the edited objects. Apply or OK then calls Save once on
 * the shared context, which covers every tab loaded so far.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project.Objects
{
    /// <summary>
    /// Group editing window: one tab per element that allows group editing, listing its objects
    /// (all of them, or the selected ones only) in a grid whose cells write back into the edited
    /// objects. Apply and OK save every group in one edit operation.
    /// </summary>
    public class FogGroupEditingForm : Form
    {
        private readonly ICalveNia m_project;
        /// <summary>
        /// Passed to each group's Load, which chooses between all objects and the selected ones
        /// only.
        /// </summary>
        private readonly bool m_showSelectedOnly;
        private readonly TabControl m_tabs = new TabControl();
        private readonly Button m_okButton = new Button();
        private readonly Button m_applyButton = new Button();
        private readonly Button m_cancelButton = new Button();
        /// <summary>
        /// Created in OnLoad and shared by every tab; SaveChanges treats null as nothing to save.
        /// </summary>
        private IFogGroupEditingContext m_context;
        /// <summary>
        /// True while CreateGrid adds rows, so the initial cell values are not written back as
        /// edits.
        /// </summary>
        private bool m_filling;

        public FogGroupEditingForm(ICalveNia project, bool showSelectedOnly)
        {
            m_project = project;
            m_showSelectedOnly = showSelectedOnly;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            SuspendLayout();

            m_tabs.Dock = DockStyle.Fill;
            m_tabs.SelectedIndexChanged += OnSelectedTabChanged;

            var buttons = new FlowLayoutPanel
                {
                    Dock = DockStyle.Bottom,
                    FlowDirection = FlowDirection.RightToLeft,
                    Height = 36,
                    Padding = new Padding(4)
                };
            m_cancelButton.Text = "Cancel";
            m_cancelButton.DialogResult = DialogResult.Cancel;
            m_cancelButton.Click += (sender, e) => Close();
            m_applyButton.Text = "Apply";
            m_applyButton.Click += (sender, e) => SaveChanges();
            m_okButton.Text = "OK";
            m_okButton.Click += (sender, e) =>
                {
                    if (SaveChanges())
                    {
                        Close();
                    }
                };
            buttons.Controls.AddRange(new Control[] { m_cancelButton, m_applyButton, m_okButton });

            Text = "Group editing";
            ClientSize = new Size(800, 500);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            CancelButton = m_cancelButton;
            Controls.Add(m_tabs);
            Controls.Add(buttons);

            ResumeLayout(false);
        }

        /// <summary>
        /// Creates the group-editing context and adds one tab per group.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            m_context = m_project.Structure.StartGroupEditing();
            foreach (IFogElementGroupEditing group in m_context)
            {
                // The tab title is the element's layer name, or the group name when that is null;
                // the page's Tag carries the group for OnSelectedTabChanged.
                var page = new TabPage(group.Element.LayerName ?? group.Name) { Tag = group };
                m_tabs.TabPages.Add(page);
            }
            // Called directly so that the first tab is filled; if the selection event already
            // filled it, this call returns early because the page has a control.
            OnSelectedTabChanged(m_tabs, EventArgs.Empty);
        }

        /// <summary>
        /// A group is read from the database when its tab is first shown.
        /// </summary>
        private void OnSelectedTabChanged(object sender, EventArgs e)
        {
            TabPage page = m_tabs.SelectedTab;
            // A page that already has a control holds its grid, so no group is loaded twice; if
            // Load fails, the page stays empty and is tried again on the next selection.
            if (page == null || page.Controls.Count > 0)
            {
                return;
            }

            var group = (IFogElementGroupEditing)page.Tag;
            try
            {
                Cursor = Cursors.WaitCursor;
                group.Load(m_showSelectedOnly);
                page.Controls.Add(CreateGrid(group));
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

        private DataGridView CreateGrid(IFogElementGroupEditing group)
        {
            IFogElementGroupEditingPresentation presentation = group.Presentation;
            var grid = new DataGridView
                {
                    Dock = DockStyle.Fill,
                    AllowUserToAddRows = false,
                    AllowUserToDeleteRows = false,
                    Tag = group
                };

            // FieldIndexes maps index to name and is inverted here, so that each column can store
            // the index of its field; duplicate names would make ToDictionary throw.
            Dictionary<string, int> indexByName = presentation.FieldIndexes.ToDictionary(pair => pair.Value, pair => pair.Key);
            foreach (string name in presentation.OrderedFieldNames)
            {
                IFogField field = group.Element.Fields[name];
                var column = new DataGridViewTextBoxColumn
                    {
                        Name = name,
                        HeaderText = presentation.GetFieldTitle(name),
                        Width = presentation.GetFieldWidth(name),
                        Tag = indexByName[name],
                        ReadOnly = field == null || field.IsOIDField || field.IsShapeField || field.IsIDField
                    };
                grid.Columns.Add(column);
            }

            m_filling = true;
            foreach (IFogGroupEditedObject editedObject in group.Objects)
            {
                var cells = new object[grid.Columns.Count];
                for (int i = 0; i < grid.Columns.Count; i++)
                {
                    object value;
                    // TryGetValue leaves value null when the object has no entry for the index, so
                    // the cell stays empty; DBNull is also shown as empty.
                    editedObject.Values.TryGetValue((int)grid.Columns[i].Tag, out value);
                    cells[i] = value is DBNull ? null : value;
                }
                int rowIndex = grid.Rows.Add(cells);
                // The row's Tag links the row back to its object for OnCellValueChanged.
                grid.Rows[rowIndex].Tag = editedObject;
            }
            m_filling = false;

            // Handlers are attached only after the rows are in, so filling the grid cannot raise
            // them.
            grid.CellValueChanged += OnCellValueChanged;
            // A column width that the user changes is stored back in the presentation.
            grid.ColumnWidthChanged += (sender, e) => presentation.SetFieldWidth(e.Column.Name, e.Column.Width);
            // Handling DataError suppresses the grid's default error dialog, and ThrowException
            // false keeps the exception from being rethrown.
            grid.DataError += (sender, e) => e.ThrowException = false;
            return grid;
        }

        private void OnCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // A negative index means a header cell, which has no object behind it.
            if (m_filling || e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }

            var grid = (DataGridView)sender;
            var editedObject = (IFogGroupEditedObject)grid.Rows[e.RowIndex].Tag;
            DataGridViewCell cell = grid.Rows[e.RowIndex].Cells[e.ColumnIndex];
            // Values are written by column name, whereas filling read them by the field index
            // stored in the column's Tag.
            editedObject.SetValue(grid.Columns[e.ColumnIndex].Name, cell.Value);
        }

        /// <summary>
        /// False when saving failed; the message has then been shown.
        /// </summary>
        private bool SaveChanges()
        {
            // True when OnLoad has not run, so that OK can still close the form.
            if (m_context == null)
            {
                return true;
            }

            foreach (TabPage page in m_tabs.TabPages)
            {
                foreach (DataGridView grid in page.Controls.OfType<DataGridView>())
                {
                    // EndEdit commits a cell still in edit mode, so its value reaches the object
                    // before Save.
                    grid.EndEdit();
                }
            }

            try
            {
                Cursor = Cursors.WaitCursor;
                m_context.Save();
                return true;
            }
            catch (Exception ex)
            {
                // On failure the message is shown and false is returned, so OK leaves the form
                // open with its edits.
                CommonUtils.ShowErrorMessage(this, Resources.COULD_NOT_APPLY_GROUP_EDITING + Environment.NewLine + ex.Message);
                return false;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
    }
}
