/*
 * Shows the project's demand types as one editable row per type and writes the edits back on OK or
 * Apply. Each EpanetDemandTypeRow gets a panel of controls built by AddToList, and every control's
 * Tag points back to its row, so handlers find the row from the sender and set Changed or Deleted
 * on it. Sorting reorders only the panels, not the row list. Saving goes to the catchment engine
 * when autoLoadSave is true; otherwise the OnSaveData event is raised and the caller reads
 * DemandTypeRows.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.Catchment;

namespace FOG.Project.FOG4Epanet
{
    internal partial class FOGEpanetDemandTypesForm : StandardApplicationDialog
    {
        #region Private fields

        /// <summary>
        /// Backing list for DemandTypeRows. Deleted rows that were already saved stay in it with
        /// Deleted set; only unsaved rows are removed.
        /// </summary>
        private IList<EpanetDemandTypeRow> m_demandTypeRows;
        private bool m_autoLoadSave = true;
        private ICalveNia m_project;
        private bool m_useEditOperation = true;
        private ApplicationContext m_appContext;
        /// <summary>
        /// Set by every Save call, even when no row changed, and exposed through HasChanges.
        /// </summary>
        private bool m_hasChanges;

        /// <summary>
        /// Rows whose ID matches one of these, ignoring case, get a read-only group text box,
        /// read-only ID and comment, and no visible delete button.
        /// </summary>
        private readonly string[] m_defaultDemandTypes =
        {
            "Population", "Industry", "Meter", "Unaccounted", "Leak", "New demand"
        };

        #endregion

        #region Constructors

        /// <summary>
        /// Only builds the designer controls. m_project and m_appContext stay null, so assigning a
        /// non-empty DemandTypeRows afterwards fails in AddToList, which reads both.
        /// </summary>
        public FOGEpanetDemandTypesForm()
        {
            InitializeComponent();
        }

        public FOGEpanetDemandTypesForm(ICalveNia project) : this(project, true, true)
        {
        }

        public FOGEpanetDemandTypesForm(ICalveNia project, bool autoLoadSave)
            : this(project, autoLoadSave, true)
        {
        }

        /// <summary>
        /// m_appContext must be set before DemandTypeRows is assigned, because the setter calls
        /// UpdateList and AddToList asks it whether the workspace is editable.
        /// </summary>
        public FOGEpanetDemandTypesForm(ICalveNia project, bool autoLoadSave, bool useEditOperation)
            : this()
        {
            m_project = project;
            m_autoLoadSave = autoLoadSave;
            m_useEditOperation = useEditOperation;

            m_appContext = new ApplicationContext(m_project.Structure.Application);
            // OK, Apply and both add buttons are enabled only while the workspace is in edit
            // state. Cancel always stays usable.
            bttApply.Enabled = bttOK.Enabled = bttAddUserDemandType.Enabled = bttAddDistributedDemandType.Enabled =
                m_appContext.IsWorkspaceInEditState(m_project.Structure.Workspace);

            if (autoLoadSave)
                DemandTypeRows = ((EpanetCatchmentEngine) m_project.Structure.Catchment).LoadDemandTypeRows();

            bttAddUserDemandType.Click += OnAddDemandTypeClick;
            bttAddDistributedDemandType.Click += OnAddDemandTypeClick;

            BindToSortingButtonsClickEvent();
        }

        /// <summary>
        /// Button 1 of each pair sorts ascending and button 2 sorts descending. Each click builds a
        /// new comparer, so nothing about the last sort is remembered.
        /// </summary>
        private void BindToSortingButtonsClickEvent()
        {
            StringComparer comparer = StringComparer.CurrentCultureIgnoreCase;

            // Groups are compared by their enum names as text, so the order is alphabetical by
            // name, not by numeric value.
            bttSortDemandGroup1.Click += (sender, e) => Sort(new DemandTypeRowComparer(SortOrder.Ascending, (x, y) => comparer.Compare(x.DemandGroup.ToString(), y.DemandGroup.ToString())));
            bttSortDemandGroup2.Click += (sender, e) => Sort(new DemandTypeRowComparer(SortOrder.Descending, (x, y) => comparer.Compare(x.DemandGroup.ToString(), y.DemandGroup.ToString())));
            bttSortDemandTypeName1.Click += (sender, e) => Sort(new DemandTypeRowComparer(SortOrder.Ascending, (x, y) => comparer.Compare(x.DemandTypeID, y.DemandTypeID)));
            bttSortDemandTypeName2.Click += (sender, e) => Sort(new DemandTypeRowComparer(SortOrder.Descending, (x, y) => comparer.Compare(x.DemandTypeID, y.DemandTypeID)));
            bttComment1.Click += (sender, e) => Sort(new DemandTypeRowComparer(SortOrder.Ascending, (x, y) => comparer.Compare(x.Comment, y.Comment)));
            bttComment2.Click += (sender, e) => Sort(new DemandTypeRowComparer(SortOrder.Descending, (x, y) => comparer.Compare(x.Comment, y.Comment)));
        }

        public bool HasChanges
        {
            get { return m_hasChanges; }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Disposes nothing; it drops all row panels and rebuilds one per row, in list order,
        /// including rows flagged Deleted.
        /// </summary>
        private void UpdateList()
        {
            pnRows.Controls.Clear();
            if (m_demandTypeRows != null)
            {
                foreach (var demandTypeRow in m_demandTypeRows)
                    AddToList(demandTypeRow);
            }
        }

        /// <summary>
        /// Builds one fixed-height row. With the sizes below, the delete button spans x 0–21, the
        /// group control starts at 27, the ID box at 27+121+6=154, and the comment box at
        /// 154+151+6=311.
        /// </summary>
        private void AddToList(EpanetDemandTypeRow demandTypeRow)
        {
            // Edit state is read again for each row, so rows added later reflect the workspace
            // state at that moment.
            bool edit = m_appContext.IsWorkspaceInEditState(m_project.Structure.Workspace);
            bool isDefault = Array.Exists(m_defaultDemandTypes,
                demandType => string.Equals(demandType, demandTypeRow.DemandTypeID, StringComparison.CurrentCultureIgnoreCase));

            Button bttDelete = new Button();
            bttDelete.Location = new System.Drawing.Point(0, 0);
            bttDelete.Size = new System.Drawing.Size(21, 21);
            bttDelete.ImageList = imageList1;
            bttDelete.ImageIndex = 5;
            bttDelete.Visible = !isDefault;
            bttDelete.Enabled = edit;

            ComboBox cmbGroup = null;
            TextBox txtDemandGroup = null;

            if (isDefault)
            {
                txtDemandGroup = new TextBox
                                     {
                                         Location = new System.Drawing.Point(bttDelete.Left + bttDelete.Width + 6, 1),
                                         Size = new System.Drawing.Size(121, 21)
                                     };

                if (demandTypeRow.DemandGroup == EpanetDemandGroup.Allocated)
                    txtDemandGroup.Text = "Allocated";
                else if (demandTypeRow.DemandGroup == EpanetDemandGroup.User)
                    txtDemandGroup.Text = "User";
                else if (demandTypeRow.DemandGroup == EpanetDemandGroup.Distributed)
                    txtDemandGroup.Text = "Distributed";
                txtDemandGroup.ReadOnly = true;
            }
            else
            {
                cmbGroup = new ComboBox
                               {
                                   Location = new System.Drawing.Point(bttDelete.Left + bttDelete.Width + 6, 0),
                                   Size = new System.Drawing.Size(121, 21),
                                   DropDownStyle = ComboBoxStyle.DropDownList
                               };

                cmbGroup.Items.AddRange(new object[] {"User", "Distributed"});

                // The combo index is the enum value minus 2, and OnDemandTypeGroupChanged adds 2
                // back, so the item order "User", "Distributed" must follow those two enum values.
                // Any other group falls back to index 0.
                if (demandTypeRow.DemandGroup == EpanetDemandGroup.User || demandTypeRow.DemandGroup == EpanetDemandGroup.Distributed)
                    cmbGroup.SelectedIndex = (short)demandTypeRow.DemandGroup - 2;
                else
                    cmbGroup.SelectedIndex = 0;

                // SelectedIndex is set before the handler is attached further down, so the initial
                // selection does not mark the row Changed.
                cmbGroup.Enabled = false;
            }

            // Whichever group control was created is used to place the ID box and to be added to
            // the panel.
            Control controlForPlaceDemandTypeIDTextBox = txtDemandGroup ?? (Control) cmbGroup;
            TextBox txtDemandTypeID = new TextBox
                                       {
                                           Location = new System.Drawing.Point(controlForPlaceDemandTypeIDTextBox.Left + controlForPlaceDemandTypeIDTextBox.Width + 6, 1),
                                           Size = new System.Drawing.Size(151, 20),
                                           Text = demandTypeRow.DemandTypeID ?? String.Empty,
                                           ReadOnly = isDefault || !edit
                                       };

            TextBox txtComment = new TextBox
                                      {
                                          Location = new System.Drawing.Point(txtDemandTypeID.Left + txtDemandTypeID.Width + 6, 1),
                                          Size = new System.Drawing.Size(280, 20),
                                          Text = demandTypeRow.Comment ?? String.Empty,
                                          ReadOnly = isDefault || !edit
                                      };

            demandTypeRow.SetControl("bttDemandTypeDelete", bttDelete);
            demandTypeRow.SetControl("cmbDemandTypeGroup", cmbGroup);
            demandTypeRow.SetControl("txtDemandTypeGroup", cmbGroup);
            demandTypeRow.SetControl("ctrlDemandTypeGroup", cmbGroup);
            demandTypeRow.SetControl("txtDemandTypeID", txtDemandTypeID);
            demandTypeRow.SetControl("txtDemandTypeComment", txtComment);

            // Every handler reads the row back from Tag, and Sort matches panels to rows through
            // pnRow's Tag.
            bttDelete.Tag = demandTypeRow;
            controlForPlaceDemandTypeIDTextBox.Tag = demandTypeRow;
            txtDemandTypeID.Tag = demandTypeRow;
            txtComment.Tag = demandTypeRow;

            bttDelete.Click += OnDemandTypeDeleteClick;
            if (cmbGroup != null)
                cmbGroup.SelectedIndexChanged += OnDemandTypeGroupChanged;
            txtDemandTypeID.Validating += txtDemandTypeID_Validating;
            txtDemandTypeID.Validated += txtDemandTypeID_Validated;
            txtComment.TextChanged += OnDemandTypeCommentChanged;

            Panel pnRow = new Panel();
            demandTypeRow.SetControl("pnRow", pnRow);
            pnRow.Tag = demandTypeRow;
            // Width follows pnRows at creation, and the anchor keeps the row stretching when the
            // form is resized.
            pnRow.Size = new System.Drawing.Size(pnRows.Width - 30, 21);
            pnRow.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            pnRow.Controls.Add(bttDelete);
            pnRow.Controls.Add(controlForPlaceDemandTypeIDTextBox);
            pnRow.Controls.Add(txtDemandTypeID);
            pnRow.Controls.Add(txtComment);
            pnRows.Controls.Add(pnRow);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Assigning a list rebuilds every row's controls at once.
        /// </summary>
        public IList<EpanetDemandTypeRow> DemandTypeRows
        {
            get { return m_demandTypeRows; }
            set
            {
                m_demandTypeRows = value;
                UpdateList();
            }
        }

        #endregion

        #region Event Handlers

        public event EventHandler OnSaveData;

        /// <summary>
        /// The new ID is one more than the largest numeric suffix among IDs of the form
        /// "DemandType_n", starting at 1. For DemandType_2, DemandType_7 and DemandType_x the new
        /// ID is DemandType_8. Rows flagged Deleted still count, so a deleted suffix is not reused
        /// while it stays in the list.
        /// </summary>
        private void OnAddDemandTypeClick(object sender, EventArgs e)
        {
            int indexIfs = 1;

            if (m_demandTypeRows != null)
            {
                List<int> idIndexes = new List<int>();
                foreach (var demandTypeRow in m_demandTypeRows)
                {
                    if (demandTypeRow.DemandTypeID != null && demandTypeRow.DemandTypeID.StartsWith("DemandType_"))
                    {
                        string sInd = demandTypeRow.DemandTypeID.Substring("DemandType_".Length);
                        int ind;
                        if (int.TryParse(sInd, out ind))
                            idIndexes.Add(ind);
                    }
                }

                foreach (var idIndex in idIndexes)
                    if (indexIfs <= idIndex)
                        indexIfs = idIndex + 1;
            }

            var newDemandTypeRow = new EpanetDemandTypeRow();
            newDemandTypeRow.DemandTypeID = "DemandType_" + indexIfs;
            // The clicked button picks the group; the distributed button gives Distributed and the
            // user button gives User.
            newDemandTypeRow.DemandGroup = (sender == bttAddDistributedDemandType) ? EpanetDemandGroup.Distributed : EpanetDemandGroup.User;
            newDemandTypeRow.Comment = String.Empty;
            // Needs DemandTypeRows to have been assigned; the row is appended to the list and its
            // panel to the end of pnRows, which is then scrolled into view.
            m_demandTypeRows.Add(newDemandTypeRow);
            AddToList(newDemandTypeRow);
            if (pnRows.Controls.Count > 0)
                pnRows.ScrollControlIntoView(pnRows.Controls[pnRows.Controls.Count - 1]);
        }

        /// <summary>
        /// Stable-sorts a copy, so m_demandTypeRows keeps its order. Equal keys keep their order
        /// from the list, not from the current display, so ties can move when sorting again by
        /// another column.
        /// </summary>
        private void Sort(DemandTypeRowComparer comparer)
        {
            if (null == m_demandTypeRows || 0 == m_demandTypeRows.Count || null == comparer)
                return;

            var sortedList = new List<EpanetDemandTypeRow>(m_demandTypeRows);
            CommonUtils.StableSortInPlace(sortedList, comparer);
            Dictionary<EpanetDemandTypeRow, Control> lstControls = new Dictionary<EpanetDemandTypeRow, Control>();
            // Only the row panels sit directly in pnRows and carry a row Tag. Rows whose panels
            // were removed by delete have no entry and are skipped below.
            foreach (Control control in pnRows.Controls)
            {
                if (control.Tag is EpanetDemandTypeRow)
                    lstControls.Add((EpanetDemandTypeRow) control.Tag, control);
            }

            pnRows.Controls.Clear();

            Control controlToAdd;
            foreach (var value in sortedList)
            {
                if (lstControls.TryGetValue(value, out controlToAdd))
                    pnRows.Controls.Add(controlToAdd);
            }
        }

        /// <summary>
        /// Saved rows keep their place in the list with Deleted set, while unsaved rows (OID -1)
        /// are dropped from it. In both cases the panel is removed and disposed.
        /// </summary>
        private void OnDemandTypeDeleteClick(object sender, EventArgs e)
        {
            Button button = (Button) sender;
            EpanetDemandTypeRow demandTypeRow = (EpanetDemandTypeRow) button.Tag;
            demandTypeRow.Deleted = true;
            if (demandTypeRow.OID == -1)  // new record (non saved) - just remove from list
                m_demandTypeRows.Remove(demandTypeRow);
            Control pnRow = demandTypeRow.Controls["pnRow"];
            pnRows.Controls.Remove(pnRow);
            pnRow.Dispose();
        }

        private void OnDemandTypeGroupChanged(object sender, EventArgs e)
        {
            ComboBox cmbGroup = (ComboBox) sender;
            EpanetDemandTypeRow demandTypeRow = (EpanetDemandTypeRow) cmbGroup.Tag;
            // Reverses the index mapping from AddToList: index 0 becomes enum value 2 and index 1
            // becomes value 3. A value that does not convert gives the enum default.
            demandTypeRow.DemandGroup = FogValuesConverter.ToEnum<EpanetDemandGroup>(cmbGroup.SelectedIndex + 2, default(EpanetDemandGroup));
            demandTypeRow.Changed = true;
        }

        /// <summary>
        /// Runs only when Validating did not cancel; it stores the box's text as typed.
        /// </summary>
        private void txtDemandTypeID_Validated(object sender, EventArgs e)
        {
            TextBox txtDemandTypeID = (TextBox) sender;
            EpanetDemandTypeRow demandTypeRow = (EpanetDemandTypeRow) txtDemandTypeID.Tag;
            demandTypeRow.DemandTypeID = txtDemandTypeID.Text;
            demandTypeRow.Changed = true;
        }

        /// <summary>
        /// An empty or whitespace-only ID, or one that equals another non-deleted row's ID ignoring
        /// case, is rejected. The text is selected and focus stays in the box. Cancel has
        /// CausesValidation off, so it can still be clicked.
        /// </summary>
        private void txtDemandTypeID_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            TextBox txtDemandTypeID = (TextBox) sender;
            string newDemandTypeID = txtDemandTypeID.Text.Trim();

            if (newDemandTypeID.Length == 0)
            {
                CommonUtils.ShowErrorMessage(this, Properties.Resources.ERROR_DEMAND_TYPE_ID_CANNOT_BE_EMPTY);
                txtDemandTypeID.SelectAll();
                e.Cancel = true;
                return;
            }

            EpanetDemandTypeRow source = (EpanetDemandTypeRow) txtDemandTypeID.Tag;
            // An unchanged ID is accepted without the duplicate scan, which would otherwise be
            // skipped anyway because a row is not compared with itself.
            if (source.DemandTypeID == newDemandTypeID)
                return;

            foreach (EpanetDemandTypeRow target in m_demandTypeRows)
            {
                if (source != target && !target.Deleted &&
                    String.Equals(target.DemandTypeID, newDemandTypeID, StringComparison.CurrentCultureIgnoreCase))
                {
                    CommonUtils.ShowErrorMessage(this, Properties.Resources.ERROR_THE_SAME_ID_ALREADY_EXISTS);
                    txtDemandTypeID.SelectAll();
                    e.Cancel = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Fires on every keystroke, so any edit marks the row Changed, even one that restores the
        /// old text.
        /// </summary>
        private void OnDemandTypeCommentChanged(object sender, EventArgs e)
        {
            TextBox txtComment = (TextBox) sender;
            EpanetDemandTypeRow demandTypeRow = (EpanetDemandTypeRow) txtComment.Tag;
            demandTypeRow.Comment = txtComment.Text;
            demandTypeRow.Changed = true;
        }

        /// <summary>
        /// With autoLoadSave the engine saves the rows and m_useEditOperation is passed on.
        /// Otherwise the OnSaveData subscriber does the saving, and with no subscriber nothing is
        /// written.
        /// </summary>
        private void Save()
        {
            m_hasChanges = true;

            if (m_autoLoadSave)
                ((EpanetCatchmentEngine)m_project.Structure.Catchment).SaveDemandTypeRows(DemandTypeRows, m_useEditOperation);
            else if (OnSaveData != null)
                OnSaveData(this, EventArgs.Empty);
        }

        /// <summary>
        /// Escape closes as Cancel here directly, so the form's CancelButton is not needed for it.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
                Close();
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// The save happens after the form has closed and only for OK, so Apply then OK saves
        /// twice, and Cancel or Escape discards unapplied edits.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);

            if (DialogResult == DialogResult.OK)
                Save();
        }

        /// <summary>
        /// Closing with OK makes OnFormClosed call Save.
        /// </summary>
        private void bttOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void bttApply_Click(object sender, EventArgs e)
        {
            Save();
        }

        private void bttCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #endregion

        private class DemandTypeRowComparer : Comparer<EpanetDemandTypeRow>
        {
            private readonly Comparison<EpanetDemandTypeRow> m_comparison;

            public DemandTypeRowComparer(SortOrder sortOrder, Comparison<EpanetDemandTypeRow> comparison)
            {
                if (null == comparison)
                    throw new ArgumentNullException("comparison");

                this.SortOrder = sortOrder;
                m_comparison = comparison;
            }

            public SortOrder SortOrder
            {
                get;
                private set;
            }

            /// <summary>
            /// Descending negates the comparison result; any other SortOrder value returns 0, which
            /// keeps the list order under the stable sort.
            /// </summary>
            public override int Compare(EpanetDemandTypeRow x, EpanetDemandTypeRow y)
            {
                int result = m_comparison(x, y);
                switch (SortOrder)
                {
                    case SortOrder.Ascending:
                        return result;
                    case SortOrder.Descending:
                        return -result;
                    default:
                        return 0;
                }
            }
        }
    }
}
