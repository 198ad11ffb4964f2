/*
 * Shows one editable row per demand zone and sums their total demands, times a global multiplier,
 * into two read-only totals. OnLoad calls LoadData, which recalculates the catchment engine, loads
 * the zone rows into DemandZoneRows (rebuilding the row panels) and reads the multiplier from the
 * simulation table. Each EpanetDemandZoneRow and its controls point at each other, through the
 * controls' Tag and the row's keyed control map, so handlers go from sender to data and back.
 * Edits change the row objects and call Calculate. Apply, or closing with OK, runs SaveData, which
 * writes rows and multiplier in one workspace edit operation and then raises OnSaveData.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Project.FOG4Epanet.Properties;

using FOG.Common;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.Catchment;

#endregion

namespace FOG.Project.FOG4Epanet
{
    #region Forms

    /// <summary>
    /// Internal dialog built on StandardApplicationDialog; only the project constructor sets
    /// m_project and m_appContext, which LoadData, SaveData and the row builder all dereference.
    /// </summary>
    internal class FOGEpanetTotalDemandForm : 
        StandardApplicationDialog
    {
        #region Private constants

        /// <summary>
        /// Minimum horizontal pixels that CalculateXPositionByLabel keeps between a row control and
        /// the control to its left.
        /// </summary>
        private const int MIN_CONTROL_GAP = 3;
        /// <summary>
        /// Pixels kept free between the adjusted-demand box and the right edge of its row panel;
        /// AddToList narrows that box to keep them.
        /// </summary>
        private const int MIN_CONTROL_TO_END_GAP = 7;

        #endregion //Private constants

        #region Private variables

        private IList<EpanetDemandZoneRow> m_demandZoneRows;
        private ICalveNia m_project;
        private ApplicationContext m_appContext;
        /// <summary>
        /// Set when SaveData starts and put back to its old value if the save throws, so it ends
        /// true only after a commit.
        /// </summary>
        private bool m_hasChanges;
        /// <summary>
        /// Re-entrancy guard for Calculate, which writes adjusted-demand controls whose TextChanged
        /// handler calls Calculate again.
        /// </summary>
        private bool m_calculating;
        /// <summary>
        /// OID of the simulation row whose multiplier is shown; stays -1 if LoadData reads no row,
        /// and SaveData then filters on OID -1.
        /// </summary>
        private int m_simulationOid = -1;

        #endregion //Private variables

        #region Public events

        /// <summary>
        /// Raised only after SaveData has committed its edit operation.
        /// </summary>
        public event EventHandler OnSaveData;

        #endregion //Public events

        #region Constructors

        public FOGEpanetTotalDemandForm()
        {
            InitializeComponent();
        }

        public FOGEpanetTotalDemandForm(ICalveNia project) : this()
        {
            m_project = project;
            m_appContext = new ApplicationContext(m_project.Structure.Application);

            // Chained assignment: OK and Apply are enabled only while the workspace is in edit
            // state, and the multiplier is read-only exactly when they are disabled.
            nmGlobalDemandMultiplier.ReadOnly =
                !(bttApply.Enabled =
                bttOK.Enabled = m_appContext.IsWorkspaceInEditState(m_project.Structure.Workspace));

            // Both totals use DecimalPrecision, two decimals.
            nmDemand.Precision = DecimalPrecision;
            nmTotalDemand.Precision = DecimalPrecision;
        }

        #endregion //Constructors

        #region Public properties

        /// <summary>
        /// True once any save has committed, whether or not values differed.
        /// </summary>
        public bool HasChanges
        {
            get { return m_hasChanges; }
        }

        #endregion //Public properties

        #region Event handling methods

        /// <summary>
        /// The catchment calculation runs before the rows are loaded; assigning DemandZoneRows then
        /// clears and rebuilds the row panels.
        /// </summary>
        private void LoadData()
        {
            m_project.Structure.Catchment.Calculate();
            
            DemandZoneRows = ((EpanetCatchmentEngine) m_project.Structure.Catchment).LoadDemandZoneRows();

            // Multiplier used when the simulation table yields no rows.
            double val = 1.0;
            var element = m_project.Structure[EpanetStructureConstants.Simulation.ELEMENT_NAME];
            int index = element.Fields.FindESRIIndex(EpanetStructureConstants.Simulation.DEMAND_MULTIPLIER);
            // No filter, so every row is visited; each one overwrites val and m_simulationOid, and
            // the last row read wins.
            using (FOGCursor resultCursor = FOGCursor.MakeSearchCursor(element.ESRITable, null, true))
            {
                foreach (IRow row in resultCursor.Rows)
                {
                    val = Convert.ToDouble(GdbUtils.GetRowValue(row, index));
                    m_simulationOid = row.OID;
                }
            }
            // The totals are computed only by Calculate, reached from the TextChanged handlers of
            // the multiplier and of the row controls.
            GlobalDemandMultiplier = val;
        }

        private void SaveData()
        {
            // Kept so the flag can be restored if anything below throws.
            bool hadChanges = m_hasChanges;
            m_hasChanges = true;
            
            FogWorkspaceEditingOperation edit = null;
            try
            {
                 // All writes below share this edit operation; the catch aborts it, so a failure
                 // leaves none of them applied.
                 edit= FogWorkspaceEditingOperation.Create(m_project.Structure.Workspace);

                edit.StartEditing();

                // The catchments element is refreshed once if any row is marked deleted; break
                // stops after the first such row.
                foreach (EpanetDemandZoneRow zone in DemandZoneRows)
                {
                    if(zone.Deleted)
                    {
                        m_project.Structure[StructureConstants.Catchments.ELEMENT_NAME].Refresh();
                        break;
                    }
                }

                ((EpanetCatchmentEngine) m_project.Structure.Catchment).SaveDemandZoneRows(DemandZoneRows, false);

                // Writes the multiplier back to the single simulation row found by LoadData.
                var element = m_project.Structure[EpanetStructureConstants.Simulation.ELEMENT_NAME];
                int demandMultiplierIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.Simulation.DEMAND_MULTIPLIER);
                IQueryFilter qf = GdbUtils.CreateQueryFilter(string.Empty, string.Format("{0}={1}", element.Fields.OIDFieldName, m_simulationOid));
                using (FOGCursor resultCursor = FOGCursor.MakeUpdateCursor(element.ESRITable, qf))
                {
                    // If no row matches m_simulationOid, nothing is written and the save still
                    // commits.
                    if (resultCursor.GetNext())
                    {
                        GdbUtils.SetRowValue(resultCursor.CurrentRow, demandMultiplierIndex, nmGlobalDemandMultiplier.DoubleValue);
                        resultCursor.UpdateCurrent();
                    }
                }
                // The query filter is released after the cursor's using block has closed.
                CommonUtils.ReleaseComObject(qf);
                qf = null;

                // Commits the edit operation, passing the resource message.
                edit.StopEditing(Resources.MESSAGE_CATCHMENT_CHANGING_DEMAND_TYPES);

                if (OnSaveData != null)
                {
                    OnSaveData(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                // On failure the flag is restored, the edit aborted and the message shown; the
                // exception is not rethrown.
                m_hasChanges = hadChanges;
                if (edit != null)
                {
                    edit.AbortEditing();
                }
                m_appContext.ShowErrorMessage(ex.Message);
            }
        }

        /// <summary>
        /// Removes all row panels and builds one panel per row, in list order; with a null list the
        /// panel stays empty.
        /// </summary>
        private void UpdateList()
        {
            pnCatchments.Controls.Clear();

            if(m_demandZoneRows != null)
            {
                foreach (EpanetDemandZoneRow row in m_demandZoneRows)
                {
                    AddToList(row);
                }
            }
        }

        /// <summary>
        /// Builds one row panel: controls are centred under their header labels, left to right, and
        /// each is pushed at least MIN_CONTROL_GAP past its left neighbour.
        /// </summary>
        private void AddToList(EpanetDemandZoneRow demandZoneRow)
        {
            // Rows with this ID get a hidden delete button, a read-only ID and neither delete nor
            // validation handler, so they can be neither removed nor renamed here.
            bool fromCatch = demandZoneRow.CatchmentID == "MainD";
            bool canWrite = m_appContext.IsWorkspaceInEditState(m_project.Structure.Workspace);

            var bttDemandZoneDelete = new Button {
                Location = new Point(0, 0), 
                Size = new Size(21, 21),
                ImageList = imageList1,
                ImageIndex = 5,
                Visible = !fromCatch,
                Enabled = canWrite
            };

            var txtDemandZoneID = new TextBox {
                Size = new Size(145, 20)
            };
            // Positioned relative to the header label and the delete button, even when that button
            // is hidden.
            txtDemandZoneID.Location = new Point(CalculateXPositionByLabel(
                txtDemandZoneID, lblZoneName, bttDemandZoneDelete, pnCatchments), 0);

            if(demandZoneRow.CatchmentID != null)
            {
                txtDemandZoneID.Text = demandZoneRow.CatchmentID;
            }

            txtDemandZoneID.ReadOnly = fromCatch || !canWrite;

            var bttDemandZoneEdit = new Button {
                Location = new Point(txtDemandZoneID.Left + txtDemandZoneID.Width + 4, 1),
                Size = new Size(21, 21),
                ImageList = imageList1,
                ImageIndex = 1,
                UseVisualStyleBackColor = true
            };

            var bttDemandZoneFind = new Button {
                Location = new Point(bttDemandZoneEdit.Left + bttDemandZoneEdit.Width + 4, 1),
                Size = new Size(21, 21),
                ImageList = imageList1,
                ImageIndex = 0,
                UseVisualStyleBackColor = true
            };

            var nmNominalDemand = new FogNumericControl {
                Size = new Size(75, 20)
            };
            nmNominalDemand.Location = new Point(
                CalculateXPositionByLabel(nmNominalDemand, lblNominalDemand, bttDemandZoneFind, pnCatchments), 0);
            // Always read-only; it shows allocated-and-user demand plus distributed demand.
            nmNominalDemand.ReadOnly = true;
            nmNominalDemand.DataType = FogNumericControl.NumericType.Double;
            nmNominalDemand.Precision = DecimalPrecision;

            var nmZoneCoefficient = new FogNumericControl {
                Size = new Size(75, 20)
            };
            nmZoneCoefficient.Location = new Point(CalculateXPositionByLabel(nmZoneCoefficient, 
                lblZoneCoeff, nmNominalDemand, pnCatchments), 0);
            // Coefficient and adjusted demand are opposite: with UseCalculatedTotalDemand only the
            // coefficient is editable, otherwise only the adjusted demand; without edit state both
            // are read-only.
            nmZoneCoefficient.ReadOnly = !demandZoneRow.UseCalculatedTotalDemand || !canWrite;
            nmZoneCoefficient.DataType = FogNumericControl.NumericType.Double;

            var nmAdjustedDemand = new FogNumericControl {
                Size = new Size(75, 20)
            };
            nmAdjustedDemand.Location = new Point(CalculateXPositionByLabel(nmAdjustedDemand, 
                lblAdjustedDemand, nmZoneCoefficient, pnCatchments), 0);
            nmAdjustedDemand.ReadOnly = demandZoneRow.UseCalculatedTotalDemand || !canWrite;
            nmAdjustedDemand.DataType = FogNumericControl.NumericType.Double;
            nmAdjustedDemand.Precision = DecimalPrecision;

            // Each control's Tag points to its row, so the shared handlers find the data from the
            // sender.
            bttDemandZoneDelete.Tag = demandZoneRow;
            txtDemandZoneID.Tag = demandZoneRow;
            bttDemandZoneEdit.Tag = demandZoneRow;
            bttDemandZoneFind.Tag = demandZoneRow;
            nmNominalDemand.Tag = demandZoneRow;
            nmZoneCoefficient.Tag = demandZoneRow;
            nmAdjustedDemand.Tag = demandZoneRow;

            // These keys are how Calculate, the edit handler and the delete handler later fetch
            // controls through row.Controls or GetControl; renaming one breaks those lookups.
            demandZoneRow.SetControl("bttDemandZoneDelete", bttDemandZoneDelete);
            demandZoneRow.SetControl("txtDemandZoneID", txtDemandZoneID);
            demandZoneRow.SetControl("bttDemandZoneEdit", bttDemandZoneEdit);
            demandZoneRow.SetControl("bttDemandZoneFind", bttDemandZoneFind);
            demandZoneRow.SetControl("nmNominalDemand", nmNominalDemand);
            demandZoneRow.SetControl("nmZoneCoefficient", nmZoneCoefficient);
            demandZoneRow.SetControl("nmAdjustedDemand", nmAdjustedDemand);
                
            
            txtDemandZoneID.Text = demandZoneRow.CatchmentID;
            // Nominal demand is the sum of allocated-and-user demand and distributed demand.
            nmNominalDemand.Value = demandZoneRow.SumAllocatedAndUserDemand + demandZoneRow.SumDistributedDemand;
            nmZoneCoefficient.Value = demandZoneRow.DemandZoneCoefficient;
            nmAdjustedDemand.Value = demandZoneRow.TotalDemand;

            // Handlers are attached only after the initial values are assigned, so building the
            // row does not mark it changed or start a calculation.
            if(!fromCatch)
            {
                bttDemandZoneDelete.Click += OnDemandZoneDeleteClick;
                txtDemandZoneID.Validating += OnDemandZoneIdValidating;
            }
            bttDemandZoneEdit.Click += OnDemandZoneEditClick;
            bttDemandZoneFind.Click += OnDemandZoneFindClick;

            nmZoneCoefficient.TextChanged += OnZoneCoefficientChanged;
            nmAdjustedDemand.TextChanged += OnAdjustedDemandChanged;

            var pnRow = new Panel();
            // The row panel is also registered, so the delete handler can remove the whole row.
            demandZoneRow.SetControl("pnRow", pnRow);

            pnRow.Tag = demandZoneRow;
            // Anchored left and right, 30 pixels narrower than the list panel.
            pnRow.Size = new Size(pnCatchments.Width - 30, 21);
            pnRow.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            pnRow.Controls.Add(bttDemandZoneDelete);
            pnRow.Controls.Add(txtDemandZoneID);
            pnRow.Controls.Add(bttDemandZoneEdit);
            pnRow.Controls.Add(bttDemandZoneFind);
            pnRow.Controls.Add(nmNominalDemand);
            pnRow.Controls.Add(nmZoneCoefficient);
            pnRow.Controls.Add(nmAdjustedDemand);
            
            // Example: panel width 500 and adjusted box Right 510 give dist = 500 - 517 = -17, so
            // a 75-pixel box shrinks to 58.
            int dist = pnRow.Width - (nmAdjustedDemand.Right + MIN_CONTROL_TO_END_GAP);
            if (dist < 0)
            {
                nmAdjustedDemand.Size = new Size(nmAdjustedDemand.Size.Width + dist, 
                    nmAdjustedDemand.Size.Height);
            }

            pnCatchments.Controls.Add(pnRow);
        }

        /// <summary>
        /// Assigning a list rebuilds all row panels from it.
        /// </summary>
        public IList<EpanetDemandZoneRow> DemandZoneRows
        {
            get { return m_demandZoneRows; }
            set
            {
                m_demandZoneRows = value;
                UpdateList();
            }
        }

        /// <summary>
        /// Reads and writes the multiplier control directly; no separate field stores it.
        /// </summary>
        public double GlobalDemandMultiplier
        {
            get { return nmGlobalDemandMultiplier.DoubleValue; }
            set { nmGlobalDemandMultiplier.Value = value; }
        }

        /// <summary>
        /// Walks the list panel's children; only row panels carry a Tag. Example: coefficient 1.5
        /// with sums 40 + 20 gives an adjusted 90; rows of 90 and 10 give nmDemand 100, and
        /// multiplier 1.2 gives a total of 120.
        /// </summary>
        private void Calculate()
        {
            if(!m_calculating)
            {
                m_calculating = true;

                try
                {
                    double dRes = 0;
                    foreach (Control control in pnCatchments.Controls)
                    {
                        if(control.Tag != null)
                        {
                            EpanetDemandZoneRow row = (EpanetDemandZoneRow) control.Tag;
                            if(row.UseCalculatedTotalDemand)
                            {
                                ((FogNumericControl)row.Controls["nmAdjustedDemand"]).Value =
                                    row.DemandZoneCoefficient *
                                    (row.SumAllocatedAndUserDemand + row.SumDistributedDemand);
                            }
                            // The sum uses row.TotalDemand, not the control, and rows whose total
                            // is NaN add nothing.
                            if(!double.IsNaN(row.TotalDemand))
                            {
                                dRes += row.TotalDemand;    
                            }
                        }
                    }

                    nmDemand.Value = dRes;
                    nmTotalDemand.Value = dRes * nmGlobalDemandMultiplier.DoubleValue;
                }
                catch (Exception)
                {
                    // ignored
                }

                // Exceptions are swallowed above, so the guard is always cleared.
                m_calculating = false;
            }
        }

        private void nmGlobalDemandMultiplier_TextChanged(object sender, EventArgs e)
        {
            Calculate();
        }
        
        /// <summary>
        /// The row stays in m_demandZoneRows marked Deleted, so SaveData still sees it; only its
        /// panel is removed and disposed.
        /// </summary>
        private void OnDemandZoneDeleteClick(object sender, EventArgs e)
        {
            Button button = (Button)sender;
            EpanetDemandZoneRow row = (EpanetDemandZoneRow)button.Tag;
            row.Deleted = true;

            Control ctl = row.GetControl("pnRow");
            pnCatchments.Controls.Remove(ctl);

            ctl.Dispose();
        }

        /// <summary>
        /// Rejects blank IDs and IDs used by another live row, keeping focus on the box via
        /// e.Cancel.
        /// </summary>
        private void OnDemandZoneIdValidating(object sender, CancelEventArgs e)
        {
            TextBox txtBox = (TextBox)sender;
            string newValue = txtBox.Text.Trim();

            if(newValue.Length == 0)
            {
                m_appContext.ShowErrorMessage(Resources.DEMAND_ZONE_ID_CANNOT_BE_EMPTY);
                txtBox.SelectAll();
                e.Cancel = true;
                return;
            }

            EpanetDemandZoneRow row = (EpanetDemandZoneRow)txtBox.Tag;

            // This comparison is case-sensitive, but the duplicate check is case-insensitive under
            // the current culture and skips the row itself and deleted rows; renaming "a" to "A"
            // on the same row therefore passes.
            if (row.CatchmentID != newValue)
            {
                foreach (EpanetDemandZoneRow dzr in m_demandZoneRows)
                {
                    if(!ReferenceEquals(row, dzr) && !dzr.Deleted && 
                        String.Equals(dzr.CatchmentID, newValue, StringComparison.CurrentCultureIgnoreCase))
                    {
                        m_appContext.ShowErrorMessage(Resources.ERROR_THE_SAME_ID_ALREADY_EXISTS);
                        txtBox.SelectAll();
                        e.Cancel = true;
                        return;
                    }
                }

                if(!e.Cancel)
                {
                    row.CatchmentID = newValue;
                    row.Changed = true;
                }
            }
        }

        /// <summary>
        /// Shows the catchment for the row's OID, then re-reads that feature and refreshes both the
        /// row object and its controls; any exception is ignored.
        /// </summary>
        private void OnDemandZoneEditClick(object sender, EventArgs e)
        {
            try
            {
                Button button = (Button)sender;
                EpanetDemandZoneRow row = (EpanetDemandZoneRow)button.Tag;

                IFogElement catchments = m_project.Structure[StructureConstants.Catchments.ELEMENT_NAME];
                m_project.Structure.Catchment.ShowCatchment(catchments.InternalName, row.OID, true);

                IFeatureClass featureClass = catchments.ESRIFeatureClass;
                IQueryFilter qF= GdbUtils.CreateQueryFilter(string.Empty, string.Format("{0}={1}",
                        catchments.Fields.OIDFieldName, row.OID));
                using (FOGCursor resultCursor = FOGCursor.MakeSearchCursor(featureClass, qF, true))
                {
                    if(resultCursor.GetNext())
                    {
                        IFeature feature = resultCursor.CurrentFeature;
                        row.CatchmentID = (string)GdbUtils.GetRowValue(feature, catchments.Fields.FindESRIIndex(StructureConstants.Catchments.CATCHMENT_ID));
                        row.SumAllocatedAndUserDemand = Convert.ToDouble(GdbUtils.GetRowValue(feature,
                            catchments.Fields.FindESRIIndex(EpanetStructureConstants.Catchments.SUM_ALLOCATED_AND_USER_DEMAND)));
                        row.SumDistributedDemand = Convert.ToDouble(GdbUtils.GetRowValue(feature,
                            catchments.Fields.FindESRIIndex(EpanetStructureConstants.Catchments.SUM_DISTRIBUTED_DEMAND)));
                        row.DemandZoneCoefficient = Convert.ToDouble(GdbUtils.GetRowValue(feature,
                            catchments.Fields.FindESRIIndex(EpanetStructureConstants.Catchments.DEMAND_ZONE_COEFF)));
                        row.TotalDemand = Convert.ToDouble(GdbUtils.GetRowValue(feature,
                            catchments.Fields.FindESRIIndex(EpanetStructureConstants.Catchments.TOTAL_DEMAND)));
                        // Any non-zero stored flag counts as true.
                        row.UseCalculatedTotalDemand = Convert.ToInt16(GdbUtils.GetRowValue(feature,
                            catchments.Fields.FindESRIIndex(EpanetStructureConstants.Catchments.USE_CALCULATED_TOTAL_DEMAND))) != 0;

                        TextBox txtID = (TextBox)row.Controls["txtDemandZoneID"];
                        FogNumericControl txtNomDemand = (FogNumericControl)row.Controls["nmNominalDemand"];
                        FogNumericControl txtZoneCoeff = (FogNumericControl)row.Controls["nmZoneCoefficient"];
                        FogNumericControl txtAdjustedDemand = (FogNumericControl)row.Controls["nmAdjustedDemand"];
                        
                        txtID.Text = row.CatchmentID ?? string.Empty;
                        txtNomDemand.Value = row.SumAllocatedAndUserDemand + row.SumDistributedDemand;

                        txtZoneCoeff.Value = row.DemandZoneCoefficient;
                        bool canWrite = m_appContext.IsWorkspaceInEditState(m_project.Structure.Workspace);
                        // Editability is recomputed with the same rule as in AddToList, since the
                        // flag may have changed.
                        txtZoneCoeff.ReadOnly = !row.UseCalculatedTotalDemand || !canWrite;

                        txtAdjustedDemand.Value = row.TotalDemand;
                        txtAdjustedDemand.ReadOnly = row.UseCalculatedTotalDemand || !canWrite;
                    }
                }
                CommonUtils.ReleaseComObject(qF);
                qF = null;
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Zooms the map to the row's geometry; a null geometry does nothing and an empty one zooms
        /// to the full extent. Exceptions are ignored.
        /// </summary>
        private void OnDemandZoneFindClick(object sender, EventArgs e)
        {
            try
            {
                Button button = (Button)sender;
                EpanetDemandZoneRow row = (EpanetDemandZoneRow)button.Tag;

                if (row.Geometry != null)
                {
                    IEnvelope envelope = null;
                    if (!row.Geometry.IsEmpty)
                    {
                        // A copy is projected into the focus map's spatial reference, leaving
                        // row.Geometry as it is.
                        envelope =
                            GeometryUtils.Project(
                                GeometryUtils.CreateCopy(row.Geometry), 
                                    m_appContext.FocusMap).Envelope;
                    }
                    else
                    {
                        envelope = m_appContext.DefaultMapContext.CalculateFullEnvelope();
                    }


                    m_appContext.DefaultMapContext.SetMapExtent(envelope, 10);
                    m_appContext.DefaultMapContext.Refresh();
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }
        
        /// <summary>
        /// Stores the typed coefficient on the row, marks it changed and recalculates.
        /// </summary>
        private void OnZoneCoefficientChanged(object sender, EventArgs e)
        {
            FogNumericControl txtBox = (FogNumericControl)sender;
            EpanetDemandZoneRow row = (EpanetDemandZoneRow)txtBox.Tag;
            row.DemandZoneCoefficient = txtBox.DoubleValue;
            row.Changed = true;

            Calculate();
        }
        
        private void OnAdjustedDemandChanged(object sender, EventArgs e)
        {
            /*** RECALCULATE THE SUM OF THE DEMAND ***/

            FogNumericControl txtBox = (FogNumericControl)sender;
            // Also runs when Calculate writes a calculated value, so row.TotalDemand then follows
            // the control too.
            EpanetDemandZoneRow row = (EpanetDemandZoneRow)txtBox.Tag;
            row.TotalDemand = txtBox.DoubleValue;
            row.Changed = true;

            Calculate();
        }

        /// <summary>
        /// Closing with OK makes OnFormClosed call SaveData.
        /// </summary>
        private void bttOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Saves without closing; a later OK saves again.
        /// </summary>
        private void bttApply_Click(object sender, EventArgs e)
        {
	        SaveData();
        }

	    /// <summary>
	    /// The designer sets CausesValidation false on this button, so cancelling does not trigger
	    /// the zone ID validation.
	    /// </summary>
	    private void bttCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Data is loaded before base.OnLoad, so Load event subscribers see filled rows.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            LoadData();
            
            base.OnLoad(e);
        }

        /// <summary>
        /// Escape closes as Cancel without saving.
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

        #endregion //Event handling methods

        #region Private prperties/properties

        /// <summary>
        /// Saves after the base close handling, and only for OK; a save error is shown but the form
        /// still closes.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);

            if (DialogResult == DialogResult.OK)
            {
                SaveData();
            }
        }

        private int DecimalPrecision
        {
            get { return 2; }
        }

        /// <summary>
        /// Centres targetControl under label and converts the position into targetOwner's
        /// coordinates. Example: label 200 to 300, owner Left 10, width 75 gives 250 - 10 - 37 =
        /// 203; if leftControl.Right is 210, the minimum 213 is returned instead.
        /// </summary>
        private int CalculateXPositionByLabel(Control targetControl, Control label, Control leftControl, Control targetOwner)
        {
            int left = leftControl != null ? leftControl.Right : 0;
            Point point = new Point(((label.Right + label.Left)/2), label.Top);
            int res = point.X - targetOwner.Left;
            res -= (targetControl.Size.Width/2);
            if(res < left + MIN_CONTROL_GAP)
            {
                return left + MIN_CONTROL_GAP;
            }
            return res;
        }

        /// <summary>
        /// Returns the placeholder's location; targetControl does not affect the result.
        /// </summary>
        private Point CalculateLocationByPlaceholder(Control targetControl, Control placeholderControl)
        {
           Point point = placeholderControl.Location;
            return new Point(point.X, placeholderControl.Location.Y);
        }

        #endregion //Private prperties/properties

        #region Designer

        /// <summary>
        /// Holds the image list and numeric controls created with it, and is disposed in Dispose.
        /// </summary>
        private IContainer components;
        private Button bttOK;
        private Button bttApply;
        private Button bttCancel;
        private FlowLayoutPanel pnCatchments;
        private FogNumericControl nmDemand;
        private Label label9;
        private FogNumericControl nmGlobalDemandMultiplier;
        private Label label1;
        private FogNumericControl nmTotalDemand;
        private Label label2;
        private Label label20;
        private Label label19;
        private Label lblAdjustedDemand;
        private Label label8;
        private Label label7;
        private Label lblZoneCoeff;
        private Label lblNominalDemand;
        private Label lblZoneName;
        private ImageList imageList1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sizes, positions and texts come from the form's resources; OK is the accept button and
        /// Cancel the cancel button, and the OK, Apply, Cancel and multiplier TextChanged handlers
        /// are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FOGEpanetTotalDemandForm));
            bttOK = new Button();
            bttApply = new Button();
            bttCancel = new Button();
            pnCatchments = new FlowLayoutPanel();
            imageList1 = new ImageList(components);
            nmDemand = new FogNumericControl(components);
            label9 = new Label();
            nmGlobalDemandMultiplier = new FogNumericControl(components);
            label1 = new Label();
            nmTotalDemand = new FogNumericControl(components);
            label2 = new Label();
            label20 = new Label();
            label19 = new Label();
            lblAdjustedDemand = new Label();
            label8 = new Label();
            label7 = new Label();
            lblZoneCoeff = new Label();
            lblNominalDemand = new Label();
            lblZoneName = new Label();
            SuspendLayout();
            // 
            // bttOK
            // 
            resources.ApplyResources(bttOK, "bttOK");
            bttOK.DialogResult = DialogResult.OK;
            bttOK.Name = "bttOK";
            bttOK.UseVisualStyleBackColor = true;
            bttOK.Click += bttOK_Click;
            // 
            // bttApply
            // 
            resources.ApplyResources(bttApply, "bttApply");
            bttApply.Name = "bttApply";
            bttApply.UseVisualStyleBackColor = true;
            bttApply.Click += bttApply_Click;
            // 
            // bttCancel
            // 
            resources.ApplyResources(bttCancel, "bttCancel");
            bttCancel.CausesValidation = false;
            bttCancel.DialogResult = DialogResult.Cancel;
            bttCancel.Name = "bttCancel";
            bttCancel.UseVisualStyleBackColor = true;
            bttCancel.Click += bttCancel_Click;
            // 
            // pnCatchments
            // 
            resources.ApplyResources(pnCatchments, "pnCatchments");
            pnCatchments.Name = "pnCatchments";
            // 
            // imageList1
            // 
            imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
            imageList1.TransparentColor = Color.Transparent;
            imageList1.Images.SetKeyName(0, "find.png");
            imageList1.Images.SetKeyName(1, "edit.png");
            imageList1.Images.SetKeyName(2, "delete.png");
            imageList1.Images.SetKeyName(3, "2.png");
            imageList1.Images.SetKeyName(4, "1.png");
            imageList1.Images.SetKeyName(5, "3.png");
            // 
            // nmDemand
            // 
            resources.ApplyResources(nmDemand, "nmDemand");
            nmDemand.ForeColor = SystemColors.WindowText;
            nmDemand.Max = double.MaxValue;
            nmDemand.Min = double.MinValue;
            nmDemand.Name = "nmDemand";
            nmDemand.ReadOnly = true;
            nmDemand.Value = null;
            // 
            // label9
            // 
            resources.ApplyResources(label9, "label9");
            label9.Name = "label9";
            // 
            // nmGlobalDemandMultiplier
            // 
            resources.ApplyResources(nmGlobalDemandMultiplier, "nmGlobalDemandMultiplier");
            nmGlobalDemandMultiplier.ForeColor = SystemColors.WindowText;
            nmGlobalDemandMultiplier.Max = double.MaxValue;
            nmGlobalDemandMultiplier.Min = double.MinValue;
            nmGlobalDemandMultiplier.Name = "nmGlobalDemandMultiplier";
            nmGlobalDemandMultiplier.Value = null;
            nmGlobalDemandMultiplier.TextChanged += nmGlobalDemandMultiplier_TextChanged;
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // nmTotalDemand
            // 
            resources.ApplyResources(nmTotalDemand, "nmTotalDemand");
            nmTotalDemand.ForeColor = SystemColors.WindowText;
            nmTotalDemand.Max = double.MaxValue;
            nmTotalDemand.Min = double.MinValue;
            nmTotalDemand.Name = "nmTotalDemand";
            nmTotalDemand.ReadOnly = true;
            nmTotalDemand.Value = null;
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // label20
            // 
            resources.ApplyResources(label20, "label20");
            label20.Name = "label20";
            // 
            // label19
            // 
            resources.ApplyResources(label19, "label19");
            label19.Name = "label19";
            // 
            // lblAdjustedDemand
            // 
            resources.ApplyResources(lblAdjustedDemand, "lblAdjustedDemand");
            lblAdjustedDemand.Name = "lblAdjustedDemand";
            // 
            // label8
            // 
            resources.ApplyResources(label8, "label8");
            label8.Name = "label8";
            // 
            // label7
            // 
            resources.ApplyResources(label7, "label7");
            label7.Name = "label7";
            // 
            // lblZoneCoeff
            // 
            resources.ApplyResources(lblZoneCoeff, "lblZoneCoeff");
            lblZoneCoeff.Name = "lblZoneCoeff";
            // 
            // lblNominalDemand
            // 
            resources.ApplyResources(lblNominalDemand, "lblNominalDemand");
            lblNominalDemand.Name = "lblNominalDemand";
            // 
            // lblZoneName
            // 
            resources.ApplyResources(lblZoneName, "lblZoneName");
            lblZoneName.Name = "lblZoneName";
            // 
            // FOGEpanetTotalDemandForm
            // 
            AcceptButton = bttOK;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = bttCancel;
            Controls.Add(lblAdjustedDemand);
            Controls.Add(pnCatchments);
            Controls.Add(lblZoneCoeff);
            Controls.Add(lblNominalDemand);
            Controls.Add(lblZoneName);
            Controls.Add(label8);
            Controls.Add(label7);
            Controls.Add(nmTotalDemand);
            Controls.Add(nmGlobalDemandMultiplier);
            Controls.Add(label20);
            Controls.Add(label19);
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(nmDemand);
            Controls.Add(label9);
            Controls.Add(bttOK);
            Controls.Add(bttApply);
            Controls.Add(bttCancel);
            Name = "FOGEpanetTotalDemandForm";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion //Designer
    }

    #endregion //Forms
}
