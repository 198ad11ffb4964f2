#region using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.Catchment;
using FOG.Project.FOG4Epanet.Properties;
using IQueryFilter = ESRI.ArcGIS.Geodatabase.IQueryFilter;
using Point = System.Drawing.Point;
using CommonResources = FOG.Common.Properties.Resources;

#endregion

namespace FOG.Project.FOG4Epanet
{
	/// <summary>
	/// Catchment editing form
	/// </summary>
	internal partial class FOGEpanetCatchmentForm : StandardApplicationDialog
	{
		#region Constants

		/// <summary>
		/// Minimaler Abstand zwischen Controls
		/// </summary>
		private const int MIN_CONTROL_GAP = 3;
		/// <summary>
		/// Minimaler Abstand von Control-Rechts zu Groupbox rechts
		/// </summary>
		private const int MIN_CONTROL_TO_END_GAP = 7;

		#endregion

		#region Private Members
		
		/// <summary>
		/// List with demand zone table rows
		/// </summary>
		private IList<EpanetDemandZoneTableRow> m_demandRows;
		/// <summary>
		/// Current project
		/// </summary>
		private ICalveNia m_project;
		/// <summary>
		/// Application context
		/// </summary>
		private readonly ApplicationContext m_appContext;
		/// <summary>
		/// The catchment ID
		/// </summary>
		private string m_catchmentId;
		/// <summary>
		/// The catchment geometry
		/// </summary>
		private IGeometry m_geometry;
		/// <summary>
		/// Flag to demonstrate calculation
		/// </summary>
		private bool m_calculating;
		/// <summary>
		/// Event handler, geaendert Table
		/// </summary>
		private DatasetChanged m_onChangedDatabaseEventHandler;
		/// <summary>
		/// Catchment Oid
		/// </summary>
		private readonly int m_catchmentOid = -1;
		/// <summary>
		/// Flag to edit per edit operation
		/// </summary>
		private readonly bool m_useEditOperation = true;
		/// <summary>
		/// Flag set when the last save did not complete
		/// </summary>
		private bool m_saveFailed;

		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="FOGEpanetCatchmentForm"/> class.
		/// </summary>
		public FOGEpanetCatchmentForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Konstruktor mit Projekt und Catchment-Oid
		/// </summary>
		/// <param name="project"></param>
		/// <param name="oid"></param>
		/// <param name="useEditOperation"> </param>
		public FOGEpanetCatchmentForm(ICalveNia project, int oid, bool useEditOperation) : this()
		{
			m_project = project;
			m_appContext = new ApplicationContext(m_project.Structure.Application);
			m_catchmentOid = oid;
			m_useEditOperation = useEditOperation;
		}

		/// <summary>
		/// Catchment-Oid
		/// </summary>
		public int CatchmentOId
		{
			get { return m_catchmentOid; }
		}

		#region Event Treatment

		/// <summary>
		/// Performs distribution
		/// </summary>
		/// <param name="sender">The sender</param>
		/// <param name="e">Event args</param>
		private void btnPerformDistribution_Click(object sender, EventArgs e)
		{
			CalculateDistributedDemand();
			SaveData(true);
		}

		/// <summary>
		/// A time series changed
		/// </summary>
		/// <param name="type">Database changed action type</param>
		/// <param name="guid">Guid identification</param>
		private void OnTimeSeriesChanged(short type, string guid)
		{
			cmbZonePatternID.FillValues();
			if (m_demandRows != null)
			{
				Control pnDemandShape;
				foreach (EpanetDemandZoneTableRow row in m_demandRows)
				{
					// Only distributed rows
					if (!row.IsAllocatedOrUser)
					{
						// Get pattern control of distributed demand
						pnDemandShape = row.GetControl("cmbDistributedDemandPattern");
						// And refill its values
						if (pnDemandShape != null)
						{
							((FOGTableFieldControl) pnDemandShape).FillValues();
						}
					}
				}
			}
		}

		/// <summary>
		/// Start editing handler
		/// </summary>
		private void OnStartEditing()
		{
			// Turn on Buttons for Ok and Apply if editing started
			CheckEditStatus(true);
		}

		/// <summary>
		/// Stop editing handler
		/// </summary>
		/// <param name="save"></param>
		private void OnStopEditing(bool save)
		{
			CheckEditStatus(false);
		}

		private void CheckEditStatus(bool edit)
		{
			bttOK.Enabled = edit;
			bttApply.Enabled = edit;
		}

		#endregion

		#region load

		/// <summary>
		/// Loads the demand rror
		/// </summary>
		private void LoadData()
		{
			var datasetCatchments = m_project.Structure[StructureConstants.Catchments.ELEMENT_NAME];
			var oidName = datasetCatchments.Fields.OIDFieldName;

			// Query filter only
			IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(String.Empty, String.Format("{0}={1}", oidName, m_catchmentOid));

			// Calculate catchment before loading
			FogWorkspaceEditingOperation editing = null;
			// The catchment is recalculated in its own edit operation before its fields are read,
			// so the dialog shows values that are already up to date.
			try
			{
				editing = FogWorkspaceEditingOperation.Create(m_project.Structure.Workspace);
				editing.StartEditing();
				// Stays null if no catchment has this OID, and in that case it is passed to
				// CalculateCatchment as null.
				string calcCatchmentId = null;
				using (var cursor = FOGCursor.MakeSearchCursor(datasetCatchments.ESRIFeatureClass, queryFilter, true))
				{
					if (cursor.GetNext())
					{
						calcCatchmentId = (string) GdbUtils.GetRowValue(cursor.CurrentRow, datasetCatchments.Fields.FindESRIIndex(StructureConstants.Catchments.CATCHMENT_ID));
					}
				}
				((EpanetCatchmentEngine) m_project.Structure.Catchment).CalculateCatchment(calcCatchmentId);
				editing.StopEditing(Resources.DEMAND_ZONE_CALCULATION);
			}
			catch (Exception)
			{
				editing.AbortEditing();
				throw;
			}

			// Fill shape and other properties
			using (var cursor = FOGCursor.MakeSearchCursor(datasetCatchments.ESRIFeatureClass, queryFilter, true))
			{
				if (cursor.GetNext())
				{
					// Suppresses the TextChanged-driven recalculation while the stored values are
					// pushed into the controls, so that loading does not overwrite them with
					// half-computed sums.
					m_calculating = true;
					IFeature feature = cursor.CurrentFeature;
					m_geometry = feature.ShapeCopy;

					m_catchmentId = (string) GdbUtils.GetRowValue(feature, datasetCatchments.Fields.FindESRIIndex(StructureConstants.Catchments.CATCHMENT_ID));
					if (m_catchmentId != null)
					{
						txtCatchmentID.Text = m_catchmentId;
					}	
					// No properties for main zones
					txtCatchmentID.ReadOnly = m_catchmentId == "MainD";

					string comment = (string) GdbUtils.GetRowValue(feature, datasetCatchments.Fields.FindESRIIndex(EpanetStructureConstants.Catchments.COMMENT));
					if (comment != null)
					{
						txtComment.Text = comment;
					}

					nmAllocatedUserDemand.Value = GdbUtils.GetRowValue(feature, datasetCatchments.Fields.FindESRIIndex(EpanetStructureConstants.Catchments.SUM_ALLOCATED_AND_USER_DEMAND));
					nmDistributedDemand.Value = GdbUtils.GetRowValue(feature, datasetCatchments.Fields.FindESRIIndex(EpanetStructureConstants.Catchments.SUM_DISTRIBUTED_DEMAND));
					nmDemandZoneCoefficient.Value = GdbUtils.GetRowValue(feature, datasetCatchments.Fields.FindESRIIndex(EpanetStructureConstants.Catchments.DEMAND_ZONE_COEFF));
					// The stored flag is the inverse of the check box. A value of 0 in
					// USE_CALCULATED_TOTAL_DEMAND means the manual total is used, so the box is
					// checked.
					chcUseManualDemand.Checked = (Convert.ToInt16(GdbUtils.GetRowValue(feature, datasetCatchments.Fields.FindESRIIndex(EpanetStructureConstants.Catchments.USE_CALCULATED_TOTAL_DEMAND))) == 0);
					nmManualTotalDemand.Value = GdbUtils.GetRowValue(feature, datasetCatchments.Fields.FindESRIIndex(EpanetStructureConstants.Catchments.TOTAL_DEMAND));
					var datasetTimeSeries = m_project.Structure[StructureConstants.TimeSeries.ELEMENT_NAME];
					cmbZonePatternID.CanNullValue = true;
					cmbZonePatternID.ValueFieldIndex = datasetTimeSeries.Fields.FindESRIIndex(StructureConstants.TimeSeries.TIME_SERIES_ID);
					cmbZonePatternID.IDFieldIndex = datasetTimeSeries.Fields.FindESRIIndex(StructureConstants.TimeSeries.TIME_SERIES_ID);
					cmbZonePatternID.AddSimpleFilter(datasetTimeSeries.Fields.FindESRIIndex(StructureConstants.TimeSeries.TYPE), (short)TypeEpanetTimeSeries.Pattern);
					cmbZonePatternID.Table = datasetTimeSeries.ESRITable;
					cmbZonePatternID.SelectedValue = GdbUtils.GetRowValue(feature, datasetCatchments.Fields.FindESRIIndex(EpanetStructureConstants.Catchments.PATTERN_ZONE_ID));

					// Get demand rows by catchment
					m_demandRows = ((EpanetCatchmentEngine) m_project.Structure.Catchment).LoadDemandZoneTableRows(m_catchmentId);
					InitDemandControls();
					// The guard is lifted before the explicit recalculation below, because
					// CalculateAllocatedDemand does nothing while m_calculating is true.
					m_calculating = false;

					CalculateAllocatedDemand();
					// Total = (allocated and user + distributed) * zone coefficient. For example,
					// (10 + 5) * 1.2 = 18.
					nmCalculatedTotalDemand.Value = (nmAllocatedUserDemand.DoubleValue + nmDistributedDemand.DoubleValue) * nmDemandZoneCoefficient.DoubleValue;
					// Without a manual total, the manual field only mirrors the calculated one, so
					// the value saved in TOTAL_DEMAND is always the calculated total.
					if (!chcUseManualDemand.Checked)
					{
						nmManualTotalDemand.Value = nmCalculatedTotalDemand.Value;
					}
				}
				else
				{
					// If empty no cursor fill
					bttCancel.PerformClick();
				}
			}
			CommonUtils.ReleaseComObject(queryFilter);
		}

		#endregion

		#region save

		/// <summary>
		/// Saves all controls with current values
		/// </summary>
		private void SaveData(bool onlyDistribute)
		{
			m_saveFailed = false;
			// Check for deleted rows
			bool distributedDemandChanged = IsDestributedDemandsChanged();

			// Count of demandNodes for new distribution
			int count = 0;
			// Cache old catchment-id
			var oldCatchmentId = m_catchmentId;
			// Cache ID before update
			m_catchmentId = txtCatchmentID.Text.Trim();
			FogWorkspaceEditingOperation editing = null;
			try
			{
				// When false, no edit operation is started here and the surrounding edit context
				// is left to the caller.
				if (m_useEditOperation)
				{
					editing = FogWorkspaceEditingOperation.Create(m_project.Structure.Workspace);
					editing.StartEditing();
				}
				// Change references from catchment (local changes only with actual calculate)
				((EpanetCatchmentEngine) m_project.Structure.Catchment).ChangeCatchmentReferences(oldCatchmentId, m_catchmentId);

				// Demand zone table
				UpdateDemandTableRows();
				// Update demand node rows
				UpdateDemandNodeRows();

				// Distribute
				if (distributedDemandChanged)
				{
					// Question?
					bool question = onlyDistribute || CommonUtils.ShowMessage(this, Resources.QUESTION_TO_PERFORM_DISTRIBUTION,
						CommonResources.QUESTION_CAPTION, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
					if (question)
					{
						count = DistributeAndCalculateDemands(onlyDistribute);
					}
					else
					{
						// Declining also suppresses the node count message below.
						distributedDemandChanged = false;
					}
				}

				// Catchment Row
				UpdateCatchmentRow();
				if (m_useEditOperation && editing != null)
				{
					// Edit operation
					if (m_catchmentOid == -1)
					{
						editing.StopEditing(Resources.UNDO_REDO_CREATING_DEMAND_ZONE);
					}
					else
					{
						editing.StopEditing(Resources.UNDO_REDO_CHANGING_DEMAND_ZONE);
					}
				}
			}
			catch (Exception ex)
			{
				if (m_useEditOperation && editing != null)
				{
					editing.AbortEditing();
				}
				m_catchmentId = oldCatchmentId;
				m_saveFailed = true;
				CommonUtils.ShowErrorMessage(this, ex.ToString());
				return;
			}

			// Shown after the edit operation has ended; count stays
			// 0 if no distribution ran.
			if (distributedDemandChanged)
			{
				CommonUtils.ShowMessage(this, String.Concat(Resources.MESSAGE_DEMAND_NODE_COUNT, count),
					Resources.CAPTION_DISTRIBUTE_DEMANDS, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}

			// Deleted rows are dropped only now, after they were saved. i is stepped back because
			// RemoveAt moves the next row into slot i, and without it that row would be skipped.
			for (int i = 0; i < m_demandRows.Count; i++)
			{
				if (m_demandRows[i].Deleted)
				{
					m_demandRows.RemoveAt(i);
					i--;
				}
				else if (m_demandRows[i].Changed)
				{
					m_demandRows[i].Changed = false;
				}
			}
		}

		/// <summary>
		/// Checks all distributed rows for changes
		/// </summary>
		/// <returns>True, if changed, otherwise False</returns>
		private bool IsDestributedDemandsChanged()
		{
			var changed = false;
			foreach (var row in m_demandRows)
			{
				if (!row.IsAllocatedOrUser)
				{
					// A row with OID -1 has never been stored, so it counts as a change even when
					// it has not been edited.
					changed |= row.Changed || row.Deleted || row.OID == -1;
				}
			}
			return changed;
		}

		/// <summary>
		/// Distribue all demand to the demand nodes
		/// </summary>
		/// <returns>Rows count</returns>
		private int DistributeAndCalculateDemands(bool onlyDistribute)
		{
			// The returned count is the number of demand nodes reported in the message shown after
			// saving.
			var result = ((EpanetCatchmentEngine) m_project.Structure.Catchment).DistributeDemands(m_catchmentId, m_demandRows);
			//if nothing is changed and btnPerformDistribution pressed then no recalculation is performed
			if (!onlyDistribute) CalculateDistributedDemand();

			return result;
		}

		/// <summary>
		/// Updates all demand node with zone id and demand zone type-coefficient
		/// </summary>
		private void UpdateDemandNodeRows()
		{
			var dataSetDemandNodes = m_project.Structure[EpanetStructureConstants.DemandNodeTable.ELEMENT_NAME];
			var featureClass = dataSetDemandNodes.ESRIFeatureClass;

			// With no demand rows there are no coefficients to copy, so the nodes are not touched.
			if (m_demandRows.Count > 0)
			{
				// Build query filter for attached Demand Nodes
				var queryFilter = GdbUtils.CreateQueryFilter(String.Empty, String.Format("{0}='{1}'", dataSetDemandNodes.Fields.FindESRIName(EpanetStructureConstants.DemandNodeTable.DEMAND_ZONE_ID), Convert.ToString(m_catchmentId).Replace("'", "''")));

				// Search cursor for catchment Features
				using (var eCursorDemandNodes = FOGCursor.MakeUpdateCursor(featureClass, queryFilter))
				{
					string demandType;
					foreach (IRow row in eCursorDemandNodes.Rows)
					{
						// Get demand type
						demandType = (string) GdbUtils.GetRowValue(row, dataSetDemandNodes.Fields.FindESRIIndex(EpanetStructureConstants.DemandNodeTable.DEMAND_TYPE));
						foreach (var demandRow in m_demandRows)
						{
							// Only the first row with a matching demand type is applied. Nodes
							// whose type matches no row keep their coefficient.
							if (demandRow.DemandType == demandType)
							{
								GdbUtils.SetRowValue(row, dataSetDemandNodes.Fields.FindESRIIndex(EpanetStructureConstants.DemandNodeTable.DEMAND_COEFF), demandRow.DemandTypeCoefficient);
								eCursorDemandNodes.UpdateCurrent();
								break;
							}
						}
					}
				}
				CommonUtils.ReleaseComObject(queryFilter);
			}
		}

		/// <summary>
		/// Update demand zone table rows
		/// </summary>
		private void UpdateDemandTableRows()
		{
			foreach (EpanetDemandZoneTableRow row in m_demandRows)
			{
				// Every row takes the possibly renamed zone ID before it is saved, so no row keeps
				// the old ID.
				row.DemandZoneID = m_catchmentId;
			}
			((EpanetCatchmentEngine) m_project.Structure.Catchment).SaveDemandZoneTableRows(m_catchmentId, m_demandRows, false);
		}

		/// <summary>
		/// Update Catchment Row
		/// </summary>
		private void UpdateCatchmentRow()
		{
			var dataSetDemandZoneCatchments = m_project.Structure[StructureConstants.Catchments.ELEMENT_NAME];
			var oidName = dataSetDemandZoneCatchments.Fields.OIDFieldName;

			// Query filter only
			IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(String.Empty, String.Format("{0}={1}", oidName, m_catchmentOid));

			// Fill shape and other properties
			using (var cursor = FOGCursor.MakeUpdateCursor(dataSetDemandZoneCatchments.ESRIFeatureClass, queryFilter))
			{
				if (cursor.GetNext())
				{
					var row = cursor.CurrentFeature;
					GdbUtils.SetRowValue(row, dataSetDemandZoneCatchments.Fields.FindESRIIndex(StructureConstants.Catchments.CATCHMENT_ID), m_catchmentId);
					GdbUtils.SetRowValue(row, dataSetDemandZoneCatchments.Fields.FindESRIIndex(EpanetStructureConstants.Catchments.COMMENT), txtComment.Text.Trim());
					GdbUtils.SetRowValue(row, dataSetDemandZoneCatchments.Fields.FindESRIIndex(EpanetStructureConstants.Catchments.SUM_ALLOCATED_AND_USER_DEMAND), nmAllocatedUserDemand.Value);
					GdbUtils.SetRowValue(row, dataSetDemandZoneCatchments.Fields.FindESRIIndex(EpanetStructureConstants.Catchments.SUM_DISTRIBUTED_DEMAND), nmDistributedDemand.Value);
					GdbUtils.SetRowValue(row, dataSetDemandZoneCatchments.Fields.FindESRIIndex(EpanetStructureConstants.Catchments.DEMAND_ZONE_COEFF), nmDemandZoneCoefficient.Value);
					GdbUtils.SetRowValue(row, dataSetDemandZoneCatchments.Fields.FindESRIIndex(EpanetStructureConstants.Catchments.TOTAL_DEMAND), nmManualTotalDemand.Value);
					// Written back inverted to keep the same rule as at load: checked means a
					// manual total, which is stored as "not using the calculated total".
					GdbUtils.SetRowValue(row, dataSetDemandZoneCatchments.Fields.FindESRIIndex(EpanetStructureConstants.Catchments.USE_CALCULATED_TOTAL_DEMAND), !chcUseManualDemand.Checked);
					GdbUtils.SetRowValue(row, dataSetDemandZoneCatchments.Fields.FindESRIIndex(EpanetStructureConstants.Catchments.PATTERN_ZONE_ID), cmbZonePatternID.SelectedValue);
					cursor.UpdateCurrent();
				}
			}
			CommonUtils.ReleaseComObject(queryFilter);
		}

		#endregion

		#region init demand controls

		/// <summary>
		/// Add all demand controls with updated properties
		/// </summary>
		private void InitDemandControls()
		{
			// Clears the panels so that calling this again does not duplicate the row controls.
			pnAllocatedUserDemands.Controls.Clear();
			pnDistributedDemands.Controls.Clear();

			EpanetDemandZoneTableRow demandRow;
			foreach (var row in m_demandRows)
			{
				demandRow = row;
				if (demandRow.IsAllocatedOrUser)
				{
					AddAllocatedUserDemandControl(demandRow);
				}
				else
				{
					AddDistributedDemandControl(demandRow);
				}
			}
		}

		/// <summary>
		/// Adds an allocated control
		/// </summary>
		/// <param name="demandRow">Demand row created by user properties</param>
		private void AddAllocatedUserDemandControl(EpanetDemandZoneTableRow demandRow)
		{
			if (demandRow != null)
			{
				pnAllocatedUserDemands.SuspendLayout();
				// Demand Type-Text
				TextBox txtDemandType = new TextBox
				{
					Size = new Size(117, 20),
				};
				txtDemandType.Location = new Point(CalculateXPositionByLabel(txtDemandType, this.lblDemandType, null, pnAllocatedUserDemands), 0);
				txtDemandType.ReadOnly = true;

				// Demand-NumericControl
				FogNumericControl nmDemand = new FogNumericControl
				{
					Size = new Size(75, 20),
				};
				nmDemand.Location = new Point(CalculateXPositionByLabel(nmDemand, this.lblDemand, txtDemandType, pnAllocatedUserDemands), 0);
				nmDemand.ReadOnly = true;
				// Standards
				nmDemand.DataType = FogNumericControl.NumericType.Double;
				nmDemand.Precision = DecimalPrecision;

				// Demand-NumericControl
				FogNumericControl nmDemandTypeCoefficient = new FogNumericControl
				{
					Size = new Size(75, 20),
				};
				nmDemandTypeCoefficient.Location = new Point(CalculateXPositionByLabel(nmDemandTypeCoefficient, this.lblDemandTypeCoeff, nmDemand, pnAllocatedUserDemands), 0);				
				// Standards
				nmDemandTypeCoefficient.DataType = FogNumericControl.NumericType.Double;
				nmDemandTypeCoefficient.Precision = DecimalPrecision;

				// Demand-NumericControl
				FogNumericControl nmDemandAdjusted = new FogNumericControl
				{
					Size = new Size(75, 20),
				};
				nmDemandAdjusted.Location = new Point(CalculateXPositionByLabel(nmDemandAdjusted, this.nmAllocatedUserDemand, nmDemandTypeCoefficient, pnAllocatedUserDemands), 0);
				nmDemandAdjusted.ReadOnly = true;
				// Standards
				nmDemandAdjusted.DataType = FogNumericControl.NumericType.Double;
				nmDemandAdjusted.Precision = DecimalPrecision;

				// Shrink width if last control exceeds groupbox width
				int width = pnAllocatedUserDemands.Width - (nmDemandAdjusted.Right + MIN_CONTROL_TO_END_GAP);
				if (width < 0)
				{
					nmDemandAdjusted.Size = new Size(nmDemandAdjusted.Size.Width + width, nmDemandAdjusted.Size.Height);
				}

				// Add controls to row
				demandRow.Controls["txtAllocatedUserDemandType"] = txtDemandType;
				demandRow.Controls["nmAllocatedUserDemand"] = nmDemand;
				demandRow.Controls["nmAllocatedUserDemandTypeCoefficient"] = nmDemandTypeCoefficient;
				demandRow.Controls["nmAllocatedUserDemandAdjusted"] = nmDemandAdjusted;

				txtDemandType.Tag = demandRow;
				nmDemand.Tag = demandRow;
				nmDemandTypeCoefficient.Tag = demandRow;
				nmDemandAdjusted.Tag = demandRow;

				// Init values
				txtDemandType.Text = demandRow.DemandType ?? String.Empty;
				nmDemand.Value = demandRow.Demand;
				nmDemandTypeCoefficient.Value = demandRow.DemandTypeCoefficient;
				// The adjusted demand is shown as demand * type coefficient. For example, 20 * 0.5
				// = 10.
				nmDemandAdjusted.Value = demandRow.Demand * demandRow.DemandTypeCoefficient;
				
				// Fill Events
				nmDemandTypeCoefficient.TextChanged += OnAllocatedUserDemandTypeCoefficientChanged;
				nmDemandAdjusted.TextChanged += OnAllocatedUserDemandAdjustedChanged;

				// Container control
				Panel pnDemand = new Panel();
				pnDemand.SuspendLayout();
				pnDemand.Tag = demandRow;
				demandRow.Controls["pnDemand"] = pnDemand;

				pnDemand.Anchor = AnchorStyles.Left | AnchorStyles.Right;
				pnDemand.Location = new Point(0, 0);
				// The row panel is 7 pixels narrower than its owner, so it stays inside the flow
				// panel.
				pnDemand.Size = new Size(pnAllocatedUserDemands.Width - MIN_CONTROL_TO_END_GAP, 20);
				// Add controls
				pnDemand.Controls.Add(txtDemandType);
				pnDemand.Controls.Add(nmDemand);
				pnDemand.Controls.Add(nmDemandTypeCoefficient);
				pnDemand.Controls.Add(nmDemandAdjusted);
				// Resume panel
				pnDemand.ResumeLayout(false);
				pnDemand.PerformLayout();

				// Add container control
				pnAllocatedUserDemands.Controls.Add(pnDemand);
				// Finally layout
				pnAllocatedUserDemands.ResumeLayout(false);
				pnAllocatedUserDemands.PerformLayout();
			}
		}

		/// <summary>
		/// Berechnet die X-Position fuer das Control anhand eines Labels X-Position.
		/// </summary>
		/// <param name="targetControl">Target control</param>
		/// <param name="label">Label control</param>
		/// <param name="leftControl">Control Left of target control</param>
		/// <param name="targetOwner">Target control owner</param>
		/// <returns>The x position</returns>
		private static int CalculateXPositionByLabel(Control targetControl, Control label, Control leftControl, Control targetOwner)
		{
			int leftLocation = leftControl != null ? leftControl.Right : 0;
			// Default create position by origin label
			Point location = new Point((label.Right + label.Left) / 2, label.Top);
			// The label belongs to the group box while the control belongs to the panel, so the
			// panel's Left is subtracted to move into panel coordinates. For example, 150 - 10 =
			// 140.
			int labelLocationScreenLeft = location.X - targetOwner.Left;
			int calcPosition = labelLocationScreenLeft - (targetControl.Size.Width / 2);
			// The position is clamped so that it never overlaps the control to its left. For
			// example, with a width of 75 the centered X is 140 - 37 = 103; if the left control
			// ends at 110, the result is 113.
			if (calcPosition < leftLocation + MIN_CONTROL_GAP)
			{
				return leftLocation + MIN_CONTROL_GAP;
			}
			return calcPosition;
		}

		/// <summary>
		/// Adds a distributed row control
		/// </summary>
		/// <param name="demandRow">Demand row created by user properties</param>
		private void AddDistributedDemandControl(EpanetDemandZoneTableRow demandRow)
		{
			if (demandRow != null)
			{
				pnDistributedDemands.SuspendLayout();
				// New Button delete
				Button bttDelete = new Button
				{
					Location = new Point(0, 0),
					Size = new Size(21, 21),
					ImageList = imageList1,
					ImageIndex = 5,
				};

				// Demand Type-Combobox FOGTableFieldControl
				FOGTableFieldControl cmbDemandType = new FOGTableFieldControl
				{
					Size = new Size(130, 21),
				};
				cmbDemandType.Location = new Point(CalculateXPositionByLabel(cmbDemandType, lblDistributedDeamndType, bttDelete, pnDistributedDemands), 0);
				// Distributed rows always need a demand type and a pattern, so an empty entry is
				// not offered.
				cmbDemandType.CanNullValue = false;
				cmbDemandType.ValueFieldIndex = m_project.Structure[EpanetStructureConstants.DemandTypes.ELEMENT_NAME].Fields.FindESRIIndex(EpanetStructureConstants.DemandTypes.DEMAND_TYPE_ID);
				cmbDemandType.IDFieldIndex = m_project.Structure[EpanetStructureConstants.DemandTypes.ELEMENT_NAME].Fields.FindESRIIndex(EpanetStructureConstants.DemandTypes.DEMAND_TYPE_ID);
				// Only demand types of the distributed group can be chosen here.
				cmbDemandType.AddSimpleFilter(m_project.Structure[EpanetStructureConstants.DemandTypes.ELEMENT_NAME].Fields.FindESRIIndex(EpanetStructureConstants.DemandTypes.DEMAND_GROUP), (short)EpanetDemandGroup.Distributed);
				cmbDemandType.Table = m_project.Structure[EpanetStructureConstants.DemandTypes.ELEMENT_NAME].ESRITable;

				// New Button demand type
				Button bttDemandType = new Button
				{
					Location = new Point(cmbDemandType.Left + cmbDemandType.Width + MIN_CONTROL_GAP, 0),
					Size = new Size(21, 21),
					ImageList = imageList1,
					ImageIndex = 1,
				};

				// Pattern-Combobox FOGTableFieldControl
				FOGTableFieldControl cmbPatternID = new FOGTableFieldControl
				{
					Size = new Size(127, 21),
				};
				cmbPatternID.Location = new Point(CalculateXPositionByLabel(cmbPatternID, this.lblDistributedDemandPatternName, bttDemandType, pnDistributedDemands), 0);
				cmbPatternID.CanNullValue = false;
				cmbPatternID.ValueFieldIndex = m_project.Structure[StructureConstants.TimeSeries.ELEMENT_NAME].Fields.FindESRIIndex(StructureConstants.TimeSeries.TIME_SERIES_ID);
				cmbPatternID.IDFieldIndex = m_project.Structure[StructureConstants.TimeSeries.ELEMENT_NAME].Fields.FindESRIIndex(StructureConstants.TimeSeries.TIME_SERIES_ID);
				cmbPatternID.AddSimpleFilter(m_project.Structure[StructureConstants.TimeSeries.ELEMENT_NAME].Fields.FindESRIIndex(StructureConstants.TimeSeries.TYPE), (short)TypeEpanetTimeSeries.Pattern);
				cmbPatternID.Table = m_project.Structure[StructureConstants.TimeSeries.ELEMENT_NAME].ESRITable;

				// New Button pattern
				Button bttPattern = new Button
				{
					Location = new Point(cmbPatternID.Left + cmbPatternID.Width + MIN_CONTROL_GAP, 0),
					Size = new Size(21, 21),
					ImageList = imageList1,
					ImageIndex = 1,
				};

				// Demand-NumericControl
				FogNumericControl nmDemand = new FogNumericControl
				{
					Size = new Size(75, 20),
				};
				nmDemand.Location = new Point(CalculateXPositionByLabel(nmDemand, this.lblDemandToDistribute, bttPattern, pnDistributedDemands), 0);
				// Standards
				nmDemand.DataType = FogNumericControl.NumericType.Double;
				nmDemand.Precision = DecimalPrecision;

				// Demand-Combobox FOGDomainControl
				FOGDomainControl cmbDemandMethod = new FOGDomainControl
				{
					Size = new Size(120, 21),
				};
				cmbDemandMethod.Location = new Point(CalculateXPositionByLabel(cmbDemandMethod, lblDistributionMethod, nmDemand, pnDistributedDemands), 0);
				cmbDemandMethod.CanNullValue = false;
				// Valuefield index is not neccessary
				cmbDemandMethod.Domain = m_project.Structure[EpanetStructureConstants.DemandZoneTable.ELEMENT_NAME].Fields.FindESRIField(EpanetStructureConstants.DemandZoneTable.DISTRIBUTION_METHOD).Domain;

				// Add controls to row
				demandRow.SetControl("bttDistributedDemandDelete", bttDelete);
				demandRow.SetControl("cmbDistributedDemandType", cmbDemandType);
				demandRow.SetControl("bttDistributedDemandType", bttDemandType);
				demandRow.SetControl("cmbDistributedDemandPattern", cmbPatternID);
				demandRow.SetControl("bttDistributedDemandPattern", bttPattern);
				demandRow.SetControl("nmDistributedDemand", nmDemand);
				demandRow.SetControl("cmbDistributedDemandMethod", cmbDemandMethod);

				bttDelete.Tag = demandRow;
				cmbDemandType.Tag = demandRow;
				bttDemandType.Tag = demandRow;
				cmbPatternID.Tag = demandRow;
				bttPattern.Tag = demandRow;
				nmDemand.Tag = demandRow;
				cmbDemandMethod.Tag = demandRow;

				// Init values
				cmbDemandType.SelectedValue = demandRow.DemandType;
				cmbPatternID.SelectedValue = demandRow.DistributedDemandPattern;
				nmDemand.Value = demandRow.Demand;
				// The enum is converted to its underlying numeric type because the domain holds
				// raw codes, not enum values.
				cmbDemandMethod.SelectedDomainValue = Convert.ChangeType(demandRow.DistributedDemandMethod, Enum.GetUnderlyingType(typeof(EpanetDemandDistributionMethod)));


				// Fill Events
				bttDelete.Click += OnDistributedDemandDeleteClick;
				// The events are attached after the initial values, so that loading does not set
				// Changed.
				cmbDemandType.SelectedIndexChanged += OnDistributedDemandTypeChanged;
				bttDemandType.Click += OnDistributedDemandTypeClick;
				cmbPatternID.SelectedIndexChanged += OnDistributedDemandPatternChanged;
				bttPattern.Click += OnDistributedDemandPatternClick;
				nmDemand.TextChanged += OnDistributedDemandChanged;
				cmbDemandMethod.SelectedIndexChanged += OnDistributedDemandMethodChanged;

				// Shrink width if last control exceeds groupbox width
				int width = pnDistributedDemands.Width - (cmbDemandMethod.Right + MIN_CONTROL_TO_END_GAP);
				if (width < 0)
				{
					cmbDemandMethod.Size = new Size(cmbDemandMethod.Size.Width + width, cmbDemandMethod.Size.Height);
				}

				// Container control
				Panel pnDemand = new Panel();
				pnDemand.SuspendLayout();
				pnDemand.Tag = demandRow;
				demandRow.SetControl("pnDemand", pnDemand);

				pnDemand.Anchor = AnchorStyles.Left | AnchorStyles.Right;
				pnDemand.Location = new Point(0, 0);
				pnDemand.Size = new Size(pnDistributedDemands.Width - MIN_CONTROL_TO_END_GAP, 21);
				// Add controls
				pnDemand.Controls.Add(bttDelete);
				pnDemand.Controls.Add(cmbDemandType);
				pnDemand.Controls.Add(bttDemandType);
				pnDemand.Controls.Add(cmbPatternID);
				pnDemand.Controls.Add(bttPattern);
				pnDemand.Controls.Add(nmDemand);
				pnDemand.Controls.Add(cmbDemandMethod);
				// Resume panel
				pnDemand.ResumeLayout(false);
				pnDemand.PerformLayout();

				// Add container control
				pnDistributedDemands.Controls.Add(pnDemand);
				// Finally layout
				pnDistributedDemands.ResumeLayout(false);
				pnDistributedDemands.PerformLayout();
			}
		}

		#endregion		

		#region Calc sums

		/// <summary>
		/// Calculate distributed demand
		/// </summary>
		private void CalculateDistributedDemand()
		{
			// Reentrancy guard. Setting the total controls fires TextChanged, which would call
			// back into the calculation.
			if (!m_calculating)
			{
				m_calculating = true;
				try
				{
					var dem = 0.0;
					EpanetDemandZoneTableRow demandRow;
					// Every row panel carries its demand row in Tag. Panels removed by delete are
					// no longer counted.
					foreach (Control control in pnDistributedDemands.Controls)
					{
						if (control.Tag != null)
						{
							demandRow = (EpanetDemandZoneTableRow) control.Tag;
							// NaN demands are left out so that one empty field does not turn the
							// sum into NaN.
							if (!Double.IsNaN(demandRow.Demand))
							{
								dem += demandRow.Demand;
							}
						}
					}

					nmDistributedDemand.Value = dem;
					nmCalculatedTotalDemand.Value = (nmAllocatedUserDemand.DoubleValue + nmDistributedDemand.DoubleValue) * nmDemandZoneCoefficient.DoubleValue;
					if (!chcUseManualDemand.Checked)
					{
						nmManualTotalDemand.Value = nmCalculatedTotalDemand.Value;
					}
				}
				catch (Exception)
				{
				}
				// Reset outside the try. Exceptions are caught above, so the flag is always
				// cleared.
				m_calculating = false;
			}
		}

		/// <summary>
		/// Calculate allocated and user demand
		/// </summary>
		private void CalculateAllocatedDemand()
		{
			if (!m_calculating)
			{
				m_calculating = true;
				try
				{
					var dem = 0.0;
					EpanetDemandZoneTableRow demandRow;
					double adjusted;
					foreach (Control control in pnAllocatedUserDemands.Controls)
					{
						if (control.Tag != null)
						{
							demandRow = (EpanetDemandZoneTableRow)control.Tag;
							// Negative demands are left out entirely. NaN passes this test,
							// because NaN < 0 is false, and is filtered after the multiplication.
							if (!(demandRow.Demand < 0))
							{
								adjusted = demandRow.Demand * demandRow.DemandTypeCoefficient;
								((FogNumericControl)(demandRow.Controls["nmAllocatedUserDemandAdjusted"])).Value = adjusted;
								if (!Double.IsNaN(adjusted))
								{
									dem += adjusted;
								}
							}
						}
					}

					nmAllocatedUserDemand.Value = dem;
					// The same formula as at load. Coefficient changes reach this path through
					// nmDemandZoneCoefficient_TextChanged.
					nmCalculatedTotalDemand.Value = (nmAllocatedUserDemand.DoubleValue + nmDistributedDemand.DoubleValue) * nmDemandZoneCoefficient.DoubleValue;
					if (!chcUseManualDemand.Checked)
					{
						nmManualTotalDemand.Value = nmCalculatedTotalDemand.Value;
					}
				}
				catch (Exception)
				{

				}
				m_calculating = false;
			}
		}

		#endregion		

		#region demand number control Events

		/// <summary>
		/// Update nmTotalDemand
		/// </summary>
		/// <param name="sender">Numeric control</param>
		/// <param name="e">Event args</param>
		private void OnAllocatedUserDemandTypeCoefficientChanged(object sender, EventArgs e)
		{
			if (sender != null && (sender is Control) && ((Control)sender).Tag != null)
			{
				EpanetDemandZoneTableRow demandRow = (EpanetDemandZoneTableRow)((Control)sender).Tag;
				demandRow.DemandTypeCoefficient = ((FogNumericControl)demandRow.Controls["nmAllocatedUserDemandTypeCoefficient"]).DoubleValue;
				demandRow.Changed = true;
				CalculateAllocatedDemand();
			}
		}

		/// <summary>
		/// Update nmTotalDemand
		/// </summary>
		/// <param name="sender">Numeric control</param>
		/// <param name="e">Event args</param>
		private void OnAllocatedUserDemandAdjustedChanged(object sender, EventArgs e)
		{
			if (sender != null && (sender is Control) && ((Control)sender).Tag != null)
			{
				EpanetDemandZoneTableRow demandRow = (EpanetDemandZoneTableRow)((Control)sender).Tag;
				demandRow.DemandAdjusted = ((FogNumericControl)demandRow.Controls["nmAllocatedUserDemandAdjusted"]).DoubleValue;
				demandRow.Changed = true;
				CalculateAllocatedDemand();
			}
		}

		//////////////////////////////////////////////////////////////////////////

		/// <summary>
		/// Delete distributed demand row
		/// </summary>
		/// <param name="sender">Button</param>
		/// <param name="e">Event args</param>
		private void OnDistributedDemandDeleteClick(object sender, EventArgs e)
		{
			if (sender != null && (sender is Control) && ((Control)sender).Tag != null)
			{
				EpanetDemandZoneTableRow demandRow = (EpanetDemandZoneTableRow)((Control)sender).Tag;
				demandRow.Deleted = true;
				// A row that was never stored is dropped at once. A stored row stays in the list,
				// flagged as Deleted, so that saving can remove it from the table.
				if (demandRow.OID == -1)
				{
					m_demandRows.Remove(demandRow);
				}

				Control pnDemand = demandRow.Controls["pnDemand"];
				pnDistributedDemands.Controls.Remove(pnDemand);
				// The panel owns the row's controls, so disposing it also releases them.
				pnDemand.Dispose();
			}
		}

		/// <summary>
		/// Change demand type
		/// </summary>
		/// <param name="sender">Demand type control</param>
		/// <param name="e">Event args</param>
		private static void OnDistributedDemandTypeChanged(object sender, EventArgs e)
		{
			if (sender != null && (sender is Control) && ((Control)sender).Tag != null)
			{
				EpanetDemandZoneTableRow demandRow = (EpanetDemandZoneTableRow)((Control)sender).Tag;
				demandRow.DemandType = (string) ((FOGTableFieldControl)demandRow.Controls["cmbDistributedDemandType"]).SelectedValue;
				demandRow.Changed = true;
			}
		}

		/// <summary>
		/// Edit demand type
		/// </summary>
		/// <param name="sender">Demand type control</param>
		/// <param name="e">Event args</param>
		private void OnDistributedDemandTypeClick(object sender, EventArgs e)
		{
			if (sender != null && (sender is Control) && ((Control)sender).Tag != null)
			{
				// Show demand types
				((EpanetCatchmentEngine) m_project.Structure.Catchment).ShowDemandTypes(true);
				EpanetDemandZoneTableRow demandRow;
				FOGTableFieldControl cmbDemandType;
				string oldValue;
				foreach (Control control in pnDistributedDemands.Controls)
				{
					try
					{
						if (control.Tag != null)
						{
							demandRow = (EpanetDemandZoneTableRow)control.Tag;
							cmbDemandType = (FOGTableFieldControl)demandRow.Controls["cmbDistributedDemandType"];
							oldValue = cmbDemandType.SelectedID;
							cmbDemandType.FillValues();
							// If the selected ID differs after the refill, the previous type is
							// gone or has changed, so the row has to be saved again.
							if (oldValue != cmbDemandType.SelectedID)
							{
								demandRow.Changed = true;
							}
						}
					}
					catch (Exception)
					{
					}
				}
			}
		}

		/// <summary>
		/// Change demand pattern
		/// </summary>
		/// <param name="sender">Pattern control</param>
		/// <param name="e">Event args</param>
		private static void OnDistributedDemandPatternChanged(object sender, EventArgs e)
		{
			if (sender != null && (sender is Control) && ((Control)sender).Tag != null)
			{
				EpanetDemandZoneTableRow demandRow = (EpanetDemandZoneTableRow)((Control)sender).Tag;
				demandRow.DistributedDemandPattern = (string) ((FOGTableFieldControl)demandRow.Controls["cmbDistributedDemandPattern"]).SelectedValue;
				demandRow.Changed = true;
			}
		}

		/// <summary>
		/// Edit demand pattern
		/// </summary>
		/// <param name="sender">Demand pattern control</param>
		/// <param name="e">Event args</param>
		private void OnDistributedDemandPatternClick(object sender, EventArgs e)
		{
			if (sender != null && (sender is Control) && ((Control)sender).Tag != null)
			{
				EpanetDemandZoneTableRow demandRow = (EpanetDemandZoneTableRow)((Control)sender).Tag;
				try
				{
					FOGTableFieldControl cmbFilter = (FOGTableFieldControl)demandRow.Controls["cmbDistributedDemandPattern"];
					// A selected series opens directly. Otherwise the editor opens on the filter
					// value, and failing that on its default view.
					if (cmbFilter.SelectedOID > -1)
					{
						m_project.Structure.TimeSeriesSet.Editor.ShowWindow(cmbFilter.SelectedOID);
					}
					else if (cmbFilter.GetNullableFilteringValue<short>() != null)
					{
						m_project.Structure.TimeSeriesSet.Editor.ShowWindow((short)cmbFilter.GetNullableFilteringValue<short>());
					}
					else
					{
						m_project.Structure.TimeSeriesSet.Editor.ShowWindow(true);
					}
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Change distributed demand
		/// </summary>
		/// <param name="sender">Numeric control</param>
		/// <param name="e">Event args</param>
		private static void OnDistributedDemandChanged(object sender, EventArgs e)
		{
			if (sender != null && (sender is Control) && ((Control)sender).Tag != null)
			{
				EpanetDemandZoneTableRow demandRow = (EpanetDemandZoneTableRow)((Control)sender).Tag;
				demandRow.Demand = ((FogNumericControl)demandRow.Controls["nmDistributedDemand"]).DoubleValue;
				demandRow.Changed = true;
			}
		}

		/// <summary>
		/// Change demand distribution method
		/// </summary>
		/// <param name="sender">Combobox demand method</param>
		/// <param name="e">Event args</param>
		private static void OnDistributedDemandMethodChanged(object sender, EventArgs e)
		{
			if (sender != null && (sender is Control) && ((Control)sender).Tag != null)
			{
				EpanetDemandZoneTableRow demandRow = (EpanetDemandZoneTableRow)((Control)sender).Tag;
				FOGDomainControl cmbMethod = (FOGDomainControl)demandRow.Controls["cmbDistributedDemandMethod"];
				// Unknown or empty domain values fall back to the enum's default.
				demandRow.DistributedDemandMethod = FogValuesConverter.ToEnum<EpanetDemandDistributionMethod>(cmbMethod.SelectedDomainValue, default(EpanetDemandDistributionMethod));
				demandRow.Changed = true;
			}
		}

		/// <summary>
		/// Demand number changes
		/// </summary>
		/// <param name="sender">The control</param>
		/// <param name="e">Event args</param>
		private void nmAllocatedUserDemand_TextChanged(object sender, EventArgs e)
		{
			CalculateAllocatedDemand();
		}

		/// <summary>
		/// Demand number changes
		/// </summary>
		/// <param name="sender">The control</param>
		/// <param name="e">Event args</param>
		private void nmDistributedDemand_TextChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// TotalDemand changes with demandzonecoefficient
		/// </summary>
		/// <param name="sender">The control</param>
		/// <param name="e">Event args</param>
		private void nmDemandZoneCoefficient_TextChanged(object sender, EventArgs e)
		{
			CalculateAllocatedDemand();
		}

		#endregion

		#region Button Events

		/// <summary>
		/// Edit zone pattern
		/// </summary>
		/// <param name="sender">Zone pattern button</param>
		/// <param name="e">Event args</param>
		private void bttZonePatternID_Click(object sender, EventArgs e)
		{
			try
			{
				if (cmbZonePatternID.SelectedOID > -1)
				{
					m_project.Structure.TimeSeriesSet.Editor.ShowWindow(cmbZonePatternID.SelectedOID);
				}
				else if (cmbZonePatternID.SelectedID != null)
				{
					m_project.Structure.TimeSeriesSet.Editor.ShowWindow(cmbZonePatternID.SelectedID);
				}
				else if (cmbZonePatternID.GetNullableFilteringValue<short>() != null)
				{
					m_project.Structure.TimeSeriesSet.Editor.ShowWindow((short)cmbZonePatternID.GetNullableFilteringValue<short>());
				}
				else
				{
					m_project.Structure.TimeSeriesSet.Editor.ShowWindow(true);
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Manual changing demand value
		/// </summary>
		/// <param name="sender">Persistent value change</param>
		/// <param name="e">Event args</param>
		private void chcUseManualDemand_CheckedChanged(object sender, EventArgs e)
		{
			nmManualTotalDemand.ReadOnly = !chcUseManualDemand.Checked;
			// Toggling the check box always resets the manual total to the calculated one.
			nmManualTotalDemand.Value = nmCalculatedTotalDemand.Value;
		}

		/// <summary>
		/// Zoom to catchment
		/// </summary>
		/// <param name="sender">Button</param>
		/// <param name="e">Event args</param>
		private void bttCatchmentIDFind_Click(object sender, EventArgs e)
		{
			try
			{
				// Get focus map from project or take first and project ro focus map
				IEnvelope env = m_geometry.IsEmpty ? m_appContext.DefaultMapContext.CalculateFullEnvelope() :
					GeometryUtils.Project(GeometryUtils.CreateCopy(m_geometry), m_appContext.FocusMap).Envelope;
				m_appContext.DefaultMapContext.SetMapExtent(env, 10);
				// Refresh map and tableofcontent
				m_appContext.DefaultMapContext.Refresh();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// OK Button pressed
		/// </summary>
		/// <param name="sender">OK-Button</param>
		/// <param name="e">Event args</param>
		private void bttOK_Click(object sender, EventArgs e)
		{
			// First save
			SaveData(false);
			// Set after SaveData, which catches its own errors; the dialog stays open if saving
			// was aborted.
			if (m_saveFailed) return;
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Apply Button pressed
		/// </summary>
		/// <param name="sender">Button</param>
		/// <param name="e">Event args</param>
		private void bttApply_Click(object sender, EventArgs e)
		{
			SaveData(false);
		}

		/// <summary>
		/// Canceling
		/// </summary>
		/// <param name="sender">Button</param>
		/// <param name="e">Event args</param>
		private void bttCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Zones add button
		/// </summary>
		/// <param name="sender">Addbutton</param>
		/// <param name="e">Event args</param>
		private void bttAddDistributedDemand_Click(object sender, EventArgs e)
		{
			try
			{
				string datfName = null;
				var dataSetDemandConfig = m_project.Structure[EpanetStructureConstants.Simulation.ELEMENT_NAME];
				using (var cursor = FOGCursor.MakeSearchCursor(dataSetDemandConfig.ESRITable, null, true))
				{
					if (cursor.GetNext())
					{
						datfName = (string)GdbUtils.GetRowValue(cursor.CurrentRow, dataSetDemandConfig.Fields.FindESRIIndex(EpanetStructureConstants.Simulation.PATTERN));
					}
				}

				// The default pattern comes from PATTERN in the first row of the simulation table;
				// it is null if that table is empty.
				EpanetDemandZoneTableRow row = new EpanetDemandZoneTableRow
				{
					IsAllocatedOrUser = false,
					DemandZoneID = m_catchmentId,
					DemandTypeCoefficient = 1.0,
					DemandType = null,
					DistributedDemandPattern = datfName,
					Demand = 0.0,
					DistributedDemandMethod = EpanetDemandDistributionMethod.Evenly
				};
				m_demandRows.Add(row);
				AddDistributedDemandControl(row);
				// The new row is scrolled into view because the flow panel may already be filled
				// beyond its visible area.
				pnDistributedDemands.ScrollControlIntoView(row.Controls["pnDemand"] as Control);
			}
			catch (Exception)
			{
			}
		}

		#endregion

		#region Form Events

		/// <summary>
		/// Form loads
		/// </summary>
		/// <param name="e">Event args</param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Important do agree project!
			if (m_project == null) return;

			try 
			{
				// Load data
				LoadData();
				// Turn off Ok if not edit mode
				CheckEditStatus(m_appContext.IsWorkspaceInEditState(m_project.Structure.Workspace));

				// Editor Events
				m_project.ConfigurationManager.Extension.Editor.EditorEvents.OnStartEditing += OnStartEditing;
				m_project.ConfigurationManager.Extension.Editor.EditorEvents.OnStopEditing += OnStopEditing;
			}
			catch (Exception ex)
			{
				CommonUtils.ShowErrorMessage(this, ex.ToString());
			}

			// Default decimals max
			nmAllocatedUserDemand.Precision = DecimalPrecision;
			nmDistributedDemand.Precision = DecimalPrecision;
			nmCalculatedTotalDemand.Precision = DecimalPrecision;
			nmManualTotalDemand.Precision = DecimalPrecision;
			// Colors
			nmAllocatedUserDemand.ForeColor = Color.Red;
			nmDistributedDemand.ForeColor = Color.DarkGreen;
			nmCalculatedTotalDemand.ForeColor = Color.DarkBlue;
			nmManualTotalDemand.ForeColor = Color.DarkBlue;

			// Fill Event
			bttOK.Click += bttOK_Click;
			bttApply.Click += bttApply_Click;
			bttCancel.Click += bttCancel_Click;
			nmAllocatedUserDemand.TextChanged += nmAllocatedUserDemand_TextChanged;
			nmDistributedDemand.TextChanged += nmDistributedDemand_TextChanged;
			nmDemandZoneCoefficient.TextChanged += nmDemandZoneCoefficient_TextChanged;
			bttZonePatternID.Click += bttZonePatternID_Click;
			btnPerformDistribution.Click += btnPerformDistribution_Click;

			// Event Handler for geaendert Table
			try
			{
				// The delegate is stored so that exactly this instance can be unsubscribed when
				// the form closes.
				m_onChangedDatabaseEventHandler = OnTimeSeriesChanged;
				m_project.Structure.TimeSeriesSet.Editor.OnChangeDatabase += m_onChangedDatabaseEventHandler;
			}
			catch(Exception)
			{
			}

		}

		/// <summary>
		/// Form shows
		/// </summary>
		/// <param name="e">Event args</param>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// Key stroke enable for not modal dialog
			KeyPreview = !Modal;
		}

		/// <summary>
		/// Handles Key-Events if not modal
		/// </summary>
		/// <param name="e">Event args</param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.Handled) return;
			// If modal no keydown-events
			if (Modal) return;

			if (e.KeyCode == Keys.Escape)
			{
				bttCancel.PerformClick();
			}
			else if (e.KeyCode == Keys.Return)
			{
				bttOK.PerformClick();
			}
			else if (e.KeyCode == Keys.Tab)
			{
				// Get active control to catch tab event
				var activeControl = ActiveControl;
				// If null return
				if (activeControl != null)
				{
					var newControl = activeControl;
					// Check if tab key and activecontrol is abc(Container) with active child do selection
					if (activeControl is IContainerControl)
					{
						// For a container, the search starts from its active child, so tabbing
						// leaves from the focused inner control.
						newControl = ((IContainerControl)(activeControl)).ActiveControl;
					}
					// If no selection go back
					if (!activeControl.SelectNextControl(newControl, !e.Shift, true, true, false))
					{
						// With no next control inside, the form moves focus itself, in the
						// direction given by Shift.
						ProcessTabKey(!e.Shift);
					}
				}
			}
		}

		/// <summary>
		/// Form closes
		/// </summary>
		/// <param name="e">Event args</param>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed(e);

			// Remove editor events
			try
			{
				if (m_project != null)
				{
					m_project.ConfigurationManager.Extension.Editor.EditorEvents.OnStartEditing -= OnStartEditing;
					m_project.ConfigurationManager.Extension.Editor.EditorEvents.OnStopEditing -= OnStopEditing;
				}
			}
			catch (Exception)
			{
			}

			// Remove Event Handler for geaendert Table
			try
			{
				if (m_onChangedDatabaseEventHandler != null)
				{
					m_project.Structure.TimeSeriesSet.Editor.OnChangeDatabase -= m_onChangedDatabaseEventHandler;
				}
				m_onChangedDatabaseEventHandler = null;
			}
			catch (Exception)
			{
			}
			//free geometry

			if (m_geometry != null)
			{
				// The shape copy taken at load is released here.
				CommonUtils.ReleaseComObject(m_geometry);
				m_geometry = null;
			}

			// Last: Switch to ArcMap
			m_appContext.ActivateApplicationWindow();

			// Release all
			m_project = null;
		}

		#endregion

		/// <summary>
		/// Precision for control
		/// </summary>
		private int DecimalPrecision
		{
			// Read on each access from the project settings, so m_project must not be null.
			get { return ((IFOGEpanetProjectSettings) m_project.SettingsManager.ProjectSettings).ZoneDemandPrecision; }
		}
	}
}
