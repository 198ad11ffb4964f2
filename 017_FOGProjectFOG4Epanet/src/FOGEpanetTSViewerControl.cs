/*
 * Windows Forms control that shows EPANET simulation time series in three parts: a checkable list
 * wrapped by ColorManagingTimeSeriesList, a virtual-mode grid with the values of the first
 * selected series, and a graph. Assigning TimeSeriesDataSet reloads the list, redraws the graph
 * and re-evaluates the Generate button. Changing the checks in the list resizes the table and
 * redraws the graph. Reset clears the set and caches simulation results only when they exist, and
 * the table shows a series only while results are cached. The Generate button builds a new series
 * from two data-set-chosen series, and time-line moves on the graph are re-raised through
 * OnTimeMomentModified.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;


using FOG.Common;
using FOG.Common.Properties;
using FOG.GraphControls;
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet
{

	public class FOGEpanetTSViewerControl : TSBaseViewerControl,ITimeSerieViewerControl
	{
		#region Fields

		/// <summary>
		/// Results cached by Reset; null when the project has none, which makes
		/// GetTabularTimeSeries return null so the grid gets no series.
		/// </summary>
		private EpanetSimulationResults m_simulationResults;
		/// <summary>
		/// Drives dgvValues in virtual mode and calls GetTabularTimeSeries to learn which series to
		/// list.
		/// </summary>
		private readonly VirtualTimeSeriesTable m_virtualTimeSerieTable;
		/// <summary>
		/// Wraps listObjects; its visualizable (checked) items are the ones drawn on the graph and
		/// offered for generation.
		/// </summary>
		private readonly ColorManagingTimeSeriesList m_timeSeriesList;

		#endregion

		#region Properties
		/// <summary>
		/// Raised with the new moment whenever the graph reports that its time line moved.
		/// </summary>
		public event TimeMomentModified OnTimeMomentModified;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion
		
		public FOGEpanetTSViewerControl()
		{
			InitializeComponent();
			// The callback is set here so that every later AdjustRowCount call can resolve the
			// series to show.
			m_virtualTimeSerieTable = new VirtualTimeSeriesTable(dgvValues, clmTime, clmValue)
			                          	{
			                          		SelectTimeSerieToShowInTable = GetTabularTimeSeries
			                          	};
			m_timeSeriesList = new ColorManagingTimeSeriesList(listObjects,DefaultHelpFactory.Instance);
			m_timeSeriesList.SelectedValueChanged += TimeSeriesList_SelectedValueChanged;
			m_timeSeriesList.CurrentItemChanged += TimeSeriesList_CurrentItemChanged;

			GraphControl.OnTimeMomentModified += GraphControl_OnTimeMomentModified;
			// The designer sets this to false; it is turned on here so the time line can be
			// dragged and its moves forwarded.
			GraphControl.AllowTimeLineDraging = true;
			// Stays disabled until the list holds more than one visualizable item.
			btnGenerate.Enabled = false;
			SubscribeOnKeyDown(this);
		}

		

		protected override void OnProjectSetting()
		{
			// Reset runs first so the data set and cached results match the current project before
			// the precision is read from its settings.
			Reset();
			m_virtualTimeSerieTable.NetworkLevelPrecision = Project.ConfigurationManager.Extension.Options.ProjectSettings.NetworkLevelPrecision;
		}

		protected override TSAdvancedGraphControl GraphViewerControl
		{
			get { return GraphControl;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public override IFOGTimeSeriesSet TimeSeriesDataSet
		{
			get { return m_timeSeriesDataSet; }
			set
			{
				// Null is replaced by an empty set for the project, so the field is non-null after
				// any assignment; line settings are applied before the list loads, and the list
				// loads before the graph collects its items.
				m_timeSeriesDataSet = value ?? new FOGEpanetTimeSeriesSet(Project);
				AssignLineSettingsToTimeSeries();
				m_timeSeriesList.LoadTimeseries(m_timeSeriesDataSet);
				RefreshTimeSeriesSet();
				UpdateGenerateButtonStatus();
				GraphControl.Refresh();
			}
		}

		private void Clear()
		{
			// Goes through the property setter, so the list, graph and Generate button are
			// refreshed as well.
			TimeSeriesDataSet = new FOGEpanetTimeSeriesSet(Project);

		}

		protected void RefreshTimeSeriesSet()
		{
			try
			{
				GraphControl.ShowLegend = false;
				// The graph receives only the list's visualizable items, or null when there is no
				// data set.
				GraphControl.TimeSeriesTableSet = m_timeSeriesDataSet != null ? m_timeSeriesList.CollectVisualizableItems() : null;
			}
			catch (Exception)
			{

			}
		}

		private void DrawContent()
		{
			RefreshTimeSeriesSet();
			// Zooms to the full extent after the set changes so the axes fit the newly drawn
			// series.
			GraphControl.ZoomAll();
		}

		private void GraphControl_OnTimeMomentModified(long newTimeMoment)
		{
			if (OnTimeMomentModified != null)
			{
				OnTimeMomentModified(newTimeMoment);
			}
		}

		public void Reset()
		{
			// The set is replaced even when Project is null.
			Clear();
			if (Project == null)
				return;

			// Results are read only when the result manager reports that they exist; the cast
			// expects the simulation to be an EpanetSimulation.
			if (
				Project.Structure.Simulation.ResultManager.
					SimulationResultExists)

				m_simulationResults =
					((EpanetSimulation)Project.Structure.Simulation).
						Results;
			else
			{
				m_simulationResults = null;
			}
			// The table's time converter follows the cached results and becomes null without them.
			m_virtualTimeSerieTable.TimeInfoConverter = m_simulationResults != null ? m_simulationResults.TimingData.DefaultConverter : null;
		}

		private IFOGTimeSeries GetTabularTimeSeries()
		{
			// Returns null without results even when items are selected; otherwise it returns the
			// first selected series.
			return m_simulationResults == null ? null : m_timeSeriesList.GetFirstSelectedTimeSerie();
		}

		private void TimeSeriesList_SelectedValueChanged(object sender, EventArgs e)
		{
			UpdateGenerateButtonStatus();

			//refresh table content
			m_virtualTimeSerieTable.AdjustRowCount(GetTabularTimeSeries());
			
			DrawContent();

		}

		/// <summary>
		/// Generation combines two series, so one visualizable item leaves the button disabled and
		/// two enable it.
		/// </summary>
		private void UpdateGenerateButtonStatus()
		{
			//update generate button status
			btnGenerate.Enabled = m_timeSeriesList.VisualizableItemsCount > 1;
		}

		private void TimeSeriesList_CurrentItemChanged(object sender, EventArgs e)
		{
			// A change of the current row affects only the table, not the graph.
			m_virtualTimeSerieTable.AdjustRowCount(GetTabularTimeSeries());
		}

		/// <summary>
		/// The list calls match with each item index to decide visibility, and the graph is then
		/// redrawn and zoomed.
		/// </summary>
		protected void SelectTimeSeriesAndRedraw(Predicate<int> match)
		{
			m_timeSeriesList.SetItemsAsVisualizable(match);
			DrawContent();
		}

		private void btnSelectDeselect_Click(object sender, EventArgs e)
		{
			SelectTimeSeriesAndRedraw(index => true);
		}

		private void btnDeselect_Click(object sender, EventArgs e)
		{
			SelectTimeSeriesAndRedraw(index => false);
		}

		private void btnInvertSelection_Click(object sender, EventArgs e)
		{
			// Flips each item, so one that was visualizable becomes hidden and one that was hidden
			// becomes visualizable.
			SelectTimeSeriesAndRedraw(index => !m_timeSeriesList.IsVisualizable(index));
		}
		#region Generating
		private void btnGenerate_Click(object sender, EventArgs e)
		{
			// Guards the empty case with a warning before the data set is asked for candidates.
			if (m_timeSeriesList.VisualizableItemsCount == 0)
			{
				CommonUtils.ShowMessage(this, Resources.NO_SELECTED_TIME_SERIES, Resources.WARNING_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			var visualizableTimeSeries = m_timeSeriesList.CollectVisualizableTimeSeries();
			// The data set decides which series take part; the result can be null or hold fewer
			// than two entries.
			var generatedTimeSeries = m_timeSeriesDataSet.GetSpecialTimeSeries(visualizableTimeSeries);
			GenerateAndAddTimeSerie(generatedTimeSeries);
		}

		private void GenerateAndAddTimeSerie(IFOGTimeSeries[] generationBaseTimeSeries)
		{
			// Only the first two entries are used, so with three candidates the series at [0] and
			// [1] are combined.
			if (generationBaseTimeSeries != null && generationBaseTimeSeries.Length > 1)
			{
				var series = m_timeSeriesDataSet.Generate(generationBaseTimeSeries[0], generationBaseTimeSeries[1],
				                                          fogTimeSeriesGeneratingMode.diference);
				if (series != null)
				{

					// StoreTimeSerie runs before the question, whatever the user answers.
					m_timeSeriesDataSet.StoreTimeSerie(series);
					// OIDs of the source series plus the new one; Union also drops any duplicate
					// OID.
					var generationParticipantOids = generationBaseTimeSeries.Cast<IFOGTimeSeries>().Select(timeSerie => timeSerie.OID).Union(new[] { series.OID });
					var userAnswer = CommonUtils.ShowMessage(Project.OwnerHWnd, Resources.WANT_TO_SEE_GENERATED_TS_IN_VIEWER, Resources.QUESTION_CAPTION, MessageBoxButtons.YesNo,
					                                MessageBoxIcon.Question);
					if (userAnswer == DialogResult.Yes)
					{
						m_timeSeriesDataSet.Add(series);
						m_timeSeriesList.LoadTimeseries(m_timeSeriesDataSet);
						// After the reload, only the sources and the generated series are checked,
						// so the graph shows them together.
						m_timeSeriesList.SetItemsAsVisualizable(index => generationParticipantOids.Contains(m_timeSeriesList[index].OID));
						RefreshTimeSeriesSet();
						GraphControl.Refresh();
					}
				}
			}
			else
			{
				// Reached when the data set returns null or fewer than two series.
				CommonUtils.ShowMessage(Project.OwnerHWnd, Properties.Resources.NO_TARGET_SERIES_FOUND_TO_GENERATE, Resources.WARNING_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}
		#endregion
		#region ContextMenu
		private void clearAllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Clear();
			// The handler is called directly so the table row count, the button state and the zoom
			// follow the emptied set.
			TimeSeriesList_SelectedValueChanged(null, EventArgs.Empty);
		}

		private void addNewToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The identify tool is activated with this control's parent window set as the current
			// viewer window.
			Project.Structure.Simulation.TimeSeriesViewerWindows.CurrentWindow = ParentWindow;
			ActivateIdentifyTimeSeriesTool();
		}

		private void addToNewViewerToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (Project != null)
			{
				// A new viewer window is created and made current before the identify tool is
				// activated.
				var createdWindow = Project.Structure.Simulation.TimeSeriesViewerWindows.CreateNewWindow();
				Project.Structure.Simulation.TimeSeriesViewerWindows.CurrentWindow = createdWindow;
				ActivateIdentifyTimeSeriesTool();
			}
		}

		private void copyToolStripMenuItem_Click(object sender, EventArgs e)
		{
			m_virtualTimeSerieTable.CopySelectionToClipboard();
		}

		private void changeLineSettingsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			m_timeSeriesList.UpdateTimeSerieLineSettings();
		}
		#endregion

		#region Windows Forms Designer generated code

		private IContainer components;
		private SplitContainer splitVert;
		private TSAdvancedGraphControl GraphControl;
		private Label labelList;
		private Button btnGenerate;
		private ToolTip toolTip1;
		private FOGSplitButton btnSelectDeselect;
		private ContextMenuStrip timeSeriesListMenu;
		private ToolStripMenuItem btnDeselect;
		private ToolStripMenuItem btnInvertSelection;
		private DataGridView dgvValues;
		private ContextMenuStrip viewerContextMenu;
		private ToolStripMenuItem clearAllToolStripMenuItem;
		private ToolStripMenuItem addNewToolStripMenuItem;
		private ToolStripMenuItem addToNewViewerToolStripMenuItem;
		private ContextMenuStrip tableContextMenu;
		private ToolStripMenuItem copyToolStripMenuItem;
		private DataGridViewTextBoxColumn clmTime;
		private DataGridViewTextBoxColumn clmValue;
		private ContextMenuStrip timeSerieListContextMenu;
		private ToolStripMenuItem changeLineSettingsToolStripMenuItem;
		private ListView listObjects;
		private ColumnHeader colCaption;

		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FOGEpanetTSViewerControl));
			DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
			this.splitVert = new SplitContainer();
			this.listObjects = new ListView();
			this.colCaption = new ColumnHeader();
			this.timeSerieListContextMenu = new ContextMenuStrip(this.components);
			this.changeLineSettingsToolStripMenuItem = new ToolStripMenuItem();
			this.dgvValues = new DataGridView();
			this.clmTime = new DataGridViewTextBoxColumn();
			this.clmValue = new DataGridViewTextBoxColumn();
			this.tableContextMenu = new ContextMenuStrip(this.components);
			this.copyToolStripMenuItem = new ToolStripMenuItem();
			this.btnSelectDeselect = new FOGSplitButton();
			this.timeSeriesListMenu = new ContextMenuStrip(this.components);
			this.btnDeselect = new ToolStripMenuItem();
			this.btnInvertSelection = new ToolStripMenuItem();
			this.btnGenerate = new Button();
			this.labelList = new Label();
			this.GraphControl = new TSAdvancedGraphControl();
			this.viewerContextMenu = new ContextMenuStrip(this.components);
			this.clearAllToolStripMenuItem = new ToolStripMenuItem();
			this.addNewToolStripMenuItem = new ToolStripMenuItem();
			this.addToNewViewerToolStripMenuItem = new ToolStripMenuItem();
			this.toolTip1 = new ToolTip(this.components);
			this.splitVert.Panel1.SuspendLayout();
			this.splitVert.Panel2.SuspendLayout();
			this.splitVert.SuspendLayout();
			this.timeSerieListContextMenu.SuspendLayout();
			((ISupportInitialize)(this.dgvValues)).BeginInit();
			this.tableContextMenu.SuspendLayout();
			this.timeSeriesListMenu.SuspendLayout();
			this.viewerContextMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitVert
			// 
			this.splitVert.BorderStyle = BorderStyle.Fixed3D;
			resources.ApplyResources(this.splitVert, "splitVert");
			this.splitVert.Name = "splitVert";
			// 
			// splitVert.Panel1
			// 
			this.splitVert.Panel1.Controls.Add(this.listObjects);
			this.splitVert.Panel1.Controls.Add(this.dgvValues);
			this.splitVert.Panel1.Controls.Add(this.btnSelectDeselect);
			this.splitVert.Panel1.Controls.Add(this.btnGenerate);
			this.splitVert.Panel1.Controls.Add(this.labelList);
			// 
			// splitVert.Panel2
			// 
			this.splitVert.Panel2.Controls.Add(this.GraphControl);
			// 
			// listObjects
			// 
			resources.ApplyResources(this.listObjects, "listObjects");
			this.listObjects.CheckBoxes = true;
			this.listObjects.Columns.AddRange(new ColumnHeader[] {
				this.colCaption});
			this.listObjects.ContextMenuStrip = this.timeSerieListContextMenu;
			this.listObjects.FullRowSelect = true;
			this.listObjects.HeaderStyle = ColumnHeaderStyle.None;
			this.listObjects.HideSelection = false;
			this.listObjects.MultiSelect = false;
			this.listObjects.Name = "listObjects";
			this.listObjects.ShowGroups = false;
			this.listObjects.UseCompatibleStateImageBehavior = false;
			this.listObjects.View = View.Details;
			// 
			// colCaption
			// 
			resources.ApplyResources(this.colCaption, "colCaption");
			// 
			// timeSerieListContextMenu
			// 
			this.timeSerieListContextMenu.Items.AddRange(new ToolStripItem[] {
				this.changeLineSettingsToolStripMenuItem});
			this.timeSerieListContextMenu.Name = "timeSerieListContextMenu";
			resources.ApplyResources(this.timeSerieListContextMenu, "timeSerieListContextMenu");
			// 
			// changeLineSettingsToolStripMenuItem
			// 
			this.changeLineSettingsToolStripMenuItem.Name = "changeLineSettingsToolStripMenuItem";
			resources.ApplyResources(this.changeLineSettingsToolStripMenuItem, "changeLineSettingsToolStripMenuItem");
			this.changeLineSettingsToolStripMenuItem.Click += new EventHandler(this.changeLineSettingsToolStripMenuItem_Click);
			// 
			// dgvValues
			// 
			this.dgvValues.AllowUserToAddRows = false;
			this.dgvValues.AllowUserToDeleteRows = false;
			this.dgvValues.AllowUserToResizeRows = false;
			resources.ApplyResources(this.dgvValues, "dgvValues");
			this.dgvValues.BorderStyle = BorderStyle.None;
			this.dgvValues.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvValues.Columns.AddRange(new DataGridViewColumn[] {
				this.clmTime,
				this.clmValue});
			this.dgvValues.ContextMenuStrip = this.tableContextMenu;
			this.dgvValues.Name = "dgvValues";
			this.dgvValues.ReadOnly = true;
			this.dgvValues.RowHeadersVisible = false;
			this.dgvValues.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.dgvValues.SelectionMode = DataGridViewSelectionMode.CellSelect;
			this.dgvValues.VirtualMode = true;
			// 
			// clmTime
			// 
			this.clmTime.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
			this.clmTime.DefaultCellStyle = dataGridViewCellStyle1;
			this.clmTime.FillWeight = 95F;
			resources.ApplyResources(this.clmTime, "clmTime");
			this.clmTime.Name = "clmTime";
			this.clmTime.ReadOnly = true;
			// 
			// clmValue
			// 
			this.clmValue.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
			this.clmValue.DefaultCellStyle = dataGridViewCellStyle2;
			this.clmValue.FillWeight = 60F;
			resources.ApplyResources(this.clmValue, "clmValue");
			this.clmValue.Name = "clmValue";
			this.clmValue.ReadOnly = true;
			// 
			// tableContextMenu
			// 
			this.tableContextMenu.Items.AddRange(new ToolStripItem[] {
				this.copyToolStripMenuItem});
			this.tableContextMenu.Name = "tableContextMenu";
			resources.ApplyResources(this.tableContextMenu, "tableContextMenu");
			// 
			// copyToolStripMenuItem
			// 
			this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
			resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
			this.copyToolStripMenuItem.Click += new EventHandler(this.copyToolStripMenuItem_Click);
			// 
			// btnSelectDeselect
			// 
			resources.ApplyResources(this.btnSelectDeselect, "btnSelectDeselect");
			this.btnSelectDeselect.ContextMenuStrip = this.timeSeriesListMenu;
			this.btnSelectDeselect.Name = "btnSelectDeselect";
			this.btnSelectDeselect.ShowSplit = true;
			this.btnSelectDeselect.SplitMenuStrip = this.timeSeriesListMenu;
			this.btnSelectDeselect.UseVisualStyleBackColor = true;
			this.btnSelectDeselect.Click += new EventHandler(this.btnSelectDeselect_Click);
			// 
			// timeSeriesListMenu
			// 
			this.timeSeriesListMenu.Items.AddRange(new ToolStripItem[] {
				this.btnDeselect,
				this.btnInvertSelection});
			this.timeSeriesListMenu.Name = "contextMenuStrip1";
			this.timeSeriesListMenu.ShowImageMargin = false;
			resources.ApplyResources(this.timeSeriesListMenu, "timeSeriesListMenu");
			// 
			// btnDeselect
			// 
			this.btnDeselect.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.btnDeselect.Name = "btnDeselect";
			resources.ApplyResources(this.btnDeselect, "btnDeselect");
			this.btnDeselect.Click += new EventHandler(this.btnDeselect_Click);
			// 
			// btnInvertSelection
			// 
			this.btnInvertSelection.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.btnInvertSelection.Name = "btnInvertSelection";
			resources.ApplyResources(this.btnInvertSelection, "btnInvertSelection");
			this.btnInvertSelection.Click += new EventHandler(this.btnInvertSelection_Click);
			// 
			// btnGenerate
			// 
			resources.ApplyResources(this.btnGenerate, "btnGenerate");
			this.btnGenerate.Name = "btnGenerate";
			this.toolTip1.SetToolTip(this.btnGenerate, resources.GetString("btnGenerate.ToolTip"));
			this.btnGenerate.UseVisualStyleBackColor = true;
			this.btnGenerate.Click += new EventHandler(this.btnGenerate_Click);
			// 
			// labelList
			// 
			resources.ApplyResources(this.labelList, "labelList");
			this.labelList.Name = "labelList";
			// 
			// GraphControl
			// 
			this.GraphControl.AllowTimeLineDraging = false;
			this.GraphControl.BackColor = Color.White;
			this.GraphControl.ContextMenuStrip = this.viewerContextMenu;
			this.GraphControl.CurrentTimeStep = 0L;
			resources.ApplyResources(this.GraphControl, "GraphControl");
			this.GraphControl.Name = "GraphControl";
			this.GraphControl.ShowLegend = true;
			this.GraphControl.ShowTimeLine = true;
			// 
			// viewerContextMenu
			// 
			this.viewerContextMenu.Items.AddRange(new ToolStripItem[] {
				this.clearAllToolStripMenuItem,
				this.addNewToolStripMenuItem,
				this.addToNewViewerToolStripMenuItem});
			this.viewerContextMenu.Name = "viewerContextMenu";
			resources.ApplyResources(this.viewerContextMenu, "viewerContextMenu");
			// 
			// clearAllToolStripMenuItem
			// 
			this.clearAllToolStripMenuItem.Name = "clearAllToolStripMenuItem";
			resources.ApplyResources(this.clearAllToolStripMenuItem, "clearAllToolStripMenuItem");
			this.clearAllToolStripMenuItem.Click += new EventHandler(this.clearAllToolStripMenuItem_Click);
			// 
			// addNewToolStripMenuItem
			// 
			this.addNewToolStripMenuItem.Name = "addNewToolStripMenuItem";
			resources.ApplyResources(this.addNewToolStripMenuItem, "addNewToolStripMenuItem");
			this.addNewToolStripMenuItem.Click += new EventHandler(this.addNewToolStripMenuItem_Click);
			// 
			// addToNewViewerToolStripMenuItem
			// 
			this.addToNewViewerToolStripMenuItem.Name = "addToNewViewerToolStripMenuItem";
			resources.ApplyResources(this.addToNewViewerToolStripMenuItem, "addToNewViewerToolStripMenuItem");
			this.addToNewViewerToolStripMenuItem.Click += new EventHandler(this.addToNewViewerToolStripMenuItem_Click);
			// 
			// FOGEpanetTSViewerControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.splitVert);
			this.Name = "FOGEpanetTSViewerControl";
			this.splitVert.Panel1.ResumeLayout(false);
			this.splitVert.Panel1.PerformLayout();
			this.splitVert.Panel2.ResumeLayout(false);
			this.splitVert.ResumeLayout(false);
			this.timeSerieListContextMenu.ResumeLayout(false);
			((ISupportInitialize)(this.dgvValues)).EndInit();
			this.tableContextMenu.ResumeLayout(false);
			this.timeSeriesListMenu.ResumeLayout(false);
			this.viewerContextMenu.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		#region ITimeSerieViewerControl
		/// <summary>
		/// Explicit interface members forward to the matching members of the base control.
		/// </summary>
		ICalveNia ITimeSerieViewerControl.Project
		{
			get
			{
				return Project;
			}
			set
			{
				Project = value;
			}
		}

		IFOGTimeViewerWindow ITimeSerieViewerControl.ParentWindow
		{
			get
			{
				return ParentWindow;
			}
			set
			{
				ParentWindow = value;
			}
		}

		event EventHandler ITimeSerieViewerControl.OnWindowCloseRequested
		{
			add { base.OnWindowCloseRequested += value; }
			remove { base.OnWindowCloseRequested -= value; }
		}
		#endregion
	}

}
