/*
 * Stores the map's current feature selections as numbered records, lists them, and lets the user
 * reapply, extend, replace or delete them, or write their ID back onto the features. Each stored
 * selection is one header row in the Selections element (ID, name, description) plus one row per
 * selected feature in the SelectionFeatures element, holding the selection ID, the feature's
 * database name and its OID. Writes in the handlers run between StartEditing and StopEditing on
 * one shared workspace editing operation, and AbortEditing is called when they throw. The list
 * view mirrors the header rows: each item carries a Selection in its Tag and the ID as its text,
 * and the delete and apply paths read that text back as SQL values.
 */
#region Imports
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ESRI.ArcGIS.Catalog;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.CatalogUI;

using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Display;

using FOG.Common;
using FOG.Interfaces;

#endregion

namespace FOG.Project
{
    /// <summary>
    /// Binds to the repository's current project at construction and closes itself when the
    /// repository reports a project change, so the tables it loaded always belong to the project in
    /// use.
    /// </summary>
    public sealed class FogSelectionManagerDialog : StandardApplicationDialog
    {

        #region Nested class Selection

        /// <summary>
        /// Read-only copy of one header row, kept in a ListViewItem's Tag so the one-item handlers
        /// can get the ID, name and description without a query.
        /// </summary>
        private class Selection
        {
            public Selection(Int32 oid, Int32 id, String name, String descr)
            {
                OID = oid;

                ID = id;
                Name = name;
                Description = descr;
            }

            /// <summary>
            /// OID of the header row as returned by the insert cursor or read by the search cursor.
            /// </summary>
            public Int32 OID { get; private set; }

            /// <summary>
            /// Value of the face-ID field. SelectionFeatures rows carry this number in their
            /// selection-ID field, and it is the text of the item's first column; GetSelections
            /// passes -1 as the converter fallback.
            /// </summary>
            public Int32 ID { get; private set; }

            public String Name { get; private set; }

            public String Description { get; private set; }

            public override String ToString()
            {
                return Name;
            }
        }

        #endregion

        #region Private fields

        /// <summary>
        /// Not readonly because OnFormClosed sets it to null after unsubscribing from the project
        /// change event.
        /// </summary>
        private IFogExtension m_extension;
        /// <summary>
        /// Project read once in the constructor; every table and field lookup in the dialog goes
        /// through its Structure.
        /// </summary>
        private readonly ICalveNia m_project;
        
        /// <summary>
        /// Built over the workspace of the Selections element and shared by all write paths; each
        /// path brackets its changes with StartEditing, then StopEditing on success or AbortEditing
        /// on an exception.
        /// </summary>
        private readonly FogWorkspaceEditingOperation m_wsEditingOperation;

        /// <summary>
        /// Gives the dialog the application's progress bar, default map context and main window.
        /// </summary>
        private readonly ApplicationContext m_appContext;

        #endregion

        #region Windows Forms Designer fields

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStrip toolStripControls;
        private System.Windows.Forms.ToolStripButton m_tsbAdd;
        private System.Windows.Forms.ToolStripButton m_tsbDelete;
        private System.Windows.Forms.ToolStripButton m_tsbReplace;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ToolTip m_ttDescription;
        private System.Windows.Forms.ListView m_lvSelections;
        private System.Windows.Forms.ColumnHeader m_columnID;
        private System.Windows.Forms.ColumnHeader m_columnDescription;
        private System.Windows.Forms.ToolStripButton m_tsbApply;
        private System.Windows.Forms.ColumnHeader m_columnName;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton m_tsbClearAllFeatures;
        private ToolStripButton m_tsbWriteSelectionID;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton m_tsbSaveSelection;
        private Button btnCancel;
        private Button btnHelp;

        #endregion

        #region Constructors

        /// <summary>
        /// The order of steps matters: the controls must exist before the sorter is set and
        /// GetSelections fills the list, and the project must be read from the repository before
        /// its Selections workspace can be looked up.
        /// </summary>
        public FogSelectionManagerDialog(IFogExtension extension)
        {
            InitializeComponent();

            m_extension = extension;
            m_appContext = new ApplicationContext(m_extension.Application);
            m_project = m_extension.ProjectRepository.CurrentProject;
            // The Selections element is looked up by name here; the SelectionFeatures table is
            // written under the same editing operation.
            IWorkspace ws = m_project.Structure[StructureConstants.Selections.ELEMENT_NAME].Workspace;
            m_wsEditingOperation = FogWorkspaceEditingOperation.CreateWithoutEditor(ws);

            // The designer sets Sorting to Ascending, which matches the comparer's starting state
            // of column 0 ascending.
            m_lvSelections.ListViewItemSorter = new ListViewItemComparer();

            // Paired with the unsubscribe in OnFormClosed, so the repository does not keep calling
            // a closed dialog.
            m_extension.ProjectRepository.OnCurrentProjectChanged += ProjectRepository_OnCurrentProjectChanged;

            // Only header rows are loaded here; feature rows are read on demand by apply, add and
            // write.
            GetSelections();

            DialogHelpCode = FogHelpCodes.ShowFogSelectionManagerDialog;
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Setting DialogResult before Close makes a ShowDialog caller see Cancel.
        /// </summary>
        private void ProjectRepository_OnCurrentProjectChanged()
        {
            // закрыть диалог при удалении текущего проекта
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Saves whatever is currently selected on the map as a new stored selection. The details
        /// form is prefilled with the lowest free ID. The loop shows the form again while the user
        /// confirms a duplicate-ID message, and it ends after one insert attempt, whether that
        /// attempt succeeds or fails.
        /// </summary>
        private void m_tsbSaveSelection_Click(object sender, EventArgs e)
        {
            using (var dlg = new SelectionDetailsForm())
            {
                IFogElement elem = m_project.Structure[StructureConstants.Selections.ELEMENT_NAME];
                IFogField faceIdFld = elem.Fields.FaceIDField;
                // This is the smallest unused ID, not the largest used one; with header IDs 1, 2
                // and 4 it is 3.
                Int32 maxUsedId = GetFreeId();
                dlg.SelectionID = maxUsedId;
                IQueryFilter qf = GdbUtils.CreateQueryFilter(String.Empty, String.Empty);
                try
                {
                    // Each pass shows the form again. Cancel on the form ends the loop without
                    // writing anything.
                    while (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        // The ID goes into SQL as a bare integer; with ID 3 the clause is the
                        // face-ID field name followed by =3.
                        qf.WhereClause = String.Format("{0}={1}", faceIdFld.ESRIName, dlg.SelectionID);
                        // HasRows is true when a header row already uses the ID, which leads to
                        // the duplicate branch below.
                        if (!GdbUtils.HasRows(elem.ESRITable, qf))
                        {
                            try
                            {
                                // The header insert and the feature inserts both happen inside
                                // AddSelection, so StopEditing commits them together and
                                // AbortEditing drops both.
                                m_wsEditingOperation.StartEditing();

                                // AddSelection runs first as a constructor argument, so the list
                                // item is added only after both tables were written; its return
                                // value becomes the Selection's OID.
                                AddNewListViewItem(
                                    new Selection(
                                        AddSelection(dlg.SelectionID, dlg.SelectionName, dlg.SelectionDescription),
                                        dlg.SelectionID,
                                        dlg.SelectionName,
                                        dlg.SelectionDescription));

                                m_wsEditingOperation.StopEditing(Common.Properties.Resources.SELECTION_ADDING);
                                break;
                            }
                            catch (Exception ex)
                            {
                                // The whole insert is rolled back and the loop ends, so the user
                                // is not asked again after a failure.
                                m_wsEditingOperation.AbortEditing();
                                CommonUtils.ShowMessage(this, Common.Properties.Resources.ERROR_CANNOT_ADD_SELECTION + Environment.NewLine + ex.Message, Common.Properties.Resources.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                break;
                            }
                        }
                        else if (CommonUtils.ShowMessage(
                                    this,
                                    String.Format(Common.Properties.Resources.ERROR_SELECTION_WITH_CURRENT_ID_ALREADY_EXISTS_TEMPLATE, dlg.SelectionID),
                                    Common.Properties.Resources.ERROR_CAPTION,
                                    MessageBoxButtons.OKCancel,
                                    MessageBoxIcon.Error) == DialogResult.Cancel)
                        {
                            break;
                        }
                        else
                        {
                            // After the user accepts the duplicate message the form reopens with
                            // the free ID, not the rejected one.
                            dlg.SelectionID = maxUsedId;
                        }
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    // The query filter is a COM object and is released on every path out of the
                    // loop.
                    CommonUtils.ReleaseComObject(qf);
                }
            }
        }

        /// <summary>
        /// Extends the one highlighted stored selection with the features now selected on the map.
        /// </summary>
        private void m_tsbAdd_Click(object sender, EventArgs e)
        {
            CompleteSelection();
        }

        /// <summary>
        /// Wired to the Replace button. It swaps the stored feature list of one selection for the
        /// current map selection while keeping its ID, name and description. The header row is
        /// deleted and inserted again, so the item gets a new OID. The list is changed only after
        /// StopEditing succeeds.
        /// </summary>
        private void m_tsbEdit_Click(object sender, EventArgs e)
        {
            if (m_lvSelections.SelectedItems.Count == 1 &&
                CommonUtils.ShowMessage(this, Common.Properties.Resources.QUESTION_DO_YOU_WANT_REPLACE_SELECTION, Common.Properties.Resources.QUESTION_CAPTION, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                ListViewItem item = m_lvSelections.SelectedItems[0];
                Selection selection = item.Tag as Selection;
                if (selection == null)
                {
                    return;
                }

                try
                {
                    m_wsEditingOperation.StartEditing();

                    // Redraw is suspended while the old item is removed and the new one is added.
                    m_lvSelections.BeginUpdate();

                    // DeleteSelections passes its exceptions on. A failed delete therefore stops
                    // the insert that follows and the edit is aborted.
                    DeleteSelections(new String[] { selection.ID.ToString() });

                    // AddSelection writes a new header row under the same ID and one feature row
                    // per feature now selected in any element; with nothing selected the selection
                    // keeps its header but has no features.
                    Int32 oid = AddSelection(selection.ID, selection.Name, selection.Description);
                    m_wsEditingOperation.StopEditing(Common.Properties.Resources.SELECTION_REPLACING);

                    // The old item leaves the list only after the commit, so a failure before it
                    // keeps the previous entry visible.
                    m_lvSelections.Items.Remove(item);

                    // The new item is selected so the replaced entry stays highlighted.
                    AddNewListViewItem(
                        new Selection(oid, selection.ID, selection.Name, selection.Description)).Selected = true;
                    m_lvSelections.EndUpdate();

                    CommonUtils.ShowMessage(
                        this,
                        Common.Properties.Resources.INFORMATION_SELECTION_WAS_SUCCESSFULLY_REPLASED,
                        Common.Properties.Resources.INFORMATION_CAPTION,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception ex)
                {
                    m_wsEditingOperation.AbortEditing();
                    CommonUtils.ShowMessage(this, Common.Properties.Resources.ERROR_CANNOT_REPLACE_SELECTION + Environment.NewLine + ex.Message, Common.Properties.Resources.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Deletes the highlighted selections from both tables and then from the list; the tables
        /// are written inside the editing operation, which is aborted if any step throws.
        /// </summary>
        private void m_tsbDelete_Click(object sender, EventArgs e)
        {
            if (m_lvSelections.SelectedItems.Count > 0 &&
                CommonUtils.ShowMessage(this, Common.Properties.Resources.QUESTION_DO_YOU_WANT_DELETE_SELECTIONS, Common.Properties.Resources.QUESTION_CAPTION, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    m_wsEditingOperation.StartEditing();

                    // When every item is highlighted, both tables are emptied instead of deleting
                    // by ID. For example, 3 of 3 items selected take this branch, and 2 of 3 go
                    // through the ID list.
                    if (m_lvSelections.SelectedItems.Count == m_lvSelections.Items.Count)
                    {
                        DeleteSelections(null);
                        m_lvSelections.Items.Clear();
                        // Called directly so the toolbar buttons are disabled now that nothing is
                        // highlighted.
                        m_lvSelections_SelectedIndexChanged(m_lvSelections, EventArgs.Empty);
                    }
                    else
                    {
                        List<String> list = new List<String>(m_lvSelections.SelectedItems.Count);
                        // The IDs come from the item text, which holds the selection ID. Items are
                        // removed from the view only after the database delete has run, so if the
                        // delete throws, the view still matches the tables.
                        foreach (ListViewItem item in m_lvSelections.SelectedItems)
                        {
                            list.Add(item.Text);
                        }

                        DeleteSelections(list);

                        m_lvSelections.BeginUpdate();
                        foreach (ListViewItem item in m_lvSelections.SelectedItems)
                        {
                            m_lvSelections.Items.Remove(item);
                        }
                        m_lvSelections.EndUpdate();
                    }

                    m_wsEditingOperation.StopEditing(Common.Properties.Resources.SELECTION_DELETING);
                }
                catch (Exception ex)
                {
                    m_wsEditingOperation.AbortEditing();
                    CommonUtils.ShowMessage(this, Common.Properties.Resources.ERROR_CANNOT_DELETE_SELECTION + Environment.NewLine + ex.Message, Common.Properties.Resources.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Apply and Delete work on any number of highlighted items. Replace, Write ID and Add need
        /// exactly one, because they act on the single Selection in that item's Tag.
        /// </summary>
        private void m_lvSelections_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_tsbApply.Enabled = m_tsbDelete.Enabled = (m_lvSelections.SelectedItems.Count > 0);
            m_tsbReplace.Enabled =
            m_tsbWriteSelectionID.Enabled =
            m_tsbAdd.Enabled = m_lvSelections.SelectedItems.Count == 1;
        }

        private void m_tsbApply_Click(object sender, EventArgs e)
        {
            ApplySelection();
        }

        /// <summary>
        /// Clicking the current sort column flips the order; clicking another column sorts that
        /// column ascending. The comparer keeps its own SortOrder, so the list view's Sorting is
        /// copied into it before Sort runs.
        /// </summary>
        private void m_lvSelections_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            ListViewItemComparer sorter = (ListViewItemComparer)m_lvSelections.ListViewItemSorter;

            if (sorter.ColumnIndex == e.Column)
            {
                m_lvSelections.Sorting = m_lvSelections.Sorting == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            }
            else
            {
                sorter.ColumnIndex = e.Column;
                m_lvSelections.Sorting = SortOrder.Ascending;
            }
            sorter.SortOrder = m_lvSelections.Sorting;

            m_lvSelections.Sort();
        }

        /// <summary>
        /// Keyboard shortcuts for the list: Delete presses the delete button, Ctrl+A highlights
        /// every item, and Enter applies. PerformClick on a disabled toolbar button does nothing,
        /// so the button states set in SelectedIndexChanged also gate these keys.
        /// </summary>
        private void m_lvSelections_KeyDown(object sender, KeyEventArgs e)
        {
            // A key that was already handled elsewhere is left alone.
            if (e.Handled)
            {
                return;
            }

            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
                m_tsbDelete.PerformClick();
            }
            else if (e.KeyData == (Keys.Control | Keys.A))
            {
                e.Handled = true;
                // Redraw is suspended while every item is selected one by one.
                m_lvSelections.BeginUpdate();
                foreach (ListViewItem item in m_lvSelections.Items)
                {
                    item.Selected = true;
                }
                m_lvSelections.EndUpdate();
            }
            else if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                m_tsbApply.PerformClick();
            }
        }

        /// <summary>
        /// Sets the SelectionID field to null in every project element that has a feature class and
        /// that field. A first pass counts the non-null rows to size the progress bar. A second
        /// pass updates those rows with update cursors limited to the OID and SelectionID fields.
        /// </summary>
        private void m_tsbClearAllFeatures_Click(object sender, EventArgs e)
        {
            if (CommonUtils.ShowMessage(this, Common.Properties.Resources.QUESTION_DO_YOU_WANT_CLEAR_ALL_SELECTION_FIELDS, Common.Properties.Resources.QUESTION_CAPTION, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                IQueryFilter qf = GdbUtils.CreateQueryFilter(String.Empty, String.Empty);
                try
                {
                    m_wsEditingOperation.StartEditing();

                    Int32 count = 0;
                    foreach (IFogElement elem in m_project.Structure.Elements)
                    {
                        // Both passes use the same test, so the counted rows and the progress
                        // steps cover the same set.
                        if (elem.ESRIFeatureClass != null && elem.Fields.IsExist("SelectionID"))
                        {
                            // For each element the clause reads the element's own SelectionID
                            // field name followed by IS NOT NULL.
                            qf.WhereClause = String.Format("{0} IS NOT NULL", elem.Fields.FindESRIName("SelectionID"));
                            count += GdbUtils.GetRowCount(elem.ESRITable, qf);
                        }
                    }

                    var stepPro = m_appContext.ShowProgressBar(Common.Properties.Resources.SELECTION_ID_FIELDS_CLEARING + "...", 0, count);
                    foreach (IFogElement elem in m_project.Structure.Elements)
                    {
                        if (elem.ESRIFeatureClass != null && elem.Fields.IsExist("SelectionID"))
                        {
                            IFogField selIdFld = elem.Fields["SelectionID"];
                            // One query filter is reused; SubFields and WhereClause are reset for
                            // each element because field names differ per element.
                            qf.SubFields = FOGCursor.MakeFieldsList(new String[] { elem.Fields.OIDFieldName, selIdFld.ESRIName });
                            qf.WhereClause = String.Format("{0} IS NOT NULL", selIdFld.ESRIName);
                            using (var cursor = FOGCursor.MakeUpdateCursor(elem.ESRITable, qf))
                            {
                                foreach (IRow row in cursor.Rows)
                                {
                                    // The value is set to null on the row, and UpdateCurrent then
                                    // stores it through the update cursor.
                                    GdbUtils.SetRowValue(row, selIdFld.ESRIIndex, null);
                                    cursor.UpdateCurrent();
                                    stepPro.Step();
                                }
                            }
                        }
                    }

                    stepPro.Hide();
                    
                    // Commits the changes to all elements as one step under the clearing caption.
                    m_wsEditingOperation.StopEditing(Common.Properties.Resources.SELECTION_ID_FIELDS_CLEARING);

                    CommonUtils.ShowMessage(this, Common.Properties.Resources.INFORMATION_SELECTION_FIELDS_WERE_SUCCESSFULLY_CLEARED, Common.Properties.Resources.INFORMATION_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception ex)
                {
                    m_wsEditingOperation.AbortEditing();
                    CommonUtils.ShowMessage(this, Common.Properties.Resources.ERROR_CANNOT_CLEAR_SELECTION_FIELDS + Environment.NewLine + ex.Message, Common.Properties.Resources.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    CommonUtils.ReleaseComObject(qf);
                }
            }
        }

        /// <summary>
        /// Copies the ID of one stored selection into the SelectionID field of the features it
        /// lists. First the SelectionFeatures rows with that ID are grouped by database name into
        /// OID sets. Then each matching element is scanned with an update cursor, and rows whose
        /// OID is in the set get the ID.
        /// </summary>
        private void m_tsbWriteSelectionID_Click(object sender, EventArgs e)
        {
            if (m_lvSelections.SelectedItems.Count == 1)
            {
                Selection selection = m_lvSelections.SelectedItems[0].Tag as Selection;
                if (selection == null)
                {
                    return;
                }

                IFogElement elem = m_project.Structure[StructureConstants.SelectionFeatures.ELEMENT_NAME];
                IFogField selIdFld = elem.Fields[StructureConstants.SelectionFeatures.SELECTION_ID];
                IFogField dbNameFld = elem.Fields[StructureConstants.SelectionFeatures.DB_NAME];
                IFogField selOidFld = elem.Fields[StructureConstants.SelectionFeatures.SELECTED_OID];
                // Maps a database name to OIDs. Every value is null; only the keys matter, and
                // Remove lets the second pass tick them off.
                Dictionary<String, Dictionary<Int32, Object>> selFeatures = new Dictionary<String, Dictionary<Int32, Object>>();
                // The filter starts restricted to the one selection ID for the search pass and is
                // cleared later for the update pass.
                IQueryFilter qf = GdbUtils.CreateQueryFilter(String.Empty, String.Format("{0}={1}", selIdFld.ESRIName, selection.ID));
                try
                {
                    m_wsEditingOperation.StartEditing();

                    Int32 total = 0;
                    using (var searchCursor = FOGCursor.MakeSearchCursor(elem.ESRITable, qf, true))
                    {
                        foreach (IRow row in searchCursor.Rows)
                        {
                            String dbName = (String)GdbUtils.GetRowValue(row, dbNameFld.ESRIIndex);
                            Dictionary<Int32, Object> features;
                            if (!selFeatures.TryGetValue(dbName, out features))
                            {
                                selFeatures.Add(dbName, features = new Dictionary<Int32, Object>());
                            }
                            // An OID that cannot be converted becomes -1 through the converter
                            // fallback. Duplicate OIDs collapse into one key, but total still
                            // counts each row.
                            features[FogValuesConverter.ToInteger(GdbUtils.GetRowValue(row, selOidFld.ESRIIndex), -1)] = null;

                            ++total;
                        }
                    }

                    var stepPro = m_appContext.ShowProgressBar(Common.Properties.Resources.SELECTION_IDS_WRITING + "...", 0, total);
                    // With no where clause each update cursor walks every row of the element, and
                    // the OID set decides which rows change.
                    qf.WhereClause = String.Empty;
                    foreach (KeyValuePair<String, Dictionary<Int32, Object>> dbNameFeaturesPair in selFeatures)
                    {
                        // Database names that no longer match an element in the project give null
                        // and are skipped.
                        IFogElement appElem = m_project.Structure.GetElementByDatabaseName(dbNameFeaturesPair.Key);
                        Dictionary<Int32, Object> features = dbNameFeaturesPair.Value;
                        if (appElem != null && appElem.ESRIFeatureClass != null && appElem.Fields.IsExist("SelectionID"))
                        {
                            IFogField fld = appElem.Fields["SelectionID"];
                            qf.SubFields = FOGCursor.MakeFieldsList(new String[] { appElem.Fields.OIDFieldName, fld.ESRIName });
                            using (var updateCursor = FOGCursor.MakeUpdateCursor(appElem.ESRITable, qf))
                            {
                                foreach (IRow row in updateCursor.Rows)
                                {
                                    // Remove both tests membership and marks the OID as done, so
                                    // the scan can stop as soon as the set is empty.
                                    if (features.Remove(row.OID))
                                    {
                                        GdbUtils.SetRowValue(row, fld.ESRIIndex, selection.ID);
                                        updateCursor.UpdateCurrent();
                                        stepPro.Step();
                                        if (features.Count == 0)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        // OIDs that were not found still advance the bar so it reaches total. For
                        // example, 5 listed features with 3 updated give an offset of 2.
                        if (features.Count > 0)
                        {
                            stepPro.OffsetPosition(features.Count);
                        }
                    }
                    stepPro.Hide();
                    m_wsEditingOperation.StopEditing(Common.Properties.Resources.SELECTION_IDS_WRITING);

                    CommonUtils.ShowMessage(this, Common.Properties.Resources.INFORMATION_SELECTION_ID_WAS_SUCCESSFULLY_WRITTEN, Common.Properties.Resources.INFORMATION_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception ex)
                {
                    m_wsEditingOperation.AbortEditing();
                    CommonUtils.ShowMessage(this, Common.Properties.Resources.ERROR_CANNOT_WRITE_SELECTION_ID + Environment.NewLine + ex.Message, Common.Properties.Resources.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    CommonUtils.ReleaseComObject(qf);
                }
            }
        }

        /// <summary>
        /// A double-click in the list applies the highlighted selections, like Enter.
        /// </summary>
        private void m_lvSelections_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            m_tsbApply.PerformClick();
        }

        /// <summary>
        /// Sets Cancel explicitly before closing, so a ShowDialog caller sees Cancel.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        #endregion

        #region Overriden event handlers

        /// <summary>
        /// Unsubscribes from the project change event and sets the extension to null, so a second
        /// call skips the unsubscribe. Focus then returns to the application window.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);

            if (m_extension != null)
            {
                m_extension.ProjectRepository.OnCurrentProjectChanged -= ProjectRepository_OnCurrentProjectChanged;
            }
            m_extension = null;

            m_appContext.ActivateApplicationWindow();
        }

        /// <summary>
        /// Escape presses Cancel unless a base handler already handled the key.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.Handled)
            {
                return;
            }

            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                btnCancel.PerformClick();
            }
        }

        /// <summary>
        /// When the dialog is not the foreground window and a child sends WM_PARENTNOTIFY with
        /// WParam 513, the point in LParam is mapped onto the toolbar. If it falls on a toolbar
        /// item, the dialog is activated. Every message, handled or not, then goes to the base
        /// WndProc.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            const int WM_PARENTNOTIFY = 0x0210;

            if (m.Msg == WM_PARENTNOTIFY)
            {
                if (m.WParam.ToInt32() == 513)
                {
                    if (this.Handle.ToInt32() != CommonUtils.GetForegroundWindow().ToInt32())
                    {
                        // LParam is read as a point in the dialog's client area, converted to
                        // screen coordinates, and then converted to the toolbar's client
                        // coordinates for the hit test.
                        Point point = toolStripControls.PointToClient(this.PointToScreen(new Point(m.LParam.ToInt32())));
                        ToolStripItem item = toolStripControls.GetItemAt(point);
                        if (item != null)
                        {
                            this.Activate();
                        }
                    }
                }
            }
            base.WndProc(ref m);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Writes one header row and one SelectionFeatures row for each feature selected in any
        /// element, all under the given ID, and returns the header row's OID. It starts no edit of
        /// its own; its callers start the editing operation and then commit or abort it. One row
        /// buffer is reused, and its three values are set again before each InsertRow.
        /// </summary>
        private Int32 AddSelection(Int32 id, String name, String description)
        {
            Int32 oid;

            var selElem = m_project.Structure[StructureConstants.Selections.ELEMENT_NAME];
            var selFeatElem = m_project.Structure[StructureConstants.SelectionFeatures.ELEMENT_NAME];

            using (var cursor = FOGCursor.MakeInsertCursor(selElem.ESRITable, false))
            {
                IRowBuffer rowBuffer = GdbUtils.CreateRowBuffer(selElem.ESRITable);
                GdbUtils.SetRowValue(rowBuffer, selElem.Fields.FaceIDField.ESRIIndex, id);
                GdbUtils.SetRowValue(rowBuffer, selElem.Fields.FindESRIIndex(StructureConstants.Selections.SELECTION_NAME), name);
                GdbUtils.SetRowValue(rowBuffer, selElem.Fields.FindESRIIndex(StructureConstants.Selections.DESCRIPTION), description);
                // The OID returned here is the one the list item keeps.
                oid = cursor.InsertRow(rowBuffer);
            }

            using (var cursor = FOGCursor.MakeInsertCursor(selFeatElem.ESRITable, true))
            {
                IFogField selIdFld = selFeatElem.Fields[StructureConstants.SelectionFeatures.SELECTION_ID];
                IFogField dbNameFld = selFeatElem.Fields[StructureConstants.SelectionFeatures.DB_NAME];
                IFogField selOidFld = selFeatElem.Fields[StructureConstants.SelectionFeatures.SELECTED_OID];

                IRowBuffer rowBuffer = GdbUtils.CreateRowBuffer(selFeatElem.ESRITable);

                // The first pass sums the selected feature counts to size the progress bar; 12
                // selected in one layer and 3 in another give 15 steps.
                Int32 total = 0;
                foreach (IFogElement elem in m_project.Structure.Elements)
                {
                    if (elem.IsExistSelection)
                    {
                        total += elem.SelectedFeatureCount;
                    }
                }

                var stepPro = m_appContext.ShowProgressBar(Common.Properties.Resources.SELECTION_ADDING + "...", 0, total);
                foreach (IFogElement elem in m_project.Structure.Elements)
                {
                    if (elem.IsExistSelection)
                    {
                        // Feature rows record the element's database name, which ApplySelection
                        // and the Write ID path use to find the element again through
                        // GetElementByDatabaseName.
                        String dbName = elem.DBName;
                        foreach (Int32 oidValue in CartoUtils.GetSelectedOids(elem.ESRIFeatureLayer))
                        {
                            GdbUtils.SetRowValue(rowBuffer, selIdFld.ESRIIndex, id);
                            GdbUtils.SetRowValue(rowBuffer, dbNameFld.ESRIIndex, dbName);
                            GdbUtils.SetRowValue(rowBuffer, selOidFld.ESRIIndex, oidValue);
                            cursor.InsertRow(rowBuffer);
                            stepPro.Step();
                        }
                    }
                }
                stepPro.Hide();
            }
            return oid;
        }

        /// <summary>
        /// Adds features that are selected on the map to an existing selection without storing any
        /// OID twice. The rows already stored under the ID are loaded first and grouped by database
        /// name. A selected OID is inserted only if its element has no stored set or its set lacks
        /// that OID.
        /// </summary>
        private void CompleteSelection()
        {
            if (m_lvSelections.SelectedItems.Count == 1 &&
                CommonUtils.ShowMessage(this, Common.Properties.Resources.QUESTION_DO_YOU_WANT_CHANGE_SELECTION, Common.Properties.Resources.QUESTION_CAPTION, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                Selection selection = m_lvSelections.SelectedItems[0].Tag as Selection;
                if (selection == null)
                {
                    return;
                }

                var elem = m_project.Structure[StructureConstants.SelectionFeatures.ELEMENT_NAME];

                // The ID is passed as text and becomes a one-value IN list in
                // GetSelectionFeatures.
                Dictionary<String, HashSet<Int32>> selFeatures = GetSelectionFeatures(selection.ID.ToString());

                // The inserts run inside an edit operation, like the other writes in this dialog,
                // and the whole edit is aborted on an exception.
                ESRI.ArcGIS.esriSystem.IStepProgressor stepPro = null;
                try
                {
                    m_wsEditingOperation.StartEditing();

                    using (var cursor = FOGCursor.MakeInsertCursor(elem.ESRITable, true))
                    {
                        IFogField selIdFld = elem.Fields[StructureConstants.SelectionFeatures.SELECTION_ID];
                        IFogField dbNameFld = elem.Fields[StructureConstants.SelectionFeatures.DB_NAME];
                        IFogField selOidFld = elem.Fields[StructureConstants.SelectionFeatures.SELECTED_OID];

                        IRowBuffer rowBuffer = GdbUtils.CreateRowBuffer(elem.ESRITable);

                        Int32 total = 0;
                        foreach (IFogElement appElem in m_project.Structure.Elements)
                        {
                            if (appElem.IsExistSelection)
                            {
                                total += appElem.SelectedFeatureCount;
                            }
                        }

                        stepPro = m_appContext.ShowProgressBar(Common.Properties.Resources.SELECTION_ADDING + "...", 0, total);

                        foreach (IFogElement appElem in m_project.Structure.Elements)
                        {
                            if (appElem.IsExistSelection)
                            {
                                String dbName = appElem.DBName;
                                HashSet<Int32> fIds;
                                // TryGetValue leaves fIds null when nothing is stored for this
                                // element under the ID, and the check below then inserts every
                                // selected OID.
                                selFeatures.TryGetValue(dbName, out fIds);
                                foreach (Int32 oidValue in CartoUtils.GetSelectedOids(appElem.ESRIFeatureLayer))
                                {
                                    if (fIds == null || !fIds.Contains(oidValue))
                                    {
                                        GdbUtils.SetRowValue(rowBuffer, selIdFld.ESRIIndex, selection.ID);
                                        GdbUtils.SetRowValue(rowBuffer, dbNameFld.ESRIIndex, dbName);
                                        GdbUtils.SetRowValue(rowBuffer, selOidFld.ESRIIndex, oidValue);
                                        cursor.InsertRow(rowBuffer);
                                    }
                                    // The bar steps for skipped OIDs too, so it reaches the total
                                    // counted above; 10 selected with 4 already stored give 6
                                    // inserts and 10 steps.
                                    stepPro.Step();
                                }
                            }
                        }
                        stepPro.Hide();
                    }

                    m_wsEditingOperation.StopEditing(Common.Properties.Resources.SELECTION_ADDING);
                }
                catch (Exception ex)
                {
                    // stepPro is still null if the failure came before the progress bar was shown.
                    if (stepPro != null)
                    {
                        stepPro.Hide();
                    }
                    m_wsEditingOperation.AbortEditing();
                    CommonUtils.ShowMessage(this, Common.Properties.Resources.ERROR_CANNOT_ADD_SELECTION + Environment.NewLine + ex.Message, Common.Properties.Resources.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// A null or empty list clears both tables completely. Otherwise feature rows are deleted
        /// one ID at a time and the header rows in one IN query. IDs are placed in SQL unquoted, so
        /// they must be numeric text. Exceptions are passed on to the caller.
        /// </summary>
        private void DeleteSelections(IList<String> ids)
        {
            // Both elements are looked up by their structure names; the header table is keyed by
            // the face-ID field and the feature table by the selection-ID field.
            IFogElement selElem = m_project.Structure[StructureConstants.Selections.ELEMENT_NAME];
            IFogElement selFeatElem = m_project.Structure[StructureConstants.SelectionFeatures.ELEMENT_NAME];

            IQueryFilter qf = GdbUtils.CreateQueryFilter(String.Empty, String.Empty);
            try
            {
                if (ids != null && ids.Count > 0)
                {
                    // The joined list only guards the branch and feeds the IN clause below; the
                    // feature deletes use each ID separately.
                    String sIds = FOGCursor.CreateCommaSeparatedList(ids);
                    if (!String.IsNullOrEmpty(sIds))
                    {
                        // The bar counts IDs, not feature rows.
                        var stepProgress = m_appContext.ShowProgressBar(Common.Properties.Resources.SELECTION_DELETING + "..." , 0, ids.Count);
                        String selIdName = selFeatElem.Fields.FindESRIName(StructureConstants.SelectionFeatures.SELECTION_ID);
                        foreach (String id in ids)
                        {
                            qf.WhereClause = String.Format("{0} = {1}", selIdName, id);
                            GdbUtils.ClearTable(selFeatElem.ESRITable, qf);

                            stepProgress.Step();
                        }
                        stepProgress.Hide();

                        // Header rows go last, after their feature rows, in one statement; IDs 3
                        // and 7 give a single IN clause over both.
                        qf.WhereClause = String.Format("{0} IN ({1})", selElem.Fields.FaceIDField.ESRIName, sIds);
                        GdbUtils.ClearTable(selElem.ESRITable, qf);
                    }
                }
                else
                {
                    // Here too the feature rows are cleared before the header rows.
                    GdbUtils.ClearTable(selFeatElem.ESRITable, qf);
                    GdbUtils.ClearTable(selElem.ESRITable, qf);
                }
            }
            finally
            {
                CommonUtils.ReleaseComObject(qf);
            }
        }

        /// <summary>
        /// Replaces the map selection with the features stored under all highlighted selections.
        /// The current selection in each element is cleared, the stored rows are gathered by
        /// database name, and each element that is a feature layer gets those OIDs selected and its
        /// selection layer redrawn. A feature stored under two of the IDs is selected only once
        /// because the OIDs are kept in hash sets.
        /// </summary>
        private void ApplySelection()
        {
            if (m_lvSelections.SelectedItems.Count > 0)
            {
                String selIds = FOGCursor.CreateCommaSeparatedList(GetSelectedIds());
                if (!String.IsNullOrEmpty(selIds))
                {
                    try
                    {
                        // The existing selection is cleared before the stored rows are read, so
                        // features absent from the stored sets end up unselected.
                        ClearExsistingSelection();
                        Dictionary<String, HashSet<Int32>> selFeatures = GetSelectionFeatures(selIds);
                        foreach (KeyValuePair<String, HashSet<Int32>> pair in selFeatures)
                        {
                            IFogElement elem = m_project.Structure.GetElementByDatabaseName(pair.Key);
                            // Rows that name an element missing from the project, or one that is
                            // not a feature layer, are ignored.
                            if (elem != null && elem.IsFeatureLayer)
                            {
                                m_appContext.DefaultMapContext.SelectFeatures(elem.ESRIFeatureLayer, pair.Value, false);
                                elem.Refresh(esriViewDrawPhase.esriViewGeoSelection);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        CommonUtils.ShowMessage(this, Common.Properties.Resources.ERROR_CANNOT_APPLY_SELECTION + Environment.NewLine + ex.Message, Common.Properties.Resources.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Lazily yields the text of the first column, which AddNewListViewItem sets to the
        /// selection ID.
        /// </summary>
        private IEnumerable<String> GetSelectedIds()
        {
            foreach (ListViewItem item in m_lvSelections.SelectedItems)
            {
                yield return item.Text;
            }
        }

        /// <summary>
        /// The subitem order ID, Name, Description must match the designer's columns, because the
        /// comparer indexes subitems by column. Tag keeps the Selection for the replace, add and
        /// write paths. The returned item lets callers select it.
        /// </summary>
        private ListViewItem AddNewListViewItem(Selection selection)
        {
            ListViewItem li = new ListViewItem(selection.ID.ToString());

            li.SubItems.Add(selection.Name);
            li.SubItems.Add(selection.Description);
            li.Tag = selection;

            return m_lvSelections.Items.Add(li);
        }

        /// <summary>
        /// Reads every header row with no filter. It runs once from the constructor; later changes
        /// update the list one item at a time.
        /// </summary>
        private void GetSelections()
        {
            IFogElement elem = m_project.Structure[StructureConstants.Selections.ELEMENT_NAME];

            IFogField faceIdFld = elem.Fields.FaceIDField;
            IFogField nameFld = elem.Fields[StructureConstants.Selections.SELECTION_NAME];
            IFogField descrFld = elem.Fields[StructureConstants.Selections.DESCRIPTION];
            using (var cursor = FOGCursor.MakeSearchCursor(elem.ESRITable, null, true))
            {
                foreach (IRow row in cursor.Rows)
                {
                    AddNewListViewItem(
                        new Selection(
                            row.OID,
                            FogValuesConverter.ToInteger(GdbUtils.GetRowValue(row, faceIdFld.ESRIIndex), -1),
                            (String)GdbUtils.GetRowValue(row, nameFld.ESRIIndex),
                            (String)GdbUtils.GetRowValue(row, descrFld.ESRIIndex)));
                }
            }
        }

        /// <summary>
        /// Loads the feature rows for one or more IDs, given as a comma-separated string placed in
        /// an IN clause, and groups their OIDs by database name. The matching rows are counted
        /// first only to size the progress bar.
        /// </summary>
        private Dictionary<String, HashSet<Int32>> GetSelectionFeatures(String selectionID)
        {
            IFogElement elem = m_project.Structure[StructureConstants.SelectionFeatures.ELEMENT_NAME];

            IFogField selIdFld = elem.Fields[StructureConstants.SelectionFeatures.SELECTION_ID];
            IFogField dbNameFld = elem.Fields[StructureConstants.SelectionFeatures.DB_NAME];
            IFogField selOidFld = elem.Fields[StructureConstants.SelectionFeatures.SELECTED_OID];

            // With selectionID "3,7" the clause becomes the selection-ID field name followed by IN
            // (3,7).
            IQueryFilter qf = GdbUtils.CreateQueryFilter(String.Empty, String.Format("{0} IN ({1})", selIdFld.ESRIName, selectionID));
            Dictionary<String, HashSet<Int32>> selFeatures = new Dictionary<String, HashSet<Int32>>();
            ESRI.ArcGIS.esriSystem.IStepProgressor stepProgress = m_appContext.ShowProgressBar(Common.Properties.Resources.SELECTION_APPLYING + "..." , 0, GdbUtils.GetRowCount(elem.ESRITable, qf));
            using (var cursor = FOGCursor.MakeSearchCursor(elem.ESRITable, qf, true))
            {
                String dbName;
                Int32 oidValue;
                HashSet<Int32> features;
                foreach (IRow row in cursor.Rows)
                {
                    dbName = (String)GdbUtils.GetRowValue(row, dbNameFld.ESRIIndex);
                    // An OID that cannot be converted is stored as -1.
                    oidValue = FogValuesConverter.ToInteger(GdbUtils.GetRowValue(row, selOidFld.ESRIIndex), -1);

                    if (!selFeatures.TryGetValue(dbName, out features))
                    {
                        selFeatures.Add(dbName, features = new HashSet<Int32>());
                    }

                    if (!features.Contains(oidValue))
                    {
                        features.Add(oidValue);
                    }

                    stepProgress.Step();
                }
                stepProgress.Hide();

            }
            // The filter is released after the cursor has been disposed.
            CommonUtils.ReleaseComObject(qf);

            return selFeatures;
        }

        /// <summary>
        /// Only elements that currently have a selection are cleared.
        /// </summary>
        private void ClearExsistingSelection()
        {
            foreach (IFogElement elem in m_project.Structure.Elements)
            {
                if (elem.IsExistSelection)
                {
                    m_appContext.DefaultMapContext.ClearSelection(elem.ESRIFeatureLayer);
                }
            }
        }

        /// <summary>
        /// Returns the smallest positive ID not used by a header row. Non-null IDs are read in
        /// ascending order and compared with a counter that starts at 1; the first mismatch is the
        /// gap. IDs 1, 2 and 4 return 3. IDs 1, 2 and 3 run to the end and return 4. An empty table
        /// returns 1.
        /// </summary>
        private Int32 GetFreeId()
        {
            var elem = m_project.Structure[StructureConstants.Selections.ELEMENT_NAME];
            var faceIdFld = elem.Fields.FaceIDField;

            ITableSort tableSort = new TableSortClass();
            IQueryFilter qf = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(new[] { elem.Fields.OIDFieldName, faceIdFld.ESRIName }), String.Format("{0} IS NOT NULL", faceIdFld.ESRIName));
            // Sorting on the face-ID field alone puts the IDs in the order the gap search needs.
            tableSort.Fields = faceIdFld.ESRIName;
            tableSort.set_Ascending(faceIdFld.ESRIName, true);
            tableSort.QueryFilter = qf;
            tableSort.Table = elem.ESRITable;
            // Null is passed as the cancel tracker, so the sort cannot be cancelled.
            tableSort.Sort(null);
            Int32 freeId = 1;
            using (var cursor = FOGCursor.MakeSearchCursor(tableSort.Rows))
            {
                foreach (IRow row in cursor.Rows)
                {
                    // The cast expects the field to give a boxed Int32.
                    if (freeId != (Int32) GdbUtils.GetRowValue(row, faceIdFld.ESRIIndex))
                    {
                        return freeId;
                    }
                    freeId++;
                }
            }
            CommonUtils.ReleaseComObjects(tableSort, qf);
            return freeId;
        }
        #endregion

        #region Windows Forms Designer generated code

        #region Dispose

        /// <summary>
        /// Очистка ресурсов, используемых приложением.
        /// </summary>
        /// <param name="disposing">Если истинно, освободить управляемые ресурсы; в противном случае освобождаются только неуправляемые ресурсы.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region InitializeComponent

        /// <summary>
        /// The replace button is wired to m_tsbEdit_Click, and the list view's mouse, selection,
        /// column and key events go to the handlers above. Layout, texts and images come from the
        /// form's resource file.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FogSelectionManagerDialog));
            this.toolStripControls = new System.Windows.Forms.ToolStrip();
            this.m_tsbSaveSelection = new System.Windows.Forms.ToolStripButton();
            this.m_tsbAdd = new System.Windows.Forms.ToolStripButton();
            this.m_tsbReplace = new System.Windows.Forms.ToolStripButton();
            this.m_tsbDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_tsbWriteSelectionID = new System.Windows.Forms.ToolStripButton();
            this.m_tsbClearAllFeatures = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.m_tsbApply = new System.Windows.Forms.ToolStripButton();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.m_ttDescription = new System.Windows.Forms.ToolTip(this.components);
            this.m_lvSelections = new System.Windows.Forms.ListView();
            this.m_columnID = new System.Windows.Forms.ColumnHeader();
            this.m_columnName = new System.Windows.Forms.ColumnHeader();
            this.m_columnDescription = new System.Windows.Forms.ColumnHeader();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.toolStripControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripControls
            // 
            this.toolStripControls.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripControls.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_tsbSaveSelection,
            this.m_tsbAdd,
            this.m_tsbReplace,
            this.m_tsbDelete,
            this.toolStripSeparator1,
            this.m_tsbWriteSelectionID,
            this.m_tsbClearAllFeatures,
            this.toolStripSeparator2,
            this.m_tsbApply});
            this.toolStripControls.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            resources.ApplyResources(this.toolStripControls, "toolStripControls");
            this.toolStripControls.Name = "toolStripControls";
            this.toolStripControls.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            // 
            // m_tsbSaveSelection
            // 
            this.m_tsbSaveSelection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.m_tsbSaveSelection, "m_tsbSaveSelection");
            this.m_tsbSaveSelection.Name = "m_tsbSaveSelection";
            this.m_tsbSaveSelection.Click += new System.EventHandler(this.m_tsbSaveSelection_Click);
            // 
            // m_tsbAdd
            // 
            this.m_tsbAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.m_tsbAdd, "m_tsbAdd");
            this.m_tsbAdd.Name = "m_tsbAdd";
            this.m_tsbAdd.Click += new System.EventHandler(this.m_tsbAdd_Click);
            // 
            // m_tsbReplace
            // 
            this.m_tsbReplace.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.m_tsbReplace, "m_tsbReplace");
            this.m_tsbReplace.Name = "m_tsbReplace";
            this.m_tsbReplace.Click += new System.EventHandler(this.m_tsbEdit_Click);
            // 
            // m_tsbDelete
            // 
            this.m_tsbDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.m_tsbDelete, "m_tsbDelete");
            this.m_tsbDelete.Name = "m_tsbDelete";
            this.m_tsbDelete.Click += new System.EventHandler(this.m_tsbDelete_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // m_tsbWriteSelectionID
            // 
            this.m_tsbWriteSelectionID.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.m_tsbWriteSelectionID, "m_tsbWriteSelectionID");
            this.m_tsbWriteSelectionID.Name = "m_tsbWriteSelectionID";
            this.m_tsbWriteSelectionID.Click += new System.EventHandler(this.m_tsbWriteSelectionID_Click);
            // 
            // m_tsbClearAllFeatures
            // 
            this.m_tsbClearAllFeatures.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.m_tsbClearAllFeatures, "m_tsbClearAllFeatures");
            this.m_tsbClearAllFeatures.Name = "m_tsbClearAllFeatures";
            this.m_tsbClearAllFeatures.Click += new System.EventHandler(this.m_tsbClearAllFeatures_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // m_tsbApply
            // 
            this.m_tsbApply.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.m_tsbApply, "m_tsbApply");
            this.m_tsbApply.Name = "m_tsbApply";
            this.m_tsbApply.Click += new System.EventHandler(this.m_tsbApply_Click);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.imageList.Images.SetKeyName(0, "add.bmp");
            this.imageList.Images.SetKeyName(1, "delete.bmp");
            this.imageList.Images.SetKeyName(2, "rename.bmp");
            // 
            // m_ttDescription
            // 
            this.m_ttDescription.Active = false;
            // 
            // m_lvSelections
            // 
            resources.ApplyResources(this.m_lvSelections, "m_lvSelections");
            this.m_lvSelections.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_columnID,
            this.m_columnName,
            this.m_columnDescription});
            this.m_lvSelections.FullRowSelect = true;
            this.m_lvSelections.GridLines = true;
            this.m_lvSelections.HideSelection = false;
            this.m_lvSelections.Name = "m_lvSelections";
            this.m_lvSelections.ShowGroups = false;
            this.m_lvSelections.ShowItemToolTips = true;
            this.m_lvSelections.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_lvSelections.UseCompatibleStateImageBehavior = false;
            this.m_lvSelections.View = System.Windows.Forms.View.Details;
            this.m_lvSelections.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.m_lvSelections_MouseDoubleClick);
            this.m_lvSelections.SelectedIndexChanged += new System.EventHandler(this.m_lvSelections_SelectedIndexChanged);
            this.m_lvSelections.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.m_lvSelections_ColumnClick);
            this.m_lvSelections.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_lvSelections_KeyDown);
            // 
            // m_columnID
            // 
            resources.ApplyResources(this.m_columnID, "m_columnID");
            // 
            // m_columnName
            // 
            resources.ApplyResources(this.m_columnName, "m_columnName");
            // 
            // m_columnDescription
            // 
            resources.ApplyResources(this.m_columnDescription, "m_columnDescription");
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.CausesValidation = false;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // FogSelectionManagerDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.btnCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.m_lvSelections);
            this.Controls.Add(this.toolStripControls);
            this.Name = "FogSelectionManagerDialog";
            this.toolStripControls.ResumeLayout(false);
            this.toolStripControls.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion

        /// <summary>
        /// Orders items by the text of one column using ordinal comparison, and descending order
        /// negates the result. IDs therefore sort as text, so 10 comes before 9. ColumnIndex must
        /// be lower than the item's subitem count; every item built here has three.
        /// </summary>
        private class ListViewItemComparer : IComparer
        {
            public Int32 ColumnIndex { get; set; }

            public SortOrder SortOrder { get; set; }

            public ListViewItemComparer()
            {
                ColumnIndex = 0;
                SortOrder = SortOrder.Ascending;
            }

            /// <summary>
            /// Both arguments are cast to ListViewItem because the list view passes its items.
            /// </summary>
            public Int32 Compare(Object x, Object y)
            {
                Int32 ret = String.CompareOrdinal(
                    ((ListViewItem)x).SubItems[ColumnIndex].Text,
                    ((ListViewItem)y).SubItems[ColumnIndex].Text);

                // Negating the result reverses the order; equal texts stay 0.
                if (SortOrder == SortOrder.Descending)
                {
                    ret *= -1;
                }

                return ret;
            }
        }
    }
}
