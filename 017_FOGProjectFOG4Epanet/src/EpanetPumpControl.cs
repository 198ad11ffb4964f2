/*
 * Lays out a tabbed editor for a pump and the pipe it sits on, binds every input to a property of
 * the edited object, and adapts to single or group editing. The parameterless constructor only
 * builds the layout: AddRow stacks a caption and an input per row on a tab and the loops give
 * numeric, lookup and domain inputs their shared settings. The other constructor registers one
 * data strategy per input, keyed by the same constants used as captions, restricts the curve and
 * pattern lookups by type, calls Init, and then locks per-object inputs or hands the object to the
 * result panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Objects;

namespace FOG.Project.FOG4Epanet
{
    /// <summary>
    /// Edit panel for one pump or for a group of pumps edited together: the pump's own values on the
    /// first tab (type, curves, status, speed, pattern, energy, control rule), the values of its pipe
    /// on the second, and the simulation results of a single pump on the third.
    /// </summary>
    internal sealed class EpanetPumpControl : FogObjectControl
    {
        /// <summary>
        /// Pixel sizes shared by AddRow and the panel Size; row r starts at 8 + r * 26, so the last
        /// pump row (r = 16) starts at 424.
        /// </summary>
        private const int LABEL_WIDTH = 150;
        private const int INPUT_WIDTH = 180;
        private const int ROW_HEIGHT = 26;

        /// <summary>
        /// Holds the pump, pipe and result pages; the result page is removed in group editing.
        /// </summary>
        private readonly TabControl tbc = new TabControl();
        private readonly TabPage tbpPump = new TabPage();
        private readonly TabPage tbpLink = new TabPage();
        private readonly TabPage tbpResult = new TabPage();
        /// <summary>
        /// Given the edited object only when a single item is edited.
        /// </summary>
        private readonly FOGEpanetObjectResultControl pnResult = new FOGEpanetObjectResultControl();

        /// <summary>
        /// Pump-tab inputs, in the order AddRow stacks them; each is bound to the property whose
        /// constant also serves as its caption.
        /// </summary>
        private readonly TextBox txtPumpID = new TextBox();
        private readonly TextBox txtComment = new TextBox();
        private readonly FOGDomainControl cmbType = new FOGDomainControl();
        private readonly FOGTableFieldControl cmbPumpCurve = new FOGTableFieldControl();
        private readonly FogNumericControl nmPower = new FogNumericControl();
        private readonly FOGTableFieldControl cmbPressureLiftCurve = new FOGTableFieldControl();
        private readonly FOGDomainControl cmbInitialStatus = new FOGDomainControl();
        private readonly FogNumericControl nmPumpSpeed = new FogNumericControl();
        private readonly FOGTableFieldControl cmbPumpPattern = new FOGTableFieldControl();
        private readonly FOGTableFieldControl cmbEfficiencyCurve = new FOGTableFieldControl();
        private readonly FogNumericControl nmEnergyPrice = new FogNumericControl();
        private readonly FOGTableFieldControl cmbPricePattern = new FOGTableFieldControl();
        private readonly FOGDomainControl cmbControlRule = new FOGDomainControl();
        private readonly TextBox txtTankID = new TextBox();
        private readonly FogNumericControl nmStartLevel = new FogNumericControl();
        private readonly FogNumericControl nmStopLevel = new FogNumericControl();
        private readonly FOGDomainControl cmbDataOriginSource = new FOGDomainControl();

        /// <summary>
        /// Pipe-tab inputs; they are bound on the same edited object as the pump values.
        /// </summary>
        private readonly TextBox txtPipeComment = new TextBox();
        private readonly TextBox txtFromManholeID = new TextBox();
        private readonly TextBox txtToManholeID = new TextBox();
        private readonly FogNumericControl nmLength = new FogNumericControl();
        private readonly FogNumericControl nmManualLength = new FogNumericControl();
        private readonly FogNumericControl nmFromManholeElevation = new FogNumericControl();
        private readonly FogNumericControl nmToManholeElevation = new FogNumericControl();

        /// <summary>
        /// Builds layout and control settings only; with no strategies registered the inputs stay
        /// empty.
        /// </summary>
        public EpanetPumpControl()
        {
            Name = "EpanetPumpControl";
            tbc.Dock = DockStyle.Fill;
            tbpPump.Text = Properties.Resources.PUMP_GROUP_NAME;
            tbpLink.Text = StructureConstants.Pipes.ELEMENT_NAME;
            tbpResult.Text = "Results";
            pnResult.Dock = DockStyle.Fill;
            tbpResult.Controls.Add(pnResult);

            // Advanced by AddRow after each call; the 17 pump rows occupy rows 0 to 16.
            int row = 0;
            AddRow(tbpPump, ref row, StructureConstants.Pumps.PUMP_ID, txtPumpID);
            AddRow(tbpPump, ref row, EpanetStructureConstants.Pumps.COMMENT, txtComment);
            AddRow(tbpPump, ref row, EpanetStructureConstants.Pumps.TYPE, cmbType);
            AddRow(tbpPump, ref row, EpanetStructureConstants.Pumps.PUMP_CURVE, cmbPumpCurve);
            AddRow(tbpPump, ref row, EpanetStructureConstants.Pumps.POWER, nmPower);
            AddRow(tbpPump, ref row, EpanetStructureConstants.Pumps.PRESSURE_LIFT_CURVE, cmbPressureLiftCurve);
            AddRow(tbpPump, ref row, EpanetStructureConstants.Pumps.INITIAL_STATUS, cmbInitialStatus);
            AddRow(tbpPump, ref row, EpanetStructureConstants.Pumps.PUMP_SPEED, nmPumpSpeed);
            AddRow(tbpPump, ref row, EpanetStructureConstants.Pumps.PUMP_PATTERN, cmbPumpPattern);
            AddRow(tbpPump, ref row, EpanetStructureConstants.Pumps.EFFICIENCY_CURVE, cmbEfficiencyCurve);
            AddRow(tbpPump, ref row, EpanetStructureConstants.Pumps.ENERGY_PRICE, nmEnergyPrice);
            AddRow(tbpPump, ref row, EpanetStructureConstants.Pumps.PRICE_PATTERN, cmbPricePattern);
            AddRow(tbpPump, ref row, EpanetStructureConstants.Pumps.CONTROL_RULE, cmbControlRule);
            AddRow(tbpPump, ref row, EpanetStructureConstants.Pumps.TANK_ID, txtTankID);
            AddRow(tbpPump, ref row, EpanetStructureConstants.Pumps.START_LEVEL, nmStartLevel);
            AddRow(tbpPump, ref row, EpanetStructureConstants.Pumps.STOP_LEVEL, nmStopLevel);
            AddRow(tbpPump, ref row, EpanetStructureConstants.Pumps.DATA_ORIGIN_SOURCE, cmbDataOriginSource);

            // Reset so the pipe tab starts at its own top.
            row = 0;
            AddRow(tbpLink, ref row, EpanetPumpObject.PIPE_COMMENT, txtPipeComment);
            AddRow(tbpLink, ref row, StructureConstants.Pipes.FROM_MANHOLE_ID, txtFromManholeID);
            AddRow(tbpLink, ref row, StructureConstants.Pipes.TO_MANHOLE_ID, txtToManholeID);
            AddRow(tbpLink, ref row, StructureConstants.Pipes.LENGTH, nmLength);
            AddRow(tbpLink, ref row, EpanetStructureConstants.Pipes.MANUAL_LENGTH, nmManualLength);
            AddRow(tbpLink, ref row, EpanetStructureConstants.Pipes.FROM_MANHOLE_ELEVATION, nmFromManholeElevation);
            AddRow(tbpLink, ref row, EpanetStructureConstants.Pipes.TO_MANHOLE_ELEVATION, nmToManholeElevation);

            // Every numeric input holds doubles with no practical bound and starts empty (null)
            // rather than at zero.
            foreach (FogNumericControl numeric in new[] { nmPower, nmPumpSpeed, nmEnergyPrice, nmStartLevel, nmStopLevel,
                         nmLength, nmManualLength, nmFromManholeElevation, nmToManholeElevation })
            {
                numeric.DataType = FogNumericControl.NumericType.Double;
                numeric.Editable = true;
                numeric.Min = double.MinValue;
                numeric.Max = double.MaxValue;
                numeric.Value = null;
            }
            // the pipe's length is measured from its geometry
            nmLength.Editable = false;
            // Curve and pattern lookups accept no selection, and DropDownList allows only listed
            // entries, not typed text.
            foreach (FOGTableFieldControl table in new[] { cmbPumpCurve, cmbPressureLiftCurve, cmbEfficiencyCurve, cmbPumpPattern, cmbPricePattern })
            {
                table.CanNullValue = true;
                table.DropDownStyle = ComboBoxStyle.DropDownList;
            }
            // Domain inputs are limited to their list as well but, unlike the lookups, are not set
            // to accept null.
            foreach (FOGDomainControl domain in new[] { cmbType, cmbInitialStatus, cmbControlRule, cmbDataOriginSource })
            {
                domain.DropDownStyle = ComboBoxStyle.DropDownList;
            }

            tbc.TabPages.Add(tbpPump);
            tbc.TabPages.Add(tbpLink);
            tbc.TabPages.Add(tbpResult);
            Controls.Add(tbc);
            // 150 + 180 + 40 = 370 wide and 17 * 26 + 60 = 502 high, enough for the 17 pump rows.
            Size = new Size(LABEL_WIDTH + INPUT_WIDTH + 40, 17 * ROW_HEIGHT + 60);
        }

        /// <summary>
        /// Binds each value of the pump and of its pipe to its control, then calls Init so the
        /// bindings load the object's values.
        /// </summary>
        public EpanetPumpControl(IFogObject fogObject, string groupName, IFogObjectGroupFactory objectGroupFactory)
            : this()
        {
            // Ties the control to the object group named groupName before any strategy is added or
            // Init runs.
            InitializeControlBindingToElement(objectGroupFactory, groupName);

            // Each strategy pairs a property name, its value type and the input that shows it.
            AddControlStrategy(new FogDataControlStrategy(StructureConstants.Pumps.PUMP_ID, FogObjectPropertyType.String, txtPumpID));
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Pumps.COMMENT, FogObjectPropertyType.String, txtComment));
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Pumps.TYPE, FogObjectPropertyType.Domain, cmbType));
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Pumps.POWER, FogObjectPropertyType.Double, nmPower));
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Pumps.INITIAL_STATUS, FogObjectPropertyType.Domain, cmbInitialStatus));
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Pumps.PUMP_SPEED, FogObjectPropertyType.Double, nmPumpSpeed));
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Pumps.ENERGY_PRICE, FogObjectPropertyType.Double, nmEnergyPrice));
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Pumps.CONTROL_RULE, FogObjectPropertyType.Domain, cmbControlRule));
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Pumps.TANK_ID, FogObjectPropertyType.String, txtTankID));
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Pumps.START_LEVEL, FogObjectPropertyType.Double, nmStartLevel));
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Pumps.STOP_LEVEL, FogObjectPropertyType.Double, nmStopLevel));
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Pumps.DATA_ORIGIN_SOURCE, FogObjectPropertyType.Domain, cmbDataOriginSource));
            // Curves are picked from the tabular data element and patterns from the time series
            // element through AddTableStrategy.
            AddTableStrategy(EpanetStructureConstants.Pumps.PUMP_CURVE, StructureConstants.TabularData.ELEMENT_NAME, cmbPumpCurve);
            AddTableStrategy(EpanetStructureConstants.Pumps.PRESSURE_LIFT_CURVE, StructureConstants.TabularData.ELEMENT_NAME, cmbPressureLiftCurve);
            AddTableStrategy(EpanetStructureConstants.Pumps.EFFICIENCY_CURVE, StructureConstants.TabularData.ELEMENT_NAME, cmbEfficiencyCurve);
            AddTableStrategy(EpanetStructureConstants.Pumps.PUMP_PATTERN, StructureConstants.TimeSeries.ELEMENT_NAME, cmbPumpPattern);
            AddTableStrategy(EpanetStructureConstants.Pumps.PRICE_PATTERN, StructureConstants.TimeSeries.ELEMENT_NAME, cmbPricePattern);

            // Pipe values; the pipe comment uses the constant declared on EpanetPumpObject.
            AddControlStrategy(new FogDataControlStrategy(EpanetPumpObject.PIPE_COMMENT, FogObjectPropertyType.String, txtPipeComment));
            AddControlStrategy(new FogDataControlStrategy(StructureConstants.Pipes.FROM_MANHOLE_ID, FogObjectPropertyType.String, txtFromManholeID));
            AddControlStrategy(new FogDataControlStrategy(StructureConstants.Pipes.TO_MANHOLE_ID, FogObjectPropertyType.String, txtToManholeID));
            // Length is bound although not editable, so the measured value is still shown.
            AddControlStrategy(new FogDataControlStrategy(StructureConstants.Pipes.LENGTH, FogObjectPropertyType.Double, nmLength));
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Pipes.MANUAL_LENGTH, FogObjectPropertyType.Double, nmManualLength));
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Pipes.FROM_MANHOLE_ELEVATION, FogObjectPropertyType.Double, nmFromManholeElevation));
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Pipes.TO_MANHOLE_ELEVATION, FogObjectPropertyType.Double, nmToManholeElevation));

            // curves of the pump's own kind only: head curves, and efficiency curves
            IFogElement tabularData = objectGroupFactory.Project.Structure[StructureConstants.TabularData.ELEMENT_NAME];
            // Position of the type field in tabular data, so each lookup filter compares that
            // column.
            int tabularTypeIndex = tabularData.Fields.FindESRIIndex(StructureConstants.TabularData.TYPE);
            // Pump and pressure-lift curves both list Pump-type entries; the efficiency curve
            // lists Efficiency-type entries.
            cmbPumpCurve.AddSimpleFilter(tabularTypeIndex, (short)EpanetTabularDataType.Pump);
            cmbPressureLiftCurve.AddSimpleFilter(tabularTypeIndex, (short)EpanetTabularDataType.Pump);
            cmbEfficiencyCurve.AddSimpleFilter(tabularTypeIndex, (short)EpanetTabularDataType.Efficiency);
            // Both patterns list only Pattern-type time series from the time series element.
            int timeSeriesTypeIndex = objectGroupFactory.Project.Structure[StructureConstants.TimeSeries.ELEMENT_NAME].Fields.FindESRIIndex(StructureConstants.TimeSeries.TYPE);
            cmbPumpPattern.AddSimpleFilter(timeSeriesTypeIndex, (short)TypeEpanetTimeSeries.Pattern);
            cmbPricePattern.AddSimpleFilter(timeSeriesTypeIndex, (short)TypeEpanetTimeSeries.Pattern);

            // Runs once every strategy and lookup filter is in place.
            Init(fogObject);

            // In group editing the values of each single pump and pipe are locked, and the result
            // tab goes, because results belong to a single object.
            if (IsGroupEditing)
            {
                // Pump ID, pipe comment, end manholes, manual length and end elevations are
                // locked; length is already read-only from the layout.
                txtPumpID.Enabled = false;
                txtPipeComment.Enabled = false;
                txtFromManholeID.Enabled = false;
                txtToManholeID.Enabled = false;
                nmManualLength.Enabled = false;
                nmFromManholeElevation.Enabled = false;
                nmToManholeElevation.Enabled = false;
                // The result page is removed, not hidden, so group editing shows two tabs.
                tbc.TabPages.Remove(tbpResult);
            }
            if (IsSingleItemEditing)
            {
                // Only here does the result panel get an object; in group editing it keeps none.
                pnResult.FOGObject = fogObject;
            }
        }

        /// <summary>
        /// Registers a TableField strategy whose lookup lists entries of the element named
        /// lookupElementName.
        /// </summary>
        private void AddTableStrategy(string propertyName, string lookupElementName, FOGTableFieldControl control)
        {
            AddControlStrategy(new FogDataControlStrategy(propertyName, FogObjectPropertyType.TableField, control)
            {
                Lookup = new FogControlLookupSource(lookupElementName)
            });
        }

        /// <summary>
        /// With row = 2: top = 60, label at (8, 63), input at (162, 60); the label sits 3 pixels
        /// lower to line its text up with the input, and row is incremented so successive calls
        /// stack.
        /// </summary>
        private static void AddRow(TabPage page, ref int row, string caption, Control input)
        {
            int top = 8 + row * ROW_HEIGHT;
            page.Controls.Add(new Label { Text = caption, Location = new Point(8, top + 3), Size = new Size(LABEL_WIDTH, 20) });
            input.Location = new Point(12 + LABEL_WIDTH, top);
            input.Size = new Size(INPUT_WIDTH, 21);
            page.Controls.Add(input);
            row++;
        }
    }
}
