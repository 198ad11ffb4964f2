/*
 * A WinForms user control that shows EPANET simulation results for one network object (a node or a
 * link) at a chosen time step, and lets the user pick a calibration time series for each result
 * row. Assigning FOGObject picks a logics class from the object's group name, builds the parallel
 * row-control lists, wires simulation, time-series and timer events, sizes the rows and then calls
 * InitResult. InitResult fills the time-step combo from the results' timing data. Every change of
 * the selected step runs RefreshResult, which asks GetCalculatedValues for each row's dictionary
 * of values keyed by time in seconds and shows the value at that time. The show-series button
 * turns the checked rows into a time-series set for the viewer, and combo changes are written back
 * to the object's calibration properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Collections;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.Properties;
using ESRI.ArcGIS.Geodatabase;
using FOG.Project.FOG4Epanet.Results;

namespace FOG.Project.FOG4Epanet
{
    internal class FOGEpanetObjectResultControl : UserControl
    {
        #region Definition of results logics

        /// <summary>
        /// Group name of the assigned object. It is compared against element names to choose the
        /// logics class, to choose between the node and link result lookups, and to choose the
        /// control used for row 0. It is empty until an object is assigned.
        /// </summary>
        string m_group = "";
        /// <summary>
        /// Row definitions for the current object's group. InitResult and CalibrationControlChanged
        /// check it for null before using it.
        /// </summary>
        FOGEpanetObjectResultControl.EpanetResultLogics m_controlLogics;
        /// <summary>
        /// Holds informations about an element used as result set for a single entry line
        /// </summary>
        private class ResultLogicsEntry
        {
            /// <summary>
            /// True if this entry is a regular calibration curves entry, otherwise it is a calculated auxiliary item 
            /// </summary>
            public bool IsCalibrationLine { get; set; }
            /// <summary>
            /// Results type used to calculate the value(s)
            /// </summary>
            public fogEpanetResultType ResultType { get; set; }
        }
        /// <summary>
        /// Holds informations about an auxiliary element used as result set
        /// </summary>
        private class AuxiliaryLogicsEntry : ResultLogicsEntry
        {
            /// <summary>
            /// Control which display the result value.
            /// </summary>
            public Control AssociatedControl { get; set; }
        }
        /// <summary>
        /// Holds informations about an calibration element used as result set
        /// </summary>
        private class CalibrationLogicsEntry : ResultLogicsEntry
        {
            /// <summary>
            /// Title of the entry
            /// </summary>
            public string Title { get; set; }
            /// <summary>
            /// Multiple entries can leave on one line; 
            /// if a line contains more than one entry, this index defines which of them should cover the results.
            /// </summary>
            public int LineIndex { get; set; }
            /// <summary>
            /// True if a calibration curve selection combo box exists for this entry
            /// </summary>
            public bool IsCalibrationEnabled { get; set; }
            /// <summary>
            /// Name of the property used to reference the calibration time series
            /// </summary>
            public string CalibrationCurvePropertyName { get; set; }
            /// <summary>
            /// Type of the timeseries used for the calculated values
            /// </summary>
            public TypeEpanetTimeSeries TimeSeriesType { get; set; }
            /// <summary>
            /// Type of the calibration timeseries
            /// </summary>
            public TypeEpanetTimeSeries CalibrationTimeSeriesType { get; set; }
        }

        /// <summary>
        /// Manages the logics of getting view results and on which GUI components for a specific element
        /// </summary>
        private class EpanetResultLogics
        {
            /// <summary>
            /// The owning control; GetValuesForCalibrationLine reads its object ID and uses its
            /// ConvertDictionary overloads.
            /// </summary>
            private readonly FOGEpanetObjectResultControl m_parent;
            /// <summary>
            /// Entries in the order they were added. The indexer and GetCalibrationEntryByLineIndex
            /// look entries up by position in this list, so the add order also fixes which
            /// on-screen row each entry occupies.
            /// </summary>
            private readonly List<ResultLogicsEntry> m_logicEntries = new List<FOGEpanetObjectResultControl.ResultLogicsEntry>();
            /// <summary>
            /// Number of AddNextEntry calls so far. Each calibration entry takes the current value
            /// as its LineIndex before the increment, so the first entry gets 0, the second 1, and
            /// so on.
            /// </summary>
            int m_calibrationElementsCount = 0;


            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="parent">The parent result control</param>
            public EpanetResultLogics(FOGEpanetObjectResultControl parent)
            {
                // Only stores the parent; the derived classes add their entries in their own
                // constructors, which run after this one.
                this.m_parent = parent;
            }
            /// <summary>
            /// Add a line item in the default calibration list
            /// </summary>
            /// <param name="title"></param>
            /// <param name="resultType"></param>
            /// <returns></returns>
            public CalibrationLogicsEntry AddNextEntry(string title, fogEpanetResultType resultType)
            {
                // Passes an empty property name, so IsCalibrationEnabled becomes false and the
                // row's combo and edit button are disabled later. Both time-series types are the
                // enum value 0. Used for the status, head loss, setting and reaction rate rows.
                return AddNextEntry(title, string.Empty, resultType, 0, 0);
            }
            /// <summary>
            /// Add a line item in the default calibration list
            /// </summary>
            /// <param name="title">title</param>
            /// <param name="calibrationPropertyName">name of property holding the info</param>
            /// <param name="resultType">The resultType</param>
            /// <param name="timeSeriesType"></param>
            /// <returns></returns>
            CalibrationLogicsEntry AddNextEntry(string title, string calibrationPropertyName, fogEpanetResultType resultType, TypeEpanetTimeSeries timeSeriesType)
            {
                // Uses the same time-series type for both the calculated series and the
                // calibration series.
                return AddNextEntry(title, calibrationPropertyName, resultType, timeSeriesType, timeSeriesType);
            }
            /// <summary>
            /// Add a line item in the default calibration list
            /// </summary>
            /// <param name="title">title</param>
            /// <param name="calibrationPropertyName">name of property holding the info</param>
            /// <param name="resultType">The resultType</param>
            /// <param name="timeSeriesType">calculated value time series type</param>
            /// <returns></returns>
            public CalibrationLogicsEntry AddNextEntry(string title, string calibrationPropertyName, fogEpanetResultType resultType, TypeEpanetTimeSeries timeSeriesType, TypeEpanetTimeSeries calibrationTimeSeriesType)
            {
                // LineIndex takes m_calibrationElementsCount before the increment. For example,
                // with two entries already added the new one gets 2 and the counter becomes 3.
                // IsCalibrationEnabled depends only on whether a property name was given.
                var lEtry = new CalibrationLogicsEntry()
                {
                    IsCalibrationLine = true,
                    Title = title,
                    IsCalibrationEnabled = !string.IsNullOrEmpty(calibrationPropertyName),
                    ResultType = resultType,
                    TimeSeriesType = timeSeriesType,
                    CalibrationTimeSeriesType = calibrationTimeSeriesType,
                    LineIndex = (m_calibrationElementsCount++),
                    CalibrationCurvePropertyName = calibrationPropertyName
                };
                // The entry is appended, so its list position equals its LineIndex as long as only
                // this method adds entries.
                m_logicEntries.Add(lEtry);
                return lEtry;
            }
            /// <summary>
            /// Add a line item for an auxiliary calculated value
            /// </summary>
            /// <param name="control"></param>
            /// <param name="resultType"></param>
            /// <returns></returns>
            public AuxiliaryLogicsEntry AddAuxiliaryEntry(Control control, fogEpanetResultType resultType)
            {
                // Auxiliary entries take no line index and do not raise CalibrationElementCount,
                // but they still occupy a position in the shared list.
                var lEtry = new AuxiliaryLogicsEntry()
                {
                    IsCalibrationLine = false,
                    AssociatedControl = control,
                    ResultType = resultType,
                };
                // Because it appends to the same list, an auxiliary entry added before calibration
                // entries would shift list positions away from their line indices.
                m_logicEntries.Add(lEtry);
                return lEtry;
            }
            /// <summary>
            /// Total count of result logic entries
            /// </summary>
            public int Count { get { return m_logicEntries.Count; } }
            /// <summary>
            /// Count of result entries having a respective calibration value (NOT the total number of entries).
            /// </summary>
            public int CalibrationElementCount { get { return m_calibrationElementsCount; } }
            /// <summary>
            /// Indexer to access items from the result logic entry collection
            /// </summary>
            /// <param name="index">An index between 0 an Count-1</param>
            /// <returns>The entry description at the respective position</returns>
            public ResultLogicsEntry this[int index] { get { return this.m_logicEntries[index]; } }
            /// <summary>
            /// Get a specific calibration entry.
            /// </summary>
            /// <param name="lineIndex"></param>
            /// <returns></returns>
            public CalibrationLogicsEntry GetCalibrationEntryByLineIndex(int lineIndex)
            {
                // Looks up by list position rather than by searching LineIndex. The cast holds
                // when the entry at that position came from AddNextEntry, which is the case for
                // every entry the six logics classes add.
                return (CalibrationLogicsEntry)this[lineIndex];
            }
            /// <summary>
            /// Get the values for a calibration line
            /// </summary>
            /// <param name="results">The result</param>
            /// <param name="lineIndex">line</param>
            /// <returns>The values or null if not found</returns>
            public Dictionary<int,object> GetValuesForCalibrationLine(EpanetSimulationResults results, int lineIndex) {
                // Resolves the row's entry, then asks the results for a header selection built
                // from this object's ID, the entry's result type and the group name derived from
                // that type.
                CalibrationLogicsEntry lConsideredLine = this.GetCalibrationEntryByLineIndex(lineIndex);
                FOGEpanetResultEntriesCollection lEntryCollection = results.MakeHeaderSelection(m_parent.m_object.ID, lConsideredLine.ResultType, FOGEpanetResultsHeader.GetGroupNameByType(lConsideredLine.ResultType));
                float[,] lRetrievedValues = null;
                // The reading scope is disposed as soon as GetAllTimeValues returns, so results
                // reading is open only for this single read.
                using (results.PrepareResultsReading())
                {
                    lRetrievedValues = results.GetAllTimeValues(lEntryCollection);
                }
                // Status rows are converted through StatusValueConverter. Every other type is
                // rounded to the decimals EpanetSimulation.Decimals holds for that result type.
                // Both paths key the dictionary by the results' times in seconds.
                if (lConsideredLine.ResultType != fogEpanetResultType.LinkStatus)
                {
                    return m_parent.ConvertDictionary(lRetrievedValues, EpanetSimulation.Decimals[lConsideredLine.ResultType], results.ResultsDescription.TimesAsSeconds);
                }
                else
                {
                    return m_parent.ConvertDictionary(lRetrievedValues, new StatusValueConverter(), results.ResultsDescription.TimesAsSeconds);
                }
            }
            /// <summary>
            /// Whether calculated auxiliary values exist at the end of the list
            /// </summary>
            public bool HasAuxiliaryItems { get; protected set; }
        }
        /// <summary>
        /// Managing of view logics of Manholes
        /// </summary>
        private sealed class ManholeResultsLogics : FOGEpanetObjectResultControl.EpanetResultLogics
        {
            /// <summary>
            /// Five node rows: pressure, supplied pressure, total head, demand and quality, each
            /// with a calibration property. Rows 0 and 1 both read NodePressure;
            /// GetCalculatedValues subtracts the manhole's supply level on row 1 only.
            /// </summary>
            public ManholeResultsLogics(FOGEpanetObjectResultControl parent) : base(parent)
            {
                this.AddNextEntry(Resources.RESULT_TITLE_NODE_PRESSURE, EpanetStructureConstants.Manholes.CALIBRATION_PRESSURE, fogEpanetResultType.NodePressure, TypeEpanetTimeSeries.Pressure, TypeEpanetTimeSeries.CalibrationPressure);
                this.AddNextEntry(Resources.RESULT_TITLE_NODE_SUPPLIED_PRESSURE, EpanetStructureConstants.Manholes.CALIBRATION_SUPPLY_PRESSURE, fogEpanetResultType.NodePressure, TypeEpanetTimeSeries.Pressure, TypeEpanetTimeSeries.CalibrationPressure);
                this.AddNextEntry(Resources.RESULT_TITLE_NODE_HEAD, EpanetStructureConstants.Manholes.CALIBRATION_HEAD, fogEpanetResultType.NodeTotalHead, TypeEpanetTimeSeries.Head, TypeEpanetTimeSeries.CalibrationHead);
                this.AddNextEntry(Resources.RESULT_TITLE_NODE_DEMAND, EpanetStructureConstants.Manholes.CALIBRATION_DEMAND, fogEpanetResultType.NodeDemand, TypeEpanetTimeSeries.Demand, TypeEpanetTimeSeries.CalibrationDemand);
                this.AddNextEntry(Resources.RESULT_TITLE_NODE_QUALITY, EpanetStructureConstants.Manholes.CALIBRATION_QUALITY, fogEpanetResultType.NodeQuality, TypeEpanetTimeSeries.Quality, TypeEpanetTimeSeries.CalibrationQuality);
            }
        }
        
        /// <summary>
        /// Managing of view logics of Tanks
        /// </summary>
        private sealed class TankResultsLogics : FOGEpanetObjectResultControl.EpanetResultLogics
        {
            /// <summary>
            /// Four rows. The net inflow row reads the NodeDemand result and is paired with demand
            /// time series.
            /// </summary>
            public TankResultsLogics(FOGEpanetObjectResultControl parent) : base(parent)
            {
                this.AddNextEntry(Resources.RESULT_TITLE_NET_INFLOW, EpanetStructureConstants.Tanks.CALIBRATION_NET_INFLOW, fogEpanetResultType.NodeDemand, TypeEpanetTimeSeries.Demand, TypeEpanetTimeSeries.CalibrationDemand);
                this.AddNextEntry(Resources.RESULT_TITLE_TANK_PRESSURE, EpanetStructureConstants.Tanks.CALIBRATION_PRESSURE, fogEpanetResultType.NodePressure, TypeEpanetTimeSeries.Pressure, TypeEpanetTimeSeries.CalibrationPressure);
                this.AddNextEntry(Resources.RESULT_TITLE_TANK_HEAD, EpanetStructureConstants.Tanks.CALIBRATION_HEAD, fogEpanetResultType.NodeTotalHead,TypeEpanetTimeSeries.Head, TypeEpanetTimeSeries.CalibrationHead);
                this.AddNextEntry(Resources.RESULT_TITLE_TANK_QUALITY, EpanetStructureConstants.Tanks.CALIBRATION_QUALITY, fogEpanetResultType.NodeQuality, TypeEpanetTimeSeries.Quality, TypeEpanetTimeSeries.CalibrationQuality);
            }
        }
        /// <summary>
        /// Managing of view logics of Reservoirs
        /// </summary>
        private sealed class ReservoirResultsLogics : FOGEpanetObjectResultControl.EpanetResultLogics
        {
            /// <summary>
            /// Same four result types as for tanks, but head comes before pressure. Row order,
            /// labels and the calibration property at each row position therefore differ from the
            /// tank layout.
            /// </summary>
            public ReservoirResultsLogics(FOGEpanetObjectResultControl parent) : base(parent)
            {
                this.AddNextEntry(Resources.RESULT_TITLE_NET_INFLOW, EpanetStructureConstants.Reservoirs.CALIBRATION_NET_INFLOW, fogEpanetResultType.NodeDemand, TypeEpanetTimeSeries.Demand, TypeEpanetTimeSeries.CalibrationDemand);
                this.AddNextEntry(Resources.RESULT_TITLE_TANK_HEAD, EpanetStructureConstants.Reservoirs.CALIBRATION_HEAD, fogEpanetResultType.NodeTotalHead, TypeEpanetTimeSeries.Head, TypeEpanetTimeSeries.CalibrationHead);
                this.AddNextEntry(Resources.RESULT_TITLE_TANK_PRESSURE, EpanetStructureConstants.Reservoirs.CALIBRATION_PRESSURE, fogEpanetResultType.NodePressure, TypeEpanetTimeSeries.Pressure, TypeEpanetTimeSeries.CalibrationPressure);
                this.AddNextEntry(Resources.RESULT_TITLE_TANK_QUALITY, EpanetStructureConstants.Reservoirs.CALIBRATION_QUALITY, fogEpanetResultType.NodeQuality, TypeEpanetTimeSeries.Quality, TypeEpanetTimeSeries.CalibrationQuality);
            }
        }
        
        /// <summary>
        /// Logics of results view for pipes
        /// </summary>
        private sealed class PipeResultsLogics : FOGEpanetObjectResultControl.EpanetResultLogics
        {
            /// <summary>
            /// Six link rows. Row 0 is the status, converted by StatusValueConverter and shown in
            /// the text box that replaces nmCalculatedValue1. Rows 3 (unit head loss) and 5
            /// (reaction rate) have no calibration property, so their combos are disabled.
            /// </summary>
            public PipeResultsLogics(FOGEpanetObjectResultControl parent) : base(parent)
            {
                // Enables the pnNodes panel, and the negative rows -4 to -1 in RefreshResult that
                // show pressure and head at the link's end nodes.
                this.HasAuxiliaryItems = true;
                this.AddNextEntry(Resources.RESULT_TITLE_PIPE_STATUS, fogEpanetResultType.LinkStatus);
                this.AddNextEntry(Resources.RESULT_TITLE_PIPE_FLOW, EpanetStructureConstants.Pipes.CALIBRATION_FLOW, fogEpanetResultType.LinkFlow, TypeEpanetTimeSeries.Flow, TypeEpanetTimeSeries.CalibrationFlow);
                this.AddNextEntry(Resources.RESULT_TITLE_PIPE_VELOCITY, EpanetStructureConstants.Pipes.CALIBRATION_VELOCITY, fogEpanetResultType.LinkVelocity, TypeEpanetTimeSeries.Velocity, TypeEpanetTimeSeries.CalibrationVelocity);
                this.AddNextEntry(Resources.RESULT_TITLE_PIPE_HEAD_LOSS, fogEpanetResultType.LinkUnitHeadloss);
                this.AddNextEntry(Resources.RESULT_TITLE_PIPE_QUALITY, EpanetStructureConstants.Pipes.CALIBRATION_QUALITY, fogEpanetResultType.LinkQuality, TypeEpanetTimeSeries.PipeQuality, TypeEpanetTimeSeries.CalibrationQuality);
                this.AddNextEntry(Resources.RESULT_TITLE_PIPE_REACTION_RATE, fogEpanetResultType.LinkReactionRate);
            }
        }
        /// <summary>
        /// Logics of results view for pumps
        /// </summary>
        private sealed class PumpResultsLogics : FOGEpanetObjectResultControl.EpanetResultLogics
        {
            /// <summary>
            /// Five rows. The head row reads LinkUnitHeadloss, but its calculated series type is
            /// HeadGain and it is calibrated against head series. The velocity row is calibrated
            /// against speed series.
            /// </summary>
            public PumpResultsLogics(FOGEpanetObjectResultControl parent) : base(parent)
            {
                this.HasAuxiliaryItems = true;
                this.AddNextEntry(Resources.RESULT_TITLE_PUMP_STATUS, fogEpanetResultType.LinkStatus);
                this.AddNextEntry(Resources.RESULT_TITLE_PUMP_FLOW, EpanetStructureConstants.Pumps.CALIBRATION_FLOW, fogEpanetResultType.LinkFlow, TypeEpanetTimeSeries.Flow, TypeEpanetTimeSeries.CalibrationFlow);
                this.AddNextEntry(Resources.RESULT_TITLE_PUMP_HEAD_LOSS, EpanetStructureConstants.Pumps.CALIBRATION_HEAD_GAIN, fogEpanetResultType.LinkUnitHeadloss, TypeEpanetTimeSeries.HeadGain, TypeEpanetTimeSeries.CalibrationHead);
                this.AddNextEntry(Resources.RESULT_TITLE_PUMP_VELOCITY, EpanetStructureConstants.Pumps.CALIBRATION_SPEED, fogEpanetResultType.LinkVelocity, TypeEpanetTimeSeries.Velocity, TypeEpanetTimeSeries.CalibrationSpeed);
                this.AddNextEntry(Resources.RESULT_TITLE_PUMP_QUALITY, EpanetStructureConstants.Pumps.CALIBRATION_QUALITY, fogEpanetResultType.LinkQuality, TypeEpanetTimeSeries.PipeQuality, TypeEpanetTimeSeries.CalibrationQuality);
            }
        }
        
        /// <summary>
        /// Results logics for a control valve
        /// </summary>
        private sealed class ControlValveResultsLogics : FOGEpanetObjectResultControl.EpanetResultLogics
        {
            /// <summary>
            /// Six rows. The setting row (row 4) has no calibration property, so its combo and edit
            /// button are disabled.
            /// </summary>
            public ControlValveResultsLogics(FOGEpanetObjectResultControl parent) : base(parent)
            {
                // As for pipes and pumps, this turns on the end-node panel and the end-node rows.
                this.HasAuxiliaryItems = true;
                this.AddNextEntry(Resources.RESULT_TITLE_CONTROL_VALVE_STATUS, fogEpanetResultType.LinkStatus);
                this.AddNextEntry(Resources.RESULT_TITLE_CONTROL_VALVE_FLOW, EpanetStructureConstants.ControlValves.CALIBRATION_FLOW, fogEpanetResultType.LinkFlow, TypeEpanetTimeSeries.Flow, TypeEpanetTimeSeries.CalibrationFlow);
                this.AddNextEntry(Resources.RESULT_TITLE_CONTROL_VALVE_VELOCITY, EpanetStructureConstants.ControlValves.CALIBRATION_VELOCITY, fogEpanetResultType.LinkVelocity, TypeEpanetTimeSeries.Velocity, TypeEpanetTimeSeries.CalibrationVelocity);
                this.AddNextEntry(Resources.RESULT_TITLE_CONTROL_VALVE_HEAD_LOSS, EpanetStructureConstants.ControlValves.CALIBRATION_HEAD_LOSS, fogEpanetResultType.LinkUnitHeadloss, TypeEpanetTimeSeries.HeadLoss, TypeEpanetTimeSeries.CalibrationHead);
                this.AddNextEntry(Resources.RESULT_TITLE_CONTROL_VALVE_SETTING, fogEpanetResultType.LinkSetting);
                this.AddNextEntry(Resources.RESULT_TITLE_CONTROL_VALVE_QUALITY, EpanetStructureConstants.ControlValves.CALIBRATION_QUALITY, fogEpanetResultType.LinkQuality, TypeEpanetTimeSeries.PipeQuality, TypeEpanetTimeSeries.CalibrationQuality);
            }
        }

        #endregion

        /// <summary>
        /// Holder of initial, default height
        /// </summary>
        int m_initHeight;
        /// <summary>
        /// Holder of object
        /// </summary>
        IFogObject m_object;
        /// <summary>
        /// Count of available calibration timeseries items
        /// </summary>
        int m_countValues;
        /// <summary>
        /// Collection of controls holding element titles.
        /// </summary>
        List<Control> titleLabels;
        /// <summary>
        /// Collection of controls holding numeric calculated results
        /// </summary>
        List<Control> valueTextboxes;
        /// <summary>
        /// Collection of controls holding calibration time series
        /// </summary>
        List<Control> calibrationComboBoxes;
        /// <summary>
        /// Collection of buttons editing calibration time series
        /// </summary>
        List<Control> calibrationEditButtons;
        /// <summary>
        /// Collection of checkboxes adding values to the view
        /// </summary>
        List<Control> showViewCheckBoxes;
        /// <summary>
        /// Collection of checkboxes adding values to the graph
        /// </summary>
        List<Control> showGraphCheckBoxes;
        
        /// <summary>
        /// Constructor
        /// </summary>
        public FOGEpanetObjectResultControl()
        {
            // Runs the designer layout first. The height right after it is kept as m_initHeight:
            // the full height with all seven rows and the node panel. The FOGObject setter
            // subtracts from this value.
            InitializeComponent();
            this.m_initHeight = this.Height;
        }
        /// <summary>
        /// Setting the object moves the event handlers from the previous object's project to the
        /// new one, rebuilds the row layout and refreshes the results. Assigning null only detaches
        /// and disables the panel.
        /// </summary>
        public IFogObject FOGObject {
            get { return this.m_object; }
            set
            {
                // Handlers are removed before m_object is replaced, so the old project's
                // simulation, time-series and timer events stop reaching this control. Without
                // this, the old simulation would keep calling InitResult and the timer handler
                // after the object changed.
                if (this.m_object != null)
                {
                    var project = this.m_object.Project;
                    var lSimulation = (EpanetSimulation)project.Structure.Simulation;
                    lSimulation.OnStartSimulation -= this.OnStartSimulation;
                    lSimulation.OnFinishSimulation -= this.OnFinishSimulation;
                    project.Structure.TimeSeriesSet.Changed -= new SpecificObjectChanged(OnTimeSeriesChanged);
                    project.Structure.Simulation.ResultManager.SimulationTimer.CurrentTimeStepChanged -= new ChangeCurrentTimeStep(ResultManager_CurrentTimeStepChanged);
                }

                this.m_object = value;
                if (this.m_object != null)
                {
                    // Subscribes to simulation start and finish (both call InitResult), to
                    // time-series set changes (refill the combos) and to the simulation timer
                    // (moves the selected step).
                    var project = m_object.Group.GroupFactory.Project;
                    var lSimulation = (EpanetSimulation)project.Structure.Simulation;
                    lSimulation.OnStartSimulation += this.OnStartSimulation;
                    lSimulation.OnFinishSimulation += this.OnFinishSimulation;
                    project.Structure.TimeSeriesSet.Changed += new SpecificObjectChanged(OnTimeSeriesChanged);
                    project.Structure.Simulation.ResultManager.SimulationTimer.CurrentTimeStepChanged += new ChangeCurrentTimeStep(ResultManager_CurrentTimeStepChanged);

                    this.m_group = this.m_object.Group.GroupName;
                    // Control for row 0's value; it is swapped for a text box for link groups
                    // below.
                    Control commonCalculatedVale = this.nmCalculatedValue1;
                    // For pipes, pumps and control valves, row 0 holds the link status produced by
                    // StatusValueConverter rather than a rounded number. A read-only text box is
                    // placed at the numeric control's location instead.
                    if (this.m_group == StructureConstants.Pipes.ELEMENT_NAME
                        || this.m_group == StructureConstants.Pumps.ELEMENT_NAME
                        || this.m_group == EpanetStructureConstants.ControlValves.ELEMENT_NAME)
                    {
                        this.nmCalculatedValue1.Visible = false;
                        this.txtCalculatedValue1.Visible = true;
                        this.txtCalculatedValue1.Location = this.nmCalculatedValue1.Location;
                        commonCalculatedVale = this.txtCalculatedValue1;
                    }
                    else
                    {
                        this.nmCalculatedValue1.Visible = true;
                        this.txtCalculatedValue1.Visible = false;
                    }
                    // The six lists are parallel: index i in each list belongs to the same
                    // on-screen row. There are seven rows; the largest shown layout uses six.
                    titleLabels = new List<Control>(new Control[] { this.lbl1, this.lbl2, this.lbl3, this.lbl4, this.lbl5, this.lbl6, this.lbl7 });
                    valueTextboxes = new List<Control>(new Control[] { commonCalculatedVale, this.nmCalculatedValue2, this.nmCalculatedValue3, this.nmCalculatedValue4, this.nmCalculatedValue5, this.nmCalculatedValue6, this.nmCalculatedValue7 });
                    calibrationComboBoxes = new List<Control>(new Control[] { this.cmbCalibrationData1, this.cmbCalibrationData2, this.cmbCalibrationData3, this.cmbCalibrationData4, this.cmbCalibrationData5, this.cmbCalibrationData6, this.cmbCalibrationData7 });
                    calibrationEditButtons = new List<Control>(new Control[] { this.bttCalibrationDataEdit1, this.bttCalibrationDataEdit2, this.bttCalibrationDataEdit3, this.bttCalibrationDataEdit4, this.bttCalibrationDataEdit5, this.bttCalibrationDataEdit6, this.bttCalibrationDataEdit7 });
                    showViewCheckBoxes = new List<Control>(new Control[] { this.chcShowView1, this.chcShowView2, this.chcShowView3, this.chcShowView4, this.chcShowView5, this.chcShowView6, this.chcShowView7});
                    showGraphCheckBoxes = new List<Control>(new Control[] { this.chcShowGraph1, this.chcShowGraph2, this.chcShowGraph3, this.chcShowGraph4, this.chcShowGraph5, this.chcShowGraph6, this.chcShowGraph7 });

                    // Reset before the rows are counted again.
                    this.m_countValues = 0;
                    // Looks up the time-series layer, its ESRI table and the field indexes that
                    // feed each calibration combo. Both the ID index and the value index come from
                    // the time-series ID field, and the type field index is used as the filter
                    // column.
                    var ctn = project.Structure[StructureConstants.TimeSeries.ELEMENT_NAME];
                    var ttn = (ctn as IFogDataLayerSet).ESRITable;
                    var ctnti = (ctn.Fields as IDbSetFields).FindESRIIndex(StructureConstants.TimeSeries.TIME_SERIES_ID);
                    var ctnvi = (ctn.Fields as IDbSetFields).FindESRIIndex(StructureConstants.TimeSeries.TIME_SERIES_ID);
                    var ctntti = (ctn.Fields as IDbSetFields).FindESRIIndex(StructureConstants.TimeSeries.TYPE);

                    // Picks the logics class by exact group-name match. If no branch matches,
                    // m_controlLogics keeps whatever value it already had.
                    if (this.m_group == StructureConstants.Manholes.ELEMENT_NAME)
                    {
                            this.m_controlLogics = new ManholeResultsLogics(this);
                    }
                    else if (this.m_group == EpanetStructureConstants.Tanks.ELEMENT_NAME)
                    {
                        this.m_controlLogics = new TankResultsLogics(this);
                    }
                    else if (this.m_group == StructureConstants.Reservoirs.ELEMENT_NAME)
                    {
                        this.m_controlLogics = new ReservoirResultsLogics(this);
                    }
                    else if (this.m_group == StructureConstants.Pipes.ELEMENT_NAME)
                    {
                        this.m_controlLogics = new PipeResultsLogics(this);
                    }
                    else if (this.m_group == StructureConstants.Pumps.ELEMENT_NAME)
                    {
                        this.m_controlLogics = new PumpResultsLogics(this);
                    }
                    else if (this.m_group == EpanetStructureConstants.ControlValves.ELEMENT_NAME)
                    {
                        this.m_controlLogics = new ControlValveResultsLogics(this);
                    }
                    // Configures each calibration entry's row. The combo is bound to the
                    // time-series table, filtered by the entry's calibration type and preset to
                    // the object's current property value. When the entry has no property, the
                    // combo and edit button are disabled instead.
                    if (this.m_controlLogics != null)
                    {
                        for (int t = 0; t < this.m_controlLogics.Count; t++)
                        {
                            // Auxiliary entries are skipped here, since they carry no line index.
                            if (this.m_controlLogics[t] is CalibrationLogicsEntry && this.m_controlLogics[t].IsCalibrationLine)
                            {
                                CalibrationLogicsEntry lItem = (CalibrationLogicsEntry)this.m_controlLogics[t];
                                var lLineIndex = lItem.LineIndex;
                                if (lItem.IsCalibrationEnabled)
                                {
                                    // The current value is read from the object property named by
                                    // the entry, so the combo opens on the series already
                                    // assigned.
                                    SetCalibrationControl(lLineIndex, ttn, ctnti, ctnvi, ctntti, lItem.CalibrationTimeSeriesType, this.m_object.GetValue(lItem.CalibrationCurvePropertyName));
                                }
                                else
                                {
                                    SetCalibrationControl(lLineIndex, false);
                                }
                                // Only rows that have an entry are made visible here; rows beyond
                                // the entry count keep the visibility the designer resources give
                                // them.
                                this.titleLabels[lLineIndex].Text = lItem.Title;
                                this.titleLabels[lLineIndex].Visible = true;
                                this.valueTextboxes[lLineIndex].Visible = true;
                                this.calibrationComboBoxes[lLineIndex].Visible = true;
                                this.calibrationEditButtons[lLineIndex].Visible = true;
                                this.showViewCheckBoxes[lLineIndex].Visible = true;
                                this.showGraphCheckBoxes[lLineIndex].Visible = true;
                            }
                        }
                        // Number of entry rows; RefreshResult, bttShowSeries_Click and the height
                        // calculation below all use it.
                        this.m_countValues = this.m_controlLogics.CalibrationElementCount;
                    }

                    // Zero sizes remove the minimum and maximum constraints, so the Height
                    // assignment below is not clamped.
                    this.MinimumSize = new Size(0, 0);
                    this.MaximumSize = new Size(0, 0);
                    // Starts from the designer height each time, so repeated object assignments do
                    // not shrink the control step by step.
                    int lBaseHeight = m_initHeight;
                    // Link groups show the end-node panel; node groups hide it and lose its
                    // height.
                    this.pnNodes.Visible = this.m_controlLogics.HasAuxiliaryItems;
                    if (!this.m_controlLogics.HasAuxiliaryItems)
                    {
                        // The base height is reduced by the hidden panel height for this object only.
                        lBaseHeight -= pnNodes.Height;
                    }
                    // Each unused row removes one combo height. A manhole has 5 rows out of 7
                    // slots, so with a 21-pixel combo the control becomes 2 × 21 = 42 pixels
                    // shorter than the base height.
                    this.Height = lBaseHeight - cmbCalibrationData1.Height * (titleLabels.Count- this.m_countValues);
                    // The track bar is stretched to the new control height.
                    this.trcCurrentTime.Height = this.Height;
                    // Moves the node panel to half a combo height below the combo of the last used
                    // row, which m_countValues - 1 indexes.
                    if (this.calibrationComboBoxes.Count >= this.m_countValues)
                    {
                        pnNodes.Location = new Point(pnNodes.Location.X, calibrationComboBoxes[this.m_countValues - 1].Bottom + calibrationComboBoxes[this.m_countValues - 1].Height / 2);
                    }
                }
                // Runs for both a new object and null; with null it only disables pnCommon.
                this.InitResult();
                if (this.m_object != null)
                {
                    // Brings the step combo in line with the simulation timer's current step as
                    // soon as the rows are built.
                    ResultManager_CurrentTimeStepChanged(this.m_object.Structure.Simulation.ResultManager.SimulationTimer.CurrentTimeStep);
                }
            }
        }
        
        /// <summary>
        /// Simulation timer handler. It maps the timer step to the nearest result index and selects
        /// that index, which raises SelectedIndexChanged and so runs RefreshResult.
        /// </summary>
        void ResultManager_CurrentTimeStepChanged(long currentTimeStep)
        {
            // There is nothing to select until InitResult has filled the combo.
            if (this.cmbCurrentTime.Items.Count>0) {
                var project = this.m_object.Group.GroupFactory.Project;
                var lSimulation = (EpanetSimulation)project.Structure.Simulation;
                var results = lSimulation.Results;
                if (results!=null) {
                    var sStep = results.TimingData.StartTime;
                    var iStep = results.TimingData.ImpliedStep;
                    // GetNearestIndex converts the timer's step value into an index into the
                    // result times, matching the combo items.
                    var iStepOff = results.TimingData.GetNearestIndex(currentTimeStep);
                    // Assigning only on a real change avoids an extra SelectedIndexChanged and the
                    // refresh it triggers.
                    if (this.cmbCurrentTime.SelectedIndex != iStepOff)
                    {
                        this.cmbCurrentTime.SelectedIndex = iStepOff;
                    }
                }
            }
        }

        private int Precision
        {
            get { return 5; }
        }

        /// <summary>
        /// Both simulation start and finish rebuild the time list, so the combo reflects whatever
        /// results the simulation currently holds.
        /// </summary>
        private void OnStartSimulation()
        {
            this.InitResult();
        }
        private void OnFinishSimulation()
        {
            this.InitResult();
        }
        /// <summary>
        /// Inits the current tab page with information fetched from the Result datasets
        /// </summary>
        public void InitResult()
        {
            // Any exception falls through to disabling pnCommon. The only path that leaves the
            // panel enabled is the early return after the step combo was filled.
            try
            {
                // Needs both an object and a logics instance; without either, the panel ends up
                // disabled.
                if (this.m_object != null && this.m_controlLogics != null)
                {
                    var project = this.m_object.Group.GroupFactory.Project;
                    var lSimulation = (EpanetSimulation)project.Structure.Simulation;
                    var results = lSimulation.Results;
                    if (results != null)
                    {
                        // The object must appear in the results' node table (manholes, tanks,
                        // reservoirs) or link table (pipes, pumps, control valves); otherwise the
                        // panel is disabled.
                        bool isValid = false;
                        if (this.m_group == StructureConstants.Manholes.ELEMENT_NAME || this.m_group == EpanetStructureConstants.Tanks.ELEMENT_NAME || this.m_group == StructureConstants.Reservoirs.ELEMENT_NAME)
                        {
                            isValid = results.Nodes.ContainsKey(this.m_object.ID);
                        }
                        else if (this.m_group == StructureConstants.Pipes.ELEMENT_NAME || this.m_group == StructureConstants.Pumps.ELEMENT_NAME || this.m_group == EpanetStructureConstants.ControlValves.ELEMENT_NAME)
                        {
                            isValid = results.Links.ContainsKey(this.m_object.ID);
                        }
                        if (isValid)
                        {
                            long timeStart = results.TimingData.StartTime;
                            long timeDuration = results.TimingData.EndTime - results.TimingData.StartTime;
                            long timeStep = results.TimingData.ImpliedStep;
                            // The step count includes both ends. Start 0, end 86400 and step 3600
                            // give 86400 / 3600 + 1 = 25 entries, indices 0 to 24. A step of zero
                            // throws here, which ends in the disabled state.
                            int countTimes = (int)(timeDuration / timeStep) + 1;
                            // Seconds are turned into DateTime ticks counted from the first day of
                            // year 1, so ToShortTimeString shows only the time of day.
                            DateTime startDateTime = new DateTime(timeStart * TimeSpan.TicksPerSecond);
                            DateTime endDateTime = new DateTime((timeStart + timeDuration) * TimeSpan.TicksPerSecond);

                            // The track bar range mirrors the combo indices; RefreshResult later
                            // sets its position inverted from the selection.
                            this.trcCurrentTime.Minimum = 0;
                            this.trcCurrentTime.Maximum = countTimes - 1;
                            this.trcCurrentTime.Value = 0;
                            // Start and end show only the time of day, so with start 0 and a
                            // 24-hour duration both fields show the same time.
                            this.txtStartTime.Text = startDateTime.ToShortTimeString() + Resources.HOURS_UNITS_SHORT_W_GAP;
                         
                            this.txtEndTime.Text = endDateTime.ToShortTimeString() + Resources.HOURS_UNITS_SHORT_W_GAP;
                            // The step text shows total hours and minutes, plus seconds only when
                            // they are non-zero. 3600 s gives "01:00", 90 s gives "00:01:30", and
                            // 93600 s (one day and two hours) gives "26:00".
                            TimeSpan lStepAmount = new TimeSpan(timeStep * TimeSpan.TicksPerSecond);
                            string stepDescription = string.Format("{0}:{1:00}", (lStepAmount.Hours + lStepAmount.Days * 24).ToString().PadLeft(2, '0'), lStepAmount.Minutes);
                            if (lStepAmount.Seconds > 0)
                            {
                                stepDescription += ":" + lStepAmount.Seconds.ToString("00");
                            }
                            this.txtTimeStep.Text = stepDescription + Resources.HOURS_UNITS_SHORT_W_GAP;
                            // The items are rebuilt from scratch on every call.
                            cmbCurrentTime.Items.Clear();
                            for (int t = 0; t < countTimes; t++)
                            {
                                // Labels count whole days as 24 hours. At 90000 s the DateTime
                                // falls on day 2 at 01:00, giving (2 - 1) * 24 + 1 = 25 and the
                                // label "25:00". Seconds within a step are not shown.
                                DateTime dateTime = new DateTime((timeStart + timeStep * t) * TimeSpan.TicksPerSecond);
                                int timeDay = (dateTime.Day - 1) * 24 + dateTime.Hour;
                                int timeMinute = dateTime.Minute;
                                this.cmbCurrentTime.Items.Add(timeDay.ToString("00") + ":" + timeMinute.ToString("00") + Resources.HOURS_UNITS_SHORT_W_GAP);
                            }
                            // Selecting index 0 raises SelectedIndexChanged, which runs
                            // RefreshResult for the first step.
                            if (this.cmbCurrentTime.Items.Count > 0)
                            {
                                this.cmbCurrentTime.SelectedIndex = 0;
                                this.pnCommon.Enabled = true;
                                return;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // Reached when there is no object, no logics, no results, the object is missing from
            // the results, or an exception was thrown.
            this.pnCommon.Enabled = false;
        }
        /// <summary>
        /// Refresh results (only changed time)
        /// </summary>

        private void RefreshResult()
        {
            // Exceptions are swallowed, which leaves the previous values on screen.
            try
            {
                // Skips while the combo is empty or nothing is selected, as happens while
                // InitResult rebuilds the items.
                if (this.cmbCurrentTime.Items.Count > 0 && cmbCurrentTime.SelectedIndex >= 0)
                {
                    // The track bar position is inverted: with minimum 0 and maximum 24, step
                    // index 4 puts the track bar at 20. trcCurrentTime_Scroll applies the same
                    // formula in the other direction.
                    this.trcCurrentTime.Value = this.trcCurrentTime.Maximum - this.trcCurrentTime.Minimum - cmbCurrentTime.SelectedIndex;
                    // Each navigation button is enabled only where its move is possible.
                    this.bttToStart.Enabled = (this.cmbCurrentTime.SelectedIndex > 0);
                    this.bttToBack.Enabled = (this.cmbCurrentTime.SelectedIndex > 0);
                    this.bttToNext.Enabled = (this.cmbCurrentTime.SelectedIndex < this.cmbCurrentTime.Items.Count - 1);
                    this.bttToEnd.Enabled = (this.cmbCurrentTime.SelectedIndex < this.cmbCurrentTime.Items.Count - 1);
                    var project = this.m_object.Group.GroupFactory.Project;
                    var lSimulation = (EpanetSimulation)project.Structure.Simulation;

                    var results = lSimulation.Results;
                    if (results != null)
                    {
                        bool isValid = false;

                        if (this.m_group == StructureConstants.Manholes.ELEMENT_NAME || this.m_group == EpanetStructureConstants.Tanks.ELEMENT_NAME || this.m_group == StructureConstants.Reservoirs.ELEMENT_NAME)
                        {
                            isValid = results.Nodes.ContainsKey(this.m_object.ID);
                        }
                        else if (this.m_group == StructureConstants.Pipes.ELEMENT_NAME || this.m_group == StructureConstants.Pumps.ELEMENT_NAME || this.m_group == EpanetStructureConstants.ControlValves.ELEMENT_NAME)
                        {
                            isValid = results.Links.ContainsKey(this.m_object.ID);
                        }
                        // valueTextboxes stays null until an object has been assigned.
                        if (isValid && this.valueTextboxes != null)
                        {
                            long timeStart = results.TimingData.StartTime;
                            long timeStep = results.TimingData.ImpliedStep;
                            // Time key, in seconds, of the selected step. Start 0, step 3600 and
                            // index 3 give 10800, which must match the keys ConvertDictionary
                            // built from the results' times.
                            int actualTime = (int)(timeStart + cmbCurrentTime.SelectedIndex * timeStep);

                            // Rows -4 to -1 are the end-node values in pnNodes and are filled only
                            // when the logics have auxiliary items; rows from 0 upward are the
                            // entry rows.
                            for (int row = -4; row < this.m_countValues; row++)
                            {
                                if (row >= 0 || this.m_controlLogics.HasAuxiliaryItems)
                                {
                                    // Shown when no value exists for the row at this time.
                                    string value = "";
                                    TypeEpanetTimeSeries type;
                                    // Values are read afresh from the results for every row on
                                    // every step change.
                                    var values = this.GetCalculatedValues(results, row, out type);
                                    object valueItem;
                                    // A null dictionary, a missing time key and a null value all
                                    // leave the row's text empty.
                                    if (values != null && values.TryGetValue(actualTime, out valueItem))
                                    {
                                        if (valueItem != null)
                                        {
                                            value = valueItem.ToString();
                                        }
                                    }
                                    // Negative rows map to the node panel: -4 is from-node
                                    // pressure, -3 to-node pressure, -2 from-node head and -1
                                    // to-node head.
                                    if (row >= 0)
                                    {
                                        this.valueTextboxes[row].Text = value;
                                    }
                                    else if (row == -4)
                                    {
                                        this.nmFromPressure.Text = value;
                                    }
                                    else if (row == -3)
                                    {
                                        this.nmToPressure.Text = value;
                                    }
                                    else if (row == -2)
                                    {
                                        this.nmFromHead.Text = value;
                                    }
                                    else if (row == -1)
                                    {
                                        this.nmToHead.Text = value;
                                    }
                                }

                            }


                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Enables or disables a row's calibration combo and edit button together. Out-of-range
        /// indices and lists that are not yet built are ignored.
        /// </summary>
        private void SetCalibrationControl(int controlIndex, bool enabled)
        {
            if (this.calibrationComboBoxes != null)
            {
                if (this.calibrationComboBoxes.Count > controlIndex)
                {
                    FOGTableFieldControl cmbTimeSeriesNames = (FOGTableFieldControl)this.calibrationComboBoxes[controlIndex];
                    cmbTimeSeriesNames.Enabled = enabled;
                    this.calibrationEditButtons[controlIndex].Enabled = enabled;
                }
            }
        }
        /// <summary>
        /// Initializes the combo box to select the time series for calibration values
        /// </summary>
        /// <param name="controlIndex">The index of the combobox to init</param>
        private void SetCalibrationControl(int controlIndex, ITable table, int idFieldIndex, int valueFieldIndex, int filteringFieldIndex, TypeEpanetTimeSeries filteringFieldValue, object currentValue) {
            
            // Binds the combo at controlIndex to the time-series table with its ID and value
            // columns. It restricts the combo to series whose type field equals the given type
            // (passed as a short) and selects the current value.
            if (this.calibrationComboBoxes != null) {
                if (this.calibrationComboBoxes.Count > controlIndex) {
                    FOGTableFieldControl lControlToSet = (FOGTableFieldControl)this.calibrationComboBoxes[controlIndex];
                    lControlToSet.Table = table;
                    lControlToSet.IDFieldIndex = idFieldIndex;
                    lControlToSet.ValueFieldIndex = valueFieldIndex;
                    lControlToSet.AddSimpleFilter(filteringFieldIndex, (short)filteringFieldValue);
                    lControlToSet.SelectedValue = currentValue;
                }
            }
        }
        /// <summary>
        /// Re-fills the calibration controls when time series values have been added, removed or changed
        /// </summary>
        private void OnTimeSeriesChanged() {
            // Every combo is refilled, including those of hidden or disabled rows.
            if (this.calibrationComboBoxes != null) {
                foreach (FOGTableFieldControl control in this.calibrationComboBoxes) {
                    control.FillValues();
                }
            }
        }
        /// <summary>
        /// Opens a timeseries editor, pointed to the selected item in a respective calibration series selection controls
        /// </summary>
        /// <param name="controlIndex">The index of the calibration group</param>
        private void OpenTimeSeriesEditor(int controlIndex) {
            // Opens the time-series editor for one row, based on what that row's combo holds.
            // Exceptions are swallowed.
            try
            {
                if (this.m_object != null && this.calibrationComboBoxes != null) {
                    if (this.calibrationComboBoxes.Count > controlIndex) {
                        var project = this.m_object.Group.GroupFactory.Project;
                        FOGTableFieldControl fldCombo = (FOGTableFieldControl)this.calibrationComboBoxes[controlIndex];
                        // The OID check and the value check are independent. When both an OID and
                        // a value are selected, ShowWindow runs twice, first with the OID and then
                        // with the value's text.
                        if (fldCombo.SelectedOID > -1)
                        {
                            project.Structure.TimeSeriesSet.Editor.ShowWindow(fldCombo.SelectedOID);
                        }
                        if (fldCombo.SelectedValue != null)
                        {
                            project.Structure.TimeSeriesSet.Editor.ShowWindow(fldCombo.SelectedValue.ToString());
                        }
                        else
                        {
                            // With no selected value, the editor is opened with the combo's filter
                            // value, read as a nullable short, when it is zero or greater;
                            // otherwise ShowWindow(true) is called.
                            var lFilterValue = fldCombo.GetNullableFilteringValue<short>();
                            if (lFilterValue != null && lFilterValue >= 0)
                            {
                                project.Structure.TimeSeriesSet.Editor.ShowWindow(lFilterValue.Value);
                            }
                            else
                            {
                                project.Structure.TimeSeriesSet.Editor.ShowWindow(true);
                            }
                        }
                        
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Gets the calculated values of a given line
        /// </summary>
        /// <param name="result"></param>
        /// <param name="row"></param>
        /// <param name="timeSeriesType">The type of timeseries to use for calculated values. Value is not necessarily the same as the calibration type!</param>
        private Dictionary<int,object> GetCalculatedValues(EpanetSimulationResults result, int row, out TypeEpanetTimeSeries timeSeriesType)
        {
            
            // Rows from 0 upward are entry rows. Negative rows are the end-node values of a link
            // and also require HasAuxiliaryItems.
            if (row >= 0)
            {
                // The out type is the entry's calculated-series type, which can differ from its
                // calibration type; pump head, for example, uses HeadGain and is calibrated
                // against CalibrationHead.
                timeSeriesType = this.m_controlLogics.GetCalibrationEntryByLineIndex(row).TimeSeriesType;
                // Get all posible values from the database
                var vals = this.m_controlLogics.GetValuesForCalibrationLine(result, row);
                // Only row 1 of a manhole, the supplied pressure, is corrected.
                if (vals != null && this.m_group == StructureConstants.Manholes.ELEMENT_NAME && row == 1)
                {
                    // correction of supplied pressure if given 
                    var lupLevel = m_object.GetValue(EpanetStructureConstants.Manholes.SUPPLY_LEVEL);
                    // Only a double supply level is applied; a null or otherwise typed value
                    // leaves the values unchanged.
                    if (lupLevel != null && lupLevel is double)
                    {
                        // Walks the result times by index and subtracts the level at each time
                        // key. A pressure of 42.5 at time 3600 with a supply level of 10 becomes
                        // 32.5, stored back as a double.
                        for (int i = 0; i < vals.Count; i++)
                        {
                            // GetTime(i) gives the time in seconds for step i, the same kind of
                            // key ConvertDictionary used. Reading vals[kk] requires that key to
                            // exist in the dictionary.
                            var kk = (int)result.TimingData.GetTime(i);
                            vals[kk] = Convert.ToDouble(vals[kk]) - (double)lupLevel;
                        }
                    }
                    return vals;
                }
                else
                {
                    return vals;
                }
            }
            else
            {
                // End-node values need the link in the results and both of its end nodes in the
                // node table; otherwise the method falls through to a null result.
                if (this.m_controlLogics.HasAuxiliaryItems && result.Links != null && result.Links.ContainsKey(m_object.ID))
                {
                    // End-node IDs of this link, as recorded in the results.
                    string fromNode = result.Links[m_object.ID].FromNode;
                    string toNode = result.Links[m_object.ID].ToNode;
                    if (result.Nodes != null
                        && result.Nodes.ContainsKey(fromNode)
                        && result.Nodes.ContainsKey(toNode))
                    {
                        string nodeID = string.Empty;
                        fogEpanetResultType resultType = fogEpanetResultType.None;
                        
                        // Rows -4 and -2 read the from-node and rows -3 and -1 the to-node. Rows
                        // -4 and -3 give pressure, and rows -2 and -1 give total head.
                        if (row == -4 || row == -2)
                        {
                            nodeID = fromNode;
                        }
                        else if (row == -3 || row == -1)
                        {
                            nodeID = toNode;
                        }
                        if (row == -4 || row == -3)
                        {
                            resultType = fogEpanetResultType.NodePressure;
                            timeSeriesType = TypeEpanetTimeSeries.CalibrationPressure;
                        }
                        else if (row == -2 || row == -1)
                        {
                            timeSeriesType = TypeEpanetTimeSeries.CalibrationHead;
                            resultType = fogEpanetResultType.NodeTotalHead;
                        }
                        else
                        {
                            // Only rows -4 to -1 are valid. Any other negative row throws, and in
                            // RefreshResult the catch then ends the whole refresh loop.
                            throw new Exception(Resources.ERROR_INVALID_ENTRY_INDEX);
                        }
                        // The same read sequence as GetValuesForCalibrationLine, but for the end
                        // node's ID and result type. Values are rounded to that type's decimals.
                        var entryCollection = result.MakeHeaderSelection(nodeID, resultType, FOGEpanetResultsHeader.GetGroupNameByType(resultType));
                        float[,] lRetrievedValues = null;
                        using (result.PrepareResultsReading()) {
                            lRetrievedValues = result.GetAllTimeValues(entryCollection);
                        }
                        return this.ConvertDictionary(lRetrievedValues, EpanetSimulation.Decimals[resultType], result.ResultsDescription.TimesAsSeconds);
                    }
                }
            }

            // Fallback for every case that produced no values.
            timeSeriesType = TypeEpanetTimeSeries.General;
            return null;
        }
        /// <summary>
        /// Converts a calculated value dictionary
        /// </summary>
        /// <param name="values">The values to convert</param>
        /// <param name="precision">The necessary rounding precision</param>
        /// <returns>Dictionary for each timestep containing a boxed converted value</returns>
        private Dictionary<int, object> ConvertDictionary(IDictionary<int, float> values, int precision)
        {
            // Null in gives null out; otherwise every value is rounded and boxed, and its key is
            // kept.
            if (values != null)
            {
                Dictionary<int, object> retValues = new Dictionary<int, object>(values.Count);
                foreach (var entry in values)
                {
                    // Math.Round with a digit count accepts only 0 to 15, so a precision outside
                    // that range throws.
                    retValues.Add(entry.Key, Math.Round(entry.Value, precision));
                }
                return retValues;
            }
            return null;
        }
        /// <summary>
        /// Converts a calculated value dictionary from a result values array
        /// </summary>
        /// <param name="values">The values to convert</param>
        /// <param name="precision">The necessary rounding precision or -1 if no rounding required</param>
        /// <returns>Dictionary for each timestep containing a boxed converted value</returns>
        private Dictionary<int, object> ConvertDictionary(float[,] values, int precision, List<long> times)
        {
            if (values != null)
            {
                // Only the first row of the array (values[0, i]) is used, and the count is the
                // smaller of the time count and the column count. Three times and two columns give
                // entries for the first two times only.
                int counter = Math.Min(times.Count, values.GetLength(1));
                Dictionary<int, object> retValues = new Dictionary<int, object>(counter);
                for (int i = 0; i < counter; i++)
                {
                    // Keys are the times cast to int seconds. A negative precision keeps the raw
                    // float boxed; otherwise the value is rounded and boxed as a double. A
                    // repeated time overwrites the earlier entry, since the indexer is used.
                    retValues[(int)times[i]] = (precision >= 0) ? Math.Round(values[0, i], precision) : values[0, i];
                }
                return retValues;
            }
            return null;
        }
        /// <summary>
        /// Converts a calculated value dictionary from a result values array
        /// </summary>
        /// <param name="values">The values to convert</param>
        /// <param name="valueConverter">The converter to use</param>
        /// <returns>Dictionary for each timestep containing a boxed converted value</returns>
        private Dictionary<int, object> ConvertDictionary(float[,] values, IValueRepresentationConverter valueConverter, List<long> times)
        {
            if (values != null)
            {
                int counter = Math.Min(times.Count, values.GetLength(1));
                Dictionary<int, object> retValues = new Dictionary<int, object>(counter);
                for (int i = 0; i < counter; i++)
                {
                    // Each value passes through the converter, so the boxed type depends on it;
                    // status rows use this path with StatusValueConverter.
                    retValues[(int)times[i]] = valueConverter.ConvertValue(values[0,i]);
                }
                return retValues;
            }
            return null;
        }
        /// <summary>
        /// Converts a calculated value dictionary
        /// </summary>
        /// <param name="values">The values to convert</param>
        /// <returns>Dictionary for each timestep containing a boxed converted value</returns>
        private Dictionary<int, object> ConvertDictionary(IDictionary<int, string> values)
        {
            // Requires a non-null dictionary; copies each pair with the string boxed as an object.
            Dictionary<int, object> retValues = new Dictionary<int, object>(values.Count);
            foreach (var entry in values)
            {
                retValues.Add(entry.Key, entry.Value);
            }
            return retValues;
        }
        
        /// <summary>
        /// Every selection change ends here, whether it comes from the user, the navigation
        /// buttons, the track bar, the simulation timer or InitResult.
        /// </summary>
        private void cmbCurrentTime_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.RefreshResult();
        }

        private void trcCurrentTime_Scroll(object sender, EventArgs e) {
            // Inverse of the mapping in RefreshResult: with a range of 0 to 24, a track bar value
            // of 20 selects index 4. The comparison avoids re-selecting the current index.
            if (this.cmbCurrentTime.Items.Count > 0 && this.cmbCurrentTime.SelectedIndex != this.trcCurrentTime.Maximum - this.trcCurrentTime.Minimum - this.trcCurrentTime.Value) {
                this.cmbCurrentTime.SelectedIndex = trcCurrentTime.Maximum - trcCurrentTime.Minimum - trcCurrentTime.Value;
            }
        }
        /// <summary>
        /// Each navigation handler only changes SelectedIndex; RefreshResult then updates the
        /// values and the button states.
        /// </summary>
        private void bttToStart_Click(object sender, EventArgs e) {
            if (this.cmbCurrentTime.Items.Count > 0 && this.cmbCurrentTime.SelectedIndex > 0) {
                this.cmbCurrentTime.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Steps back one index when not already at the first step.
        /// </summary>
        private void bttToBack_Click(object sender, EventArgs e) {
            if (this.cmbCurrentTime.Items.Count > 0 && this.cmbCurrentTime.SelectedIndex > 0) {
                this.cmbCurrentTime.SelectedIndex--;
            }
        }

        /// <summary>
        /// Steps forward one index when not already at the last step.
        /// </summary>
        private void bttToNext_Click(object sender, EventArgs e) {
            if (this.cmbCurrentTime.Items.Count > 0 && this.cmbCurrentTime.SelectedIndex < this.cmbCurrentTime.Items.Count-1) {
                this.cmbCurrentTime.SelectedIndex++;
            }
        }

        /// <summary>
        /// Jumps to the last index, Items.Count - 1.
        /// </summary>
        private void bttToEnd_Click(object sender, EventArgs e) {
            if (this.cmbCurrentTime.Items.Count > 0 && this.cmbCurrentTime.SelectedIndex < this.cmbCurrentTime.Items.Count - 1) {
                this.cmbCurrentTime.SelectedIndex = this.cmbCurrentTime.Items.Count - 1;
            }
        }

        /// <summary>
        /// Builds a temporary FOGEpanetTimeSeriesSet with one series for each visible row whose
        /// view or graph box is checked. It adds the row's selected calibration series, loads the
        /// set into the main viewer window and shows that window. Exceptions anywhere here are
        /// swallowed, and the viewer is then not shown.
        /// </summary>
        private void bttShowSeries_Click(object sender, EventArgs e) {
            try
            {
                var project = this.m_object.Group.GroupFactory.Project;
                var lTimeSeriesViewer = (IFOGTimeSeriesViewer)project.Structure.Simulation.TimeSeriesViewerWindows.MainWindow.WindowData;
                var tsSet = new FOGEpanetTimeSeriesSet(project);
                if (this.m_object != null)
                {
                    var results = ((EpanetSimulation)project.Structure.Simulation).Results;
                    if (results != null)
                    {
                        bool isValid = false;
                        if (this.m_group == StructureConstants.Manholes.ELEMENT_NAME || this.m_group == EpanetStructureConstants.Tanks.ELEMENT_NAME || this.m_group == StructureConstants.Reservoirs.ELEMENT_NAME)
                        {
                            isValid = results.Nodes.ContainsKey(this.m_object.ID);
                        }
                        else if (this.m_group == StructureConstants.Pipes.ELEMENT_NAME || this.m_group == StructureConstants.Pumps.ELEMENT_NAME || this.m_group == EpanetStructureConstants.ControlValves.ELEMENT_NAME)
                        {
                            isValid = results.Links.ContainsKey(this.m_object.ID);
                        }
                        if (isValid)
                        {
                            // Only entry rows are exported, not the end-node rows.
                            for (int row = 0; row < this.m_countValues; row++)
                            {
                                // Hidden rows are skipped, even within the row count.
                                if (this.titleLabels[row].Visible)
                                {
                                    // A row is exported when either its view box or its graph box
                                    // is checked; both produce the same series.
                                    if (((CheckBox)this.showViewCheckBoxes[row]).Checked || ((CheckBox)this.showGraphCheckBoxes[row]).Checked)
                                    {
                                        // determine the timeseriestype
                                        TypeEpanetTimeSeries lType;
                                        // The out type decides the type of the new series in the
                                        // set.
                                        var lValues = this.GetCalculatedValues(results, row, out lType);
                                        // The value returned by Add is passed to Get to obtain the
                                        // new series for filling.
                                        var item = tsSet.Get(tsSet.Add(Convert.ToInt16(lType)));
                                        // The row title becomes both ID and description; step and
                                        // duration come from the results' timing data.
                                        item.ID = this.titleLabels[row].Text;
                                        item.Description = this.titleLabels[row].Text;
                                        item.TimeStep = results.TimingData.ImpliedStep;
                                        item.TimeDuration = results.TimingData.EndTime - results.TimingData.StartTime;
                                        var lTable = item.Table;
                                        // The new series' table is emptied before points are
                                        // added.
                                        lTable.Clear();
                                        IDictionary<string, double> uniqueKeyValue = null;
                                        if (lValues != null)
                                        {
                                            // Sorted by time, so the table receives points in
                                            // ascending time order.
                                            var lValuesOrdered = new SortedDictionary<int, object>(lValues);
                                            foreach (var clValue in lValuesOrdered)
                                            {
                                                var ltime = clValue.Key;
                                                var ltimeStr = FOGBaseIntervalTimeSeries.DefaultConverter.GetTimeAsStringFromSeconds(ltime);
                                                var rowvalue = clValue.Value;
                                                // Numbers are stored as doubles, booleans as 1 and
                                                // 0, and strings as their ordinal from
                                                // GetUniqueValues; values of any other type are
                                                // skipped.
                                                if (rowvalue is double || rowvalue is float)
                                                {
                                                    lTable.Add(ltime, Convert.ToDouble(rowvalue));
                                                }
                                                else if (rowvalue is int)
                                                {
                                                    lTable.Add(ltime, Convert.ToDouble(rowvalue));
                                                }
                                                else if (rowvalue is bool)
                                                {
                                                    if ((bool)rowvalue)
                                                    {
                                                        lTable.Add(ltime, 1);
                                                    }
                                                    else
                                                    {
                                                        lTable.Add(ltime, 0);
                                                    }
                                                }
                                                else if (rowvalue is string)
                                                {

                                                    // The mapping is built once per row, from all of
                                                    // that row's values, when the first string is met.
                                                    if (uniqueKeyValue == null)
                                                    {
                                                        uniqueKeyValue = this.GetUniqueValues(lValues);
                                                    }
                                                    // Looks up the string's ordinal; every string of the
                                                    // row is present, because the mapping was built from
                                                    // the same dictionary.
                                                    lTable.Add(ltime, uniqueKeyValue[rowvalue.ToString()]);
                                                }
                                            }
                                        }
                                        // The row's selected calibration series is added after the
                                        // calculated one; an OID of 0 or less adds nothing.
                                        FOGTableFieldControl lFieldControl = (FOGTableFieldControl)this.calibrationComboBoxes[row];
                                        var timeOid = lFieldControl.SelectedOID;
                                        if (timeOid > 0)
                                        {
                                            var tmps = project.Structure.TimeSeriesSet.Get(timeOid);
                                            if (tmps != null)
                                            {
                                                // The series' description is set to its ID before it
                                                // joins the set.
                                                tmps.Description = tmps.ID;
                                                tsSet.Add(tmps);
                                            }
                                        }
                                    }
                                }
                            }
                            // Loads the data before the main window is shown.
                            lTimeSeriesViewer.LoadData(tsSet);
                            project.Structure.Simulation.TimeSeriesViewerWindows.ShowMainWindow();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Get unique values from a value dictionary
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        private Dictionary<string, double> GetUniqueValues(IDictionary<int, object> source)
        {
            // Assigns each distinct string the next number, in the order the values are
            // enumerated: "Open", "Closed", "Open" gives Open = 0 and Closed = 1.
            Dictionary<string, double> retDict = new Dictionary<string, double>();
            try
            {
                double currVal = 0;
                // The foreach casts each value to string. A non-string value throws, and the catch
                // returns the mapping built up to that point.
                foreach (string key in source.Values)
                {
                    if (!retDict.ContainsKey(key))
                    {
                        retDict.Add(key, currVal);
                        currVal++;
                    }
                }
            }
            catch (Exception)
            {
            }
            return retDict;
        }

        /// <summary>
        /// Each edit button passes its zero-based row index: button n uses index n - 1.
        /// </summary>
        private void bttCalibrationDataEdit1_Click(object sender, EventArgs e)
        {
            this.OpenTimeSeriesEditor(0);
        }

        private void bttCalibrationDataEdit2_Click(object sender, EventArgs e)
        {
            this.OpenTimeSeriesEditor(1);
        }

        private void bttCalibrationDataEdit3_Click(object sender, EventArgs e)
        {
            this.OpenTimeSeriesEditor(2);
        }

        private void bttCalibrationDataEdit4_Click(object sender, EventArgs e)
        {
            this.OpenTimeSeriesEditor(3);
        }

        private void bttCalibrationDataEdit5_Click(object sender, EventArgs e)
        {
            this.OpenTimeSeriesEditor(4);
        }

        private void bttCalibrationDataEdit6_Click(object sender, EventArgs e)
        {
            this.OpenTimeSeriesEditor(5);
        }

        private void bttCalibrationDataEdit7_Click(object sender, EventArgs e)
        {
            this.OpenTimeSeriesEditor(6);
        }

        /// <summary>
        /// Each combo handler passes its zero-based row index and the combo itself.
        /// </summary>
        private void cmbCalibrationData1_SelectedIndexChanged(object sender, EventArgs e)
        {
            CalibrationControlChanged(0, cmbCalibrationData1);
        }
        private void cmbCalibrationData2_SelectedIndexChanged(object sender, EventArgs e)
        {
            CalibrationControlChanged(1, cmbCalibrationData2);
        }
        private void cmbCalibrationData3_SelectedIndexChanged(object sender, EventArgs e)
        {
            CalibrationControlChanged(2, cmbCalibrationData3);
        }
        private void cmbCalibrationData4_SelectedIndexChanged(object sender, EventArgs e)
        {
            CalibrationControlChanged(3, cmbCalibrationData4);
        }
        private void cmbCalibrationData5_SelectedIndexChanged(object sender, EventArgs e)
        {
            CalibrationControlChanged(4, cmbCalibrationData5);
        }
        private void cmbCalibrationData6_SelectedIndexChanged(object sender, EventArgs e)
        {
            CalibrationControlChanged(5, cmbCalibrationData6);
        }
        private void cmbCalibrationData7_SelectedIndexChanged(object sender, EventArgs e)
        {
            CalibrationControlChanged(6, cmbCalibrationData7);
        }
        /// <summary>
        /// Writes the combo's selection to the object property named by the row's entry. Rows whose
        /// entry has no property are left alone.
        /// </summary>
        private void CalibrationControlChanged(int index, FOGTableFieldControl valueControl)
        {
            try
            {
                // The index is checked against the entry count, and the entry at that position is
                // cast to CalibrationLogicsEntry. Exceptions, including a failed cast or a failed
                // SetValue, are swallowed.
                if (this.m_object != null && this.m_controlLogics != null && index < this.m_controlLogics.Count)
                {
                    var entry = (CalibrationLogicsEntry)this.m_controlLogics[index];
                    // Rows without a calibration property never write to the object, even when
                    // their combo raises a change.
                    if (entry.IsCalibrationEnabled)
                    {
                        var val = valueControl.SelectedValue;
                        // The designer sets CanNullValue on the combos, so the selection may be
                        // null; it is written through unchanged.
                        this.m_object.SetValue(entry.CalibrationCurvePropertyName, val);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Besides disposing the designer container, this assigns null to FOGObject. That runs the
        /// setter, which detaches from the project's simulation, time-series and timer events and
        /// disables the panel.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                if (this.FOGObject != null)
                {
                    this.FOGObject = null;
                }
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FOGEpanetObjectResultControl));
            this.pnCommon = new System.Windows.Forms.Panel();
            this.cmbCalibrationData7 = new FOGTableFieldControl(this.components);
            this.cmbCalibrationData6 = new FOGTableFieldControl(this.components);
            this.cmbCalibrationData5 = new FOGTableFieldControl(this.components);
            this.cmbCalibrationData4 = new FOGTableFieldControl(this.components);
            this.cmbCalibrationData3 = new FOGTableFieldControl(this.components);
            this.cmbCalibrationData2 = new FOGTableFieldControl(this.components);
            this.cmbCalibrationData1 = new FOGTableFieldControl(this.components);
            this.txtCalculatedValue1 = new System.Windows.Forms.TextBox();
            this.bttCalibrationDataEdit7 = new System.Windows.Forms.Button();
            this.chcShowGraph7 = new System.Windows.Forms.CheckBox();
            this.chcShowView7 = new System.Windows.Forms.CheckBox();
            this.nmCalculatedValue7 = new FOG.Common.FogNumericControl(this.components);
            this.lbl7 = new System.Windows.Forms.Label();
            this.bttCalibrationDataEdit6 = new System.Windows.Forms.Button();
            this.chcShowGraph6 = new System.Windows.Forms.CheckBox();
            this.chcShowView6 = new System.Windows.Forms.CheckBox();
            this.nmCalculatedValue6 = new FOG.Common.FogNumericControl(this.components);
            this.lbl6 = new System.Windows.Forms.Label();
            this.trcCurrentTime = new System.Windows.Forms.TrackBar();
            this.bttShowSeries = new System.Windows.Forms.Button();
            this.bttCalibrationDataEdit5 = new System.Windows.Forms.Button();
            this.bttCalibrationDataEdit4 = new System.Windows.Forms.Button();
            this.bttCalibrationDataEdit3 = new System.Windows.Forms.Button();
            this.bttCalibrationDataEdit2 = new System.Windows.Forms.Button();
            this.bttCalibrationDataEdit1 = new System.Windows.Forms.Button();
            this.chcShowGraph5 = new System.Windows.Forms.CheckBox();
            this.chcShowView5 = new System.Windows.Forms.CheckBox();
            this.chcShowGraph4 = new System.Windows.Forms.CheckBox();
            this.chcShowView4 = new System.Windows.Forms.CheckBox();
            this.chcShowGraph3 = new System.Windows.Forms.CheckBox();
            this.chcShowView3 = new System.Windows.Forms.CheckBox();
            this.chcShowGraph2 = new System.Windows.Forms.CheckBox();
            this.chcShowView2 = new System.Windows.Forms.CheckBox();
            this.chcShowGraph1 = new System.Windows.Forms.CheckBox();
            this.chcShowView1 = new System.Windows.Forms.CheckBox();
            this.nmCalculatedValue5 = new FOG.Common.FogNumericControl(this.components);
            this.nmCalculatedValue4 = new FOG.Common.FogNumericControl(this.components);
            this.nmCalculatedValue3 = new FOG.Common.FogNumericControl(this.components);
            this.nmCalculatedValue2 = new FOG.Common.FogNumericControl(this.components);
            this.nmCalculatedValue1 = new FOG.Common.FogNumericControl(this.components);
            this.lbl4 = new System.Windows.Forms.Label();
            this.lbl5 = new System.Windows.Forms.Label();
            this.lbl3 = new System.Windows.Forms.Label();
            this.lbl2 = new System.Windows.Forms.Label();
            this.lbl1 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.txtTimeStep = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtEndTime = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtStartTime = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.bttToEnd = new System.Windows.Forms.Button();
            this.bttToNext = new System.Windows.Forms.Button();
            this.bttToBack = new System.Windows.Forms.Button();
            this.bttToStart = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.cmbCurrentTime = new System.Windows.Forms.ComboBox();
            this.pnNodes = new System.Windows.Forms.Panel();
            this.nmToHead = new FOG.Common.FogNumericControl(this.components);
            this.nmToPressure = new FOG.Common.FogNumericControl(this.components);
            this.nmFromHead = new FOG.Common.FogNumericControl(this.components);
            this.nmFromPressure = new FOG.Common.FogNumericControl(this.components);
            this.chcNodeHeadShowGraph = new System.Windows.Forms.CheckBox();
            this.chcNodeHeadShowView = new System.Windows.Forms.CheckBox();
            this.chcNodePressureShowGraph = new System.Windows.Forms.CheckBox();
            this.chcNodePressureShowView = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.pnCommon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trcCurrentTime)).BeginInit();
            this.pnNodes.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnCommon
            // 
            this.pnCommon.Controls.Add(this.cmbCalibrationData7);
            this.pnCommon.Controls.Add(this.cmbCalibrationData6);
            this.pnCommon.Controls.Add(this.cmbCalibrationData5);
            this.pnCommon.Controls.Add(this.cmbCalibrationData4);
            this.pnCommon.Controls.Add(this.cmbCalibrationData3);
            this.pnCommon.Controls.Add(this.cmbCalibrationData2);
            this.pnCommon.Controls.Add(this.cmbCalibrationData1);
            this.pnCommon.Controls.Add(this.txtCalculatedValue1);
            this.pnCommon.Controls.Add(this.bttCalibrationDataEdit7);
            this.pnCommon.Controls.Add(this.chcShowGraph7);
            this.pnCommon.Controls.Add(this.chcShowView7);
            this.pnCommon.Controls.Add(this.nmCalculatedValue7);
            this.pnCommon.Controls.Add(this.lbl7);
            this.pnCommon.Controls.Add(this.bttCalibrationDataEdit6);
            this.pnCommon.Controls.Add(this.chcShowGraph6);
            this.pnCommon.Controls.Add(this.chcShowView6);
            this.pnCommon.Controls.Add(this.nmCalculatedValue6);
            this.pnCommon.Controls.Add(this.lbl6);
            this.pnCommon.Controls.Add(this.trcCurrentTime);
            this.pnCommon.Controls.Add(this.bttShowSeries);
            this.pnCommon.Controls.Add(this.bttCalibrationDataEdit5);
            this.pnCommon.Controls.Add(this.bttCalibrationDataEdit4);
            this.pnCommon.Controls.Add(this.bttCalibrationDataEdit3);
            this.pnCommon.Controls.Add(this.bttCalibrationDataEdit2);
            this.pnCommon.Controls.Add(this.bttCalibrationDataEdit1);
            this.pnCommon.Controls.Add(this.chcShowGraph5);
            this.pnCommon.Controls.Add(this.chcShowView5);
            this.pnCommon.Controls.Add(this.chcShowGraph4);
            this.pnCommon.Controls.Add(this.chcShowView4);
            this.pnCommon.Controls.Add(this.chcShowGraph3);
            this.pnCommon.Controls.Add(this.chcShowView3);
            this.pnCommon.Controls.Add(this.chcShowGraph2);
            this.pnCommon.Controls.Add(this.chcShowView2);
            this.pnCommon.Controls.Add(this.chcShowGraph1);
            this.pnCommon.Controls.Add(this.chcShowView1);
            this.pnCommon.Controls.Add(this.nmCalculatedValue5);
            this.pnCommon.Controls.Add(this.nmCalculatedValue4);
            this.pnCommon.Controls.Add(this.nmCalculatedValue3);
            this.pnCommon.Controls.Add(this.nmCalculatedValue2);
            this.pnCommon.Controls.Add(this.nmCalculatedValue1);
            this.pnCommon.Controls.Add(this.lbl4);
            this.pnCommon.Controls.Add(this.lbl5);
            this.pnCommon.Controls.Add(this.lbl3);
            this.pnCommon.Controls.Add(this.lbl2);
            this.pnCommon.Controls.Add(this.lbl1);
            this.pnCommon.Controls.Add(this.label19);
            this.pnCommon.Controls.Add(this.label18);
            this.pnCommon.Controls.Add(this.label17);
            this.pnCommon.Controls.Add(this.label15);
            this.pnCommon.Controls.Add(this.label14);
            this.pnCommon.Controls.Add(this.txtTimeStep);
            this.pnCommon.Controls.Add(this.label12);
            this.pnCommon.Controls.Add(this.txtEndTime);
            this.pnCommon.Controls.Add(this.label11);
            this.pnCommon.Controls.Add(this.txtStartTime);
            this.pnCommon.Controls.Add(this.label10);
            this.pnCommon.Controls.Add(this.bttToEnd);
            this.pnCommon.Controls.Add(this.bttToNext);
            this.pnCommon.Controls.Add(this.bttToBack);
            this.pnCommon.Controls.Add(this.bttToStart);
            this.pnCommon.Controls.Add(this.label9);
            this.pnCommon.Controls.Add(this.cmbCurrentTime);
            this.pnCommon.Controls.Add(this.pnNodes);
            resources.ApplyResources(this.pnCommon, "pnCommon");
            this.pnCommon.Name = "pnCommon";
            // 
            // cmbCalibrationData7
            // 
            this.cmbCalibrationData7.CanNullValue = true;
            this.cmbCalibrationData7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCalibrationData7.FormattingEnabled = true;
            resources.ApplyResources(this.cmbCalibrationData7, "cmbCalibrationData7");
            this.cmbCalibrationData7.Name = "cmbCalibrationData7";
            this.cmbCalibrationData7.SelectedIndexChanged += new System.EventHandler(this.cmbCalibrationData7_SelectedIndexChanged);
            // 
            // cmbCalibrationData6
            // 
            this.cmbCalibrationData6.CanNullValue = true;
            this.cmbCalibrationData6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCalibrationData6.FormattingEnabled = true;
            resources.ApplyResources(this.cmbCalibrationData6, "cmbCalibrationData6");
            this.cmbCalibrationData6.Name = "cmbCalibrationData6";
            this.cmbCalibrationData6.SelectedIndexChanged += new System.EventHandler(this.cmbCalibrationData6_SelectedIndexChanged);
            // 
            // cmbCalibrationData5
            // 
            this.cmbCalibrationData5.CanNullValue = true;
            this.cmbCalibrationData5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCalibrationData5.FormattingEnabled = true;
            resources.ApplyResources(this.cmbCalibrationData5, "cmbCalibrationData5");
            this.cmbCalibrationData5.Name = "cmbCalibrationData5";
            this.cmbCalibrationData5.SelectedIndexChanged += new System.EventHandler(this.cmbCalibrationData5_SelectedIndexChanged);
            // 
            // cmbCalibrationData4
            // 
            this.cmbCalibrationData4.CanNullValue = true;
            this.cmbCalibrationData4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCalibrationData4.FormattingEnabled = true;
            resources.ApplyResources(this.cmbCalibrationData4, "cmbCalibrationData4");
            this.cmbCalibrationData4.Name = "cmbCalibrationData4";
            this.cmbCalibrationData4.SelectedIndexChanged += new System.EventHandler(this.cmbCalibrationData4_SelectedIndexChanged);
            // 
            // cmbCalibrationData3
            // 
            this.cmbCalibrationData3.CanNullValue = true;
            this.cmbCalibrationData3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCalibrationData3.FormattingEnabled = true;
            resources.ApplyResources(this.cmbCalibrationData3, "cmbCalibrationData3");
            this.cmbCalibrationData3.Name = "cmbCalibrationData3";
            this.cmbCalibrationData3.SelectedIndexChanged += new System.EventHandler(this.cmbCalibrationData3_SelectedIndexChanged);
            // 
            // cmbCalibrationData2
            // 
            this.cmbCalibrationData2.CanNullValue = true;
            this.cmbCalibrationData2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCalibrationData2.FormattingEnabled = true;
            resources.ApplyResources(this.cmbCalibrationData2, "cmbCalibrationData2");
            this.cmbCalibrationData2.Name = "cmbCalibrationData2";
            this.cmbCalibrationData2.SelectedIndexChanged += new System.EventHandler(this.cmbCalibrationData2_SelectedIndexChanged);
            // 
            // cmbCalibrationData1
            // 
            this.cmbCalibrationData1.CanNullValue = true;
            this.cmbCalibrationData1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCalibrationData1.FormattingEnabled = true;
            resources.ApplyResources(this.cmbCalibrationData1, "cmbCalibrationData1");
            this.cmbCalibrationData1.Name = "cmbCalibrationData1";
            this.cmbCalibrationData1.SelectedIndexChanged += new System.EventHandler(this.cmbCalibrationData1_SelectedIndexChanged);
            // 
            // txtCalculatedValue1
            // 
            resources.ApplyResources(this.txtCalculatedValue1, "txtCalculatedValue1");
            this.txtCalculatedValue1.Name = "txtCalculatedValue1";
            this.txtCalculatedValue1.ReadOnly = true;
            // 
            // bttCalibrationDataEdit7
            // 
            resources.ApplyResources(this.bttCalibrationDataEdit7, "bttCalibrationDataEdit7");
            this.bttCalibrationDataEdit7.Name = "bttCalibrationDataEdit7";
            this.bttCalibrationDataEdit7.Tag = "7";
            this.bttCalibrationDataEdit7.UseVisualStyleBackColor = true;
            this.bttCalibrationDataEdit7.Click += new System.EventHandler(this.bttCalibrationDataEdit7_Click);
            // 
            // chcShowGraph7
            // 
            resources.ApplyResources(this.chcShowGraph7, "chcShowGraph7");
            this.chcShowGraph7.Name = "chcShowGraph7";
            this.chcShowGraph7.Tag = "7";
            this.chcShowGraph7.UseVisualStyleBackColor = true;
            // 
            // chcShowView7
            // 
            resources.ApplyResources(this.chcShowView7, "chcShowView7");
            this.chcShowView7.Name = "chcShowView7";
            this.chcShowView7.Tag = "7";
            this.chcShowView7.UseVisualStyleBackColor = true;
            // 
            // nmCalculatedValue7
            // 
            this.nmCalculatedValue7.DataType = FOG.Common.FogNumericControl.NumericType.Float;
            resources.ApplyResources(this.nmCalculatedValue7, "nmCalculatedValue7");
            this.nmCalculatedValue7.Max = ((object)(3.402823E+38F));
            this.nmCalculatedValue7.Min = ((object)(-3.402823E+38F));
            this.nmCalculatedValue7.Name = "nmCalculatedValue7";
            this.nmCalculatedValue7.ReadOnly = true;
            this.nmCalculatedValue7.Tag = "7";
            this.nmCalculatedValue7.Value = null;
            // 
            // lbl7
            // 
            resources.ApplyResources(this.lbl7, "lbl7");
            this.lbl7.Name = "lbl7";
            // 
            // bttCalibrationDataEdit6
            // 
            resources.ApplyResources(this.bttCalibrationDataEdit6, "bttCalibrationDataEdit6");
            this.bttCalibrationDataEdit6.Name = "bttCalibrationDataEdit6";
            this.bttCalibrationDataEdit6.Tag = "6";
            this.bttCalibrationDataEdit6.UseVisualStyleBackColor = true;
            this.bttCalibrationDataEdit6.Click += new System.EventHandler(this.bttCalibrationDataEdit6_Click);
            // 
            // chcShowGraph6
            // 
            resources.ApplyResources(this.chcShowGraph6, "chcShowGraph6");
            this.chcShowGraph6.Name = "chcShowGraph6";
            this.chcShowGraph6.Tag = "6";
            this.chcShowGraph6.UseVisualStyleBackColor = true;
            // 
            // chcShowView6
            // 
            resources.ApplyResources(this.chcShowView6, "chcShowView6");
            this.chcShowView6.Name = "chcShowView6";
            this.chcShowView6.Tag = "6";
            this.chcShowView6.UseVisualStyleBackColor = true;
            // 
            // nmCalculatedValue6
            // 
            this.nmCalculatedValue6.DataType = FOG.Common.FogNumericControl.NumericType.Float;
            resources.ApplyResources(this.nmCalculatedValue6, "nmCalculatedValue6");
            this.nmCalculatedValue6.Max = ((object)(3.402823E+38F));
            this.nmCalculatedValue6.Min = ((object)(-3.402823E+38F));
            this.nmCalculatedValue6.Name = "nmCalculatedValue6";
            this.nmCalculatedValue6.ReadOnly = true;
            this.nmCalculatedValue6.Tag = "6";
            this.nmCalculatedValue6.Value = null;
            // 
            // lbl6
            // 
            resources.ApplyResources(this.lbl6, "lbl6");
            this.lbl6.Name = "lbl6";
            // 
            // trcCurrentTime
            // 
            resources.ApplyResources(this.trcCurrentTime, "trcCurrentTime");
            this.trcCurrentTime.LargeChange = 1;
            this.trcCurrentTime.Maximum = 24;
            this.trcCurrentTime.Name = "trcCurrentTime";
            this.trcCurrentTime.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trcCurrentTime.Value = 12;
            this.trcCurrentTime.Scroll += new System.EventHandler(this.trcCurrentTime_Scroll);
            // 
            // bttShowSeries
            // 
            resources.ApplyResources(this.bttShowSeries, "bttShowSeries");
            this.bttShowSeries.Name = "bttShowSeries";
            this.bttShowSeries.UseVisualStyleBackColor = true;
            this.bttShowSeries.Click += new System.EventHandler(this.bttShowSeries_Click);
            // 
            // bttCalibrationDataEdit5
            // 
            resources.ApplyResources(this.bttCalibrationDataEdit5, "bttCalibrationDataEdit5");
            this.bttCalibrationDataEdit5.Name = "bttCalibrationDataEdit5";
            this.bttCalibrationDataEdit5.Tag = "5";
            this.bttCalibrationDataEdit5.UseVisualStyleBackColor = true;
            this.bttCalibrationDataEdit5.Click += new System.EventHandler(this.bttCalibrationDataEdit5_Click);
            // 
            // bttCalibrationDataEdit4
            // 
            resources.ApplyResources(this.bttCalibrationDataEdit4, "bttCalibrationDataEdit4");
            this.bttCalibrationDataEdit4.Name = "bttCalibrationDataEdit4";
            this.bttCalibrationDataEdit4.Tag = "4";
            this.bttCalibrationDataEdit4.UseVisualStyleBackColor = true;
            this.bttCalibrationDataEdit4.Click += new System.EventHandler(this.bttCalibrationDataEdit4_Click);
            // 
            // bttCalibrationDataEdit3
            // 
            resources.ApplyResources(this.bttCalibrationDataEdit3, "bttCalibrationDataEdit3");
            this.bttCalibrationDataEdit3.Name = "bttCalibrationDataEdit3";
            this.bttCalibrationDataEdit3.Tag = "3";
            this.bttCalibrationDataEdit3.UseVisualStyleBackColor = true;
            this.bttCalibrationDataEdit3.Click += new System.EventHandler(this.bttCalibrationDataEdit3_Click);
            // 
            // bttCalibrationDataEdit2
            // 
            resources.ApplyResources(this.bttCalibrationDataEdit2, "bttCalibrationDataEdit2");
            this.bttCalibrationDataEdit2.Name = "bttCalibrationDataEdit2";
            this.bttCalibrationDataEdit2.Tag = "2";
            this.bttCalibrationDataEdit2.UseVisualStyleBackColor = true;
            this.bttCalibrationDataEdit2.Click += new System.EventHandler(this.bttCalibrationDataEdit2_Click);
            // 
            // bttCalibrationDataEdit1
            // 
            resources.ApplyResources(this.bttCalibrationDataEdit1, "bttCalibrationDataEdit1");
            this.bttCalibrationDataEdit1.Name = "bttCalibrationDataEdit1";
            this.bttCalibrationDataEdit1.Tag = "1";
            this.bttCalibrationDataEdit1.UseVisualStyleBackColor = true;
            this.bttCalibrationDataEdit1.Click += new System.EventHandler(this.bttCalibrationDataEdit1_Click);
            // 
            // chcShowGraph5
            // 
            resources.ApplyResources(this.chcShowGraph5, "chcShowGraph5");
            this.chcShowGraph5.Name = "chcShowGraph5";
            this.chcShowGraph5.Tag = "5";
            this.chcShowGraph5.UseVisualStyleBackColor = true;
            // 
            // chcShowView5
            // 
            resources.ApplyResources(this.chcShowView5, "chcShowView5");
            this.chcShowView5.Name = "chcShowView5";
            this.chcShowView5.Tag = "5";
            this.chcShowView5.UseVisualStyleBackColor = true;
            // 
            // chcShowGraph4
            // 
            resources.ApplyResources(this.chcShowGraph4, "chcShowGraph4");
            this.chcShowGraph4.Name = "chcShowGraph4";
            this.chcShowGraph4.Tag = "4";
            this.chcShowGraph4.UseVisualStyleBackColor = true;
            // 
            // chcShowView4
            // 
            resources.ApplyResources(this.chcShowView4, "chcShowView4");
            this.chcShowView4.Name = "chcShowView4";
            this.chcShowView4.Tag = "4";
            this.chcShowView4.UseVisualStyleBackColor = true;
            // 
            // chcShowGraph3
            // 
            resources.ApplyResources(this.chcShowGraph3, "chcShowGraph3");
            this.chcShowGraph3.Name = "chcShowGraph3";
            this.chcShowGraph3.Tag = "3";
            this.chcShowGraph3.UseVisualStyleBackColor = true;
            // 
            // chcShowView3
            // 
            resources.ApplyResources(this.chcShowView3, "chcShowView3");
            this.chcShowView3.Name = "chcShowView3";
            this.chcShowView3.Tag = "3";
            this.chcShowView3.UseVisualStyleBackColor = true;
            // 
            // chcShowGraph2
            // 
            resources.ApplyResources(this.chcShowGraph2, "chcShowGraph2");
            this.chcShowGraph2.Name = "chcShowGraph2";
            this.chcShowGraph2.Tag = "2";
            this.chcShowGraph2.UseVisualStyleBackColor = true;
            // 
            // chcShowView2
            // 
            resources.ApplyResources(this.chcShowView2, "chcShowView2");
            this.chcShowView2.Name = "chcShowView2";
            this.chcShowView2.Tag = "2";
            this.chcShowView2.UseVisualStyleBackColor = true;
            // 
            // chcShowGraph1
            // 
            resources.ApplyResources(this.chcShowGraph1, "chcShowGraph1");
            this.chcShowGraph1.Name = "chcShowGraph1";
            this.chcShowGraph1.Tag = "1";
            this.chcShowGraph1.UseVisualStyleBackColor = true;
            // 
            // chcShowView1
            // 
            resources.ApplyResources(this.chcShowView1, "chcShowView1");
            this.chcShowView1.Name = "chcShowView1";
            this.chcShowView1.Tag = "1";
            this.chcShowView1.UseVisualStyleBackColor = true;
            // 
            // nmCalculatedValue5
            // 
            this.nmCalculatedValue5.DataType = FOG.Common.FogNumericControl.NumericType.Float;
            resources.ApplyResources(this.nmCalculatedValue5, "nmCalculatedValue5");
            this.nmCalculatedValue5.Max = ((object)(3.402823E+38F));
            this.nmCalculatedValue5.Min = ((object)(-3.402823E+38F));
            this.nmCalculatedValue5.Name = "nmCalculatedValue5";
            this.nmCalculatedValue5.ReadOnly = true;
            this.nmCalculatedValue5.Tag = "5";
            this.nmCalculatedValue5.Value = null;
            // 
            // nmCalculatedValue4
            // 
            this.nmCalculatedValue4.DataType = FOG.Common.FogNumericControl.NumericType.Float;
            resources.ApplyResources(this.nmCalculatedValue4, "nmCalculatedValue4");
            this.nmCalculatedValue4.Max = ((object)(3.402823E+38F));
            this.nmCalculatedValue4.Min = ((object)(-3.402823E+38F));
            this.nmCalculatedValue4.Name = "nmCalculatedValue4";
            this.nmCalculatedValue4.ReadOnly = true;
            this.nmCalculatedValue4.Tag = "4";
            this.nmCalculatedValue4.Value = null;
            // 
            // nmCalculatedValue3
            // 
            this.nmCalculatedValue3.DataType = FOG.Common.FogNumericControl.NumericType.Float;
            resources.ApplyResources(this.nmCalculatedValue3, "nmCalculatedValue3");
            this.nmCalculatedValue3.Max = ((object)(3.402823E+38F));
            this.nmCalculatedValue3.Min = ((object)(-3.402823E+38F));
            this.nmCalculatedValue3.Name = "nmCalculatedValue3";
            this.nmCalculatedValue3.ReadOnly = true;
            this.nmCalculatedValue3.Tag = "3";
            this.nmCalculatedValue3.Value = null;
            // 
            // nmCalculatedValue2
            // 
            this.nmCalculatedValue2.DataType = FOG.Common.FogNumericControl.NumericType.Float;
            resources.ApplyResources(this.nmCalculatedValue2, "nmCalculatedValue2");
            this.nmCalculatedValue2.Max = ((object)(3.402823E+38F));
            this.nmCalculatedValue2.Min = ((object)(-3.402823E+38F));
            this.nmCalculatedValue2.Name = "nmCalculatedValue2";
            this.nmCalculatedValue2.ReadOnly = true;
            this.nmCalculatedValue2.Tag = "2";
            this.nmCalculatedValue2.Value = null;
            // 
            // nmCalculatedValue1
            // 
            this.nmCalculatedValue1.DataType = FOG.Common.FogNumericControl.NumericType.Float;
            resources.ApplyResources(this.nmCalculatedValue1, "nmCalculatedValue1");
            this.nmCalculatedValue1.Max = ((object)(3.402823E+38F));
            this.nmCalculatedValue1.Min = ((object)(-3.402823E+38F));
            this.nmCalculatedValue1.Name = "nmCalculatedValue1";
            this.nmCalculatedValue1.ReadOnly = true;
            this.nmCalculatedValue1.Tag = "1";
            this.nmCalculatedValue1.Value = null;
            // 
            // lbl4
            // 
            resources.ApplyResources(this.lbl4, "lbl4");
            this.lbl4.Name = "lbl4";
            // 
            // lbl5
            // 
            resources.ApplyResources(this.lbl5, "lbl5");
            this.lbl5.Name = "lbl5";
            // 
            // lbl3
            // 
            resources.ApplyResources(this.lbl3, "lbl3");
            this.lbl3.Name = "lbl3";
            // 
            // lbl2
            // 
            resources.ApplyResources(this.lbl2, "lbl2");
            this.lbl2.Name = "lbl2";
            // 
            // lbl1
            // 
            resources.ApplyResources(this.lbl1, "lbl1");
            this.lbl1.Name = "lbl1";
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // txtTimeStep
            // 
            resources.ApplyResources(this.txtTimeStep, "txtTimeStep");
            this.txtTimeStep.Name = "txtTimeStep";
            this.txtTimeStep.ReadOnly = true;
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // txtEndTime
            // 
            resources.ApplyResources(this.txtEndTime, "txtEndTime");
            this.txtEndTime.Name = "txtEndTime";
            this.txtEndTime.ReadOnly = true;
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // txtStartTime
            // 
            resources.ApplyResources(this.txtStartTime, "txtStartTime");
            this.txtStartTime.Name = "txtStartTime";
            this.txtStartTime.ReadOnly = true;
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // bttToEnd
            // 
            resources.ApplyResources(this.bttToEnd, "bttToEnd");
            this.bttToEnd.Name = "bttToEnd";
            this.bttToEnd.UseVisualStyleBackColor = true;
            this.bttToEnd.Click += new System.EventHandler(this.bttToEnd_Click);
            // 
            // bttToNext
            // 
            resources.ApplyResources(this.bttToNext, "bttToNext");
            this.bttToNext.Name = "bttToNext";
            this.bttToNext.UseVisualStyleBackColor = true;
            this.bttToNext.Click += new System.EventHandler(this.bttToNext_Click);
            // 
            // bttToBack
            // 
            resources.ApplyResources(this.bttToBack, "bttToBack");
            this.bttToBack.Name = "bttToBack";
            this.bttToBack.UseVisualStyleBackColor = true;
            this.bttToBack.Click += new System.EventHandler(this.bttToBack_Click);
            // 
            // bttToStart
            // 
            resources.ApplyResources(this.bttToStart, "bttToStart");
            this.bttToStart.Name = "bttToStart";
            this.bttToStart.UseVisualStyleBackColor = true;
            this.bttToStart.Click += new System.EventHandler(this.bttToStart_Click);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // cmbCurrentTime
            // 
            this.cmbCurrentTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCurrentTime.FormattingEnabled = true;
            resources.ApplyResources(this.cmbCurrentTime, "cmbCurrentTime");
            this.cmbCurrentTime.Name = "cmbCurrentTime";
            this.cmbCurrentTime.SelectedIndexChanged += new System.EventHandler(this.cmbCurrentTime_SelectedIndexChanged);
            // 
            // pnNodes
            // 
            this.pnNodes.Controls.Add(this.nmToHead);
            this.pnNodes.Controls.Add(this.nmToPressure);
            this.pnNodes.Controls.Add(this.nmFromHead);
            this.pnNodes.Controls.Add(this.nmFromPressure);
            this.pnNodes.Controls.Add(this.chcNodeHeadShowGraph);
            this.pnNodes.Controls.Add(this.chcNodeHeadShowView);
            this.pnNodes.Controls.Add(this.chcNodePressureShowGraph);
            this.pnNodes.Controls.Add(this.chcNodePressureShowView);
            this.pnNodes.Controls.Add(this.label4);
            this.pnNodes.Controls.Add(this.label3);
            this.pnNodes.Controls.Add(this.label1);
            this.pnNodes.Controls.Add(this.label2);
            resources.ApplyResources(this.pnNodes, "pnNodes");
            this.pnNodes.Name = "pnNodes";
            // 
            // nmToHead
            // 
            this.nmToHead.DataType = FOG.Common.FogNumericControl.NumericType.Float;
            resources.ApplyResources(this.nmToHead, "nmToHead");
            this.nmToHead.Max = ((object)(3.402823E+38F));
            this.nmToHead.Min = ((object)(-3.402823E+38F));
            this.nmToHead.Name = "nmToHead";
            this.nmToHead.ReadOnly = true;
            this.nmToHead.Tag = "7";
            this.nmToHead.Value = null;
            // 
            // nmToPressure
            // 
            this.nmToPressure.DataType = FOG.Common.FogNumericControl.NumericType.Float;
            resources.ApplyResources(this.nmToPressure, "nmToPressure");
            this.nmToPressure.Max = ((object)(3.402823E+38F));
            this.nmToPressure.Min = ((object)(-3.402823E+38F));
            this.nmToPressure.Name = "nmToPressure";
            this.nmToPressure.ReadOnly = true;
            this.nmToPressure.Tag = "6";
            this.nmToPressure.Value = null;
            // 
            // nmFromHead
            // 
            this.nmFromHead.DataType = FOG.Common.FogNumericControl.NumericType.Float;
            resources.ApplyResources(this.nmFromHead, "nmFromHead");
            this.nmFromHead.Max = ((object)(3.402823E+38F));
            this.nmFromHead.Min = ((object)(-3.402823E+38F));
            this.nmFromHead.Name = "nmFromHead";
            this.nmFromHead.ReadOnly = true;
            this.nmFromHead.Tag = "7";
            this.nmFromHead.Value = null;
            // 
            // nmFromPressure
            // 
            this.nmFromPressure.DataType = FOG.Common.FogNumericControl.NumericType.Float;
            resources.ApplyResources(this.nmFromPressure, "nmFromPressure");
            this.nmFromPressure.Max = ((object)(3.402823E+38F));
            this.nmFromPressure.Min = ((object)(-3.402823E+38F));
            this.nmFromPressure.Name = "nmFromPressure";
            this.nmFromPressure.ReadOnly = true;
            this.nmFromPressure.Tag = "6";
            this.nmFromPressure.Value = null;
            // 
            // chcNodeHeadShowGraph
            // 
            resources.ApplyResources(this.chcNodeHeadShowGraph, "chcNodeHeadShowGraph");
            this.chcNodeHeadShowGraph.Name = "chcNodeHeadShowGraph";
            this.chcNodeHeadShowGraph.Tag = "7";
            this.chcNodeHeadShowGraph.UseVisualStyleBackColor = true;
            // 
            // chcNodeHeadShowView
            // 
            resources.ApplyResources(this.chcNodeHeadShowView, "chcNodeHeadShowView");
            this.chcNodeHeadShowView.Name = "chcNodeHeadShowView";
            this.chcNodeHeadShowView.Tag = "7";
            this.chcNodeHeadShowView.UseVisualStyleBackColor = true;
            // 
            // chcNodePressureShowGraph
            // 
            resources.ApplyResources(this.chcNodePressureShowGraph, "chcNodePressureShowGraph");
            this.chcNodePressureShowGraph.Name = "chcNodePressureShowGraph";
            this.chcNodePressureShowGraph.Tag = "6";
            this.chcNodePressureShowGraph.UseVisualStyleBackColor = true;
            // 
            // chcNodePressureShowView
            // 
            resources.ApplyResources(this.chcNodePressureShowView, "chcNodePressureShowView");
            this.chcNodePressureShowView.Name = "chcNodePressureShowView";
            this.chcNodePressureShowView.Tag = "6";
            this.chcNodePressureShowView.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // FOGEpanetObjectResultControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnCommon);
            this.Name = "FOGEpanetObjectResultControl";
            this.pnCommon.ResumeLayout(false);
            this.pnCommon.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trcCurrentTime)).EndInit();
            this.pnNodes.ResumeLayout(false);
            this.pnNodes.PerformLayout();
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Common elements panel
        /// </summary>
        private Panel pnCommon;
        // subcontrol elements
        /// <summary>
        /// Selection control for calibration curve 7
        /// </summary>
        private FOGTableFieldControl cmbCalibrationData7;
        /// <summary>
        /// Selection control for calibration curve 6
        /// </summary>
        private FOGTableFieldControl cmbCalibrationData6;
        /// <summary>
        /// Selection control for calibration curve 5
        /// </summary>
        private FOGTableFieldControl cmbCalibrationData5;
        /// <summary>
        /// Selection control for calibration curve 4
        /// </summary>
        private FOGTableFieldControl cmbCalibrationData4;
        /// <summary>
        /// Selection control for calibration curve 3
        /// </summary>
        private FOGTableFieldControl cmbCalibrationData3;
        /// <summary>
        /// Selection control for calibration curve 2
        /// </summary>
        private FOGTableFieldControl cmbCalibrationData2;
        /// <summary>
        /// Selection control for calibration curve 1
        /// </summary>
        private FOGTableFieldControl cmbCalibrationData1;
        /// <summary>
        /// Calculated value field 1 for link
        /// </summary>
        private TextBox txtCalculatedValue1;
        /// <summary>
        /// Button for editing calibration curve 7
        /// </summary>
        private Button bttCalibrationDataEdit7;
        /// <summary>
        /// Checkbox for adding calculted value 7 to graph
        /// </summary>
        private CheckBox chcShowGraph7;
        /// <summary>
        /// Checkbox for adding calculted value 7 to view
        /// </summary>
        private CheckBox chcShowView7;
        /// <summary>
        /// Calulated value 7
        /// </summary>
        private FOG.Common.FogNumericControl nmCalculatedValue7;
        /// <summary>
        /// Label for calculated value 7
        /// </summary>
        private Label lbl7;
        /// <summary>
        /// Button for editing calibration curve 6
        /// </summary>
        private Button bttCalibrationDataEdit6;
        /// <summary>
        /// Checkbox for adding calculted value 6 to graph
        /// </summary>
        private CheckBox chcShowGraph6;
        /// <summary>
        /// Checkbox for adding calculted value 6 to view
        /// </summary>
        private CheckBox chcShowView6;
        /// <summary>
        /// Calulated value 6
        /// </summary>
        private FOG.Common.FogNumericControl nmCalculatedValue6;
        /// <summary>
        /// Label for calculated value 6
        /// </summary>
        private Label lbl6;
        /// <summary>
        /// Trackbar for result timesteps
        /// </summary>
        private TrackBar trcCurrentTime;
        /// <summary>
        /// Shows series editor window
        /// </summary>
        private Button bttShowSeries;
        /// <summary>
        /// Button for editing calibration curve 5
        /// </summary>
        private Button bttCalibrationDataEdit5;
        /// <summary>
        /// Button for editing calibration curve 4
        /// </summary>
        private Button bttCalibrationDataEdit4;
        /// <summary>
        /// Button for editing calibration curve 3
        /// </summary>
        private Button bttCalibrationDataEdit3;
        /// <summary>
        /// Button for editing calibration curve 2
        /// </summary>
        private Button bttCalibrationDataEdit2;
        /// <summary>
        /// Button for editing calibration curve 1
        /// </summary>
        private Button bttCalibrationDataEdit1;
        /// <summary>
        /// Checkbox for adding calculted value 5 to graph
        /// </summary>
        private CheckBox chcShowGraph5;
        /// <summary>
        /// Checkbox for adding calculted value 5 to view
        /// </summary>
        private CheckBox chcShowView5;
        /// <summary>
        /// Checkbox for adding calculted value 4 to graph
        /// </summary>
        private CheckBox chcShowGraph4;
        /// <summary>
        /// Checkbox for adding calculted value 4 to view
        /// </summary>
        private CheckBox chcShowView4;
        /// <summary>
        /// Checkbox for adding calculted value 3 to graph
        /// </summary>
        private CheckBox chcShowGraph3;
        /// <summary>
        /// Checkbox for adding calculted value 3 to view
        /// </summary>
        private CheckBox chcShowView3;
        /// <summary>
        /// Checkbox for adding calculted value 2 to graph
        /// </summary>
        private CheckBox chcShowGraph2;
        /// <summary>
        /// Checkbox for adding calculted value 2 to view
        /// </summary>
        private CheckBox chcShowView2;
        /// <summary>
        /// Checkbox for adding calculted value 1 to graph
        /// </summary>
        private CheckBox chcShowGraph1;
        /// <summary>
        /// Checkbox for adding calculted value 1 to view
        /// </summary>
        private CheckBox chcShowView1;
        /// <summary>
        /// Calulated value 5
        /// </summary>
        private FOG.Common.FogNumericControl nmCalculatedValue5;
        /// <summary>
        /// Calulated value 4
        /// </summary>
        private FOG.Common.FogNumericControl nmCalculatedValue4;
        /// <summary>
        /// Calulated value 3
        /// </summary>
        private FOG.Common.FogNumericControl nmCalculatedValue3;
        /// <summary>
        /// Calulated value 2
        /// </summary>
        private FOG.Common.FogNumericControl nmCalculatedValue2;
        /// <summary>
        /// Calulated value 1
        /// </summary>
        private FOG.Common.FogNumericControl nmCalculatedValue1;
        /// <summary>
        /// Label for calculated value 4
        /// </summary>
        private Label lbl4;
        /// <summary>
        /// Label for calculated value 5
        /// </summary>
        private Label lbl5;
        /// <summary>
        /// Label for calculated value 3
        /// </summary>
        private Label lbl3;
        /// <summary>
        /// Label for calculated value 2
        /// </summary>
        private Label lbl2;
        /// <summary>
        /// Label for calculated value 1
        /// </summary>
        private Label lbl1;
        /// <summary>
        /// Show to graph title
        /// </summary>
        private Label label19;
        /// <summary>
        /// Show to view title
        /// </summary>
        private Label label18;
        /// <summary>
        /// Time series calibration selection title
        /// </summary>
        private Label label17;
        /// <summary>
        /// Column title
        /// </summary>
        private Label label15;
        /// <summary>
        /// Column title
        /// </summary>
        private Label label14;
        /// <summary>
        /// Time step text
        /// </summary>
        private TextBox txtTimeStep;
        /// <summary>
        /// Daytime text
        /// </summary>
        private Label label12;
        /// <summary>
        /// End daytime body
        /// </summary>
        private TextBox txtEndTime;
        /// <summary>
        /// Daytime text
        /// </summary>
        private Label label11;
        /// <summary>
        /// Start time text
        /// </summary>
        private TextBox txtStartTime;
        /// <summary>
        /// Daytime text
        /// </summary>
        private Label label10;
        /// <summary>
        /// Button for simulated time to end
        /// </summary>
        private Button bttToEnd;
        /// <summary>
        /// Button for simulated time to next
        /// </summary>
        private Button bttToNext;
        /// <summary>
        /// Button for simulated time to previous
        /// </summary>
        private Button bttToBack;
        /// <summary>
        /// Button for simulated time back to start
        /// </summary>
        private Button bttToStart;
        /// <summary>
        /// Step time title
        /// </summary>
        private Label label9;
        /// <summary>
        /// Combo for simulated time steps
        /// </summary>
        private ComboBox cmbCurrentTime;
        /// <summary>
        /// Panel for node results
        /// </summary>
        private Panel pnNodes;
        /// <summary>
        /// Title on node from-end - head
        /// </summary>
        private Label label4;
        /// <summary>
        /// Head on node to end
        /// </summary>
        private FOG.Common.FogNumericControl nmToHead;
        /// <summary>
        /// Pressure on node to end
        /// </summary>
        private FOG.Common.FogNumericControl nmToPressure;
        /// <summary>
        /// Title on node from-end - pressure
        /// </summary>
        private Label label3;
        /// <summary>
        /// Head on node from end
        /// </summary>
        private FOG.Common.FogNumericControl nmFromHead;
        /// <summary>
        /// Title on node to-end - head
        /// </summary>
        private Label label1;
        /// <summary>
        /// Pressure on node from end
        /// </summary>
        private FOG.Common.FogNumericControl nmFromPressure;
        /// <summary>
        /// Title on node to-end - pressure
        /// </summary>
        private Label label2;
        /// <summary>
        /// Checkbox for node to head - show on graph
        /// </summary>
        private CheckBox chcNodeHeadShowGraph;
        /// <summary>
        /// Checkbox for node to head - show on view
        /// </summary>
        private CheckBox chcNodeHeadShowView;
        /// <summary>
        /// Checkbox for node to pressure - show on graph
        /// </summary>
        private CheckBox chcNodePressureShowGraph;
        /// <summary>
        /// Checkbox for node to pressure - show on view
        /// </summary>
        private CheckBox chcNodePressureShowView;
        #endregion
    }
}
