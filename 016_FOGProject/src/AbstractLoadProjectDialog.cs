/*
 * A WinForms dialog base that lists repository projects in a grid and narrows them with combo-box
 * filters over metadata fields. Subclasses provide the grid, the Filter objects
 * (CreateSpecificFilter) and the project set offered to each filter (GetCurrentProjects), and may
 * hook OnColumnAdded, OnFilterReloaded and UpdateStatus. PrepareColumnsForMetadataFields builds
 * the columns from the repository's metadata table structure, and InitializeFilterCombobox
 * registers each combo with a value remembered in user settings under m_taskID. ApplyFilters
 * rebuilds the displayed list from m_allProjects, refills the grid and reloads the other filters,
 * and SaveFilters writes each combo's text back. m_repository and m_taskID must be set before
 * these helpers run, because they read both.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FOG.Interfaces;
using FOG.Common;

namespace FOG.Project
{
    public class AbstractLoadProjectDialog : StandardApplicationDialog
    {
        #region Inner Classes

        /// <summary>
        /// Pairs a metadata field name with the value stored for it in user settings; an instance
        /// sits in the Tag of each registered filter combo.
        /// </summary>
        protected class Filter
        {
            public string MetadataFieldName;
            /// <summary>
            /// Read from user settings under the task id and field name, with the all-items text
            /// passed as the third argument of GetValue.
            /// </summary>
            public string FirstValue;
        }

        #endregion

        #region Constants

        protected const string MASTER_TEXT = "Master";

        /// <summary>
        /// Localized text that is both the first entry of every filter combo and the marker for "no
        /// filter"; ApplyFilters and ReloadFilters compare selections against it with Equals.
        /// </summary>
        protected static string ALL_ITEMS_TEXT { get { return Common.Properties.Resources.ALL_FILES_FILTER_NAME; } }
        protected static string PROJECT_TABLE_REPOSITORY_TEXT { get { return Common.Properties.Resources.PROJECT_TABLE_REPOSITORY_TEXT; } }

        #endregion

        #region Fields

        protected IFOGRepository m_repository;
        protected string m_taskID;
        protected IList<ComboBox> m_filterControls;
        /// <summary>
        /// Subset of m_allProjects left after filtering; ApplyFilters rebuilds it on every call,
        /// and its count is shown by UpdateGridStatus.
        /// </summary>
        protected List<ICalveNia> m_displayedProjects = new List<ICalveNia>();
        protected List<ICalveNia> m_allProjects = new List<ICalveNia>();
        /// <summary>
        /// Column whose metadata internal name is "Last Modified", or null when no field has that
        /// name.
        /// </summary>
        private DataGridViewColumn m_defaultSortingColumn;
        private IContainer components = null;

        #endregion

        #region Constructor

        public AbstractLoadProjectDialog()
            : base()
        {
            // Created here so filter combos can be registered as soon as the dialog exists.
            m_filterControls = new List<ComboBox>();

            InitializeComponent();
        }

        #endregion

        #region Properties

        protected DataGridView ProjectGrid { get; set; }

        #endregion

        /// <summary>
        /// Returns the current project in the Project Grid
        /// </summary>
        public ICalveNia SelectedProject { get; protected set; }

        #region Utilities

        /// <summary>
        /// Creates one read-only, auto-sized column per metadata field, naming it by the alias and
        /// putting the internal name in its Tag. If an exception is thrown, the columns set up so
        /// far remain, and EndInit still runs in the finally block.
        /// </summary>
        protected virtual void PrepareColumnsForMetadataFields()
        {
            DataGridView grid = ProjectGrid;
            ((System.ComponentModel.ISupportInitialize)(grid)).BeginInit();
            try
            {
                IFogMetadataTableStructure tableStructure = m_repository.ConfigurationManager.MetadataTableStructure;
                // Setting ColumnCount adds or removes columns so that indices 0 to FieldsCount-1
                // exist for the loop below.
                grid.ColumnCount = tableStructure.FieldsCount;
                grid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
                grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
                grid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
                // Cleared so that a column remembered from an earlier call is not reused when the
                // field no longer exists.
                m_defaultSortingColumn = null;
                for (int i = 0; i < tableStructure.FieldsCount; i++)
                {
                    IMetadataFieldDescription fieldDesctiption = tableStructure.GetFieldDescription(i);
                    grid.Columns[i].Name = fieldDesctiption.AliasName;
                    grid.Columns[i].Tag = fieldDesctiption.InternalName;
                    // When several fields share this internal name, the last one wins.
                    if (fieldDesctiption.InternalName == "Last Modified")
                    {
                        m_defaultSortingColumn = grid.Columns[i];
                    }
                    grid.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                    grid.Columns[i].Resizable = DataGridViewTriState.False;
                    grid.Columns[i].ReadOnly = true;
                    // Called only after the column is fully configured, so overrides see its name,
                    // tag and settings.
                    OnColumnAdded(i);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                ((System.ComponentModel.ISupportInitialize)(grid)).EndInit();
            }
        }

        /// <summary>
        /// Sorts the grid descending on the "Last Modified" column; does nothing when
        /// PrepareColumnsForMetadataFields found no such field.
        /// </summary>
        protected void ApplyDefaultSorting()
        {
            if (m_defaultSortingColumn != null)
            {
                ProjectGrid.Sort(m_defaultSortingColumn, ListSortDirection.Descending);
            }
        }

        protected virtual void OnColumnAdded(int index) { }

        /// <summary>
        /// The base CreateSpecificFilter returns null, so a subclass must override it to return an
        /// instance before this method can fill in the filter.
        /// </summary>
        protected void InitializeFilterCombobox(ComboBox combo, string metadataFieldName)
        {
            Filter filter = CreateSpecificFilter();
            filter.MetadataFieldName = metadataFieldName;
            filter.FirstValue = m_repository.ConfigurationManager.CurrentUser.GetValue(m_taskID, metadataFieldName, ALL_ITEMS_TEXT);
            combo.Tag = filter;
            // Registration order is the order in which ReloadFilters, ApplyFilters and SaveFilters
            // visit the combos.
            m_filterControls.Add(combo);
        }

        protected virtual Filter CreateSpecificFilter()
        {
            return null;
        }

        /// <summary>
        /// Unwraps domain entries to their underlying Value so the result can be compared with raw
        /// project metadata; other items, including the all-items string, are returned unchanged.
        /// </summary>
        protected object GetSelectedFilterComboboxValue(ComboBox comboBox)
        {
            if (comboBox.SelectedItem is IMetadataDomainEntry)
            {
                return ((IMetadataDomainEntry)comboBox.SelectedItem).Value;
            }
            else
            {
                return comboBox.SelectedItem;
            }
        }

        /// <summary>
        /// Selects the first item that is either a domain entry whose Value equals the given value
        /// or is itself equal to it; only when nothing matches is the raw value assigned.
        /// </summary>
        protected void SetSelectedFilterComboboxValue(ComboBox comboBox, object value)
        {
            foreach (object item in comboBox.Items)
            {
                if ((item is IMetadataDomainEntry && ((IMetadataDomainEntry)item).Value.Equals(value)) || 
                    (item.Equals(value)))
                {
                    comboBox.SelectedItem = item;
                    return;
                }
            }

            comboBox.SelectedItem = value;
        }

        /// <summary>
        /// Uses the same matching rule as SetSelectedFilterComboboxValue but only reports whether a
        /// match exists.
        /// </summary>
        protected bool HasFilterValue(ComboBox comboBox, object value)
        {
            foreach (object item in comboBox.Items)
            {
                if ((item is IMetadataDomainEntry && ((IMetadataDomainEntry)item).Value.Equals(value)) ||
                    (item.Equals(value)))
                {
                    return true;
                }
            }

            return false;
        }

        protected virtual IEnumerable<ICalveNia> GetCurrentProjects(Filter filter)
        {
            return null;
        }

        /// <summary>
        /// Refills every registered combo except the active one, so the combo the user just changed
        /// keeps its items and selection; the active combo is refilled too when it shows the
        /// all-items text.
        /// </summary>
        protected void ReloadFilters(ComboBox activeComboBox)
        {
            foreach (ComboBox combo in m_filterControls)
            {
                // Except for the active combo
                if (combo != activeComboBox || object.Equals(GetSelectedFilterComboboxValue(combo), ALL_ITEMS_TEXT))
                {
                    combo.BeginUpdate();
                    try
                    {
                        combo.Items.Clear();
                        combo.Items.Add(ALL_ITEMS_TEXT);
                        // The all-items entry is always added first, so it stays at the top above
                        // the metadata values that follow.
                        if (combo.Tag is Filter)
                        {
                            Filter filter = (Filter)combo.Tag;

                            // Estimate width of drop-down adding scrollbar width if necessary
                            int dropDownWidth = combo.DropDownWidth;

                            foreach (ICalveNia project in GetCurrentProjects(filter))
                            {
                                // The drop-down width can only grow: it starts from the current
                                // width and takes the maximum with each value's measured width.
                                dropDownWidth = Math.Max(dropDownWidth, AddMetadataValueToFilterAndCalculateWidth(project, combo));
                            }

                            combo.DropDownWidth = dropDownWidth;

                            // The flag is true only while OnFilterReloaded runs, which lets code
                            // that reads it tell those selection changes apart from the user's.
                            m_isBeingUpdated = true;
                            OnFilterReloaded(filter, combo);
                            m_isBeingUpdated = false;
                        }
                    }
                    finally
                    {
                        combo.EndUpdate();
                    }
                }
            }
        }

        protected virtual void OnFilterReloaded(Filter filter, ComboBox combo)
        {            
        }
        
        /// <summary>
        /// Adds the project's value for the combo's field if it is not present yet and returns the
        /// pixel width that value needs. An empty string value adds nothing and returns 0. When the
        /// field's domain has an entry for the string value, that entry is added in place of the
        /// raw value. Example: text of 120 px, 9 items and MaxDropDownItems of 8 give 120 plus the
        /// scroll bar width.
        /// </summary>
        private int AddMetadataValueToFilterAndCalculateWidth(ICalveNia project, ComboBox combo)
        {
            int width = 0;

            Filter filter = combo.Tag as Filter;

            IMetadataDomainDescription domain = project.Metadata.GetDomain(filter.MetadataFieldName);
            object value = project.Metadata.GetValue(filter.MetadataFieldName);
            string stringValue = project.Metadata.GetStringValueOrEmpty(filter.MetadataFieldName);

            if (string.IsNullOrEmpty(stringValue))
            {
                return width;
            }

            try
            {
                if (domain != null && domain[stringValue] != null)
                {
                    value = domain[stringValue];
                }

                // Contains compares with Equals, so repeated values from several projects appear
                // only once.
                if (!combo.Items.Contains(value))
                {
                    combo.Items.Add(value);
                }

                int textWidth = TextRenderer.MeasureText(value.ToString(), combo.Font).Width;
                width = textWidth + (combo.Items.Count > combo.MaxDropDownItems ? SystemInformation.VerticalScrollBarWidth : 0);
            }
            catch (Exception)
            {
            }

            return width;
        }

        /// <summary>
        /// Maps the first selected row back to its project via the Tag set in AddProjectRow;
        /// returns null when no row is selected.
        /// </summary>
        protected ICalveNia GetSelectedProject()
        {
            if (ProjectGrid.SelectedRows.Count > 0)
            {
                return ProjectGrid.SelectedRows[0].Tag as ICalveNia;
            }
            return null;
        }

        /// <summary>
        /// Records the current cell's position for the SelectedProjectIndex getter; when there is
        /// no current cell, the earlier indices are kept.
        /// </summary>
        protected void UpdateGridStatus(Label counterLabel)
        {
            if (ProjectGrid.CurrentCell != null)
            {
                m_currentRowIndex = ProjectGrid.CurrentCell.RowIndex;
                m_currentColumnIndex = ProjectGrid.CurrentCell.ColumnIndex;
            }
            counterLabel.Text = string.Format(Common.Properties.Resources.PROJECTS_COUNT_TEMPLATE, m_displayedProjects.Count);
        }

        /// <summary>
        /// Skips projects without metadata, and stores the project in the row Tag so that a
        /// selected row can be mapped back. The repository's current project is highlighted in bold
        /// green, then selected and made current, and m_selectionPerformed is set.
        /// </summary>
        private void AddProjectRow(ICalveNia project)
        {
            try
            {
                if (project == null || project.Metadata == null)
                {
                    return;
                }
                object[] values = project.Metadata.GetAllVisibleValues();
                if (values != null)
                {
                    int index = ProjectGrid.Rows.Add(values);
                    ProjectGrid.Rows[index].Tag = project;

                    if (project.Equals(m_repository.CurrentProject))
                    {
                        DataGridViewCellStyle style = new DataGridViewCellStyle();
                        style.BackColor = Color.LightGreen;
                        style.SelectionForeColor = Color.White;
                        style.SelectionBackColor = Color.LightGreen;
                        style.Font = new Font(ProjectGrid.DefaultCellStyle.Font, FontStyle.Bold);
                        ProjectGrid.Rows[index].Selected = true;
                        ProjectGrid.CurrentCell = ProjectGrid.Rows[index].Cells[0];
                        ProjectGrid.Rows[index].DefaultCellStyle = style;
                        m_selectionPerformed = true;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Filters combine as AND: every combo whose selection is not the all-items text removes
        /// the projects whose field value differs from the selection.
        /// </summary>
        protected void ApplyFilters(ComboBox activeComboBox, Button resetFiltersButton)
        {
            bool filtered = false;

            m_displayedProjects.Clear();
            // Each pass starts again from the full list, so clearing a filter brings its projects
            // back.
            m_displayedProjects.AddRange(m_allProjects);

            foreach (ComboBox combo in m_filterControls)
            {
                if (combo.Tag is Filter)
                {
                    Filter filter = (Filter)combo.Tag;
                    object selectedValue = GetSelectedFilterComboboxValue(combo);
                    if (!selectedValue.Equals(ALL_ITEMS_TEXT))
                    {
                        for (int i = 0; i < m_displayedProjects.Count; i++)
                        {
                            object projectValue = m_displayedProjects[i].Metadata.GetValue(filter.MetadataFieldName);
                            if (projectValue == null)
                            {
                                // A project with no value for this field does not match the
                                // selected value, so it is removed like any other mismatch.
                                m_displayedProjects.RemoveAt(i--);
                                filtered = true;
                                continue;
                            }
                            if (!projectValue.Equals(selectedValue))
                            {
                                // Decrementing i after RemoveAt keeps the loop on the element that
                                // moved into the freed slot: in [A,B,C] with B removed at i=1, i
                                // becomes 0 and then 1, which is now C.
                                m_displayedProjects.RemoveAt(i--);
                                filtered = true;
                            }
                        }
                    }
                }
            }

            ((System.ComponentModel.ISupportInitialize)(ProjectGrid)).BeginInit();
            // The grid is rebuilt from scratch, and AddProjectRow reapplies the current-project
            // highlight and selection.
            ProjectGrid.Rows.Clear();
            foreach (ICalveNia project in m_displayedProjects)
            {
                AddProjectRow(project);
            }
            ((System.ComponentModel.ISupportInitialize)(ProjectGrid)).EndInit();

            if (activeComboBox != null)
            {
                ReloadFilters(activeComboBox);
            }

            // Enabled only when some project was actually removed, so a filter that matches every
            // project leaves the button disabled.
            resetFiltersButton.Enabled = filtered;
            UpdateStatus();

            ProjectGrid.Select();
        }

        protected virtual void UpdateStatus()
        {
        }

        /// <summary>
        /// Row and column of the last current cell recorded by UpdateGridStatus; -1 until one is
        /// recorded.
        /// </summary>
        protected int m_currentRowIndex = -1;
        protected int m_currentColumnIndex = -1;
        /// <summary>
        /// Set by AddProjectRow when the current project is shown; this class never resets it.
        /// </summary>
        protected bool m_selectionPerformed = false;
        protected bool m_isBeingUpdated = false;

        /// <summary>
        /// The getter returns the row recorded by UpdateGridStatus, not necessarily the last value
        /// set. The setter clamps values above the last row, so with 10 rows a value of 15 selects
        /// row 9, and it also makes that row's first cell current.
        /// </summary>
        protected int SelectedProjectIndex
        {
            get { return m_currentRowIndex; }
            set
            {
                try
                {
                    if (ProjectGrid.Rows.Count > 0)
                    {
                        if (value > ProjectGrid.Rows.Count - 1)
                        {
                            value = ProjectGrid.Rows.Count - 1;
                        }
                        ProjectGrid.Select();
                        ProjectGrid.Rows[value].Selected = true;
                        ProjectGrid.CurrentCell = ProjectGrid.Rows[value].Cells[0];
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Counterpart of the read in InitializeFilterCombobox: stores each combo's displayed Text
        /// under the task id and field name, then saves the settings once after the loop.
        /// </summary>
        protected void SaveFilters()
        {
            try
            {
                foreach (ComboBox combo in m_filterControls)
                {
                    if (combo.Tag is Filter)
                    {
                        Filter filter = (Filter)combo.Tag;
                        m_repository.ConfigurationManager.CurrentUser.SetValue(m_taskID, filter.MetadataFieldName, combo.Text);
                    }
                }
                m_repository.ConfigurationManager.CurrentUser.SaveSettings();
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Designer

        /// <summary>
        /// Disposes designer components only on an explicit dispose, then lets the base form
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Applies the resources for this form and sets font-based scaling, a sizable border and
        /// the arrow cursor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AbstractLoadProjectDialog));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Cursor = Cursors.Arrow;
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.Name = "AbstractLoadProjectDialog";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
