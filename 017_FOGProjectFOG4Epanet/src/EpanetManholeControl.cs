/*
 * Edits the properties of one manhole object or a group of them: most fields are bound to controls
 * by strategy objects, and the demand list, hydrant options and tank or reservoir conversion are
 * handled here. The constructor wires the bindings, configures the catchment combo, loads the
 * object through Init and builds the demand rows, in that order. Each demand row panel is built at
 * runtime and tied to its EpanetDemandNodeTableRow through Tag and SetControl, so the row handlers
 * can find their data and sibling controls. Editor start and stop events and time series changes
 * keep the enabled state and pattern lists current until Dispose unsubscribes.
 */
namespace FOG.Project.FOG4Epanet
{
    using FOG.Common;
    using FOG.Interfaces;
    using FOG.Project.Controls;
    using FOG.Project.FOG4Epanet.Catchment;
    using FOG.Project.FOG4Epanet.Catchment.DemandReference;
    using FOG.Project.FOG4Epanet.Properties;
    using FOG.Project.GUI;
    using FOG.Project.Objects;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using ApplicationContext = FOG.Common.ApplicationContext;



    /// <summary>
    /// Group editing (IsGroupEditing) and single-item editing (IsSingleItemEditing) take different
    /// paths throughout: per-object writes go to m_object, while group changes go through
    /// SetValueToGroupEditing or UpdateGroupParameter.
    /// </summary>
    internal sealed class EpanetManholeControl : FogObjectControl
    {

        /// <summary>
        /// Smallest horizontal gap, in pixels, that CalculateXPositionByLabel leaves between a
        /// runtime demand control and the control to its left.
        /// </summary>
        private const int MIN_CONTROL_GAP = 3;
        #region Class Data Members, Properties

        /// <summary>
        /// Owns the designer-created components; disposed in Dispose before the event handlers are
        /// detached.
        /// </summary>
        private IContainer components;
        private Button bttManholeIDFind;
        private TextBox txtManholeID;
        private Label label1;
        private TextBox txtComment;
        private Label label16;
        private FogNumericControl nmElevation;
        private Label label20;
        private FOGDomainControl cmbElevationStatus;
        private Label label21;
        private FogNumericControl nmSupplyLevel;
        private Label label22;
        private Label label23;
        private FOGDomainControl cmbDataOriginSource;
        private FogNumericControl nmBottomLevel;
        private FogNumericControl nmTopLevel;
        private FOGDomainControl cmbBottomStatus;
        private FOGDomainControl cmbTopStatus;
        private Label label24;
        private Label label25;
        private Label label26;
        private Label label27;

        private GroupBox grpManhole;
        private GroupBox grpWaterQuality;
        private FogNumericControl nmInitialSourceQuality;
        private Label label29;
        private FogNumericControl nmInitialQuality;
        private Label label28;
        private Label label30;
        private Button bttConvertToReservoir;
        private Button bttConvertToTank;
        private TabControl tbc;
        private TabPage tbpDemand;
        private TabPage tbpHydrant;
        private TabPage tbpResult;

        /// <summary>
        /// Holds the exact delegate added to the time series editor's OnChangeDatabase event, so
        /// that Dispose can remove that same instance.
        /// </summary>
        private FOG.Interfaces.DatasetChanged m_onChangeDatabaseEventHandler;
        /// <summary>
        /// Enables or disables the tank and reservoir conversion buttons and links according to
        /// whether the workspace is being edited.
        /// </summary>
        private EditModeOnlyControlsMediator m_editModeMediator;
        private FogNumericControl nmDemandFactor;
        private Label label32;
        private Label label31;
        private CheckBox chcDemandAllowed;
        private CheckBox chcLockDemandZone;
        private GroupBox grpDemandList;
        private FogNumericControl nmHydrantEmitterCoefficient;
        private Label label3;
        private FogNumericControl nmHydrantFireFlow;
        private Label label4;
        private Label label5;
        private ImageList imageList1;
        private Button bttHydrantPatternIDEdit;
        private FogNumericControl nmHydrantPipeRoughness;
        private Label label8;
        private FogNumericControl nmHydrantPipeDiameter;
        private Label label7;
        private FogNumericControl nmHydrantPipeLenght;
        private Label label6;
        private Button bttHydrantDelete;
        private Button bttHydrantCreate;
        private GroupBox grpHydrantAsPipeConnected;
        private GroupBox grpHydrantAsEmitter;
        private RadioButton rdHydrantAsEmitter;
        private RadioButton rdHydrantAsPipeConnected;
        private Panel pnHydrant;
        private LinkLabel lnkConvertToTank;
        private LinkLabel lnkConvertToReservoir;
        private Panel panel1;
        private RadioButton rdHydrantClosed;
        private RadioButton rdHydrantOpen;
        private Label label2;
        private TextBox txtHydrantComment;
        private FogNumericControl nmHydrantLossCoefficient;
        private Label label13;
        private CheckBox chcIsManhole;
        private FOGEpanetObjectResultControl pnResult;
        private FOGTableFieldControl cmbCatchmentID;

        private Label lblDemand;
        private Label lblDemandCoeff;
        private Label lblDemandPattern;
        private Label lblDemandType;
        private FlowLayoutPanel pnDemandList;
        private Button bttCreateDemand;
        private FOGTableFieldControl cmbHydrantPatternID;
        private FogNumericControl nmDemandZoneCoefficient;
        private Label label10;

        /// <summary>
        /// Gets the decimal precision of node demands
        /// </summary>
        private int DecimalPrecision
        {
            // Read on each call from the project settings, so a new demand amount box uses
            // whatever precision is current when its row panel is built.
            get { return ((IFOGEpanetProjectSettings)ObjectGroupFactory.Project.SettingsManager.ProjectSettings).NodeDemandPrecision; }
        }

        #endregion Class Data Members, Properties


        #region Instance Constructors

        /// <summary>
        /// Required for designer support
        /// </summary>
        public EpanetManholeControl()
            : base()
        {
            // Only builds the designer controls; the overload below adds data binding and needs an
            // object and a group factory.
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the EpanetManholeControl class
        /// </summary>
        public EpanetManholeControl(IFogObject fogObject, string groupName, IFogObjectGroupFactory objectGroupFactory)
            : this()
        {
            // Must run first: the binding strategies, the Structure lookups and ObjectGroupFactory
            // used below rely on the group factory and group name being set here.
            InitializeControlBindingToElement(objectGroupFactory, groupName);

            #region Binding to controls
            // Each strategy ties a property name and value type to one control, so loading and
            // saving these fields is handled by the base class rather than by code in this
            // control.
            AddControlStrategy(new FogDataControlStrategy(StructureConstants.Manholes.MANHOLE_ID, FogObjectPropertyType.ecfString, txtManholeID));
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Manholes.COMMENT, FogObjectPropertyType.ecfString, txtComment));
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Manholes.ELEVATION, FogObjectPropertyType.ecfDouble, nmElevation));
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Manholes.ELEVATION_STATUS, FogObjectPropertyType.ecfInt, cmbElevationStatus));
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Manholes.SUPPLY_LEVEL, FogObjectPropertyType.ecfDouble, nmSupplyLevel));
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Manholes.DATA_ORIGIN_SOURCE, FogObjectPropertyType.ecfInt, cmbDataOriginSource));
            AddControlStrategy(new FogDataControlStrategy(StructureConstants.Manholes.TOP_LEVEL, FogObjectPropertyType.ecfDouble, nmTopLevel));
            AddControlStrategy(new FogDataControlStrategy(StructureConstants.Manholes.TOP_STATUS, FogObjectPropertyType.ecfInt, cmbTopStatus));
            AddControlStrategy(new FogDataControlStrategy(StructureConstants.Manholes.BOTTOM_LEVEL, FogObjectPropertyType.ecfDouble, nmBottomLevel));
            AddControlStrategy(new FogDataControlStrategy(StructureConstants.Manholes.BOTTOM_STATUS, FogObjectPropertyType.ecfInt, cmbBottomStatus));
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Manholes.INITIAL_QUALITY, FogObjectPropertyType.ecfDouble, nmInitialQuality));
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Manholes.INITIAL_SOURCE_QUALITY, FogObjectPropertyType.ecfDouble, nmInitialSourceQuality));
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Manholes.DEMAND_ALLOWED, FogObjectPropertyType.ecfBoolean, chcDemandAllowed));
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Manholes.DEMAND_FACTOR, FogObjectPropertyType.ecfDouble, nmDemandFactor));
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Manholes.LOCK_DEMAND_ZONE, FogObjectPropertyType.ecfBoolean, chcLockDemandZone));
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Manholes.IS_MANHOLE, FogObjectPropertyType.ecfBoolean, chcIsManhole));

            // The hydrant fields use plain string names rather than structure constants; GetValue
            // and ApplyValueToControl below also match HydrantType and HydrantStatus by literal
            // string.
            AddControlStrategy(new FogDataControlStrategy("HydrantComment", FogObjectPropertyType.ecfString, txtHydrantComment));
            AddControlStrategy(new FogDataControlStrategy("HydrantEmitterCoeff", FogObjectPropertyType.ecfDouble, nmHydrantEmitterCoefficient));
            AddControlStrategy(new FogDataControlStrategy("HydrantFireFlow", FogObjectPropertyType.ecfDouble, nmHydrantFireFlow));
            // The hydrant pattern combo also gets a lookup source over the time series element,
            // with bttHydrantPatternIDEdit as its edit button.
            AddControlStrategy(new FogDataControlStrategy("HydrantPatternID", FogObjectPropertyType.ecfObject, cmbHydrantPatternID) { Lookup = new FogControlLookupSource(StructureConstants.TimeSeries.ELEMENT_NAME, bttHydrantPatternIDEdit) });
            AddControlStrategy(new FogDataControlStrategy("HydrantLossCoefficient", FogObjectPropertyType.ecfDouble, nmHydrantLossCoefficient));
            AddControlStrategy(new FogDataControlStrategy("HydrantPipeLenght", FogObjectPropertyType.ecfDouble, nmHydrantPipeLenght));
            AddControlStrategy(new FogDataControlStrategy("HydrantPipeDiameter", FogObjectPropertyType.ecfDouble, nmHydrantPipeDiameter));
            AddControlStrategy(new FogDataControlStrategy("HydrantPipeRoughness", FogObjectPropertyType.ecfDouble, nmHydrantPipeRoughness));

            // A find strategy rather than a data strategy: it ties the manhole ID to the find
            // button instead of to a value.
            AddControlStrategy(new FogFindControlStrategy(StructureConstants.Manholes.MANHOLE_ID, StructureConstants.Manholes.ELEMENT_NAME, bttManholeIDFind));
            #endregion /Binding to controls


            // The catchment combo lists catchment rows by ID and shows each row's demand zone
            // coefficient as its value, which is why nmDemandZoneCoefficient can be filled from
            // SelectedValue.
            IFogElement catchmentElement = ObjectGroupFactory.Project.Structure[StructureConstants.Catchments.ELEMENT_NAME];
            cmbCatchmentID.IDFieldIndex = catchmentElement.Fields.FindESRIIndex(StructureConstants.Catchments.CATCHMENT_ID);
            cmbCatchmentID.ValueFieldIndex = catchmentElement.Fields.FindESRIIndex(EpanetStructureConstants.Catchments.DEMAND_ZONE_COEFF);
            cmbCatchmentID.Table = ((IFogDataLayerSet)catchmentElement).ESRITable;
            // Seeds the coefficient box from the combo's current value before the object is
            // loaded; cmbCatchmentID_SelectedIndexChanged refreshes it on later selections.
            nmDemandZoneCoefficient.Value = cmbCatchmentID.SelectedValue;
            // Init loads the object's values into the bound controls, so the catchment combo is
            // given its table and field indexes before this call.
            Init(fogObject);
            // Sets the initial enabled state of the conversion and hydrant buttons and subscribes
            // to editor start and stop events.
            InitializeEditingStatusDependent();

            // In group editing, per-object items such as the ID, the find button, the demand list,
            // the hydrant tab and the result tab are switched off or removed, because they apply
            // to a single object.
            if (IsGroupEditing)
            {
                #region Turn off designated group controls

                txtManholeID.Enabled = false;
                chcDemandAllowed.Enabled = false;
                bttManholeIDFind.Enabled = false;
                grpDemandList.Enabled = false;
                tbc.TabPages.Remove(tbpHydrant);
                tbc.TabPages.Remove(tbpResult);
                #endregion /Turn off designated group controls
            }

            // All four level boxes share the project's network level precision, so they round to
            // the same number of decimals.
            nmBottomLevel.Precision = nmTopLevel.Precision = nmElevation.Precision = nmSupplyLevel.Precision = objectGroupFactory.Project.SettingsManager.ProjectSettings.NetworkLevelPrecision;
            // Runs after Init so m_object holds the edited object's demand rows; in group editing
            // it only clears the list.
            InitDemandControls();

            if (IsSingleItemEditing)
            {
                #region Show results if exist
                // The result panel is bound only in single-item editing, where fogObject is one
                // concrete object.
                pnResult.FOGObject = fogObject;

                ICalveNia project = base.m_object.Group.GroupFactory.Project;
                EpanetSimulationResults resultEntity = ((EpanetSimulation)(project.Structure.Simulation)).Results;
                int indexResultTab = tbc.TabPages.IndexOf(tbpResult);
                // The result tab is selected only if it is still in the tab control and the
                // simulation has a result set; otherwise the first tab stays selected.
                if ((indexResultTab > -1) && (resultEntity != null))
                {
                    tbc.SelectedIndex = indexResultTab;
                } 
                #endregion /Show results if exist
            }

            // A failure to reach the time series editor is shown as a message and leaves the
            // control working without pattern list refreshes.
            try
            {
                #region Retrieve change database events from FOGTimeSeriesEditor

                // Stored in a field before subscribing so Dispose can remove exactly this
                // delegate.
                m_onChangeDatabaseEventHandler = new DatasetChanged(OnTimeSeriesChanged);
                base.ObjectGroupFactory.Project.Structure.TimeSeriesSet.Editor.OnChangeDatabase += m_onChangeDatabaseEventHandler; 
                #endregion /Retrieve change database events from FOGTimeSeriesEditor
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        #endregion

        #region Control initialization

        /// <summary>
        /// Initializes the Relevant controls to handle the application context
        /// </summary>
        private void InitializeEditingStatusDependent()
        {
            // The mediator is given the four conversion controls and the editor events, then set
            // to the current workspace edit state, so conversion is only offered while editing.
            m_editModeMediator = new EditModeOnlyControlsMediator();
            m_editModeMediator.AddControl(this.bttConvertToTank);
            m_editModeMediator.AddControl(this.lnkConvertToTank);
            m_editModeMediator.AddControl(this.bttConvertToReservoir);
            m_editModeMediator.AddControl(this.lnkConvertToReservoir);

            try
            {
                IFogExtension extension = ObjectGroupFactory.Project.ConfigurationManager.Extension;
                ApplicationContext appContext = new ApplicationContext(extension.Application);
                IFogEditorEvents editorEvents = extension.Editor.EditorEvents;
                m_editModeMediator.Initialize(editorEvents);
                m_editModeMediator.SetEnabledState(appContext.IsWorkspaceInEditState(extension.ProjectRepository.CurrentProject.Structure.Workspace));
                // The hydrant buttons are set from the same edit state; later changes arrive
                // through OnStartEditing and OnStopEditing.
                CheckHydrantEditStatus(appContext.IsWorkspaceInEditState(extension.ProjectRepository.CurrentProject.Structure.Workspace));
                // These handlers are removed in Dispose with new delegates of the same method and
                // target, which C# delegate equality treats as the same handler.
                editorEvents.OnStartEditing += new IFOGEditorEvents_OnStartEditingEventHandler(OnStartEditing);
                editorEvents.OnStopEditing += new IFOGEditorEvents_OnStopEditingEventHandler(OnStopEditing);
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        /// <summary>
        /// Retrieves the timeseries change event notification
        /// </summary>
        /// <param name="type">Event type.</param>
        /// <param name="guid">Modified item identifier.</param>
        private void OnTimeSeriesChanged(short type, string guid)
        {
            // Change types outside TypeEpanetTimeSeries are ignored; only Pattern changes lead to
            // a refresh.
            if (!Enum.IsDefined(typeof(TypeEpanetTimeSeries), type))
            {
                return;
            }

            if (type == (short)TypeEpanetTimeSeries.Pattern)
            {
                // The hydrant pattern list is refreshed even when no object is loaded; the demand
                // row combos need m_object and its rows.
                cmbHydrantPatternID.FillValues();

                if (m_object == null)
                {
                    return;
                }

                IList<EpanetDemandNodeTableRow> demandRows = ((EpanetManholeObject)m_object).DemandNodeTableRows;
                if (demandRows == null)
                {
                    return;
                }
                // Rows merged into another row by InitDemandControls never got controls, so their
                // GetControl result is null and they are skipped.
                foreach (EpanetDemandNodeTableRow demandRow in demandRows)
                {
                    Control comboBoxPatternID = demandRow.GetControl("cmbPatternID");
                    if (comboBoxPatternID != null)
                    {
                        ((FOGTableFieldControl)comboBoxPatternID).FillValues();
                    }
                }
            }
        }

        /// <summary>
        /// Initialize demand controls
        /// </summary>
        public void InitDemandControls()
        {
            try
            {
                // Clearing also removes bttCreateDemand; it is added back at the end so it always
                // sits after the last demand panel in the flow layout.
                pnDemandList.Controls.Clear();
                if (IsGroupEditing)
                {
                    return;
                }
                // The first pass merges rows that have both a consumer ID and a demand type: rows
                // are keyed by type, then by pattern ID, and the first row for each key collects
                // the others.
                IList<EpanetDemandNodeTableRow> demandRows = ((EpanetManholeObject)m_object).DemandNodeTableRows;
                Dictionary<string, Dictionary<string, EpanetDemandNodeTableRow>> demandNodes = new Dictionary<string, Dictionary<string, EpanetDemandNodeTableRow>>();
                Dictionary<string, EpanetDemandNodeTableRow> demandPatterns;
                EpanetDemandNodeTableRow groupedDemandRow;
                foreach (EpanetDemandNodeTableRow demandRow in demandRows)
                {
                    // Rows without a consumer ID or without a demand type are never merged; rows
                    // without a consumer ID are shown one by one in the second pass.
                    if (!string.IsNullOrEmpty(demandRow.ConsumerID) && !string.IsNullOrEmpty(demandRow.DemandNodeType))
                    {
                        if (!demandNodes.TryGetValue(demandRow.DemandNodeType, out demandPatterns))
                        {
                            demandNodes[demandRow.DemandNodeType] = demandPatterns = new Dictionary<string, EpanetDemandNodeTableRow>();
                        }

                        // A null pattern becomes an empty string so it can be a dictionary key;
                        // rows with no pattern and the same type are therefore merged together.
                        if (demandRow.PatternID == null)
                        {
                            demandRow.PatternID = string.Empty;
                        }

                        if (!demandPatterns.ContainsKey(demandRow.PatternID))
                        {
                            demandPatterns.Add(demandRow.PatternID, demandRow);
                        }
                        else
                        {
                            groupedDemandRow = demandPatterns[demandRow.PatternID];
                            groupedDemandRow.Demand = Convert.ToDouble(demandPatterns[demandRow.PatternID].Demand) + Convert.ToDouble(demandRow.Demand);
                            if (!groupedDemandRow.IsGrouped)
                            {
                                groupedDemandRow.IsGrouped = true;
                            }
                            // Marks the row as folded into another so the second pass skips it and
                            // OnDeleteDemandClick can find it when the merged row is deleted.
                            demandRow.IsUsed = false;
                        }
                    }
                }

                Dictionary<string, EpanetDemandNodeTableRow> groupedDemandNodeType;
                EpanetDemandNodeTableRow groupedDemandPattern;
                // The second pass keeps the original row order: the merged row is shown at the
                // place of the first row still marked IsUsed for its type and pattern.
                foreach (EpanetDemandNodeTableRow demandRow in demandRows)
                {
                    if (string.IsNullOrEmpty(demandRow.ConsumerID))
                    {
                        AddDemandControl(demandRow);
                    }
                    else
                    {
                        // The lookup through both dictionaries yields the head row for this type
                        // and pattern, which holds the summed demand.
                        if (demandRow.IsUsed && !string.IsNullOrEmpty(demandRow.DemandNodeType) && demandNodes.TryGetValue(demandRow.DemandNodeType, out groupedDemandNodeType) && groupedDemandNodeType.TryGetValue(demandRow.PatternID, out groupedDemandPattern))
                        {
                            AddDemandControl(groupedDemandPattern);
                        }
                    }
                }
                // Only the lookup dictionaries are cleared; the rows keep the merged demand, the
                // IsGrouped flag and the IsUsed markings.
                demandNodes.Clear();

                pnDemandList.Controls.Add(bttCreateDemand);
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        /// <summary>
        /// Add the demand panel on UI
        /// </summary>
        /// <param name="demandRow">The demand row.</param>
        private void AddDemandControl(EpanetDemandNodeTableRow demandRow)
        {
            try
            {
                // A null row adds nothing, so bttCreateDemand_Click can pass the result of
                // AddDemandTableRow straight in.
                if (demandRow == null)
                {
                    return;
                }

                // Layout is suspended on both the list and the new panel while the child controls
                // are added, then resumed once the panel is complete.
                pnDemandList.SuspendLayout();

                Panel pnDemand = new Panel();
                // The panel is registered on the row so OnDeleteDemandClick can find and remove it
                // later.
                demandRow.SetControl("pnDemand", pnDemand);
                pnDemand.Tag = demandRow;
                pnDemand.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                pnDemand.Location = new Point(0, 0);
                // The panel is 30 pixels narrower than the list, with a fixed height of 22.
                pnDemand.Size = new Size(pnDemandList.Width - 30, 22);
                pnDemand.SuspendLayout();
                // ImageIndex 2 is the image keyed delete.png in imageList1; the edit buttons below
                // use index 1, keyed edit.png.
                Button bttDelDemand = new Button() { Location = new Point(0, 0), Size = new Size(21, 21), Text = "", ImageList = imageList1, ImageIndex = 2, UseVisualStyleBackColor = true };
                #region Controls
                IFogElement demandTypeElement = m_object.Structure[EpanetStructureConstants.DemandTypes.ELEMENT_NAME];
                // The demand group starts at 2 and keeps that value when the row has no demand
                // type, when no matching demand type row exists or when the lookup throws, because
                // the catch is empty.
                short groupDemandType = 2;
                if (demandRow.DemandNodeType != null)
                {
                    try
                    {
                        // Looks up the demand type row whose ID equals the row's type and whose
                        // group is not null; the type is escaped with EscapeSqlLiteral because it
                        // is put inside a quoted SQL literal.
                        ESRI.ArcGIS.Geodatabase.IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(demandTypeElement, true, false, EpanetStructureConstants.DemandTypes.DEMAND_TYPE_ID, EpanetStructureConstants.DemandTypes.DEMAND_GROUP), String.Format("({0} IS NOT NULL) AND ({1}='{2}')", demandTypeElement.Fields.FindESRIName(EpanetStructureConstants.DemandTypes.DEMAND_GROUP), demandTypeElement.Fields.FindESRIName(EpanetStructureConstants.DemandTypes.DEMAND_TYPE_ID), EscapeSqlLiteral(demandRow.DemandNodeType)));
                        using (FOGCursor gCursor = FOGCursor.MakeSearchCursor(demandTypeElement.ESRITable, queryFilter, true))
                        {
                            if (gCursor.GetNext())
                            {
                                groupDemandType = (short)GdbUtils.GetRowValue(gCursor.CurrentRow, demandTypeElement.Fields.FindESRIIndex(EpanetStructureConstants.DemandTypes.DEMAND_GROUP));
                            }
                        }
                        // The query filter is released explicitly after the cursor's using block
                        // has ended.
                        CommonUtils.ReleaseComObject(queryFilter);
                    }
                    catch (Exception)
                    {
                    }
                }

                FOGTableFieldControl demandTypeControl = new FOGTableFieldControl() { Size = new Size(125, 21) };
                // Each runtime control is centred under its column header label in grpDemandList,
                // but never placed closer than MIN_CONTROL_GAP to the control on its left.
                demandTypeControl.Location = new Point(CalculateXPositionByLabel(demandTypeControl, lblDemandType, bttDelDemand, pnDemand), 0);
                demandTypeControl.CanNullValue = false;
                demandTypeControl.ValueFieldIndex = demandTypeElement.Fields.FindESRIIndex(EpanetStructureConstants.DemandTypes.DEMAND_TYPE_ID);
                demandTypeControl.IDFieldIndex = demandTypeElement.Fields.FindESRIIndex(EpanetStructureConstants.DemandTypes.DEMAND_TYPE_ID);
                // The type combo lists only demand types in the same group as the row's current
                // type, and it can be changed only when that group is 2.
                demandTypeControl.AddSimpleFilter(demandTypeElement.Fields.FindESRIIndex(EpanetStructureConstants.DemandTypes.DEMAND_GROUP), groupDemandType);
                demandTypeControl.Table = ((IFogDataLayerSet)demandTypeElement).ESRITable;
                demandTypeControl.Enabled = (groupDemandType == 2);

                // The edit button is placed one pixel right of the combo, so the next column is
                // measured from the button's right edge.
                Button bttDemandType = new Button() { Location = new Point(demandTypeControl.Left + demandTypeControl.Width + 1, 0), Size = new Size(21, 21), ImageList = imageList1, ImageIndex = 1, UseVisualStyleBackColor = true };

                IFogElement timeSeriesElement = m_object.Structure[StructureConstants.TimeSeries.ELEMENT_NAME];
                FOGTableFieldControl comboBoxPatternID = new FOGTableFieldControl() { Size = new Size(125, 21) };
                comboBoxPatternID.Location = new Point(CalculateXPositionByLabel(comboBoxPatternID, lblDemandPattern, bttDemandType, pnDemand), 0);
                comboBoxPatternID.CanNullValue = true;
                comboBoxPatternID.ValueFieldIndex = timeSeriesElement.Fields.FindESRIIndex(StructureConstants.TimeSeries.TIME_SERIES_ID);
                comboBoxPatternID.IDFieldIndex = timeSeriesElement.Fields.FindESRIIndex(StructureConstants.TimeSeries.TIME_SERIES_ID);
                // The pattern combo lists only time series of the Pattern type; CanNullValue
                // allows a row with no pattern.
                comboBoxPatternID.AddSimpleFilter(timeSeriesElement.Fields.FindESRIIndex(StructureConstants.TimeSeries.TYPE), (short)TypeEpanetTimeSeries.Pattern);
                comboBoxPatternID.Table = timeSeriesElement.ESRITable;

                Button bttPatternID = new Button() { Location = new Point(comboBoxPatternID.Left + comboBoxPatternID.Width + 1, 0), Size = new Size(21, 21), ImageList = imageList1, ImageIndex = 1, UseVisualStyleBackColor = true };

                FogNumericControl nmDemandCoefficients = new FogNumericControl() { Size = new Size(55, 20) };
                nmDemandCoefficients.Location = new Point(CalculateXPositionByLabel(nmDemandCoefficients, lblDemandCoeff, bttPatternID, pnDemand), 0);
                nmDemandCoefficients.DataType = FogNumericControl.NumericType.ecfDouble;
                // The coefficient box is always read-only; OnDemandNodeTypeChanged fills it from
                // the demand zone table.
                nmDemandCoefficients.ReadOnly = true;

                FogNumericControl nmDemandAmount = new FogNumericControl() { Size = new Size(55, 20) };
                nmDemandAmount.Location = new Point(CalculateXPositionByLabel(nmDemandAmount, lblDemand, nmDemandCoefficients, pnDemand), 0);
                nmDemandAmount.DataType = FogNumericControl.NumericType.ecfDouble;
                nmDemandAmount.Precision = DecimalPrecision;


                // The named controls let the handlers reach sibling controls through the row, for
                // example OnPatternIDClick reading cmbPatternID from the pattern button's row.
                demandRow.SetControl("bttDeleteDemand", bttDelDemand);
                demandRow.SetControl("cmbDemandNodeType", demandTypeControl);
                demandRow.SetControl("bttDemandNodeType", bttDemandType);
                demandRow.SetControl("cmbPatternID", comboBoxPatternID);
                demandRow.SetControl("bttPatternID", bttPatternID);
                demandRow.SetControl("nmDemandCoefficient", nmDemandCoefficients);
                demandRow.SetControl("nmDemand", nmDemandAmount);

                // Each control's Tag holds the row, which is how a shared handler finds the row
                // behind the control that raised the event.
                bttDelDemand.Tag = demandRow;
                demandTypeControl.Tag = demandRow;
                bttDemandType.Tag = demandRow;
                comboBoxPatternID.Tag = demandRow;
                bttPatternID.Tag = demandRow;
                nmDemandCoefficients.Tag = demandRow;
                nmDemandAmount.Tag = demandRow;

                // Values are set before the handlers below are attached, so loading the row does
                // not run the change handlers or mark the row as changed.
                demandTypeControl.SelectedValue = demandRow.DemandNodeType;
                comboBoxPatternID.SelectedValue = demandRow.PatternID;
                nmDemandCoefficients.Value = demandRow.DemandCoefficient;
                nmDemandAmount.Value = demandRow.Demand;

                bttDelDemand.Click += OnDeleteDemandClick;
                demandTypeControl.SelectedIndexChanged += OnDemandNodeTypeChanged;
                bttDemandType.Click += OnDemandNodeTypeClick;
                comboBoxPatternID.SelectedIndexChanged += OnPatternIDChanged;
                bttPatternID.Click += OnPatternIDClick;
                nmDemandCoefficients.TextChanged += OnDemandCoefficientChanged;
                nmDemandAmount.TextChanged += OnDemandChanged;

                #endregion /Controls

                pnDemand.Controls.Add(bttDelDemand);
                pnDemand.Controls.Add(demandTypeControl);
                pnDemand.Controls.Add(bttDemandType);
                pnDemand.Controls.Add(comboBoxPatternID);
                pnDemand.Controls.Add(bttPatternID);
                pnDemand.Controls.Add(nmDemandCoefficients);
                pnDemand.Controls.Add(nmDemandAmount);
                pnDemand.ResumeLayout(false);
                pnDemand.PerformLayout();

                pnDemandList.Controls.Add(pnDemand);
                pnDemandList.ResumeLayout(false);
                pnDemandList.PerformLayout();
                // Called by hand to set the pattern and amount enabled states and the coefficient;
                // it also writes the type back and sets Changed, so Changed is reset on the next
                // line.
                OnDemandNodeTypeChanged(demandTypeControl, EventArgs.Empty);
                // After building, the row counts as unchanged; only later user edits mark it
                // changed.
                demandRow.Changed = false;
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        /// <summary>
        /// Occurs when [start editing].
        /// </summary>
        private void OnStartEditing()
        {
            // Only the hydrant buttons are refreshed here; the mediator was given the editor
            // events in InitializeEditingStatusDependent.
            CheckHydrantEditStatus(true);
        }

        /// <summary>
        /// Occurs when [stop editing].
        /// </summary>
        /// <param name="save">if set to <c>true</c> [save].</param>
        private void OnStopEditing(bool save)
        {
            CheckHydrantEditStatus(false);
        }

        /// <summary>
        /// Checks the edit status.
        /// </summary>
        private void CheckEditStatus()
        {
            try
            {
                // Reads the current edit state through the object's own group factory and
                // refreshes the hydrant buttons; used after a hydrant is created or deleted.
                IFogExtension extension = m_object.Group.GroupFactory.Project.ConfigurationManager.Extension;
                ApplicationContext appContext = new ApplicationContext(extension.Application);
                CheckHydrantEditStatus(appContext.IsWorkspaceInEditState(extension.ProjectRepository.CurrentProject.Structure.Workspace));
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        /// <summary>
        /// Checks the edit status.
        /// </summary>
        /// <param name="edit">if set to <c>true</c> [edit].</param>
        private void CheckHydrantEditStatus(bool edit)
        {
            try
            {
                // hasHydrants is false in group editing regardless of the data, so the hydrant
                // panel stays disabled there.
                bool hasHydrants = IsSingleItemEditing && EpanetManholeObject.GetAssociatedHydrants(m_object).Count > 0;
                pnHydrant.Enabled = hasHydrants;
                // Example: single-item editing, workspace in edit, no hydrant gives Create on,
                // Delete off and a disabled panel; once a hydrant exists, Create turns off and
                // Delete turns on.
                bttHydrantCreate.Enabled = IsSingleItemEditing && edit && !hasHydrants;
                bttHydrantDelete.Enabled = edit && hasHydrants;
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        #endregion /Control initialization.

        #region User Interface Event Handlers

        /// <summary>
        /// Occurs when [change].
        /// </summary>
        private void rdHydrantAsEmitter_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (IsSingleItemEditing)
                {
                    // The emitter group is usable only while its radio is both checked and
                    // enabled; rdHydrantClosed_CheckedChanged disables the radio when the hydrant
                    // is not open.
                    grpHydrantAsEmitter.Enabled = rdHydrantAsEmitter.Checked && rdHydrantAsEmitter.Enabled;
                    // Writes the type computed by GetValue back to the object at once, instead of
                    // waiting for a save through a binding strategy.
                    m_object.SetValue("HydrantType", GetValue("HydrantType"));
                }
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        /// <summary>
        /// Occurs when [change].
        /// </summary>
        private void rdHydrantAsPipeConnected_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (IsSingleItemEditing)
                {
                    // Mirrors the emitter handler for the pipe-connected option and its group.
                    grpHydrantAsPipeConnected.Enabled = rdHydrantAsPipeConnected.Checked && rdHydrantAsPipeConnected.Enabled;

                    m_object.SetValue("HydrantType", GetValue("HydrantType"));
                }
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        /// <summary>
        /// Occurs when [change].
        /// </summary>
        private void rdHydrantOpen_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (IsSingleItemEditing)
                {
                    // Writes the open state from GetValue: true, false, or null when neither radio
                    // is checked and enabled.
                    m_object.SetValue("HydrantStatus", GetValue("HydrantStatus"));
                }
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        /// <summary>
        /// Occurs when [change].
        /// </summary>
        private void rdHydrantClosed_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (IsSingleItemEditing)
                {
                    m_object.SetValue("HydrantStatus", GetValue("HydrantStatus"));
                }

                // Runs in both editing modes: the emitter option is usable only while the hydrant
                // is open, so closing it also makes GetValue stop reporting the emitter type.
                grpHydrantAsEmitter.Enabled = rdHydrantAsEmitter.Enabled = rdHydrantOpen.Checked;
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        /// <summary>
        /// Performs the additional work required for the GetValue operation.
        /// </summary>
        /// <param name="sName">The name of the object's property being queried.</param>
        /// <returns>Returns null if the sName parameter doesn't match any of the internally used properties; otherwise the appropriate value.</returns>
        public override Object GetValue(String sName)
        {
            try
            {
                // HydrantType and HydrantStatus have no binding strategy and are read from the
                // radio buttons; a checked radio counts only while it is enabled.
                if (sName == "HydrantType")
                {
                    if (rdHydrantAsEmitter.Checked && rdHydrantAsEmitter.Enabled)
                    {
                        // 1 stands for the emitter option and 2 for the pipe-connected option,
                        // matching the values ApplyValueToControl expects.
                        return (short)1;
                    }
                    else if (rdHydrantAsPipeConnected.Checked && rdHydrantAsPipeConnected.Enabled)
                    {
                        return (short)2;
                    }
                    // Neither radio checked and enabled gives null, not a default type.
                    return null;
                }
                else if (sName == "HydrantStatus")
                {
                    if (rdHydrantOpen.Checked && rdHydrantOpen.Enabled)
                    {
                        return true;
                    }
                    else if (rdHydrantClosed.Checked && rdHydrantClosed.Enabled)
                    {
                        return false;
                    }
                    return null;
                }
                else if (sName == EpanetStructureConstants.Manholes.CATCHMENT_ID)
                {
                    // The catchment is read as the ID of the selected catchment row, not as the
                    // combo's displayed value, which is the zone coefficient.
                    return cmbCatchmentID.SelectedID;
                }
            }
            catch (Exception exc)
            {
                CommonUtils.ShowErrorMessage(this, exc.ToString());
            }
            // Names not handled above, and handled names whose read throws, are answered by the
            // base class.
            return base.GetValue(sName);
        }

        /// <summary>
        /// Transfers data from an object to the control.
        /// </summary>
        /// <param name="sName">The name of the object to query.</param>
        /// <param name="value">The value to be set.</param>
        /// <remarks>This method was developed to allow the object-to-control association to be strategy pattern rather than a rigid one-to-one relationship.</remarks>
        public override void ApplyValueToControl(string sName, object value)
        {
            try
            {
                // For HydrantType the value must be null or a boxed short; 1 checks the emitter
                // radio, 2 the pipe-connected radio, and other numbers leave both radios as they
                // are.
                if (sName == "HydrantType")
                {
                    if (CommonUtils.IsNull(value))
                    {
                        rdHydrantAsEmitter.Checked = false;
                        rdHydrantAsPipeConnected.Checked = false;
                    }
                    else if ((short)value == 1)
                    {
                        rdHydrantAsEmitter.Checked = true;
                        rdHydrantAsPipeConnected.Checked = false;
                    }
                    else if ((short)value == 2)
                    {
                        rdHydrantAsEmitter.Checked = false;
                        rdHydrantAsPipeConnected.Checked = true;
                    }
                    // The hydrant names return early, so the base class never sees them.
                    return;
                }
                else if (sName == "HydrantStatus")
                {
                    if (CommonUtils.IsNull(value))
                    {
                        rdHydrantOpen.Checked = false;
                        rdHydrantClosed.Checked = false;
                    }
                    else if (Convert.ToBoolean(value))
                    {
                        rdHydrantOpen.Checked = true;
                        rdHydrantClosed.Checked = false;
                    }
                    else if (!Convert.ToBoolean(value))
                    {
                        rdHydrantOpen.Checked = false;
                        rdHydrantClosed.Checked = true;
                    }
                    return;
                }
                else if (sName == EpanetStructureConstants.Manholes.CATCHMENT_ID)
                {
                    // Unlike the hydrant names, the catchment ID also falls through to the base
                    // class after the combo is set.
                    cmbCatchmentID.SelectedID = (string)value;
                }
            }
            catch (Exception exc)
            {
                CommonUtils.ShowErrorMessage(this, exc.ToString());
            }
            base.ApplyValueToControl(sName, value);
        }

        private void bttHydrantCreate_Click(object sender, EventArgs e)
        {
            try
            {
                if (IsSingleItemEditing)
                {
                    // The panel is enabled before the hydrant is created, so its controls are
                    // usable once the object has a hydrant.
                    pnHydrant.Enabled = true;
                    ((EpanetManholeObject)m_object).CreateHydrant();
                    // Refreshing the edit status turns Create off and Delete on now that a hydrant
                    // exists.
                    CheckEditStatus();
                    // Called by hand to align the emitter option's enabled state with the open
                    // radio for the new hydrant.
                    rdHydrantClosed_CheckedChanged(rdHydrantClosed, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        private void bttHydrantDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // Every hydrant associated with the manhole is deleted through its own group; the
                // hydrant fields are cleared for each one deleted.
                IList<IFogObject> filteredObjs = EpanetManholeObject.GetAssociatedHydrants(m_object);
                foreach (IFogObject fogObj in filteredObjs)
                {
                    fogObj.Group.DeleteObject(fogObj);
                    txtHydrantComment.Text = "";
                    // Unchecking a radio that was checked raises its CheckedChanged handler, which
                    // in single-item editing writes the null type or status back to the object.
                    rdHydrantOpen.Checked = false;
                    rdHydrantClosed.Checked = false;
                    rdHydrantAsEmitter.Checked = false;
                    rdHydrantAsPipeConnected.Checked = false;
                    nmHydrantEmitterCoefficient.Value = null;
                    nmHydrantFireFlow.Value = null;
                    nmHydrantLossCoefficient.Value = null;
                    nmHydrantPipeLenght.Value = null;
                    nmHydrantPipeDiameter.Value = null;
                    nmHydrantPipeRoughness.Value = null;
                }
                // Refreshes the buttons so Create becomes available again and the panel is
                // disabled.
                CheckEditStatus();
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        private void bttConvertToTank_Click(object sender, EventArgs e)
        {
            // The button and the link share one conversion routine.
            ConvertToTank();
        }

        private void lnkConvertToTank_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ConvertToTank();
        }

        private void ConvertToTank()
        {
            try
            {
                // A single object is converted at once; in group editing only the target type is
                // recorded in the group parameters, and the user is told the items will be
                // converted to the tank layer.
                if (IsSingleItemEditing)
                {
                    ((EpanetManholeObject)m_object).ConvertTo(EpanetStructureConstants.Tanks.ELEMENT_NAME);
                }
                else
                {
                    // The lambda receives the group edit parameters and sets the conversion target
                    // to Tank.
                    UpdateGroupParameter(p =>
                    {
                        ((IEpanetGroupEditedObjectParameters)p).ConvertToPointStructureType = EpanetManholeStructureType.Tank;
                    });
                    CommonUtils.ShowInfoMessage(this, String.Format(Resources.ITEMS_CONVERTION_WARNING_TEMPLATE, Structure[EpanetStructureConstants.Tanks.ELEMENT_NAME].LayerName));
                }
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        private void bttConvertToReservoir_Click(object sender, EventArgs e)
        {
            ConvertToReservoir();
        }

        private void lnkConvertToReservoir_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ConvertToReservoir();
        }

        private void ConvertToReservoir()
        {
            try
            {
                // Same flow as ConvertToTank, with the reservoir element and structure type as the
                // target.
                if (IsSingleItemEditing)
                {
                    ((EpanetManholeObject)m_object).ConvertTo(StructureConstants.Reservoirs.ELEMENT_NAME);
                }
                else
                {
                    UpdateGroupParameter(p =>
                    {
                        ((IEpanetGroupEditedObjectParameters)p).ConvertToPointStructureType = (EpanetManholeStructureType)(Int16)EpanetManholeStructureType.Reservoir;
                    });
                    CommonUtils.ShowInfoMessage(this, String.Format(Resources.ITEMS_CONVERTION_WARNING_TEMPLATE, Structure[StructureConstants.Reservoirs.ELEMENT_NAME].LayerName));
                }
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        /// <summary>
        /// Handles the CheckedChanged event of the chcIsManhole control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void chcIsManhole_CheckedChanged(object sender, EventArgs e)
        {
            // The manhole level group is usable only while the object is marked as a manhole.
            grpManhole.Enabled = chcIsManhole.Checked;
            if (!chcIsManhole.Checked)
            {
                // Unchecking copies the elevation into the top level and writes it at once:
                // through the top level binding in single-item editing, or as a group value
                // otherwise.
                nmTopLevel.Value = nmElevation.Value;
                if (IsSingleItemEditing)
                {
                    UpdateObjectValueByControl(StructureConstants.Manholes.TOP_LEVEL);
                }
                else
                {
                    SetValueToGroupEditing(StructureConstants.Manholes.TOP_LEVEL, GetValue(StructureConstants.Manholes.TOP_LEVEL));
                }
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the cmbCatchmentID control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cmbCatchmentID_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The value is the selected catchment row's ID, from the GetValue override.
                object value = GetValue(EpanetStructureConstants.Manholes.CATCHMENT_ID);
                // The catchment is written at once rather than on save: to the object in
                // single-item editing, or to every edited object through the group values.
                if (IsSingleItemEditing)
                {
                    m_object.SetValue(EpanetStructureConstants.Manholes.CATCHMENT_ID, value);
                }
                else
                {
                    SetValueToGroupEditing(EpanetStructureConstants.Manholes.CATCHMENT_ID, value);
                }
                // Refreshes the read-only zone coefficient from the combo's value field, the
                // catchment's demand zone coefficient.
                nmDemandZoneCoefficient.Value = cmbCatchmentID.SelectedValue;
            }
            catch (Exception exc)
            {
                CommonUtils.ShowErrorMessage(this, exc.ToString());
            }
        }

        private void chcDemandAllowed_CheckedChanged(object sender, EventArgs e)
        {
            // Without demand allowed, the demand factor is read-only and the demand list is
            // hidden; the bound values themselves are left as they are.
            nmDemandFactor.ReadOnly = !chcDemandAllowed.Checked;
            grpDemandList.Visible = chcDemandAllowed.Checked;
        }

        #endregion


        #region Demand Event Handler

        private void bttCreateDemand_Click(object sender, EventArgs e)
        {
            try
            {
                // Removing and re-adding the create button keeps it after the new panel in the
                // flow layout, and the scroll brings it into view.
                pnDemandList.Controls.Remove(bttCreateDemand);
                // AddDemandTableRow creates the row in the object's list; AddDemandControl builds
                // its panel.
                AddDemandControl(((EpanetManholeObject)m_object).AddDemandTableRow());
                pnDemandList.Controls.Add(bttCreateDemand);
                pnDemandList.ScrollControlIntoView(bttCreateDemand);
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        private void OnDeleteDemandClick(object sender, EventArgs e)
        {
            try
            {
                Button bttDeleteDemand = (Button)sender;
                EpanetDemandNodeTableRow demand = (EpanetDemandNodeTableRow)bttDeleteDemand.Tag;
                // An OID of -1 is a row that exists only in the object's list, so it is removed
                // from that list; stored rows are only flagged Deleted.
                if (demand.OID == -1)
                {
                    ((EpanetManholeObject)m_object).DeleteDemandTableRow(demand);
                }
                else
                {
                    // A merged row stands for rows folded into it by InitDemandControls; those
                    // hidden rows, matched by pattern and type with IsUsed false, are flagged
                    // Deleted along with it.
                    if (demand.IsGrouped)
                    {
                        string patternID = demand.PatternID;
                        string nodeType = demand.DemandNodeType;
                        IList<EpanetDemandNodeTableRow> demandRows = ((EpanetManholeObject)m_object).DemandNodeTableRows;
                        if (demandRows != null)
                        {
                            foreach (var d in demandRows)
                            {
                                if (d != demand && !d.IsUsed && d.PatternID == patternID && d.DemandNodeType == nodeType)
                                {
                                    d.Deleted = true;
                                }
                            }
                        }
                    }
                    demand.Deleted = true;
                }

                // The panel is found through the row; disposing the panel also disposes the row
                // controls it contains.
                Control pnDemand = demand.Controls["pnDemand"];
                pnDemandList.Controls.Remove(pnDemand);
                pnDemand.Dispose();
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        private void OnDemandNodeTypeChanged(object sender, EventArgs e)
        {
            try
            {
                FOGTableFieldControl comboBoxDemandTypes = (FOGTableFieldControl)sender;
                EpanetDemandNodeTableRow demand = (EpanetDemandNodeTableRow)comboBoxDemandTypes.Tag;

                // The selected type is written to the row even when it is null; the lookups below
                // run only for a non-null type.
                demand.DemandNodeType = (string)comboBoxDemandTypes.SelectedValue;
                demand.Changed = true;

                if (demand.DemandNodeType != null)
                {
                    IFogElement demandTypeElement = m_object.Structure[EpanetStructureConstants.DemandTypes.ELEMENT_NAME];
                    // Here the group starts at 0, so a type with no row in the demand type table
                    // leaves the pattern combo disabled and the amount read-only.
                    short groupDemandType = 0;
                    ESRI.ArcGIS.Geodatabase.IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(String.Empty, String.Format("({0} IS NOT NULL) AND ({1}='{2}')", demandTypeElement.Fields.FindESRIName(EpanetStructureConstants.DemandTypes.DEMAND_GROUP), demandTypeElement.Fields.FindESRIName(EpanetStructureConstants.DemandTypes.DEMAND_TYPE_ID), EscapeSqlLiteral(demand.DemandNodeType)));
                    using (FOGCursor gCursor = FOGCursor.MakeSearchCursor(demandTypeElement.ESRITable, queryFilter, true))
                    {
                        if (gCursor.GetNext())
                        {
                            groupDemandType = (short)GdbUtils.GetRowValue(gCursor.CurrentRow, demandTypeElement.Fields.FindESRIIndex(EpanetStructureConstants.DemandTypes.DEMAND_GROUP));
                        }
                    }
                    CommonUtils.ReleaseComObject(queryFilter);

                    // Only group 2 lets the user pick a pattern and enter an amount; the
                    // coefficient is always read-only.
                    demand.Controls["cmbPatternID"].Enabled = (groupDemandType == 2);

                    ((FogNumericControl)demand.Controls["nmDemandCoefficient"]).ReadOnly = true;
                    ((FogNumericControl)demand.Controls["nmDemand"]).ReadOnly = groupDemandType != 2;

                    IFogElement demandZoneElement = m_object.Structure[EpanetStructureConstants.DemandZoneTable.ELEMENT_NAME];
                    // The coefficient is looked up in the demand zone table by the row's type and
                    // the manhole's catchment ID; both values are escaped for the quoted literals.
                    queryFilter = GdbUtils.CreateQueryFilter(String.Empty, String.Format("({0}='{1}') AND ({2}='{3}')", demandZoneElement.Fields.FindESRIName(EpanetStructureConstants.DemandZoneTable.DEMAND_TYPE), EscapeSqlLiteral(demand.DemandNodeType), demandZoneElement.Fields.FindESRIName(EpanetStructureConstants.DemandZoneTable.DEMAND_ZONE_ID), EscapeSqlLiteral(m_object.GetValue(EpanetStructureConstants.Manholes.CATCHMENT_ID))));
                    // With no matching zone row the coefficient becomes 1.0. Example: type A in
                    // catchment C1 with a zone row coefficient of 0.8 shows 0.8; type A in a
                    // catchment with no row shows 1.0.
                    using (FOGCursor gCursor = FOGCursor.MakeSearchCursor(demandZoneElement.ESRITable, queryFilter, true))
                    {
                        ((FogNumericControl)demand.Controls["nmDemandCoefficient"]).Value = gCursor.GetNext() ? GdbUtils.GetRowValue(gCursor.CurrentRow, demandZoneElement.Fields.FindESRIIndex(EpanetStructureConstants.DemandZoneTable.DEMAND_COEFF)) : 1.0;
                    }
                    CommonUtils.ReleaseComObject(queryFilter);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        /// <summary>
        /// Opens the demand type editor, then refreshes every row's type list so edits made there
        /// show up at once.
        /// </summary>
        private void OnDemandNodeTypeClick(object sender, EventArgs e)
        {
            ((EpanetCatchmentEngine)m_object.Structure.Catchment).ShowDemandTypes(true);
            // Only the row panels carry a demand row in Tag, so the create button is skipped.
            foreach (Control c in pnDemandList.Controls)
            {
                try
                {
                    if (c.Tag != null && c.Tag is EpanetDemandNodeTableRow)
                    {
                        EpanetDemandNodeTableRow demand = (EpanetDemandNodeTableRow)c.Tag;
                        FOGTableFieldControl comboBoxDemandTypes = (FOGTableFieldControl)demand.Controls["cmbDemandNodeType"];
                        string selectedDemandType = comboBoxDemandTypes.SelectedID;
                        comboBoxDemandTypes.FillValues();
                        // A row is marked changed only when refilling the list moved its
                        // selection, for example when its type was removed in the editor.
                        if (selectedDemandType != comboBoxDemandTypes.SelectedID)
                        {
                            demand.Changed = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    CommonUtils.ShowErrorMessage(this, ex.ToString());
                }
            }

        }

        private void OnPatternIDChanged(object sender, EventArgs e)
        {
            try
            {
                FOGTableFieldControl comboBoxPatternID = (FOGTableFieldControl)sender;
                EpanetDemandNodeTableRow demand = (EpanetDemandNodeTableRow)comboBoxPatternID.Tag;

                // The combo's selected value is stored as the row's pattern ID, null when no
                // pattern is chosen.
                demand.PatternID = (string)comboBoxPatternID.SelectedValue;
                demand.Changed = true;
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        private void OnPatternIDClick(object sender, EventArgs e)
        {
            try
            {
                Button bttEditPatternID = (Button)sender;
                EpanetDemandNodeTableRow demand = (EpanetDemandNodeTableRow)bttEditPatternID.Tag;
                FOGTableFieldControl cbPatternID = (FOGTableFieldControl)demand.Controls["cmbPatternID"];
                // The editor is opened on the first match: the selected time series row, then the
                // stored pattern ID, then the combo's time series type filter, and otherwise with
                // no selection.
                if (cbPatternID.SelectedOID > -1)
                {
                    m_object.Structure.TimeSeriesSet.Editor.ShowWindow(cbPatternID.SelectedOID);
                }
                else if (demand.PatternID != null)
                {
                    m_object.Structure.TimeSeriesSet.Editor.ShowWindow(demand.PatternID);
                }
                else
                {
                    // Every demand pattern combo gets a Pattern type filter in AddDemandControl,
                    // so this branch gets a value for those rows.
                    int? timeSeriesType = cbPatternID.GetNullableFilteringValue<short>();
                    if (timeSeriesType != null)
                    {
                        m_object.Structure.TimeSeriesSet.Editor.ShowWindow(cbPatternID.GetNullableFilteringValue<short>() ?? (short)0);
                    }
                    else
                    {
                        m_object.Structure.TimeSeriesSet.Editor.ShowWindow(true);
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        private void OnDemandCoefficientChanged(object sender, EventArgs e)
        {
            try
            {
                FogNumericControl nmDemandCoefficients = (FogNumericControl)sender;
                EpanetDemandNodeTableRow demand = (EpanetDemandNodeTableRow)nmDemandCoefficients.Tag;
                // An empty or non-numeric entry reads as NaN and is stored as null rather than as
                // a number.
                demand.DemandCoefficient = !Double.IsNaN(nmDemandCoefficients.DoubleValue) ? nmDemandCoefficients.Value : null;
                demand.Changed = true;
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        private void OnDemandChanged(object sender, EventArgs e)
        {
            try
            {
                FogNumericControl nmDemandCoefficients = (FogNumericControl)sender;
                EpanetDemandNodeTableRow demand = (EpanetDemandNodeTableRow)nmDemandCoefficients.Tag;
                // Same rule as the coefficient: NaN becomes null, otherwise the box value is
                // stored as the row's demand.
                demand.Demand = !Double.IsNaN(nmDemandCoefficients.DoubleValue) ? nmDemandCoefficients.Value : null;
                demand.Changed = true;
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        #endregion /Demand Event Handler.


        /// <summary>
        /// Escapes a value for use inside a quoted SQL literal.
        /// </summary>
        /// <param name="value">The value to escape.</param>
        /// <returns>The value as text with single quotes doubled.</returns>
        private static string EscapeSqlLiteral(object value)
        {
            // Example: a'b becomes a''b. A null value becomes an empty string, because
            // Convert.ToString returns an empty string for null.
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Calculate the x position of new control by label position, depending width and
        /// owner of control.
        /// </summary>
        /// <param name="targetControl">The control for position calculation.</param>
        /// <param name="label">The Label.</param>
        /// <param name="leftControl">The Control from the left.</param>
        /// <param name="targetOwner">The Control of target owner.</param>
        /// <returns></returns>
        private int CalculateXPositionByLabel(Control targetControl, Control label,
                                                Control leftControl, Control targetOwner)
        {
            // Without a left neighbour the minimum position is MIN_CONTROL_GAP from the owner's
            // left edge.
            int leftW = leftControl != null ? leftControl.Right : 0;

            // The label's centre is taken in its own parent's coordinates and shifted by the
            // owner's left edge, which is 0 for a new demand panel.
            Point labelLocation = new Point((label.Right + label.Left) / 2, label.Top);
            int labelLeft = labelLocation.X - targetOwner.Left;

            // Example: a label from 100 to 200 has its centre at 150; a 125-wide control gets 150
            // - 62 = 88; with a neighbour ending at 21 the minimum is 24, so 88 is returned, while
            // a neighbour ending at 90 pushes it to 93.
            int controlLeft = labelLeft - targetControl.Size.Width / 2;
            if (controlLeft < (leftW + MIN_CONTROL_GAP))
            {
                return leftW + MIN_CONTROL_GAP;
            }
            return controlLeft;
        }

        /// <summary>
        /// Releases the unmanaged resources used by the Windows.Forms.Control and its child controls and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                try
                {
                    // Unsubscribes from time series changes only if the subscription was made and
                    // the factory is still set, then drops the reference.
                    if (m_onChangeDatabaseEventHandler != null && ObjectGroupFactory != null)
                    {
                        ObjectGroupFactory.Project.Structure.TimeSeriesSet.Editor.OnChangeDatabase -= m_onChangeDatabaseEventHandler;
                    }
                    m_onChangeDatabaseEventHandler = null;

                    // Editor event removal sits in the same try, and any failure here is ignored
                    // so disposal still reaches base.Dispose.
                    IFogEditorEvents editorEvents = ObjectGroupFactory.Project.ConfigurationManager.Extension.Editor.EditorEvents;
                    editorEvents.OnStartEditing -= new IFOGEditorEvents_OnStartEditingEventHandler(OnStartEditing);
                    editorEvents.OnStopEditing -= new IFOGEditorEvents_OnStopEditingEventHandler(OnStopEditing);
                }
                catch (Exception)
                {
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer layout: texts, positions and sizes come from the resource file,
        /// imageList1 is keyed find.png, edit.png and delete.png by index, and the checkbox, radio,
        /// button, link and catchment combo handlers are attached here, while the demand row
        /// handlers are attached at runtime in AddDemandControl.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EpanetManholeControl));
            this.txtManholeID = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtComment = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.nmElevation = new FOG.Common.FogNumericControl(this.components);
            this.label20 = new System.Windows.Forms.Label();
            this.cmbElevationStatus = new FOG.Common.FOGDomainControl(this.components);
            this.label21 = new System.Windows.Forms.Label();
            this.nmSupplyLevel = new FOG.Common.FogNumericControl(this.components);
            this.label22 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.cmbDataOriginSource = new FOG.Common.FOGDomainControl(this.components);
            this.nmBottomLevel = new FOG.Common.FogNumericControl(this.components);
            this.nmTopLevel = new FOG.Common.FogNumericControl(this.components);
            this.cmbBottomStatus = new FOG.Common.FOGDomainControl(this.components);
            this.cmbTopStatus = new FOG.Common.FOGDomainControl(this.components);
            this.label24 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.grpManhole = new System.Windows.Forms.GroupBox();
            this.grpWaterQuality = new System.Windows.Forms.GroupBox();
            this.nmInitialSourceQuality = new FOG.Common.FogNumericControl(this.components);
            this.label29 = new System.Windows.Forms.Label();
            this.nmInitialQuality = new FOG.Common.FogNumericControl(this.components);
            this.label28 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.bttManholeIDFind = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.bttConvertToReservoir = new System.Windows.Forms.Button();
            this.bttConvertToTank = new System.Windows.Forms.Button();
            this.tbc = new System.Windows.Forms.TabControl();
            this.tbpDemand = new System.Windows.Forms.TabPage();
            this.nmDemandZoneCoefficient = new FOG.Common.FogNumericControl(this.components);
            this.label10 = new System.Windows.Forms.Label();
            this.cmbCatchmentID = new FOG.Common.FOGTableFieldControl(this.components);
            this.grpDemandList = new System.Windows.Forms.GroupBox();
            this.pnDemandList = new System.Windows.Forms.FlowLayoutPanel();
            this.bttCreateDemand = new System.Windows.Forms.Button();
            this.lblDemand = new System.Windows.Forms.Label();
            this.lblDemandCoeff = new System.Windows.Forms.Label();
            this.lblDemandPattern = new System.Windows.Forms.Label();
            this.lblDemandType = new System.Windows.Forms.Label();
            this.chcLockDemandZone = new System.Windows.Forms.CheckBox();
            this.nmDemandFactor = new FOG.Common.FogNumericControl(this.components);
            this.label32 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.chcDemandAllowed = new System.Windows.Forms.CheckBox();
            this.tbpHydrant = new System.Windows.Forms.TabPage();
            this.pnHydrant = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.txtHydrantComment = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rdHydrantClosed = new System.Windows.Forms.RadioButton();
            this.rdHydrantOpen = new System.Windows.Forms.RadioButton();
            this.rdHydrantAsPipeConnected = new System.Windows.Forms.RadioButton();
            this.rdHydrantAsEmitter = new System.Windows.Forms.RadioButton();
            this.grpHydrantAsEmitter = new System.Windows.Forms.GroupBox();
            this.nmHydrantEmitterCoefficient = new FOG.Common.FogNumericControl(this.components);
            this.label3 = new System.Windows.Forms.Label();
            this.grpHydrantAsPipeConnected = new System.Windows.Forms.GroupBox();
            this.cmbHydrantPatternID = new FOG.Common.FOGTableFieldControl(this.components);
            this.nmHydrantLossCoefficient = new FOG.Common.FogNumericControl(this.components);
            this.label13 = new System.Windows.Forms.Label();
            this.nmHydrantFireFlow = new FOG.Common.FogNumericControl(this.components);
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.nmHydrantPipeRoughness = new FOG.Common.FogNumericControl(this.components);
            this.bttHydrantPatternIDEdit = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.nmHydrantPipeDiameter = new FOG.Common.FogNumericControl(this.components);
            this.nmHydrantPipeLenght = new FOG.Common.FogNumericControl(this.components);
            this.label7 = new System.Windows.Forms.Label();
            this.bttHydrantCreate = new System.Windows.Forms.Button();
            this.bttHydrantDelete = new System.Windows.Forms.Button();
            this.tbpResult = new System.Windows.Forms.TabPage();
            this.pnResult = new FOG.Project.FOG4Epanet.FOGEpanetObjectResultControl();
            this.lnkConvertToTank = new System.Windows.Forms.LinkLabel();
            this.lnkConvertToReservoir = new System.Windows.Forms.LinkLabel();
            this.chcIsManhole = new System.Windows.Forms.CheckBox();
            this.grpManhole.SuspendLayout();
            this.grpWaterQuality.SuspendLayout();
            this.tbc.SuspendLayout();
            this.tbpDemand.SuspendLayout();
            this.grpDemandList.SuspendLayout();
            this.pnDemandList.SuspendLayout();
            this.tbpHydrant.SuspendLayout();
            this.pnHydrant.SuspendLayout();
            this.panel1.SuspendLayout();
            this.grpHydrantAsEmitter.SuspendLayout();
            this.grpHydrantAsPipeConnected.SuspendLayout();
            this.tbpResult.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtManholeID
            // 
            resources.ApplyResources(this.txtManholeID, "txtManholeID");
            this.txtManholeID.Name = "txtManholeID";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // txtComment
            // 
            resources.ApplyResources(this.txtComment, "txtComment");
            this.txtComment.Name = "txtComment";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // nmElevation
            // 
            resources.ApplyResources(this.nmElevation, "nmElevation");
            this.nmElevation.Max = double.MaxValue;
            this.nmElevation.Min = double.MinValue;
            this.nmElevation.Name = "nmElevation";
            this.nmElevation.Value = null;
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // cmbElevationStatus
            // 
            this.cmbElevationStatus.CanNullValue = false;
            this.cmbElevationStatus.Domain = null;
            this.cmbElevationStatus.DomainNamesFilter = null;
            this.cmbElevationStatus.DomainValuesFilter = null;
            this.cmbElevationStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbElevationStatus.FormattingEnabled = true;
            resources.ApplyResources(this.cmbElevationStatus, "cmbElevationStatus");
            this.cmbElevationStatus.MaxViewNames = 8;
            this.cmbElevationStatus.Name = "cmbElevationStatus";
            this.cmbElevationStatus.SelectedDomainIndex = -1;
            this.cmbElevationStatus.SelectedDomainName = null;
            this.cmbElevationStatus.SelectedDomainValue = null;
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // nmSupplyLevel
            // 
            resources.ApplyResources(this.nmSupplyLevel, "nmSupplyLevel");
            this.nmSupplyLevel.Max = double.MaxValue;
            this.nmSupplyLevel.Min = double.MinValue;
            this.nmSupplyLevel.Name = "nmSupplyLevel";
            this.nmSupplyLevel.Value = null;
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            // 
            // cmbDataOriginSource
            // 
            this.cmbDataOriginSource.CanNullValue = false;
            this.cmbDataOriginSource.Domain = null;
            this.cmbDataOriginSource.DomainNamesFilter = null;
            this.cmbDataOriginSource.DomainValuesFilter = null;
            this.cmbDataOriginSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDataOriginSource.FormattingEnabled = true;
            resources.ApplyResources(this.cmbDataOriginSource, "cmbDataOriginSource");
            this.cmbDataOriginSource.MaxViewNames = 8;
            this.cmbDataOriginSource.Name = "cmbDataOriginSource";
            this.cmbDataOriginSource.SelectedDomainIndex = -1;
            this.cmbDataOriginSource.SelectedDomainName = null;
            this.cmbDataOriginSource.SelectedDomainValue = null;
            // 
            // nmBottomLevel
            // 
            resources.ApplyResources(this.nmBottomLevel, "nmBottomLevel");
            this.nmBottomLevel.Max = double.MaxValue;
            this.nmBottomLevel.Min = double.MinValue;
            this.nmBottomLevel.Name = "nmBottomLevel";
            this.nmBottomLevel.ReadOnly = true;
            this.nmBottomLevel.Value = null;
            // 
            // nmTopLevel
            // 
            resources.ApplyResources(this.nmTopLevel, "nmTopLevel");
            this.nmTopLevel.Max = double.MaxValue;
            this.nmTopLevel.Min = double.MinValue;
            this.nmTopLevel.Name = "nmTopLevel";
            this.nmTopLevel.Value = null;
            // 
            // cmbBottomStatus
            // 
            this.cmbBottomStatus.CanNullValue = false;
            this.cmbBottomStatus.Domain = null;
            this.cmbBottomStatus.DomainNamesFilter = null;
            this.cmbBottomStatus.DomainValuesFilter = null;
            this.cmbBottomStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbBottomStatus, "cmbBottomStatus");
            this.cmbBottomStatus.FormattingEnabled = true;
            this.cmbBottomStatus.MaxViewNames = 8;
            this.cmbBottomStatus.Name = "cmbBottomStatus";
            this.cmbBottomStatus.SelectedDomainIndex = -1;
            this.cmbBottomStatus.SelectedDomainName = null;
            this.cmbBottomStatus.SelectedDomainValue = null;
            // 
            // cmbTopStatus
            // 
            this.cmbTopStatus.CanNullValue = false;
            this.cmbTopStatus.Domain = null;
            this.cmbTopStatus.DomainNamesFilter = null;
            this.cmbTopStatus.DomainValuesFilter = null;
            this.cmbTopStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTopStatus.FormattingEnabled = true;
            resources.ApplyResources(this.cmbTopStatus, "cmbTopStatus");
            this.cmbTopStatus.MaxViewNames = 8;
            this.cmbTopStatus.Name = "cmbTopStatus";
            this.cmbTopStatus.SelectedDomainIndex = -1;
            this.cmbTopStatus.SelectedDomainName = null;
            this.cmbTopStatus.SelectedDomainValue = null;
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.Name = "label24";
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.Name = "label25";
            // 
            // label26
            // 
            resources.ApplyResources(this.label26, "label26");
            this.label26.Name = "label26";
            // 
            // label27
            // 
            resources.ApplyResources(this.label27, "label27");
            this.label27.Name = "label27";
            // 
            // grpManhole
            // 
            this.grpManhole.Controls.Add(this.nmTopLevel);
            this.grpManhole.Controls.Add(this.nmBottomLevel);
            this.grpManhole.Controls.Add(this.label27);
            this.grpManhole.Controls.Add(this.label26);
            this.grpManhole.Controls.Add(this.cmbBottomStatus);
            this.grpManhole.Controls.Add(this.label25);
            this.grpManhole.Controls.Add(this.cmbTopStatus);
            this.grpManhole.Controls.Add(this.label24);
            resources.ApplyResources(this.grpManhole, "grpManhole");
            this.grpManhole.Name = "grpManhole";
            this.grpManhole.TabStop = false;
            // 
            // grpWaterQuality
            // 
            this.grpWaterQuality.Controls.Add(this.nmInitialSourceQuality);
            this.grpWaterQuality.Controls.Add(this.label29);
            this.grpWaterQuality.Controls.Add(this.nmInitialQuality);
            this.grpWaterQuality.Controls.Add(this.label28);
            resources.ApplyResources(this.grpWaterQuality, "grpWaterQuality");
            this.grpWaterQuality.Name = "grpWaterQuality";
            this.grpWaterQuality.TabStop = false;
            // 
            // nmInitialSourceQuality
            // 
            resources.ApplyResources(this.nmInitialSourceQuality, "nmInitialSourceQuality");
            this.nmInitialSourceQuality.Max = double.MaxValue;
            this.nmInitialSourceQuality.Min = double.MinValue;
            this.nmInitialSourceQuality.Name = "nmInitialSourceQuality";
            this.nmInitialSourceQuality.Value = null;
            // 
            // label29
            // 
            resources.ApplyResources(this.label29, "label29");
            this.label29.Name = "label29";
            // 
            // nmInitialQuality
            // 
            resources.ApplyResources(this.nmInitialQuality, "nmInitialQuality");
            this.nmInitialQuality.Max = double.MaxValue;
            this.nmInitialQuality.Min = double.MinValue;
            this.nmInitialQuality.Name = "nmInitialQuality";
            this.nmInitialQuality.Value = null;
            // 
            // label28
            // 
            resources.ApplyResources(this.label28, "label28");
            this.label28.Name = "label28";
            // 
            // label30
            // 
            resources.ApplyResources(this.label30, "label30");
            this.label30.Name = "label30";
            // 
            // bttManholeIDFind
            // 
            resources.ApplyResources(this.bttManholeIDFind, "bttManholeIDFind");
            this.bttManholeIDFind.ImageList = this.imageList1;
            this.bttManholeIDFind.Name = "bttManholeIDFind";
            this.bttManholeIDFind.UseVisualStyleBackColor = true;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "find.png");
            this.imageList1.Images.SetKeyName(1, "edit.png");
            this.imageList1.Images.SetKeyName(2, "delete.png");
            // 
            // bttConvertToReservoir
            // 
            resources.ApplyResources(this.bttConvertToReservoir, "bttConvertToReservoir");
            this.bttConvertToReservoir.Name = "bttConvertToReservoir";
            this.bttConvertToReservoir.UseVisualStyleBackColor = true;
            this.bttConvertToReservoir.Click += new System.EventHandler(this.bttConvertToReservoir_Click);
            // 
            // bttConvertToTank
            // 
            resources.ApplyResources(this.bttConvertToTank, "bttConvertToTank");
            this.bttConvertToTank.Name = "bttConvertToTank";
            this.bttConvertToTank.UseVisualStyleBackColor = true;
            this.bttConvertToTank.Click += new System.EventHandler(this.bttConvertToTank_Click);
            // 
            // tbc
            // 
            this.tbc.Controls.Add(this.tbpDemand);
            this.tbc.Controls.Add(this.tbpHydrant);
            this.tbc.Controls.Add(this.tbpResult);
            resources.ApplyResources(this.tbc, "tbc");
            this.tbc.Name = "tbc";
            this.tbc.SelectedIndex = 0;
            // 
            // tbpDemand
            // 
            this.tbpDemand.Controls.Add(this.nmDemandZoneCoefficient);
            this.tbpDemand.Controls.Add(this.label10);
            this.tbpDemand.Controls.Add(this.cmbCatchmentID);
            this.tbpDemand.Controls.Add(this.grpDemandList);
            this.tbpDemand.Controls.Add(this.chcLockDemandZone);
            this.tbpDemand.Controls.Add(this.nmDemandFactor);
            this.tbpDemand.Controls.Add(this.label32);
            this.tbpDemand.Controls.Add(this.label31);
            this.tbpDemand.Controls.Add(this.chcDemandAllowed);
            resources.ApplyResources(this.tbpDemand, "tbpDemand");
            this.tbpDemand.Name = "tbpDemand";
            this.tbpDemand.UseVisualStyleBackColor = true;
            // 
            // nmDemandZoneCoefficient
            // 
            resources.ApplyResources(this.nmDemandZoneCoefficient, "nmDemandZoneCoefficient");
            this.nmDemandZoneCoefficient.Max = double.MaxValue;
            this.nmDemandZoneCoefficient.Min = double.MinValue;
            this.nmDemandZoneCoefficient.Name = "nmDemandZoneCoefficient";
            this.nmDemandZoneCoefficient.ReadOnly = true;
            this.nmDemandZoneCoefficient.Value = null;
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // cmbCatchmentID
            // 
            this.cmbCatchmentID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCatchmentID.FormattingEnabled = true;
            resources.ApplyResources(this.cmbCatchmentID, "cmbCatchmentID");
            this.cmbCatchmentID.Name = "cmbCatchmentID";
            this.cmbCatchmentID.SelectedIndexChanged += new System.EventHandler(this.cmbCatchmentID_SelectedIndexChanged);
            // 
            // grpDemandList
            // 
            this.grpDemandList.Controls.Add(this.pnDemandList);
            this.grpDemandList.Controls.Add(this.lblDemand);
            this.grpDemandList.Controls.Add(this.lblDemandCoeff);
            this.grpDemandList.Controls.Add(this.lblDemandPattern);
            this.grpDemandList.Controls.Add(this.lblDemandType);
            resources.ApplyResources(this.grpDemandList, "grpDemandList");
            this.grpDemandList.Name = "grpDemandList";
            this.grpDemandList.TabStop = false;
            // 
            // pnDemandList
            // 
            resources.ApplyResources(this.pnDemandList, "pnDemandList");
            this.pnDemandList.Controls.Add(this.bttCreateDemand);
            this.pnDemandList.Name = "pnDemandList";
            // 
            // bttCreateDemand
            // 
            resources.ApplyResources(this.bttCreateDemand, "bttCreateDemand");
            this.bttCreateDemand.ImageList = this.imageList1;
            this.bttCreateDemand.Name = "bttCreateDemand";
            this.bttCreateDemand.UseVisualStyleBackColor = true;
            this.bttCreateDemand.Click += new System.EventHandler(this.bttCreateDemand_Click);
            // 
            // lblDemand
            // 
            resources.ApplyResources(this.lblDemand, "lblDemand");
            this.lblDemand.Name = "lblDemand";
            // 
            // lblDemandCoeff
            // 
            resources.ApplyResources(this.lblDemandCoeff, "lblDemandCoeff");
            this.lblDemandCoeff.Name = "lblDemandCoeff";
            // 
            // lblDemandPattern
            // 
            resources.ApplyResources(this.lblDemandPattern, "lblDemandPattern");
            this.lblDemandPattern.Name = "lblDemandPattern";
            // 
            // lblDemandType
            // 
            resources.ApplyResources(this.lblDemandType, "lblDemandType");
            this.lblDemandType.Name = "lblDemandType";
            // 
            // chcLockDemandZone
            // 
            resources.ApplyResources(this.chcLockDemandZone, "chcLockDemandZone");
            this.chcLockDemandZone.Name = "chcLockDemandZone";
            this.chcLockDemandZone.UseVisualStyleBackColor = true;
            // 
            // nmDemandFactor
            // 
            resources.ApplyResources(this.nmDemandFactor, "nmDemandFactor");
            this.nmDemandFactor.Max = double.MaxValue;
            this.nmDemandFactor.Min = double.MinValue;
            this.nmDemandFactor.Name = "nmDemandFactor";
            this.nmDemandFactor.Value = null;
            // 
            // label32
            // 
            resources.ApplyResources(this.label32, "label32");
            this.label32.Name = "label32";
            // 
            // label31
            // 
            resources.ApplyResources(this.label31, "label31");
            this.label31.Name = "label31";
            // 
            // chcDemandAllowed
            // 
            resources.ApplyResources(this.chcDemandAllowed, "chcDemandAllowed");
            this.chcDemandAllowed.Name = "chcDemandAllowed";
            this.chcDemandAllowed.UseVisualStyleBackColor = true;
            this.chcDemandAllowed.CheckedChanged += new System.EventHandler(this.chcDemandAllowed_CheckedChanged);
            // 
            // tbpHydrant
            // 
            this.tbpHydrant.Controls.Add(this.pnHydrant);
            this.tbpHydrant.Controls.Add(this.bttHydrantCreate);
            this.tbpHydrant.Controls.Add(this.bttHydrantDelete);
            resources.ApplyResources(this.tbpHydrant, "tbpHydrant");
            this.tbpHydrant.Name = "tbpHydrant";
            this.tbpHydrant.UseVisualStyleBackColor = true;
            // 
            // pnHydrant
            // 
            this.pnHydrant.Controls.Add(this.label2);
            this.pnHydrant.Controls.Add(this.txtHydrantComment);
            this.pnHydrant.Controls.Add(this.panel1);
            this.pnHydrant.Controls.Add(this.rdHydrantAsPipeConnected);
            this.pnHydrant.Controls.Add(this.rdHydrantAsEmitter);
            this.pnHydrant.Controls.Add(this.grpHydrantAsEmitter);
            this.pnHydrant.Controls.Add(this.grpHydrantAsPipeConnected);
            resources.ApplyResources(this.pnHydrant, "pnHydrant");
            this.pnHydrant.Name = "pnHydrant";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // txtHydrantComment
            // 
            resources.ApplyResources(this.txtHydrantComment, "txtHydrantComment");
            this.txtHydrantComment.Name = "txtHydrantComment";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rdHydrantClosed);
            this.panel1.Controls.Add(this.rdHydrantOpen);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // rdHydrantClosed
            // 
            resources.ApplyResources(this.rdHydrantClosed, "rdHydrantClosed");
            this.rdHydrantClosed.Name = "rdHydrantClosed";
            this.rdHydrantClosed.TabStop = true;
            this.rdHydrantClosed.UseVisualStyleBackColor = true;
            this.rdHydrantClosed.CheckedChanged += new System.EventHandler(this.rdHydrantClosed_CheckedChanged);
            // 
            // rdHydrantOpen
            // 
            resources.ApplyResources(this.rdHydrantOpen, "rdHydrantOpen");
            this.rdHydrantOpen.Name = "rdHydrantOpen";
            this.rdHydrantOpen.TabStop = true;
            this.rdHydrantOpen.UseVisualStyleBackColor = true;
            this.rdHydrantOpen.CheckedChanged += new System.EventHandler(this.rdHydrantOpen_CheckedChanged);
            // 
            // rdHydrantAsPipeConnected
            // 
            resources.ApplyResources(this.rdHydrantAsPipeConnected, "rdHydrantAsPipeConnected");
            this.rdHydrantAsPipeConnected.Name = "rdHydrantAsPipeConnected";
            this.rdHydrantAsPipeConnected.TabStop = true;
            this.rdHydrantAsPipeConnected.UseVisualStyleBackColor = true;
            this.rdHydrantAsPipeConnected.CheckedChanged += new System.EventHandler(this.rdHydrantAsPipeConnected_CheckedChanged);
            // 
            // rdHydrantAsEmitter
            // 
            resources.ApplyResources(this.rdHydrantAsEmitter, "rdHydrantAsEmitter");
            this.rdHydrantAsEmitter.Name = "rdHydrantAsEmitter";
            this.rdHydrantAsEmitter.TabStop = true;
            this.rdHydrantAsEmitter.UseVisualStyleBackColor = true;
            this.rdHydrantAsEmitter.CheckedChanged += new System.EventHandler(this.rdHydrantAsEmitter_CheckedChanged);
            // 
            // grpHydrantAsEmitter
            // 
            this.grpHydrantAsEmitter.Controls.Add(this.nmHydrantEmitterCoefficient);
            this.grpHydrantAsEmitter.Controls.Add(this.label3);
            resources.ApplyResources(this.grpHydrantAsEmitter, "grpHydrantAsEmitter");
            this.grpHydrantAsEmitter.Name = "grpHydrantAsEmitter";
            this.grpHydrantAsEmitter.TabStop = false;
            // 
            // nmHydrantEmitterCoefficient
            // 
            resources.ApplyResources(this.nmHydrantEmitterCoefficient, "nmHydrantEmitterCoefficient");
            this.nmHydrantEmitterCoefficient.Max = double.MaxValue;
            this.nmHydrantEmitterCoefficient.Min = double.MinValue;
            this.nmHydrantEmitterCoefficient.Name = "nmHydrantEmitterCoefficient";
            this.nmHydrantEmitterCoefficient.Value = null;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // grpHydrantAsPipeConnected
            // 
            this.grpHydrantAsPipeConnected.Controls.Add(this.cmbHydrantPatternID);
            this.grpHydrantAsPipeConnected.Controls.Add(this.nmHydrantLossCoefficient);
            this.grpHydrantAsPipeConnected.Controls.Add(this.label13);
            this.grpHydrantAsPipeConnected.Controls.Add(this.nmHydrantFireFlow);
            this.grpHydrantAsPipeConnected.Controls.Add(this.label4);
            this.grpHydrantAsPipeConnected.Controls.Add(this.label5);
            this.grpHydrantAsPipeConnected.Controls.Add(this.nmHydrantPipeRoughness);
            this.grpHydrantAsPipeConnected.Controls.Add(this.bttHydrantPatternIDEdit);
            this.grpHydrantAsPipeConnected.Controls.Add(this.label8);
            this.grpHydrantAsPipeConnected.Controls.Add(this.label6);
            this.grpHydrantAsPipeConnected.Controls.Add(this.nmHydrantPipeDiameter);
            this.grpHydrantAsPipeConnected.Controls.Add(this.nmHydrantPipeLenght);
            this.grpHydrantAsPipeConnected.Controls.Add(this.label7);
            resources.ApplyResources(this.grpHydrantAsPipeConnected, "grpHydrantAsPipeConnected");
            this.grpHydrantAsPipeConnected.Name = "grpHydrantAsPipeConnected";
            this.grpHydrantAsPipeConnected.TabStop = false;
            // 
            // cmbHydrantPatternID
            // 
            this.cmbHydrantPatternID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbHydrantPatternID.FormattingEnabled = true;
            resources.ApplyResources(this.cmbHydrantPatternID, "cmbHydrantPatternID");
            this.cmbHydrantPatternID.Name = "cmbHydrantPatternID";
            // 
            // nmHydrantLossCoefficient
            // 
            resources.ApplyResources(this.nmHydrantLossCoefficient, "nmHydrantLossCoefficient");
            this.nmHydrantLossCoefficient.Max = double.MaxValue;
            this.nmHydrantLossCoefficient.Min = double.MinValue;
            this.nmHydrantLossCoefficient.Name = "nmHydrantLossCoefficient";
            this.nmHydrantLossCoefficient.Value = null;
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // nmHydrantFireFlow
            // 
            resources.ApplyResources(this.nmHydrantFireFlow, "nmHydrantFireFlow");
            this.nmHydrantFireFlow.Max = double.MaxValue;
            this.nmHydrantFireFlow.Min = double.MinValue;
            this.nmHydrantFireFlow.Name = "nmHydrantFireFlow";
            this.nmHydrantFireFlow.Value = null;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // nmHydrantPipeRoughness
            // 
            resources.ApplyResources(this.nmHydrantPipeRoughness, "nmHydrantPipeRoughness");
            this.nmHydrantPipeRoughness.Max = double.MaxValue;
            this.nmHydrantPipeRoughness.Min = double.MinValue;
            this.nmHydrantPipeRoughness.Name = "nmHydrantPipeRoughness";
            this.nmHydrantPipeRoughness.Value = null;
            // 
            // bttHydrantPatternIDEdit
            // 
            resources.ApplyResources(this.bttHydrantPatternIDEdit, "bttHydrantPatternIDEdit");
            this.bttHydrantPatternIDEdit.ImageList = this.imageList1;
            this.bttHydrantPatternIDEdit.Name = "bttHydrantPatternIDEdit";
            this.bttHydrantPatternIDEdit.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // nmHydrantPipeDiameter
            // 
            resources.ApplyResources(this.nmHydrantPipeDiameter, "nmHydrantPipeDiameter");
            this.nmHydrantPipeDiameter.Max = double.MaxValue;
            this.nmHydrantPipeDiameter.Min = double.MinValue;
            this.nmHydrantPipeDiameter.Name = "nmHydrantPipeDiameter";
            this.nmHydrantPipeDiameter.Value = null;
            // 
            // nmHydrantPipeLenght
            // 
            resources.ApplyResources(this.nmHydrantPipeLenght, "nmHydrantPipeLenght");
            this.nmHydrantPipeLenght.Max = double.MaxValue;
            this.nmHydrantPipeLenght.Min = double.MinValue;
            this.nmHydrantPipeLenght.Name = "nmHydrantPipeLenght";
            this.nmHydrantPipeLenght.Value = null;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // bttHydrantCreate
            // 
            resources.ApplyResources(this.bttHydrantCreate, "bttHydrantCreate");
            this.bttHydrantCreate.ImageList = this.imageList1;
            this.bttHydrantCreate.Name = "bttHydrantCreate";
            this.bttHydrantCreate.UseVisualStyleBackColor = true;
            this.bttHydrantCreate.Click += new System.EventHandler(this.bttHydrantCreate_Click);
            // 
            // bttHydrantDelete
            // 
            resources.ApplyResources(this.bttHydrantDelete, "bttHydrantDelete");
            this.bttHydrantDelete.ImageList = this.imageList1;
            this.bttHydrantDelete.Name = "bttHydrantDelete";
            this.bttHydrantDelete.UseVisualStyleBackColor = true;
            this.bttHydrantDelete.Click += new System.EventHandler(this.bttHydrantDelete_Click);
            // 
            // tbpResult
            // 
            this.tbpResult.Controls.Add(this.pnResult);
            resources.ApplyResources(this.tbpResult, "tbpResult");
            this.tbpResult.Name = "tbpResult";
            this.tbpResult.UseVisualStyleBackColor = true;
            // 
            // pnResult
            // 
            this.pnResult.FOGObject = null;
            resources.ApplyResources(this.pnResult, "pnResult");
            this.pnResult.Name = "pnResult";
            // 
            // lnkConvertToTank
            // 
            resources.ApplyResources(this.lnkConvertToTank, "lnkConvertToTank");
            this.lnkConvertToTank.Name = "lnkConvertToTank";
            this.lnkConvertToTank.TabStop = true;
            this.lnkConvertToTank.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkConvertToTank_LinkClicked);
            // 
            // lnkConvertToReservoir
            // 
            resources.ApplyResources(this.lnkConvertToReservoir, "lnkConvertToReservoir");
            this.lnkConvertToReservoir.Name = "lnkConvertToReservoir";
            this.lnkConvertToReservoir.TabStop = true;
            this.lnkConvertToReservoir.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkConvertToReservoir_LinkClicked);
            // 
            // chcIsManhole
            // 
            resources.ApplyResources(this.chcIsManhole, "chcIsManhole");
            this.chcIsManhole.Name = "chcIsManhole";
            this.chcIsManhole.UseVisualStyleBackColor = true;
            this.chcIsManhole.CheckedChanged += new System.EventHandler(this.chcIsManhole_CheckedChanged);
            // 
            // EpanetManholeControl
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.grpWaterQuality);
            this.Controls.Add(this.chcIsManhole);
            this.Controls.Add(this.lnkConvertToReservoir);
            this.Controls.Add(this.lnkConvertToTank);
            this.Controls.Add(this.tbc);
            this.Controls.Add(this.bttConvertToTank);
            this.Controls.Add(this.bttConvertToReservoir);
            this.Controls.Add(this.label30);
            this.Controls.Add(this.grpManhole);
            this.Controls.Add(this.label23);
            this.Controls.Add(this.cmbDataOriginSource);
            this.Controls.Add(this.nmSupplyLevel);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.cmbElevationStatus);
            this.Controls.Add(this.nmElevation);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.txtComment);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.bttManholeIDFind);
            this.Controls.Add(this.txtManholeID);
            this.Controls.Add(this.label1);
            this.Name = "EpanetManholeControl";
            this.grpManhole.ResumeLayout(false);
            this.grpManhole.PerformLayout();
            this.grpWaterQuality.ResumeLayout(false);
            this.grpWaterQuality.PerformLayout();
            this.tbc.ResumeLayout(false);
            this.tbpDemand.ResumeLayout(false);
            this.tbpDemand.PerformLayout();
            this.grpDemandList.ResumeLayout(false);
            this.grpDemandList.PerformLayout();
            this.pnDemandList.ResumeLayout(false);
            this.tbpHydrant.ResumeLayout(false);
            this.pnHydrant.ResumeLayout(false);
            this.pnHydrant.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.grpHydrantAsEmitter.ResumeLayout(false);
            this.grpHydrantAsEmitter.PerformLayout();
            this.grpHydrantAsPipeConnected.ResumeLayout(false);
            this.grpHydrantAsPipeConnected.PerformLayout();
            this.tbpResult.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
