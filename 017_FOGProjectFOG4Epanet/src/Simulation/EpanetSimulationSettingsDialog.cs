/*
 * Edits the EPANET simulation settings stored in the settings element's table and starts a
 * simulation from them. The constructor pairs each control with a table field name in m_controls,
 * gives domain controls their field domains, configures the pattern lists and wires data bindings.
 * OnLoad reads the table's first row, or a fresh buffer when the table is empty, into the controls
 * and only then hooks change events. Saving writes every mapped control back into that row within
 * an edit operation. Starting validates the inputs, builds FOGEpanetSimulationOptions, saves and
 * closes with OK, and OnFormClosed may still turn that into Cancel. A hidden map selection tool
 * can fill in the trace node ID, and SimpleMonitor blocks re-entrant deactivation while the tool
 * is switched.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Framework;
using FOG.Common;
using FOG.Interfaces;
using FOG_MESSAGES = FOG.Common.Properties.Resources;
using PROJECT_MESSAGES = FOG.Project.FOG4Epanet.Properties.Resources;

namespace FOG.Project.FOG4Epanet.Simulation
{
    /// <summary>
    /// Represents dialog window for settings of EPANET simulation.
    /// </summary>
    internal sealed partial class EpanetSimulationSettingsDialog : StandardApplicationDialog, IFogMapSelectionToolReceiver
    {
        /// <summary>
        /// Project context; cleared in OnFormClosed, so the bind and unbind helpers check it for
        /// null before use.
        /// </summary>
        private ICalveNia m_project;
        private FOG.Common.ApplicationContext m_appContext;
        /// <summary>
        /// Settings element; only the first row of its table is ever read or written by this
        /// dialog.
        /// </summary>
        private IFogElement m_simElement;
        /// <summary>
        /// Set by any change in a mapped control and cleared when editing stops; together with the
        /// workspace edit state it decides whether Save is enabled.
        /// </summary>
        private bool m_hasChanges;
        /// <summary>
        /// Counts nested Enter scopes around tool switching; while it is above zero, deactivation
        /// requests from checkbox changes or the tool callback are ignored, which keeps them from
        /// recursing into each other.
        /// </summary>
        private readonly SimpleMonitor m_mapSelectionToolMonitor = new SimpleMonitor();
        /// <summary>
        /// Maps field names of the settings table to controls; PopulateControls, FillRowBuffer,
        /// SetUpControlEvents and InitDomainControls all iterate it, so a control only takes part
        /// in loading, saving and change tracking if it is registered here.
        /// </summary>
        private readonly FOGStringSynonymDictionary<Control> m_controls = new FOGStringSynonymDictionary<Control>(false);

        /// <summary>
        /// Initializes the instance with the specified CalveNia.
        /// </summary>
        /// <param name="project">CalveNia context.</param>
        /// <exception cref="ArgumentNullException"><paramref name="project"/> is null.</exception>
        public EpanetSimulationSettingsDialog(ICalveNia project)
        {
            m_project = project;
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }
            // This context is used later for the workspace edit-state check, switching the current
            // map tool, the status bar and flashing features.
            m_appContext = new FOG.Common.ApplicationContext(m_project.ConfigurationManager.Application);

            // The settings element must be resolved before the steps below, because
            // InitDomainControls and later loading look fields up in it.
            m_simElement = project.Structure[EpanetStructureConstants.Simulation.ELEMENT_NAME];
            // Order matters: controls must exist before they are registered, domains need the
            // registrations, and the bindings come last so that the domain controls already hold
            // their domains when the binding first formats.
            InitializeComponent();
            MakeControlsSynonyms();
            InitDomainControls();
            InitializePatternControls();
            MakeControlsBindings();

            // The designer leaves these minima at double.MinValue; raising them after
            // InitializeComponent keeps the fireflow inputs positive, matching the
            // greater-than-zero checks in ValidateFireFlowNodeSelection.
            numDesignPressure.Min = 0.01;
            numMaximumFlowToTest.Min = 0.01;
            numFlowInterval.Min = 0.0001;
        }

        /// <summary>
        /// Creates links between generic names of fields in simulation settings
        /// table and names of user interface controls.
        /// </summary>
        private void MakeControlsSynonyms()
        {
            // The control type decides how each value is converted when loading and saving, so a
            // control swapped for another type changes how its field is stored.
            m_controls.Add(fdcSimulationType, EpanetStructureConstants.Simulation.HYDRAULIC_TYPE);
            // hydraulics
            m_controls.Add(ftcTotalDuration, EpanetStructureConstants.Simulation.DURATION);
            // Each time control is paired with a unit domain control; the unit field's selection
            // also drives the time control's display format through the bindings made in
            // MakeControlsBindings.
            m_controls.Add(fdcTotalDuration, EpanetStructureConstants.Simulation.DURATION_UNIT);
            m_controls.Add(ftcStartClockTime, EpanetStructureConstants.Simulation.START_CLOCK_TIME);
            m_controls.Add(ftcHydraulicTimeStep, EpanetStructureConstants.Simulation.HYDRAULIC_TIME_STEP);
            m_controls.Add(fdcHydraulicTimeStep, EpanetStructureConstants.Simulation.HYDRAULIC_TIME_STEP_UNIT);
            m_controls.Add(ftcQualityTimeStep, EpanetStructureConstants.Simulation.QUALITY_TIME_STEP);
            m_controls.Add(fdcQualityTimeStep, EpanetStructureConstants.Simulation.QUALITY_TIME_STEP_UNIT);
            m_controls.Add(ftcReportTimeStep, EpanetStructureConstants.Simulation.REPORT_TIME_STEP);
            m_controls.Add(fdcReportTimeStep, EpanetStructureConstants.Simulation.REPORT_TIME_STEP_UNIT);
            m_controls.Add(ftcReportStartTime, EpanetStructureConstants.Simulation.REPORT_START);
            m_controls.Add(fdcReportStartTime, EpanetStructureConstants.Simulation.REPORT_START_UNIT);
            m_controls.Add(ftcPatternTimeStep, EpanetStructureConstants.Simulation.PATTERN_TIME_STEP);
            m_controls.Add(fdcStatusReport, EpanetStructureConstants.Simulation.STATUS);
            // The result file name is saved to this field, but PopulateControls skips this text
            // box so the stored value never replaces the model name that OnLoad puts there.
            m_controls.Add(txtResultFileName, EpanetStructureConstants.Simulation.HYDRAULICS);
            m_controls.Add(txtDescription, EpanetStructureConstants.Simulation.TITLE);
            m_controls.Add(chkCurrentTabularData, EpanetStructureConstants.Simulation.CURRENT_DATA_TABLE);
            m_controls.Add(chkImportStatisticsTabularData, EpanetStructureConstants.Simulation.STATISTICS_DATA_TABLE);
            // general parameters
            m_controls.Add(fncGlobalRoughnessMultiplier, EpanetStructureConstants.Simulation.ROUGHNESS_MULTIPLIER);
            m_controls.Add(fncGlobalDemandMultiplier, EpanetStructureConstants.Simulation.DEMAND_MULTIPLIER);
            m_controls.Add(fdcFlowUnits, EpanetStructureConstants.Simulation.UNITS);
            m_controls.Add(fdcHeadlossFormula, EpanetStructureConstants.Simulation.HEAD_LOSS);
            m_controls.Add(fncSpecificGravity, EpanetStructureConstants.Simulation.SPECIFIC_GRAVITY);
            m_controls.Add(fncRelativeViscosity, EpanetStructureConstants.Simulation.VISCOSITY);
            m_controls.Add(fncMaximumTrials, EpanetStructureConstants.Simulation.TRIALS);
            m_controls.Add(fncAccuracy, EpanetStructureConstants.Simulation.ACCURACY);
            m_controls.Add(fdcUnbalanced, EpanetStructureConstants.Simulation.UNBALANCED);
            m_controls.Add(fncEmitterExponent, EpanetStructureConstants.Simulation.EMITTER_EXPONENT);
            // Pattern controls hold a time series ID string, read as SelectedValue and written
            // back unchanged.
            m_controls.Add(tfcDefaultPattern, EpanetStructureConstants.Simulation.PATTERN);
            // energy parameters
            m_controls.Add(fncPumpEfficiency, EpanetStructureConstants.Simulation.GLOBAL_EFFICIENCY);
            m_controls.Add(fncEnergyPricePerKwh, EpanetStructureConstants.Simulation.GLOBAL_PRICE);
            m_controls.Add(tfcPricePattern, EpanetStructureConstants.Simulation.GLOBAL_PATTERN);
            m_controls.Add(fncDemandCharge, EpanetStructureConstants.Simulation.DEMAND_CHARGE);
            // quality parameters
            m_controls.Add(fdcParameter, EpanetStructureConstants.Simulation.QUALITY);
            m_controls.Add(fdcMassUnits, EpanetStructureConstants.Simulation.MASS_UNIT);
            m_controls.Add(fncRelativeDiffusivity, EpanetStructureConstants.Simulation.DIFFUSITIVITY);
            m_controls.Add(fncQualityTolerance, EpanetStructureConstants.Simulation.TOLERANCE);
            // Filled either by typing or by picking a junction on the map through OnMapSelected.
            m_controls.Add(txtJunctionNodeID, EpanetStructureConstants.Simulation.TRACE_NODE_ID);
            // reaction parameters
            m_controls.Add(fncBulkReactionOrder, EpanetStructureConstants.Simulation.ORDER_BULK);
            m_controls.Add(fdcWallReactionOrder, EpanetStructureConstants.Simulation.ORDER_WALL);
            m_controls.Add(fncGlobalBulkCoeff, EpanetStructureConstants.Simulation.GLOBAL_BULK);
            m_controls.Add(fncGlobalWallCoeff, EpanetStructureConstants.Simulation.GLOBAL_WALL);
            m_controls.Add(fncLimitingConcentration, EpanetStructureConstants.Simulation.LIMITING_POTENTIAL);
            m_controls.Add(fncWallCoeffCorrelation, EpanetStructureConstants.Simulation.ROUGHNESS_CORRELATION);
            // calculation precision
            m_controls.Add(nudDemand, EpanetStructureConstants.Simulation.DEMAND_DECIMALS);
            m_controls.Add(nudPressure, EpanetStructureConstants.Simulation.PRESSURE_DECIMALS);
            m_controls.Add(nudHead, EpanetStructureConstants.Simulation.HEAD_DECIMALS);
            m_controls.Add(nudNodeQuality, EpanetStructureConstants.Simulation.NODE_QUALITY_DECIMALS);
            m_controls.Add(nudFlow, EpanetStructureConstants.Simulation.FLOW_DECIMALS);
            m_controls.Add(nudVelocity, EpanetStructureConstants.Simulation.VELOCITY_DECIMALS);
            m_controls.Add(nudUnitHeadloss, EpanetStructureConstants.Simulation.UNIT_HEAD_LOSS_DECIMALS);
            m_controls.Add(nudReactionRate, EpanetStructureConstants.Simulation.REACTION_RATE_DECIMALS);
            m_controls.Add(nudLinkQuality, EpanetStructureConstants.Simulation.LINK_QUALITY_DECIMALS);
            // after computation
            m_controls.Add(fdcNodeParameter, EpanetStructureConstants.Simulation.AUTO_LOADED_NODE_LAYER);
            m_controls.Add(fdcLinkParameter, EpanetStructureConstants.Simulation.AUTO_LOADED_LINK_LAYER);
            // fireflow
            m_controls.Add(fdcNodesToCheckCapacity, EpanetStructureConstants.Simulation.NODES_TO_CHECK_CAPACITY);
            m_controls.Add(numDesignPressure, EpanetStructureConstants.Simulation.DESIGN_PRESSURE);
            m_controls.Add(numResidualPressure, EpanetStructureConstants.Simulation.RESIDUAL_PRESSURE);
            m_controls.Add(chbResidualPressure, EpanetStructureConstants.Simulation.USE_RESIDUAL_PRESSURE);
            // The checkbox labelled for calculating residual pressure is stored in the
            // USE_SELECTED_NODES_ONLY field.
            m_controls.Add(chbCalculateResidualPressure, EpanetStructureConstants.Simulation.USE_SELECTED_NODES_ONLY);
            m_controls.Add(numMaximumFlowToTest, EpanetStructureConstants.Simulation.MAXIMUM_FLOW);
            m_controls.Add(numFlowInterval, EpanetStructureConstants.Simulation.FLOW_INTERVAL);
        }

        /// <summary>
        /// Sets up controls data bindings.
        /// </summary>
        private void MakeControlsBindings()
        {
            // Binds each time control's EpanetTime property to its unit control's SelectedIndex,
            // so choosing another unit changes how the time value is shown. The pattern time step
            // and start clock time keep the format set in the designer.
            BindDomainDatasourceToTimeControl("EpanetTime", fdcTotalDuration, ftcTotalDuration);
            BindDomainDatasourceToTimeControl("EpanetTime", fdcHydraulicTimeStep, ftcHydraulicTimeStep);
            BindDomainDatasourceToTimeControl("EpanetTime", fdcQualityTimeStep, ftcQualityTimeStep);
            BindDomainDatasourceToTimeControl("EpanetTime", fdcReportTimeStep, ftcReportTimeStep);
            BindDomainDatasourceToTimeControl("EpanetTime", fdcReportStartTime, ftcReportStartTime);

            // Both quality and reaction groups follow the quality/reaction checkbox, which the
            // simulation-type handler sets on every type change.
            grbQuality.DataBindings.Add("Enabled", chbQualityReaction, "Checked");
            grbReactions.DataBindings.Add("Enabled", chbQualityReaction, "Checked");

            // These two controls are usable only while residual pressure is enabled;
            // SupplyWithFireflowOptions reads chbCalculateResidualPressure.Enabled, so this
            // binding also decides whether that option reaches the simulation.
            numResidualPressure.DataBindings.Add("Enabled", chbResidualPressure, "Checked");
            chbCalculateResidualPressure.DataBindings.Add("Enabled", chbResidualPressure, "Checked");
        }

        /// <summary>
        /// Create data bindings between domain control
        /// and time control using type converter.
        /// </summary>
        /// <param name="propertyName">Name of property control for binding.</param>
        /// <param name="dataSourceControl">Domain control - source.</param>
        /// <param name="targetControl">Time control - target.</param>
        private void BindDomainDatasourceToTimeControl(
            string propertyName, FOGDomainControl dataSourceControl, FOGEpanetTimeControl targetControl)
        {
            // Source is the domain control's SelectedIndex; binding_Format turns the selected
            // domain value into the time format enum, and binding_Parse hands the current index
            // back unchanged.
            var binding = new Binding(propertyName, dataSourceControl, "SelectedIndex", false);
            binding.Format += binding_Format;
            binding.Parse += binding_Parse;
            // Once added to the target, the binding pushes the source value into EpanetTime each
            // time the unit selection changes.
            targetControl.DataBindings.Add(binding);
        }
        
        /// <summary>
        /// Returns full path of result file of EPANET simulation.
        /// </summary>
        public string FullPath { get; private set; }

        /// <summary>
        /// Returns options for EPANET simulation.
        /// </summary>
        public FOGEpanetSimulationOptions SimulationOptions { get; set; }

        /// <summary>
        /// Binds fields of simulation settings table having to controls, initializes
        /// controls, sets up the instance to handle events and initializes other controls.
        /// </summary>
        /// <param name="e">Arguments.</param>
        protected override void OnLoad(EventArgs e)
        {
            // Base loading runs first so the form is set up before controls are filled.
            base.OnLoad(e);

            // initialize other controls
            txtResultFileName.Text = m_project.Metadata.ModelName ?? String.Empty;
            // When the title field is a string field, its length caps how much description the
            // user can type, so saving never exceeds the column.
            IField titleField = m_simElement.Fields.FindESRIField(EpanetStructureConstants.Simulation.TITLE);
            if (titleField != null && titleField.Type == esriFieldType.esriFieldTypeString)
            {
                txtDescription.MaxLength = titleField.Length;
            }
            // read values from table if it possible and fill in controls
            IRowBuffer rowBuffer;
            // Reads only the first row. For an empty table a new buffer is created instead, so the
            // same population path runs and the controls show that buffer's values.
            using (var cursor = FOGCursor.MakeSearchCursor(m_simElement.ESRITable))
            {
                if (cursor.GetNext())
                {
                    // The row is kept after the cursor is disposed and released as a COM object
                    // once the controls are filled.
                    rowBuffer = cursor.CurrentRow;
                }
                else
                {
                    rowBuffer = GdbUtils.CreateRowBuffer(m_simElement.ESRITable);
                }
            }
            PopulateControls(rowBuffer);
            CommonUtils.ReleaseComObject(rowBuffer);

            // Events are hooked only after PopulateControls, so loading stored values neither
            // marks the dialog as changed nor triggers TabControls_valuesChanged.
            BindEditorEvents();
            BindCurrentProjectChangedEvent();
            SetUpControlEvents();


            // Attached after loading so that only user changes of flow units or headloss formula
            // show the warning, not the initial selection.
            fdcFlowUnits.SelectedIndexChanged += (sender, ea) =>
                CommonUtils.ShowWarningMessage(this, PROJECT_MESSAGES.MESSAGE_VALUE_WAS_CHANGED);
            fdcHeadlossFormula.SelectedIndexChanged += (sender, ea) =>
                CommonUtils.ShowWarningMessage(this, PROJECT_MESSAGES.MESSAGE_VALUE_WAS_CHANGED);
        }

        /// <summary>
        /// Only for a modeless dialog: Escape is turned into a Cancel click, and Tab moves focus by
        /// hand. Keys already handled by the base class or a child are left alone.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!Modal)
            {
                if (e.Handled)
                {
                    return;
                }
                if (e.KeyCode == Keys.Escape)
                {
                    btnCancel.PerformClick();
                }
                if (e.KeyCode == Keys.Tab)
                {
                    Control current = ActiveControl;
                    Control currentTmp = current;
                    // When focus sits inside a container control, the search starts from that
                    // container's own active child so Tab moves past it and not back to its first
                    // control.
                    if (current is IContainerControl)
                    {
                        currentTmp = ((IContainerControl) current).ActiveControl;
                    }
                    // Moves within the active control's children first, with Shift reversing
                    // direction; when nothing is left there, ProcessTabKey moves focus at form
                    // level.
                    if (!current.SelectNextControl(currentTmp, !e.Shift, true, true, false))
                    {
                        ProcessTabKey(!e.Shift);
                    }
                }
            }
        }

        /// <summary>
        /// Checks durations of zone patterns when the simulation is accepted, destroys event links
        /// and deactivates the map selection tool.
        /// </summary>
        /// <param name="e">Arguments.</param>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Runs after Start closes the dialog with OK: if zone patterns are longer than the
            // simulation and the user answers No, the result becomes Cancel and the caller sees no
            // accepted simulation.
            if (DialogResult == DialogResult.OK && !CheckZonePatternDurationsAndNotifyIfNeed())
            {
                DialogResult = DialogResult.Cancel;
            }
            // Unsubscribing must come before m_project is cleared, because both unbind helpers do
            // nothing once it is null.
            UnbindEditorEvents();
            UnbindCurrentProjectChangedEvent();
            // Also needs m_appContext, so it runs before the context fields are cleared.
            DeactivateMapSelectionTool();
            m_project = null;
            m_simElement = null;
            m_appContext = null;
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Releases resources.
        /// </summary>
        /// <param name="disposing"><c>True</c> if managed resources
        /// should be disposed; otherwise, <c>False</c>.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the designer-created custom controls and the image list, which were
            // constructed with it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes patterns controls.
        /// </summary>
        private void InitializePatternControls()
        {
            // Any failure while setting up the pattern lists is swallowed and leaves them
            // unconfigured, without stopping the dialog.
            try
            {
                var timeSeries = m_project.Structure[StructureConstants.TimeSeries.ELEMENT_NAME];
                // prices values
                tfcPricePattern.CanNullValue = true;
                // ID and value use the same time series ID field, so the list shows IDs and the
                // stored value is the ID itself.
                tfcPricePattern.IDFieldIndex = timeSeries.Fields.FindESRIIndex(StructureConstants.TimeSeries.TIME_SERIES_ID);
                tfcPricePattern.ValueFieldIndex = timeSeries.Fields.FindESRIIndex(StructureConstants.TimeSeries.TIME_SERIES_ID);
                tfcPricePattern.Table = timeSeries.ESRITable;
                // default pattern
                tfcDefaultPattern.CanNullValue = true;
                tfcDefaultPattern.IDFieldIndex = timeSeries.Fields.FindESRIIndex(StructureConstants.TimeSeries.TIME_SERIES_ID);
                tfcDefaultPattern.ValueFieldIndex = timeSeries.Fields.FindESRIIndex(StructureConstants.TimeSeries.TIME_SERIES_ID);
                tfcDefaultPattern.Table = timeSeries.ESRITable;
                // The default pattern list is limited to time series whose TYPE is 1, the same
                // type the zone-pattern check queries; the price pattern list has no filter and
                // shows every series.
                tfcDefaultPattern.AddSimpleFilter(timeSeries.Fields.FindESRIIndex(StructureConstants.TimeSeries.TYPE), (short)1);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Fills in controls data using fields of simulation settings table.
        /// </summary>
        /// <param name="rowBuffer">Buffer - source of values for controls.</param>
        private void PopulateControls(IRowBuffer rowBuffer)
        {
            // With a null buffer nothing is loaded and the controls keep their designer values.
            if (rowBuffer != null)
            {
                object value;
                Control control;
                foreach (var entry in m_controls)
                {
                    value = rowBuffer.GetRowValue(m_simElement.Fields.FindESRIIndex(entry.Key));
                    control = entry.Value;
                    // Type tests run in order and the first match wins, so a control class derived
                    // from one of these types must be tested before its base type.
                    if (control is FOGDomainControl)
                    {
                        ((FOGDomainControl) control).SelectedDomainValue = value;
                    }
                    else if (control is FOGTableFieldControl)
                    {
                        ((FOGTableFieldControl) control).SelectedValue = (value as String);
                    }
                    else if (control is NumericUpDown)
                    {
                        ((NumericUpDown) control).Value = System.Convert.ToInt32(value);
                    }
                    else if (control is FogNumericControl)
                    {
                        ((FogNumericControl) control).Value = value;
                    }
                    else if (control is FOGEpanetTimeControl)
                    {
                        ((FOGEpanetTimeControl) control).Value =
                            TimeSpan.FromSeconds(System.Convert.ToDouble(value));
                    }
                    else if (control is TextBox)
                    {
                        // A null value leaves the text unchanged, and the result file name is
                        // never overwritten from the table, so the model name default stands.
                        if (control != txtResultFileName && value != null)
                        {
                            control.Text = System.Convert.ToString(value);
                        }
                    }
                    else if (control is CheckBox)
                    {
                        ((CheckBox) control).Checked = System.Convert.ToBoolean(value);
                    }
                }
            }
        }

        /// <summary>
        /// Makes links between events of <c>IFOGEditorEvents</c> interface
        /// and corresponding event handlers.
        /// </summary>
        private void BindEditorEvents()
        {
            // Editor events keep the Save and Start buttons in step with the editing session; if
            // the extension chain cannot be reached, nothing is hooked and no error shows.
            try
            {
                if (m_project != null)
                {
                    var events = m_project.Structure.Extension.Editor.EditorEvents;
                    events.OnStartEditing += editor_OnStartEditing;
                    events.OnStopEditing += editor_OnStopEditing;
                }
            }
            catch (Exception)
            {}
        }

        /// <summary>
        /// Destroys links between events of <c>IFOGEditorEvents</c> interface
        /// and corresponding event handlers.
        /// </summary>
        private void UnbindEditorEvents()
        {
            try
            {
                if (m_project != null)
                {
                    var events = m_project.Structure.Extension.Editor.EditorEvents;
                    events.OnStartEditing -= editor_OnStartEditing;
                    events.OnStopEditing -= editor_OnStopEditing;
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Makes a link <c>OnCurrentProjectChanged</c> event of <c>ICalveNiaReposiotry</c> interface
        /// with event handler.
        /// </summary>
        private void BindCurrentProjectChangedEvent()
        {
            try
            {
                if (m_project != null)
                {
                    // Switching the current project cancels and closes the dialog through
                    // ProjectRepository_OnCurrentProjectChanged.
                    m_project.Structure.Extension.ProjectRepository.OnCurrentProjectChanged +=
                        ProjectRepository_OnCurrentProjectChanged;
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Cuts a link <c>OnCurrentProjectChanged</c> event of <c>ICalveNiaReposiotry</c> interface
        /// with event handler.
        /// </summary>
        private void UnbindCurrentProjectChangedEvent()
        {
            try
            {
                if (m_project != null)
                {
                    m_project.Structure.Extension.ProjectRepository.OnCurrentProjectChanged -=
                        ProjectRepository_OnCurrentProjectChanged;
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Sets up controls to initiate an event when they value are changed.
        /// </summary>
        private void SetUpControlEvents()
        {
            // Hooks one handler per mapped control so any user change marks m_hasChanges. Time
            // controls have no branch of their own, so they reach the handler only if they match
            // one of the listed types.
            Control control;
            foreach (KeyValuePair<string, Control> entry in m_controls)
            {
                control = entry.Value;
                if (control is FOGDomainControl)
                {
                    ((FOGDomainControl) control).SelectedIndexChanged += TabControls_valuesChanged;
                }
                else if (control is FOGTableFieldControl)
                {
                    ((FOGTableFieldControl) control).SelectedIndexChanged += TabControls_valuesChanged;
                }
                else if (control is FogNumericControl)
                {
                    control.TextChanged += TabControls_valuesChanged;
                }
                else if (control is CheckBox)
                {
                    ((CheckBox) control).CheckedChanged += TabControls_valuesChanged;
                }
                else if (control is TextBox)
                {
                    control.TextChanged += TabControls_valuesChanged;
                }
                else if (control is NumericUpDown)
                {
                    ((NumericUpDown) control).ValueChanged += TabControls_valuesChanged;
                }
            }
        }

        /// <summary>
        /// Initializes domains for domain controls.
        /// </summary>
        private void InitDomainControls()
        {
            // Domains come from the settings table's field definitions; a field that is not found
            // leaves its control's domain unset, and any exception leaves the remaining controls
            // without domains.
            try
            {
                IField field;
                foreach (KeyValuePair<string, Control> entry in
                    m_controls.Where(entry => entry.Value is FOGDomainControl))
                {
                    field = m_simElement.Fields.FindESRIField(entry.Key);
                    if (field != null)
                    {
                        ((FOGDomainControl) entry.Value).Domain = field.Domain;
                    }
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Fills in FIELDS of the rowbuffer using information from controls that correspondence to them.
        /// </summary>
        /// <param name="rowBuffer">Buffer to fill in its values with values from the field controls.</param>
        private void FillRowBuffer(IRowBuffer rowBuffer)
        {
            // Mirrors PopulateControls: each mapped control writes one value into its field.
            // Unlike loading, the result file name is written too.
            if (rowBuffer != null)
            {
                object value;
                Control control;
                string text;

                foreach (KeyValuePair<string, Control> entry in m_controls)
                {
                    value = null;
                    control = entry.Value;
                    if (control is FOGDomainControl)
                    {
                        value = ((FOGDomainControl)control).SelectedDomainValue;
                    }
                    else if (control is FOGTableFieldControl)
                    {
                        value = ((FOGTableFieldControl)control).SelectedValue;
                    }
                    else if (control is NumericUpDown)
                    {
                        // Casting decimal to int truncates, so a value such as 2.9 would be stored
                        // as 2.
                        value = (int)((NumericUpDown)control).Value;
                    }
                    else if (control is FogNumericControl)
                    {
                        value = ((FogNumericControl)control).Value;
                    }
                    else if (control is FOGEpanetTimeControl)
                    {
                        // Time values are stored as seconds, matching TimeSpan.FromSeconds in
                        // PopulateControls; for example a 2-hour duration is written as 7200.
                        value = ((FOGEpanetTimeControl)control).SecondValue;
                    }
                    else if (control is TextBox)
                    {
                        // Whitespace-only text is stored as null, not as an empty string.
                        text = control.Text.Trim();
                        value = (text.Length == 0) ? null : (object)text;
                    }
                    else if (control is CheckBox)
                    {
                        value = ((CheckBox)control).Checked;
                    }

                    rowBuffer.SetRowValue(m_simElement.Fields.FindESRIIndex(entry.Key), value);
                }
            }
        }

        /// <summary>
        /// Changes the size of entire dialog, showing or hiding controls for settings.
        /// </summary>
        /// <param name="showSetting">If <c>True</c>, settings will be seen; otherwise, their will be hided.</param>
        /// <param name="activeTabControl">Control with the current context.</param>
        private void ChangeFormSize(bool showSetting, TabPage activeTabControl)
        {
            // Showing settings widens the form so grbSettings sits to the right of grbSimulation
            // with the same margin as grbSimulation.Left. For example, Left 12 and Width 300 put
            // the group at X 324; with a 400-wide settings group, Width becomes 324 + 400 + 12
            // plus the frame border.
            if (showSetting)
            {
                // The gap between Start and Cancel is measured before moving, and Start is then
                // placed that far to the left of Save, which becomes visible.
                var space = btnCancel.Left - btnStartSimulation.Right;
                var location = new Point(2 * grbSimulation.Left + grbSimulation.Width, grbSimulation.Top);
                Width = location.X + grbSettings.Width + grbSimulation.Left + SystemInformation.FrameBorderSize.Width;
                grbSettings.Location = location;
                btnStartSimulation.Location = new Point(btnSaveSettings.Left - btnStartSimulation.Width - space, 
                    btnStartSimulation.Top);
            }
            else
            {
                // When hiding, the gap is taken between Save and Cancel, and Start moves next to
                // Cancel with that gap while Save is hidden.
                var space = btnCancel.Left - btnSaveSettings.Right;
                Width = grbSimulation.Right 
                    + grbSimulation.Left 
                    + SystemInformation.FrameBorderSize.Width;
                btnStartSimulation.Location = new Point(btnCancel.Left - btnStartSimulation.Width - space,
                    btnStartSimulation.Top);
            }
            grbSettings.Visible = showSetting;
            btnSaveSettings.Visible = showSetting;
            // Switching tabs here shows the tab that fits the current simulation type, as chosen
            // by chbShowSettings_CheckedChanged.
            tbcSimulationSettings.SelectedTab = activeTabControl;
        }

        /// <summary>
        /// Returns true when the simulation may go ahead. It lists zone patterns whose length
        /// exceeds the total duration and asks the user, with No as the default answer; with
        /// nothing to list, or after any query error, it returns true without asking.
        /// </summary>
        private bool CheckZonePatternDurationsAndNotifyIfNeed()
        {
            StringBuilder longPatterns = new StringBuilder();
            try
            {
                var zones = m_project.Structure[StructureConstants.Catchments.ELEMENT_NAME];
                var patterns = m_project.Structure[StructureConstants.TimeSeries.ELEMENT_NAME];
                // A query definition joins the time series table with the catchments table; the
                // where clause keeps type-1 series whose ID equals a catchment's pattern zone ID.
                IQueryDef queryDef = ((IFeatureWorkspace)m_project.Structure.Workspace).CreateQueryDef();
                queryDef.Tables = FOGCursor.MakeFieldsList(new[] { patterns.DBName, zones.DBName });
                string timeSeriesIdFieldName = patterns.Fields.GetQualifiedESRIName(StructureConstants.TimeSeries.TIME_SERIES_ID);
                string typeFieldName = patterns.Fields.GetQualifiedESRIName(StructureConstants.TimeSeries.TYPE);
                string timeStepFieldName = patterns.Fields.GetQualifiedESRIName(StructureConstants.TimeSeries.TIME_STEP);
                string patternZoneIdFieldName = zones.Fields.GetQualifiedESRIName(EpanetStructureConstants.Catchments.PATTERN_ZONE_ID);
                queryDef.SubFields = String.Empty;
                queryDef.WhereClause = String.Format("{0}={1} AND {2}={3}",
                    typeFieldName, 1,
                    timeSeriesIdFieldName, patternZoneIdFieldName);
                IFeatureCursor featureCursor = (IFeatureCursor)queryDef.Evaluate();
                using (var cursor = FOGCursor.MakeSearchCursor(featureCursor))
                {
                    int idFieldIndex = featureCursor.FindField(timeSeriesIdFieldName);
                    int timeStepFieldIndex = featureCursor.FindField(timeStepFieldName);
                    foreach (IFeature feature in cursor.Features)
                    {
                        if (!feature.Shape.IsNullOrEmpty())
                        {
                            var id = (string)GdbUtils.GetRowValue(feature, idFieldIndex);
                            var timeStep = System.Convert.ToDouble(GdbUtils.GetRowValue(feature, timeStepFieldIndex));
                            // Pattern length in seconds is the time step times the shape's point
                            // count, truncated to int: a 3600 s step with 48 points gives 172800
                            // s, or 48 h. Against a 24 h (86400 s) duration it is listed as "id:
                            // 48 h".
                            var periodFindOutDuration = (int)(timeStep * ((IPointCollection)feature.Shape).PointCount);
                            if (periodFindOutDuration > ftcTotalDuration.SecondValue)
                            {
                                longPatterns.AppendFormat("\r\n\t{0}: {1} h", id, TimeSpan.FromSeconds(periodFindOutDuration).TotalHours);
                            }
                        }
                    }
                }
                // The query definition is released only when no exception occurred before this
                // point.
                CommonUtils.ReleaseComObject(queryDef);
            }
            catch(Exception)
            { }

            if (longPatterns.Length > 0)
            {
                // The header with the simulation's total hours goes in front of the list, followed
                // by the continue question.
                longPatterns.Insert(0, String.Format(PROJECT_MESSAGES.SIMULATION_DURATION_TEMPLATE, TimeSpan.FromSeconds(ftcTotalDuration.SecondValue).TotalHours.ToString()));
                longPatterns.AppendLine();
                longPatterns.AppendFormat(PROJECT_MESSAGES.MESSAGE_ZONE_PATTERNS_WILL_BE_WRAPPED_AROUND_CONTINUE_QUESTION);
                var result = CommonUtils.ShowMessage(this,
                                                 longPatterns.ToString(),
                                                 PROJECT_MESSAGES.START_SIMULATION_PROGRESS,
                                                 MessageBoxButtons.YesNo,
                                                 MessageBoxIcon.Question,
                                                 MessageBoxDefaultButton.Button2);
                // Only an explicit Yes continues; closing the box or answering No returns false.
                return result == DialogResult.Yes;
            }

            return true;
        }

        /// <summary>
        /// Helper method for controlling value conversion from domain control 
        /// associated with type converter to time control.
        /// </summary>
        /// <param name="sender">Object that initiated event.</param>
        /// <param name="e">Arguments.</param>
        private void binding_Format(object sender, ConvertEventArgs e)
        {
            // Reads the domain control's selected domain value, not the bound index.
            // Convert.ToInt32 turns a null selection into 0, which falls to the default branch.
            var binding = sender as Binding;
            if (binding != null)
            {
                var domainControl = binding.DataSource as FOGDomainControl;
                if (domainControl != null)
                {
                    var value = System.Convert.ToInt32(domainControl.SelectedDomainValue);
                    if (e.DesiredType == typeof (FOGEpanetTimeControl.EpanetTimeFormat))
                    {
                        // Unit codes: 1 seconds, 2 minutes, 3 hours, 4 days, 5 full time format;
                        // any other value, including 0, shows seconds.
                        switch (value)
                        {
                            case 1:
                                e.Value = FOGEpanetTimeControl.EpanetTimeFormat.Seconds;
                                break;
                            case 2:
                                e.Value = FOGEpanetTimeControl.EpanetTimeFormat.Minutes;
                                break;
                            case 3:
                                e.Value = FOGEpanetTimeControl.EpanetTimeFormat.Hours;
                                break;
                            case 4:
                                e.Value = FOGEpanetTimeControl.EpanetTimeFormat.Days;
                                break;
                            case 5:
                                e.Value = FOGEpanetTimeControl.EpanetTimeFormat.FullTimeFormat;
                                break;
                            default:
                                e.Value = FOGEpanetTimeControl.EpanetTimeFormat.Seconds;
                                break;
                        }
                    }
                    else if (e.DesiredType == typeof (FOGEpanetTimeControl.EpanetDayParts))
                    {
                        // For day-part targets, 1 maps to AM, 2 to PM, and anything else to
                        // NotUse.
                        switch (value)
                        {
                            case 1:
                                e.Value = FOGEpanetTimeControl.EpanetDayParts.AM;
                                break;
                            case 2:
                                e.Value = FOGEpanetTimeControl.EpanetDayParts.PM;
                                break;
                            default:
                                e.Value = FOGEpanetTimeControl.EpanetDayParts.NotUse;
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Helper method for controlling value conversion from time control
        /// to domain control associated with type converter.
        /// </summary>
        /// <param name="sender">Object that initiated event.</param>
        /// <param name="e">Arguments.</param>
        private void binding_Parse(object sender, ConvertEventArgs e)
        {
            // Converting back ignores the time control's value and returns the domain control's
            // current index, so editing a time never changes the selected unit.
            if (e.DesiredType == typeof(int))
            {
                var binding = sender as Binding;
                if (binding != null)
                {
                    var domainControl = binding.DataSource as FOGDomainControl;
                    if (domainControl != null)
                    {
                        e.Value = domainControl.SelectedIndex;
                    }
                }
            }
        }

        /// <summary>
        /// Only a fireflow run is checked. Each failing rule shows its own message and returns
        /// false, which keeps the dialog open.
        /// </summary>
        private bool ValidateFireFlowNodeSelection()
        {
            FOGEpanetSimulationType simType = SelectedSimulationType;

            if (simType != FOGEpanetSimulationType.FireFlow)
            {
                return true;
            }

            if (numDesignPressure.Value == null || numDesignPressure.DoubleValue.ToDouble(0d) <= 0)
            {
                CommonUtils.ShowInfoMessage(this, PROJECT_MESSAGES.FIREFLOW_DESIGN_PRESSURE_IS_NOT_SPECIFIED);
                return false;
            }

            if (numMaximumFlowToTest.Value == null || numMaximumFlowToTest.DoubleValue.ToDouble(0d) <= 0)
            {
                CommonUtils.ShowInfoMessage(this, PROJECT_MESSAGES.FIREFLOW_MAXIMUM_FLOW_IS_NOT_SPECIFIED);
                return false;
            }

            if (numFlowInterval.Value == null || numFlowInterval.DoubleValue.ToDouble(0d) <= 0)
            {
                CommonUtils.ShowInfoMessage(this, PROJECT_MESSAGES.FIREFLOW_FLOW_INTERVAL_IS_NOT_SPECIFIED);
                return false;
            }

            // An unreadable selection becomes None, which passes the node checks; Hydrants needs a
            // non-empty hydrant element, and selected demand nodes need a current selection in the
            // manholes element.
            FOGEpanetFireflowNodes nodesToCheckCapacity = fdcNodesToCheckCapacity.SelectedDomainValue.ToEnum(FOGEpanetFireflowNodes.None);
            if (nodesToCheckCapacity == FOGEpanetFireflowNodes.Hydrants)
            {
                IFogElement hydElement = m_project.Structure[EpanetStructureConstants.Hydrants.ELEMENT_NAME];
                if (hydElement.IsEmpty)
                {
                    CommonUtils.ShowInfoMessage(this, PROJECT_MESSAGES.MESSAGE_NO_HYDRANTS_ON_THE_MAP);
                    return false;
                }
            }
            else if (nodesToCheckCapacity == FOGEpanetFireflowNodes.SelectedDemandNodes)
            {
                IFogElement junctionsElement = m_project.Structure[StructureConstants.Manholes.ELEMENT_NAME];
                if (!junctionsElement.IsExistSelection)
                {
                    CommonUtils.ShowInfoMessage(this, PROJECT_MESSAGES.MESSAGE_NO_SELECTED_DEMAND_NODES_ON_THE_MAP);
                    return false;
                }
            }
            return true;
        }


        #region Handling events

        private void ProjectRepository_OnCurrentProjectChanged()
        {
            // Goes through the Cancel button so the dialog closes the same way as a user cancel.
            btnCancel.PerformClick();
        }

        private void editor_OnStopEditing(bool save)
        {
            // Ending an edit session drops pending changes, whether or not edits were saved, and
            // disables Save.
            btnSaveSettings.Enabled = m_hasChanges = false;
        }

        private void editor_OnStartEditing()
        {
            // Start depends only on having a result file name; Save comes back only if changes
            // were made before editing restarted.
            btnStartSimulation.Enabled = !String.IsNullOrEmpty(txtResultFileName.Text);
            btnSaveSettings.Enabled = m_hasChanges;
        }

        private void txtResultFileName_TextChanged(object sender, EventArgs e)
        {
            btnStartSimulation.Enabled = !String.IsNullOrEmpty(txtResultFileName.Text);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Writes all control values into the first row: an insert cursor with a new buffer when
        /// the table is empty, otherwise an update cursor on the existing row. Any exception aborts
        /// the edit operation, and Save is disabled afterwards either way.
        /// </summary>
        private void btnSaveSettings_Click(object sender, EventArgs e)
        {
            FogWorkspaceEditingOperation modifyingOperation =
                FogWorkspaceEditingOperation.Create(m_simElement.Workspace);
            try
            {
                modifyingOperation.StartEditing();
                var isEmpty = m_simElement.IsEmpty;
                using (var cursor = isEmpty ?
                    FOGCursor.MakeInsertCursor(m_simElement.ESRITable)
                    : FOGCursor.MakeUpdateCursor(m_simElement.ESRITable))
                {
                    IRowBuffer rowBuffer = null;
                    if (isEmpty)
                    {
                        rowBuffer = GdbUtils.CreateRowBuffer(m_simElement.ESRITable);
                    }
                    else if(cursor.GetNext())
                    {
                        rowBuffer = cursor.CurrentRow;
                    }
                    FillRowBuffer(rowBuffer);
                    // The pattern start fields are not mapped to controls; they are derived here
                    // from the saved start clock time.
                    IFogField startClockTimeField = m_simElement.Fields[EpanetStructureConstants.Simulation.START_CLOCK_TIME];
                    IFogField patternStartField = m_simElement.Fields[EpanetStructureConstants.Simulation.PATTERN_START];
                    IFogField patternStartUnitField = m_simElement.Fields[EpanetStructureConstants.Simulation.PATTERN_START_UNIT];
                    var startClockTimeValue = rowBuffer.GetRowValue(startClockTimeField.ESRIIndex);
                    // Unit code 5 is the value that binding_Format maps to the full time format,
                    // matching the clock-time value copied into the pattern start.
                    object patternStartUnitValue = (short)5;
                    rowBuffer.SetRowValue(patternStartField.ESRIIndex, startClockTimeValue);
                    rowBuffer.SetRowValue(patternStartUnitField.ESRIIndex, patternStartUnitValue);
                    if (isEmpty)
                    {
                        // The new buffer is inserted only for an empty table; otherwise the row
                        // read by the update cursor is updated in place.
                        cursor.InsertRow(rowBuffer);
                    }
                    else
                    {
                        cursor.UpdateCurrent();
                    } 
                    // Called with the buffer just stored, while the cursor is still open.
                    EpanetSimulation.ReadDecimals(rowBuffer, m_simElement);
                }
                modifyingOperation.StopEditing(PROJECT_MESSAGES.MESSAGE_SAVING_SIMULATION_SETTINGS);
                // Runs only after the edit operation was stopped without an exception.
                m_project.Structure.TimeSeriesSet.TypeObject.Update();
            }
            catch (Exception)
            {
                modifyingOperation.AbortEditing();
            }
            btnSaveSettings.Enabled = false;
        }

        /// <summary>
        /// Checks run in order: fireflow inputs, computation path, file name, overwrite
        /// confirmation. Each failure sets DialogResult to None, because the designer gives this
        /// button an OK result that would otherwise close the dialog.
        /// </summary>
        private void btnStartSimulation_Click(object sender, EventArgs e)
        {
            if (!ValidateFireFlowNodeSelection())
            {
                DialogResult = DialogResult.None;
                return;
            }

            string computationPath = GetValidationPathOrRequestItIfRequired();
            if (String.IsNullOrEmpty(computationPath))
            {
                DialogResult = DialogResult.None;
                return;
            }

            // FullPath is cleared first so a rejected file name leaves no stale path behind.
            FullPath = String.Empty;
            string fileName = txtResultFileName.Text.Trim();
            if (!FileSystemContext.Default.IsFileNameValid(fileName))
            {
                CommonUtils.ShowErrorMessage(this, FOG_MESSAGES.ERROR_FILE_NAME_CONTAINS_UNALLOWABLE_CHARACTERS);
                DialogResult = DialogResult.None;
                txtResultFileName.Focus();
                txtResultFileName.SelectAll();
                return;
            }
            // The path combines the project's computation folder with the trimmed name, always
            // ending in an inp extension.
            FullPath = ConstructResultFilePath(computationPath, fileName);

            if (RequeredResultFileReplacementIsNotAllowed())
            {
                DialogResult = DialogResult.None;
                txtResultFileName.Focus();
                txtResultFileName.SelectAll();
                return;
            }

            // Options are collected before saving, and the settings are saved whatever the Save
            // button's state; the final close then runs the zone-pattern check in OnFormClosed.
            SimulationOptions = CollectSimulationOptions();
            btnSaveSettings_Click(btnSaveSettings, EventArgs.Empty);
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Returns true only when the target file exists and the user declines to replace it; Yes
        /// is the default answer.
        /// </summary>
        private bool RequeredResultFileReplacementIsNotAllowed()
        {
            if (!File.Exists(FullPath))
            {
                return false;
            }
            var result = CommonUtils.ShowMessage(this,
                String.Format(PROJECT_MESSAGES.MESSAGE_SIMULATION_FILE_EXISTS, Path.GetFileName(FullPath)),
                PROJECT_MESSAGES.SIMULATION_CONFIRM_FILE_REPLACE_TITLE,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button1);
            return result == DialogResult.No;
        }

        /// <summary>
        /// Forces an inp extension: "runs" with "model" gives "runs\model.inp", "model.txt" becomes
        /// "model.inp", and "model.INP" is kept because the check ignores case. Any extension that
        /// ends in those letters is kept as it is.
        /// </summary>
        private static string ConstructResultFilePath(string computationPath, string resultFileName)
        {
            string filePath = Path.Combine(computationPath, resultFileName);
            if (!(Path.HasExtension(filePath) && Path.GetExtension(filePath).EndsWith("inp", StringComparison.OrdinalIgnoreCase)))
            {
                filePath = Path.ChangeExtension(filePath, "inp");
            }
            return filePath;
        }

        /// <summary>
        /// If no computation path is set, the user may open the project editor; the path is read
        /// again afterwards and may still be empty, which keeps the dialog open.
        /// </summary>
        private string GetValidationPathOrRequestItIfRequired()
        {
            string computationPath = m_project.Metadata.ComputationPath;
            if (String.IsNullOrEmpty(computationPath))
            {
                DialogResult qustionResult = CommonUtils.ShowMessage(
                    this,
                    PROJECT_MESSAGES.MESSAGE_COMPUTATION_PATH_IS_NOT_SPECIFIED_QUESTION,
                    FOG_MESSAGES.QUESTION_CAPTION,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1);
                if (qustionResult == DialogResult.Yes)
                {
                    m_project.ConfigurationManager.Extension.
                                 ProjectRepository.EditProject();
                    computationPath = m_project.Metadata.ComputationPath;
                }
            }
            return computationPath;
        }

        private void TabControls_valuesChanged(object sender, EventArgs e)
        {
            // Any change marks the dialog dirty until an editing session stops; Save is enabled
            // only while the project workspace is being edited.
            m_hasChanges |= true;
            bool isInEditState = m_appContext.IsWorkspaceInEditState(m_project.Structure.Workspace);
            btnSaveSettings.Enabled = m_hasChanges && isInEditState;
        }

        /// <summary>
        /// Applies per-type defaults. The designer also attaches this handler to the capacity node
        /// selection, so changing that choice re-applies the defaults for the current type.
        /// </summary>
        private void fdcSimulationType_SelectedIndexChanged(object sender, EventArgs e)
        {
            FOGEpanetSimulationType simType = SelectedSimulationType;
            // Time settings can be edited for every type except single period and fireflow,
            // including an undefined type.
            ftcTotalDuration.Enabled = fdcTotalDuration.Enabled
                = ftcHydraulicTimeStep.Enabled = fdcHydraulicTimeStep.Enabled
                = ftcQualityTimeStep.Enabled = fdcQualityTimeStep.Enabled
                = ftcReportTimeStep.Enabled = fdcReportTimeStep.Enabled
                = ftcReportStartTime.Enabled = fdcReportStartTime.Enabled
                = ftcPatternTimeStep.Enabled =
                  (simType != FOGEpanetSimulationType.SinglePeriod)
                  && (simType != FOGEpanetSimulationType.FireFlow);

            // The reaction report is only offered for chemical quality runs; for any other type it
            // is also unchecked, so CollectSimulationOptions never asks for it.
            chbReaction.Enabled = simType == FOGEpanetSimulationType.WQChemical;
            if (!chbReaction.Enabled)
            {
                chbReaction.Checked = false;
            }

            switch (simType)
            {
                case FOGEpanetSimulationType.SinglePeriod:
                case FOGEpanetSimulationType.FireFlow:
                {
                    // Single period and fireflow runs have zero duration, with the duration unit
                    // set to code 3, which binding_Format shows as hours.
                    ftcTotalDuration.Value = TimeSpan.Zero;
                    fdcTotalDuration.SelectedDomainValue = (short)3;
                    fdcParameter.SelectedDomainValue = (short)0;
                    chbQualityReaction.Checked = false;
                    txtJunctionNodeID.Text = String.Empty;
                    fdcLinkParameter.SelectedDomainValue = (short)1;
                    fdcNodeParameter.SelectedDomainValue = (short)2;

                    if (simType == FOGEpanetSimulationType.SinglePeriod)
                    {
                        tbcSimulationSettings.SelectedTab = tabHydraulicEnergy;
                    }
                    else if (simType == FOGEpanetSimulationType.FireFlow)
                    {
                        tbcSimulationSettings.SelectedTab = tabCapacityFireflow;
                    }
                    break;
                }
                case FOGEpanetSimulationType.ExtendedPeriod:
                    fdcParameter.SelectedDomainValue = (short)0;
                    chbQualityReaction.Checked = false;
                    txtJunctionNodeID.Text = String.Empty;
                    fdcLinkParameter.SelectedDomainValue = (short)1;
                    fdcNodeParameter.SelectedDomainValue = (short)2;
                    tbcSimulationSettings.SelectedTab = tabHydraulicEnergy;
                    break;
                case FOGEpanetSimulationType.WQAge:
                    fdcParameter.SelectedDomainValue = (short)2;
                    chbQualityReaction.Checked = true;
                    // Set after chbQualityReaction.Checked, so this explicit value is the last one
                    // applied to the reactions group.
                    grbReactions.Enabled = false;
                    fncRelativeDiffusivity.Enabled = false;
                    grbTraceNode.Enabled = false;
                    txtJunctionNodeID.Text = String.Empty;
                    fdcLinkParameter.SelectedDomainValue = (short)5;
                    fdcNodeParameter.SelectedDomainValue = (short)4;
                    tbcSimulationSettings.SelectedTab = tabQualityReactions;
                    break;
                case FOGEpanetSimulationType.WQChemical:
                    fdcParameter.SelectedDomainValue = (short)1;
                    chbQualityReaction.Checked = true;
                    grbReactions.Enabled = true;
                    fncRelativeDiffusivity.Enabled = true;
                    grbTraceNode.Enabled = false;
                    txtJunctionNodeID.Text = String.Empty;
                    fdcLinkParameter.SelectedDomainValue = (short)5;
                    fdcNodeParameter.SelectedDomainValue = (short)4;
                    tbcSimulationSettings.SelectedTab = tabQualityReactions;
                    break;
                case FOGEpanetSimulationType.WQTrace:
                    fdcParameter.SelectedDomainValue = (short)3;
                    chbQualityReaction.Checked = true;
                    grbReactions.Enabled = false;
                    fncRelativeDiffusivity.Enabled = false;
                    grbTraceNode.Enabled = true;
                    // Trace mode keeps any node ID already typed and enables Show only when one is
                    // present.
                    btnShowNode.Enabled = !String.IsNullOrEmpty(txtJunctionNodeID.Text);
                    fdcLinkParameter.SelectedDomainValue = (short)5;
                    fdcNodeParameter.SelectedDomainValue = (short)4;
                    tbcSimulationSettings.SelectedTab = tabQualityReactions;
                    break;
            }
            // The report start unit always follows the total duration unit, whatever type was
            // chosen.
            fdcReportStartTime.SelectedDomainValue = fdcTotalDuration.SelectedDomainValue;
        }

        private void chbShowSettings_CheckedChanged(object sender, EventArgs e)
        {
            // Single and extended period show the hydraulic tab, fireflow shows the capacity tab,
            // and every other value, the quality types and undefined among them, shows the quality
            // tab.
            switch (SelectedSimulationType)
            {
                case FOGEpanetSimulationType.SinglePeriod:
                case FOGEpanetSimulationType.ExtendedPeriod:
                {
                    ChangeFormSize(chbShowSettings.Checked, tabHydraulicEnergy);
                    break;
                }
                case FOGEpanetSimulationType.FireFlow:
                {
                    ChangeFormSize(chbShowSettings.Checked, tabCapacityFireflow);
                    break;
                }
                default:
                    ChangeFormSize(chbShowSettings.Checked, tabQualityReactions);
                    break;
            }
        }

        private FOGEpanetSimulationType SelectedSimulationType
        {
            get
            {
                // A missing or unknown selection gives Undefined, which the handlers treat as a
                // non-special type.
                return fdcSimulationType.SelectedDomainValue.ToEnum(FOGEpanetSimulationType.Undefined);
            }
        }

        private FOGEpanetSimulationOptions CollectSimulationOptions()
        {
            FOGEpanetSimulationType simType = SelectedSimulationType;
            var options = new FOGEpanetSimulationOptions { SimulationType = simType };
            // Status codes: 1 none, 2 normal, 3 full; anything else, including no selection, gives
            // none.
            switch (System.Convert.ToInt32(fdcStatusReport.SelectedDomainValue))
            {
                case 1:
                    options.StatusReport = FOGEpanetStatusReportLevel.None;
                    break;
                case 2:
                    options.StatusReport = FOGEpanetStatusReportLevel.Normal;
                    break;
                case 3:
                    options.StatusReport = FOGEpanetStatusReportLevel.Full;
                    break;
                default:
                    options.StatusReport = FOGEpanetStatusReportLevel.None;
                    break;
            }

            options.DemandFactor = fncGlobalDemandMultiplier.DoubleValue;
            options.RoughnessFactor = fncGlobalRoughnessMultiplier.DoubleValue;
            options.SaveHydraulic = chbHydraulicEnergy.Checked;
            options.QualityReactions = chbQualityReaction.Checked;
            options.OpenStatusReport = chbOpenStatusReport.Checked;
            options.CreateEnergyReport = chbEnergy.Checked;
            options.CreateReactionReport = chbReaction.Checked;
            options.ShowCurrentTabularData = chkCurrentTabularData.Checked;
            options.ShowStatisticsTabularData = chkImportStatisticsTabularData.Checked;

            // Fireflow settings are added only for fireflow runs; other types leave
            // FireflowOptions as the options object created it.
            if (options.SimulationType == FOGEpanetSimulationType.FireFlow)
            {
                SupplyWithFireflowOptions(options);
            }

            return options;
        }

        private void SupplyWithFireflowOptions(FOGEpanetSimulationOptions simSettings)
        {
            // Fills the FireflowOptions object that already belongs to the options; it is not
            // replaced here.
            FireflowSimulationOptions fireflowOptions = simSettings.FireflowOptions;
            fireflowOptions.DesignPressure = numDesignPressure.DoubleValue;
            // Residual pressure is passed only when its checkbox is ticked; otherwise it is null.
            fireflowOptions.ResidualPressure = chbResidualPressure.Checked ? numResidualPressure.DoubleValue : (double?)null;
            fireflowOptions.MaxFlow = numMaximumFlowToTest.DoubleValue;
            fireflowOptions.FlowInterval = numFlowInterval.DoubleValue;
            // Step sizes come from the inputs: a flow interval of 5 gives a delta flow of 0.5, and
            // a design pressure of 30 gives a delta pressure of 0.3.
            fireflowOptions.DeltaFlow = (float)(fireflowOptions.FlowInterval / 10);
            fireflowOptions.DeltaPressure = (float)(fireflowOptions.DesignPressure / 100);
            fireflowOptions.FireflowNodes = fdcNodesToCheckCapacity.SelectedDomainValue.ToEnum(
                FOGEpanetFireflowNodes.None);
            // Reading Enabled as well as Checked means the option counts only while residual
            // pressure is enabled, through the binding made in MakeControlsBindings.
            fireflowOptions.CalculateResidualPressureForSelectedNode = chbCalculateResidualPressure.Enabled && 
                chbCalculateResidualPressure.Checked;
            if (fireflowOptions.FireflowNodes == FOGEpanetFireflowNodes.SelectedDemandNodes)
            {
                var junctionsElement = m_project.Structure[StructureConstants.Manholes.ELEMENT_NAME];
                // The manholes layer's current selection is handed over only for selected demand
                // nodes; without a layer it is null.
                fireflowOptions.NodeSelectionSet = junctionsElement.ESRIFeatureLayer != null
                    ? ((IFeatureSelection) junctionsElement.ESRIFeatureLayer).SelectionSet
                    : null;
            }
            else
            {
                fireflowOptions.NodeSelectionSet = null;
            }
        }

        #endregion

        #region Internal class defs

        /// <summary>
        /// Re-entrance counter used with using blocks: Enter increments and returns itself, Dispose
        /// decrements, and InProcess is true while any scope is open.
        /// </summary>
        private class SimpleMonitor : IDisposable
        {
            private int m_counter;

            public bool InProcess
            {
                get
                {
                    return (m_counter > 0);
                }
            }

            public IDisposable Enter()
            {
                m_counter++;
                return this;
            }

            public void Dispose()
            {
                m_counter--;
            }
        }
        #endregion

        /// <summary>
        /// Looks up the junction with the typed ID and flashes the first match on the map; an empty
        /// or blank ID does nothing, and no match shows a warning.
        /// </summary>
        private void btnShowNode_Click(object sender, EventArgs e)
        {
            var nodeID = txtJunctionNodeID.Text.Trim();
            if (nodeID.Length > 0)
            {
                bool junctionWasFound;
                var junctionsElement = m_project.Structure[StructureConstants.Manholes.ELEMENT_NAME];
                var filter = GdbUtils.CreateQueryFilter(String.Empty,
                    String.Format("{0}='{1}'", junctionsElement.Fields.IDField.ESRIName, nodeID.Replace("'", "''")));
                using (var cursor = FOGCursor.MakeSearchCursor(junctionsElement.ESRIFeatureClass, filter))
                {
                    if (junctionWasFound = cursor.GetNext())
                    {
                        m_appContext.DefaultMapContext.FindAndFlashFeature(junctionsElement.ESRIFeatureLayer,
                            cursor.CurrentFeature);
                    }
                }
                CommonUtils.ReleaseComObject(filter);
                if (!junctionWasFound)
                {
                    CommonUtils.ShowWarningMessage(this, PROJECT_MESSAGES.FEATURE_NOT_FOUND);
                }
            }
        }

        private void txtJunctionNodeID_TextChanged(object sender, EventArgs e)
        {
            btnShowNode.Enabled = !String.IsNullOrEmpty(txtJunctionNodeID.Text);
        }

        #region IFogMapSelectionToolReceiver Members

        private void btnSelectNode_CheckedChanged(object sender, EventArgs e)
        {
            // Turning the toggle on starts the map selection tool only when junctions exist;
            // otherwise a warning is shown and the toggle is reset.
            if (btnSelectNode.Checked)
            {
                var junctionsElement = m_project.Structure[StructureConstants.Manholes.ELEMENT_NAME];
                if (!junctionsElement.IsEmpty)
                {
                    SetMapSelectionToolAsCurrentToolAndActivate();
                }
                else
                {
                    CommonUtils.ShowWarningMessage(this, PROJECT_MESSAGES.MESSAGE_NO_NODES_ON_THE_MAP);
                    DeactivateMapSelectionTool();
                }
            }
            else
            {
                // Unchecking triggered while the tool is being switched is ignored, so it cannot
                // undo the switch in progress.
                if (!m_mapSelectionToolMonitor.InProcess)
                {
                    DeactivateMapSelectionTool();
                }
            }
        }

        private ICommandItem GetHiddenMapSelectionToolCommandItem()
        {
            // Looks the selection tool up by the brace-formatted GUID of FOGSelectionTool; returns
            // null once the context has been cleared on close.
            var result = (m_appContext == null)
                ? null
                : m_appContext.GetCommandItem(typeof (FOGSelectionTool).GUID.ToString("B"));
            return result;
        }

        private void SetMapSelectionToolAsCurrentToolAndActivate()
        {
            ICommandItem commandItem = GetHiddenMapSelectionToolCommandItem();
            if (commandItem != null)
            {
                var hiddenTool = commandItem.Command as IHiddenMapSelectionTool;
                if (hiddenTool != null)
                {
                    // The dialog registers itself as the receiver before the tool becomes current,
                    // so OnMapSelected and OnDeactiveTool reach it.
                    hiddenTool.SelectionReceiver = this;
                    hiddenTool.Key = String.Empty;
                    // Making the tool current can raise OnDeactiveTool, which this scope causes to
                    // be ignored.
                    using (m_mapSelectionToolMonitor.Enter())
                    {
                        m_appContext.CurrentTool = commandItem;
                    }
                    m_appContext.StatusBarText = PROJECT_MESSAGES.MESSAGE_SELECT_A_NODE;
                }
            }
        }

        private void DeactivateMapSelectionTool()
        {
            // Nested calls from the tool callback or checkbox events return at once while a switch
            // or deactivation is in progress.
            if (m_mapSelectionToolMonitor.InProcess)
            {
                return;
            }

            using (m_mapSelectionToolMonitor.Enter())
            {
                // The handler is detached while the toggle is unchecked so
                // btnSelectNode_CheckedChanged is not called again from here.
                btnSelectNode.CheckedChanged -= btnSelectNode_CheckedChanged;
                btnSelectNode.Checked = false;
                btnSelectNode.CheckedChanged += btnSelectNode_CheckedChanged;
                ICommandItem commandItem = GetHiddenMapSelectionToolCommandItem();
                if (commandItem != null)
                {
                    var tool = commandItem.Command as IHiddenMapSelectionTool;
                    // The receiver is cleared only if it is still this dialog, so a tool now
                    // serving someone else is left alone.
                    if (tool != null && tool.SelectionReceiver == this)
                    {
                        tool.SelectionReceiver = null;
                    }
                    // The current tool is dropped only when it is the selection tool; any other
                    // active tool is left in place.
                    if (m_appContext.CurrentTool != null && m_appContext.CurrentTool.ID.Compare(commandItem.ID))
                    {
                        DeactivateCurrentTool();
                    }
                }
                if (m_appContext != null)
                {
                    m_appContext.StatusBarText = String.Empty;
                }
            }
        }

        private void DeactivateCurrentTool()
        {
            try
            {
                // Failures while clearing the current tool are swallowed.
                m_appContext.CurrentTool = null;
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Called when the tool is deactivated from outside; that resets the toggle, except during
        /// this dialog's own switch.
        /// </summary>
        void IFogMapSelectionToolReceiver.OnDeactiveTool()
        {
            if (!m_mapSelectionToolMonitor.InProcess)
            {
                DeactivateMapSelectionTool();
            }
        }

        /// <summary>
        /// Accepts a map pick only when it hits exactly one junction with a non-null ID. No hit or
        /// several hits leave the text unchanged and the tool active, and any exception is
        /// swallowed the same way.
        /// </summary>
        void IFogMapSelectionToolReceiver.OnMapSelected(IGeometry selection, string key)
        {
            string displayValue = null;
            try
            {
                // A copy is projected into the junctions' spatial reference, so the selection
                // geometry passed in is left as it was.
                var reprojectedGeometry = GeometryUtils.CreateCopy<IGeometry>(selection);
                var junctionsElement = m_project.Structure[StructureConstants.Manholes.ELEMENT_NAME];
                GeometryUtils.Project(reprojectedGeometry, junctionsElement.ESRISpatialReference);
                if (!reprojectedGeometry.IsNullOrEmpty())
                {
                    var idField = junctionsElement.Fields.IDField;
                    string subFields = FOGCursor.MakeFieldsList(junctionsElement, true, true, idField.InternalName);
                    string whereClause = String.Format("{0} IS NOT NULL", idField.ESRIName);
                    IQueryFilter filter = GdbUtils.CreateSpatialFilter(subFields, whereClause, 
                        reprojectedGeometry, junctionsElement.Fields.ShapeFieldName, esriSpatialRelEnum.esriSpatialRelIntersects);
                    using (var cursor = FOGCursor.MakeSearchCursor(junctionsElement.ESRIFeatureClass, filter))
                    {
                        if (cursor.GetNext())
                        {
                            var id = (string)GdbUtils.GetRowValue(cursor.CurrentFeature, idField.ESRIIndex);
                            // A second match means the pick was ambiguous, so no ID is used.
                            if (!cursor.GetNext())
                            {
                                displayValue = id;
                            }
                        }
                    }
                    CommonUtils.ReleaseComObject(filter);
                }
                CommonUtils.ReleaseComObject(reprojectedGeometry);
            }
            catch(Exception)
            {}
            if (!String.IsNullOrEmpty(displayValue))
            {
                // Setting the text enables Show through txtJunctionNodeID_TextChanged, and the
                // tool is then released and the toggle unchecked.
                txtJunctionNodeID.Text = displayValue;
                DeactivateMapSelectionTool();
            }   
            
        }

        #endregion

    }
}
