/*
 * Edits a PipeSymbology object through a panel of sewer-type colors, line widths and arrow
 * options. The constructor binds most controls two-way to named PipeSymbology properties, so
 * changes flow both ways as soon as a property changes. The three numeric boxes instead write back
 * on Validated and substitute defaults for empty or non-positive entries. Bindings tie the Enabled
 * state of the width inputs to the width radio buttons, and the arrows checkbox enables the arrow
 * panel. The width-breaks button passes the current intervals to the symbology's breaks factory
 * and stores what comes back, while a group of helpers copies colors, widths and arrow settings
 * out of existing ArcObjects renderers into the controls.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using FOG.Common;
using FOG.GraphControls.Settings;
using FOG.Interfaces;
using FogHeInterfaces;
using Binding = System.Windows.Forms.Binding;
using Constants = FOG.Interfaces.StructureConstants;

#endregion

namespace FOG.Project.DorneTia.Settings.Symbology
{
    internal class FOGHystemExtranPipeSympologySettingsControl : UserControl
    {
        #region Fields

        private System.ComponentModel.IContainer components;

        private RadioButton rbtnWidthDependOnAttributes;
        private RadioButton rbtnEqualWidth;
        private FogNumericControl m_ncSimpleSymbolSize;
        private Button btnPipeWidthAttributes;
        private ColorSettingControl cmbSanitarySewer;
        private ColorSettingControl cmbCombinedSewer;
        private ColorSettingControl cmbStormSewer;
        private CheckBox chkArrows;
        private GroupBox grbArrows;
        private ColorSettingControl cmbOtherTypes;
        private Panel pnlArrows;
        private RadioButton rbtnArrowInDigitizingDirection;
        private RadioButton rbtnArrowInSlopeDirection;
        private CheckBox chbArrowsAtCenter;
        private FogNumericControl m_ncArrowSize;
        private FogNumericControl m_ncStructureWidth;

        /// <summary>
        /// Pipe element whose field names and layer table feed the renderer-reading helpers.
        /// </summary>
        private readonly IFogElement m_pipeElement;
        /// <summary>
        /// The settings object that every binding and Validated handler writes into.
        /// </summary>
        private readonly PipeSymbology m_pipeSymbology;

        #endregion

        public FOGHystemExtranPipeSympologySettingsControl(IFogElement pipeElement, PipeSymbology pipeSymbology)
        {
            InitializeComponent();

            // InitializeComponent sets these minimums to double.MinValue, so this raise to zero
            // has to come after it.
            m_ncSimpleSymbolSize.Min = 0d;
            m_ncArrowSize.Min = 0d;
            m_ncStructureWidth.Min = 0d;

            m_pipeSymbology = pipeSymbology;
            m_pipeElement = pipeElement;

            rbtnEqualWidth.CheckedChanged += RadioButtonCheckedChanged;
            rbtnWidthDependOnAttributes.CheckedChanged += RadioButtonCheckedChanged;

            AddBinding(cmbCombinedSewer, "Color", m_pipeSymbology, "CombinedSewerColor");
            AddBinding(cmbStormSewer, "Color", m_pipeSymbology, "StormSewerColor");
            AddBinding(cmbSanitarySewer, "Color", m_pipeSymbology, "SeparateSewerColor");
            AddBinding(cmbOtherTypes, "Color", m_pipeSymbology, "OtherPipeColor");
            AddBinding(chbArrowsAtCenter, "Checked", m_pipeSymbology, "ArrowAtCenter");
            AddBinding(chkArrows, "Checked", m_pipeSymbology, "ShowArrows");
            // Only rbtnEqualWidth is bound to UseEqualWidths; rbtnWidthDependOnAttributes has no
            // binding and is set to the opposite state by RadioButtonCheckedChanged.
            AddBinding(rbtnEqualWidth, "Checked", m_pipeSymbology, "UseEqualWidths");
            // Both arrow-direction buttons sit in pnlArrows, so checking the digitizing button
            // unchecks this bound one and writes false to ArrowInDirectionOfSlope.
            AddBinding(rbtnArrowInSlopeDirection, "Checked", m_pipeSymbology, "ArrowInDirectionOfSlope");

            m_ncStructureWidth.Validated += StructureWidthValueValidated;
            // A stored width is shown only when positive; otherwise the box keeps the null value
            // set in InitializeComponent, and its Validated handler later stores the fallback of
            // 2.
            if (m_pipeSymbology.StructureWidth > 0d)
            {
                m_ncStructureWidth.Value = m_pipeSymbology.StructureWidth;
            }

            m_ncSimpleSymbolSize.Validated += PipeWidthValueValidated;
            if (m_pipeSymbology.PipeWidth > 0d)
            {
                m_ncSimpleSymbolSize.Value = m_pipeSymbology.PipeWidth;
            }

            m_ncArrowSize.Validated += ArrowSizeValueValidated;
            if (m_pipeSymbology.ArrowSize > 0d)
            {
                m_ncArrowSize.Value = m_pipeSymbology.ArrowSize;
            }

            // One-way state coupling: the equal-width size box is usable only in equal-width mode,
            // and the breaks button and structure width only in attribute mode.
            AddBinding(m_ncSimpleSymbolSize, "Enabled", rbtnEqualWidth, "Checked");
            AddBinding(btnPipeWidthAttributes, "Enabled", rbtnWidthDependOnAttributes, "Checked");
            AddBinding(m_ncStructureWidth, "Enabled", rbtnWidthDependOnAttributes, "Checked");

            // Runs the handler once by hand so the panel's Enabled state matches the Checked value
            // the binding has just loaded, because binding a value raises no click.
            chkArrows_CheckedChanged(chkArrows, EventArgs.Empty);

        }

        #region Event handlers

        /// <summary>
        /// Sets the other width radio button to the inverse of the sender's Checked state.
        /// </summary>
        private void RadioButtonCheckedChanged(object sender, EventArgs e)
        {
            var eventProducer = (RadioButton)sender;
            eventProducer.CheckedChanged -= RadioButtonCheckedChanged;
            if (ReferenceEquals(sender, rbtnEqualWidth))
            {
                rbtnWidthDependOnAttributes.Checked = !eventProducer.Checked;
            }
            else if (ReferenceEquals(sender, rbtnWidthDependOnAttributes))
            {
                rbtnEqualWidth.Checked = !eventProducer.Checked;
            }
        }

        private void PipeWidthAttributesClick(object sender, EventArgs e)
        {
            // The control's window handle becomes the owner of the modal classification dialog. On
            // cancel the factory returns the existing intervals, or an empty array when there are
            // none, and either result replaces WidthIntervals as a read-only wrapper.
            var breaks = m_pipeSymbology.WidthBreaksFactory.GenerateClassBreaks(Handle.ToInt32(), m_pipeSymbology.WidthIntervals);
            m_pipeSymbology.WidthIntervals = Array.AsReadOnly(breaks);

        }

        private void StructureWidthValueValidated(object sender, EventArgs e)
        {
            var numeric = sender as FogNumericControl;
            // Empty, zero or negative input stores 2 instead. For example, entering 0 gives
            // StructureWidth 2, and entering 3.5 stores 3.5.
            m_pipeSymbology.StructureWidth = !numeric.IsNull && numeric.DoubleValue > 0 ? numeric.DoubleValue : 2d;
        }

        private void PipeWidthValueValidated(object sender, EventArgs e)
        {
            var numeric = sender as FogNumericControl;
            m_pipeSymbology.PipeWidth = !numeric.IsNull && numeric.DoubleValue > 0 ? numeric.DoubleValue : 2d;
        }

        private void ArrowSizeValueValidated(object sender, EventArgs e)
        {
            var numeric = sender as FogNumericControl;
            // Same rule as the width handlers but with a fallback of 12, so an emptied arrow size
            // box stores ArrowSize 12.
            m_pipeSymbology.ArrowSize = !numeric.IsNull && numeric.DoubleValue > 0 ? numeric.DoubleValue : 12d;
        }

        private void chkArrows_CheckedChanged(object sender, EventArgs e)
        {
            pnlArrows.Enabled = chkArrows.Checked;
        }

        #endregion

        /// <summary>
        /// Both update modes are OnPropertyChanged, so source and control update each other
        /// immediately rather than on validation. Formatting is off, so values pass through without
        /// format conversion.
        /// </summary>
        private void AddBinding(Control targetControl, string propertyName, object dataSource, string dataMember)
        {
            var binding = targetControl.DataBindings.Add(propertyName, dataSource, dataMember);
            binding.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            binding.ControlUpdateMode = ControlUpdateMode.OnPropertyChanged;
            binding.FormattingEnabled = false;
        }

        #region Control Init methods

        private void InitControls()
        {
            if (m_pipeElement == null)
            {
                return;
            }
            var renderer = ((IGeoFeatureLayer)((IFogDataLayerSet)m_pipeElement).ESRIFeatureLayer).Renderer;
            if (renderer is IUniqueValueRenderer)
            {
                var uvRenderer = renderer as IUniqueValueRenderer;
                string pDiameterFieldName = m_pipeElement.Fields.FindESRIName(Constants.Pipes.TYPE);
                if(uvRenderer.FieldCount == 1 && string.Equals(uvRenderer.Field[0], pDiameterFieldName))
                {
                    SetColors(uvRenderer);
                    var symbol = uvRenderer.Symbol[uvRenderer.Value[0]];
                    InitSizes(symbol as ILineSymbol);
                    InitArrowPosition(symbol as ILineProperties);
                }
                rbtnArrowInDigitizingDirection.Checked = true;
            }
            else if (renderer is IBivariateRenderer)
            {
                InitByBivariateRenderer(renderer as IBivariateRenderer);
                rbtnArrowInDigitizingDirection.Checked = true;

            }
            else if (renderer is IFOGDirectionLineRenderer)
            {
                InitByCustomRenderer(renderer as IFOGDirectionLineRenderer);
               rbtnArrowInSlopeDirection.Checked = true;
            }
        }

        /// <summary>
        /// The base renderer supplies colors and widths, and the directed symbol supplies the
        /// arrow-at-center flag and arrow size; a null renderer leaves every control unchanged.
        /// </summary>
        private void InitByCustomRenderer(IFOGDirectionLineRenderer customRenderer)
        {
            if (customRenderer != null)
            {
                if (customRenderer.BaseRenderer is IUniqueValueRenderer)
                {
                    var uvRenderer = customRenderer.BaseRenderer as IUniqueValueRenderer;
                    string pDiameterFieldName = m_pipeElement.Fields.FindESRIName(Constants.Pipes.TYPE);
                    // Only a unique-value renderer keyed on exactly one field, the pipe TYPE
                    // field, is read; any other key leaves colors and sizes as they are.
                    if (uvRenderer.FieldCount == 1 && string.Equals(uvRenderer.Field[0], pDiameterFieldName))
                    {
                        SetColors(uvRenderer);
                        // Width and arrow size come from the symbol of the first unique value
                        // alone.
                        var symbol = uvRenderer.Symbol[uvRenderer.Value[0]];
                        InitSizes(symbol as ILineSymbol);
                    }
                }
                else if (customRenderer.BaseRenderer is IBivariateRenderer)
                {
                    InitByBivariateRenderer(customRenderer.BaseRenderer as IBivariateRenderer);
                }

                if (customRenderer.DirectedSymbol is IHystemExtranDirectionLineSymbol)
                {
                    var customSymbol = customRenderer.DirectedSymbol as IHystemExtranDirectionLineSymbol;
                    chbArrowsAtCenter.Checked = customSymbol.ShowArrowAtCenter;
                    m_ncArrowSize.Value = customSymbol.ArrowSize;
                }
            }
        }

        /// <summary>
        /// The center box is checked only when the first decoration element's first position is
        /// exactly 0.5; a missing symbol, no decoration or no elements unchecks it.
        /// </summary>
        private void InitArrowPosition(ILineProperties lineProperties)
        {
            if (lineProperties != null)
            {
                var decoration = lineProperties.LineDecoration;
                if (decoration != null && decoration.ElementCount > 0)
                {
                    var element = decoration.Element[0];
                    chbArrowsAtCenter.Checked = element.PositionCount > 0 &&
                                                element.get_Position(0) == 0.5;
                    return;
                }
            }
            chbArrowsAtCenter.Checked = false;
        }

        /// <summary>
        /// Selects attribute-dependent width mode. The main renderer then gives colors and arrow
        /// settings, and the variation class-breaks renderer gives the width intervals stored on
        /// m_pipeSymbology.
        /// </summary>
        private void InitByBivariateRenderer(IBivariateRenderer biRenderer)
        {
            if (biRenderer != null)
            {
                rbtnWidthDependOnAttributes.Checked = true;
                if (biRenderer.MainRenderer is IUniqueValueRenderer)
                {
                    var uvRenderer = (IUniqueValueRenderer)biRenderer.MainRenderer;
                    string pDiameterFieldName = m_pipeElement.Fields.FindESRIName(Constants.Pipes.TYPE);
                    if (uvRenderer.FieldCount == 1 && string.Equals(uvRenderer.Field[0], pDiameterFieldName))
                    {
                        SetColors(uvRenderer);
                        var symbol = uvRenderer.Symbol[uvRenderer.Value[0]];
                        InitArrowSize(symbol as ILineProperties);
                        InitArrowPosition(symbol as ILineProperties);
                    }
                }

                if (biRenderer.VariationRenderer is IClassBreaksRenderer)
                {
                    var classBreaksRenderer = (IClassBreaksRenderer)biRenderer.VariationRenderer;
                    var classBreaksUIProps = (IClassBreaksUIProperties)classBreaksRenderer;

                    // Builds one interval per break from the low bound, the upper break and the
                    // symbol's line width. For example, low break 0, break 200 and a symbol width
                    // of 3 give the interval (0, 200, 3).
                    var pipeWidthIntervals = new PipeWidthInterval[classBreaksRenderer.BreakCount];
                    for (int i = 0; i < classBreaksRenderer.BreakCount; i++)
                    {
                        pipeWidthIntervals[i] = new PipeWidthInterval(classBreaksUIProps.LowBreak[i], classBreaksRenderer.Break[i],
                                                                      GetLineWidth(classBreaksRenderer.Symbol[i]));
                    }
                    m_pipeSymbology.WidthIntervals = Array.AsReadOnly(pipeWidthIntervals);
                }
            }
        }

        /// <summary>
        /// Anything that is not a line symbol, including null, counts as width 0.
        /// </summary>
        private double GetLineWidth(ISymbol line)
        {
            if (!(line is ILineSymbol))
            {
                return 0d;
            }
            return ((ILineSymbol) line).Width;
        }

        /// <summary>
        /// Each unique value is compared with the decimal text of a HeSewerType member's integer
        /// value; values that match none of the three types are skipped, and the renderer's default
        /// symbol, when present, sets the other-types color.
        /// </summary>
        private void SetColors(IUniqueValueRenderer uniqueRenderer)
        {
            for (int i = 0; i < uniqueRenderer.ValueCount; i++)
            {
                var color = GraphicalUtils.Convert(((ILineSymbol)uniqueRenderer.Symbol[uniqueRenderer.Value[i]]).Color);
                if (string.Equals(uniqueRenderer.Value[i],
                                  ((int)HeSewerType.Combined).ToString()))
                {
                    cmbCombinedSewer.Color = color;
                }
                else if (string.Equals(uniqueRenderer.Value[i],
                         ((int)HeSewerType.Storm).ToString()))
                {
                    cmbStormSewer.Color = color;
                }
                else if (string.Equals(uniqueRenderer.Value[i],
                         ((int)HeSewerType.Sanitary).ToString()))
                {
                    cmbSanitarySewer.Color = color;
                }
            }

            if (uniqueRenderer.DefaultSymbol != null)
            {
                cmbOtherTypes.Color = GraphicalUtils.Convert(((ILineSymbol)uniqueRenderer.DefaultSymbol).Color);
            }
        }

        /// <summary>
        /// Loads the line width into the equal-width box, then reads the arrow size from the same
        /// symbol's decoration.
        /// </summary>
        private void InitSizes(ILineSymbol lineSymbol)
        {
            if (lineSymbol != null)
            {
                m_ncSimpleSymbolSize.Value = lineSymbol.Width;
                InitArrowSize(lineSymbol as ILineProperties);
            }
        }

        /// <summary>
        /// Reads the marker size of the first decoration element only when that element is a simple
        /// line decoration element carrying a marker symbol.
        /// </summary>
        private void InitArrowSize(ILineProperties lineProperties)
        {
            if (lineProperties != null
                && lineProperties.LineDecoration.ElementCount > 0)
            {
                var lineAttrib =
                    lineProperties.LineDecoration.Element[0] as ISimpleLineDecorationElement;
                if (lineAttrib != null)
                {
                    if (lineAttrib.MarkerSymbol != null)
                    {
                        m_ncArrowSize.Value = lineAttrib.MarkerSymbol.Size;
                    }
                }
            }
        }

        #endregion

        #region WinForms Designer Generated Code

        protected override void Dispose(bool disposing)
        {
            if (disposing
                && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Labels and group boxes stay locals, and the numeric boxes start empty with a full double
        /// range and two decimals. rbtnEqualWidth and rbtnArrowInDigitizingDirection start checked
        /// until the constructor's bindings load real values.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label lblSanitarySewer;
            System.Windows.Forms.Label lblStormSewer;
            System.Windows.Forms.Label lblCombinedSewer;
            System.Windows.Forms.GroupBox grbColors;
            System.Windows.Forms.Label lblOtherTypes;
            System.Windows.Forms.GroupBox grbThickness;
            System.Windows.Forms.Label lblStructureWidth;
            System.Windows.Forms.Label lblArrowSize;

            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FOGHystemExtranPipeSympologySettingsControl));

            this.cmbOtherTypes = new FOG.GraphControls.Settings.ColorSettingControl();
            this.cmbSanitarySewer = new FOG.GraphControls.Settings.ColorSettingControl();
            this.cmbCombinedSewer = new FOG.GraphControls.Settings.ColorSettingControl();
            this.cmbStormSewer = new FOG.GraphControls.Settings.ColorSettingControl();

            this.btnPipeWidthAttributes = new System.Windows.Forms.Button();
            this.rbtnWidthDependOnAttributes = new System.Windows.Forms.RadioButton();
            this.rbtnEqualWidth = new System.Windows.Forms.RadioButton();
            this.m_ncStructureWidth = new FogNumericControl(components);
            this.m_ncSimpleSymbolSize = new FogNumericControl(components);
            this.grbArrows = new System.Windows.Forms.GroupBox();
            this.pnlArrows = new System.Windows.Forms.Panel();
            this.rbtnArrowInDigitizingDirection = new System.Windows.Forms.RadioButton();
            this.rbtnArrowInSlopeDirection = new System.Windows.Forms.RadioButton();
            this.chbArrowsAtCenter = new System.Windows.Forms.CheckBox();
            this.m_ncArrowSize = new FogNumericControl(components);
            this.chkArrows = new System.Windows.Forms.CheckBox();


            lblSanitarySewer = new System.Windows.Forms.Label();
            lblStormSewer = new System.Windows.Forms.Label();
            lblCombinedSewer = new System.Windows.Forms.Label();
            grbColors = new System.Windows.Forms.GroupBox();
            lblOtherTypes = new System.Windows.Forms.Label();
            grbThickness = new System.Windows.Forms.GroupBox();
            lblStructureWidth = new System.Windows.Forms.Label();
            lblArrowSize = new System.Windows.Forms.Label();

            grbColors.SuspendLayout();
            grbThickness.SuspendLayout();
            this.grbArrows.SuspendLayout();
            this.pnlArrows.SuspendLayout();
            this.SuspendLayout();

            // lblSanitarySewer
            resources.ApplyResources(lblSanitarySewer, "lblSanitarySewer");
            lblSanitarySewer.Name = "lblSanitarySewer";

            // lblStormSewer
            resources.ApplyResources(lblStormSewer, "lblStormSewer");
            lblStormSewer.Name = "lblStormSewer";

            // lblCombinedSewer
            resources.ApplyResources(lblCombinedSewer, "lblCombinedSewer");
            lblCombinedSewer.Name = "lblCombinedSewer";

            // grbColors
            grbColors.Controls.Add(this.cmbOtherTypes);
            grbColors.Controls.Add(this.cmbSanitarySewer);
            grbColors.Controls.Add(this.cmbCombinedSewer);
            grbColors.Controls.Add(this.cmbStormSewer);
            grbColors.Controls.Add(lblOtherTypes);
            grbColors.Controls.Add(lblSanitarySewer);
            grbColors.Controls.Add(lblStormSewer);
            grbColors.Controls.Add(lblCombinedSewer);
            resources.ApplyResources(grbColors, "grbColors");
            grbColors.Name = "grbColors";
            grbColors.TabStop = false;

            // cmbOtherTypes
            this.cmbOtherTypes.Color = System.Drawing.Color.White;
            resources.ApplyResources(this.cmbOtherTypes, "cmbOtherTypes");
            this.cmbOtherTypes.Name = "cmbOtherTypes";

            // cmbSanitarySewer
            this.cmbSanitarySewer.Color = System.Drawing.Color.White;
            resources.ApplyResources(this.cmbSanitarySewer, "cmbSanitarySewer");
            this.cmbSanitarySewer.Name = "cmbSanitarySewer";

            // cmbCombinedSewer
            this.cmbCombinedSewer.Color = System.Drawing.Color.White;
            resources.ApplyResources(this.cmbCombinedSewer, "cmbCombinedSewer");
            this.cmbCombinedSewer.Name = "cmbCombinedSewer";

            // cmbStormSewer
            this.cmbStormSewer.Color = System.Drawing.Color.White;
            resources.ApplyResources(this.cmbStormSewer, "cmbStormSewer");
            this.cmbStormSewer.Name = "cmbStormSewer";

            // lblOtherTypes
            resources.ApplyResources(lblOtherTypes, "lblOtherTypes");
            lblOtherTypes.Name = "lblOtherTypes";

            // grbThickness
            grbThickness.Controls.Add(this.btnPipeWidthAttributes);
            grbThickness.Controls.Add(this.rbtnWidthDependOnAttributes);
            grbThickness.Controls.Add(this.rbtnEqualWidth);
            grbThickness.Controls.Add(this.m_ncStructureWidth);
            grbThickness.Controls.Add(this.m_ncSimpleSymbolSize);
            grbThickness.Controls.Add(lblStructureWidth);
            resources.ApplyResources(grbThickness, "grbLineThickness");
            grbThickness.Name = "grbLineThickness";
            grbThickness.TabStop = false;

            // btnPipeWidthAttributes
            resources.ApplyResources(this.btnPipeWidthAttributes, "btnPipeWidthAttributes");
            this.btnPipeWidthAttributes.Name = "btnPipeWidthAttributes";
            this.btnPipeWidthAttributes.UseVisualStyleBackColor = true;
            this.btnPipeWidthAttributes.Click += new System.EventHandler(this.PipeWidthAttributesClick);

            // rbtnWidthDependOnAttributes
            resources.ApplyResources(this.rbtnWidthDependOnAttributes, "rbtnWidthDependOnAttributes");
            this.rbtnWidthDependOnAttributes.Name = "rbtnWidthDependOnAttributes";
            this.rbtnWidthDependOnAttributes.UseVisualStyleBackColor = true;

            // rbtnEqualWidth
            resources.ApplyResources(this.rbtnEqualWidth, "rbtnEqualWidth");
            this.rbtnEqualWidth.Checked = true;
            this.rbtnEqualWidth.Name = "rbtnEqualWidth";
            this.rbtnEqualWidth.TabStop = true;
            this.rbtnEqualWidth.UseVisualStyleBackColor = true;

            // m_ncStructureWidth
            resources.ApplyResources(this.m_ncStructureWidth, "m_ncStructureWidth");
            this.m_ncStructureWidth.Max = double.MaxValue;
            this.m_ncStructureWidth.Min = double.MinValue;
            this.m_ncStructureWidth.Name = "m_ncStructureWidth";
            this.m_ncStructureWidth.Precision = 2;
            this.m_ncStructureWidth.Value = null;

            // m_ncSimpleSymbolSize
            resources.ApplyResources(this.m_ncSimpleSymbolSize, "m_ncSimpleSymbolSize");
            this.m_ncSimpleSymbolSize.Max = double.MaxValue;
            this.m_ncSimpleSymbolSize.Min = double.MinValue;
            this.m_ncSimpleSymbolSize.Name = "m_ncSimpleSymbolSize";
            this.m_ncSimpleSymbolSize.Precision = 2;
            this.m_ncSimpleSymbolSize.Value = null;

            // lblStructureWidth
            resources.ApplyResources(lblStructureWidth, "lblStructureWidth");
            lblStructureWidth.Name = "lblStructureWidth";

            // lblArrowSize
            resources.ApplyResources(lblArrowSize, "lblArrowSize");
            lblArrowSize.Name = "lblArrowSize";

            // grbArrows
            this.grbArrows.Controls.Add(this.pnlArrows);
            this.grbArrows.Controls.Add(this.chkArrows);
            resources.ApplyResources(this.grbArrows, "grbArrows");
            this.grbArrows.Name = "grbArrows";
            this.grbArrows.TabStop = false;

            // pnlArrows
            resources.ApplyResources(this.pnlArrows, "pnlArrows");
            this.pnlArrows.Controls.Add(this.rbtnArrowInDigitizingDirection);
            this.pnlArrows.Controls.Add(this.rbtnArrowInSlopeDirection);
            this.pnlArrows.Controls.Add(lblArrowSize);
            this.pnlArrows.Controls.Add(this.chbArrowsAtCenter);
            this.pnlArrows.Controls.Add(this.m_ncArrowSize);
            this.pnlArrows.Name = "pnlArrows";

            // rbtnArrowInDigitizingDirection
            resources.ApplyResources(this.rbtnArrowInDigitizingDirection, "rbtnArrowInDigitizingDirection");
            this.rbtnArrowInDigitizingDirection.Checked = true;
            this.rbtnArrowInDigitizingDirection.Name = "rbtnArrowInDigitizingDirection";
            this.rbtnArrowInDigitizingDirection.TabStop = true;
            this.rbtnArrowInDigitizingDirection.UseVisualStyleBackColor = true;

            // rbtnArrowInSlopeDirection
            resources.ApplyResources(this.rbtnArrowInSlopeDirection, "rbtnArrowInSlopeDirection");
            this.rbtnArrowInSlopeDirection.Name = "rbtnArrowInSlopeDirection";
            this.rbtnArrowInSlopeDirection.UseVisualStyleBackColor = true;

            // chbArrowsAtCenter
            resources.ApplyResources(this.chbArrowsAtCenter, "chbArrowsAtCenter");
            this.chbArrowsAtCenter.Name = "chbArrowsAtCenter";
            this.chbArrowsAtCenter.UseVisualStyleBackColor = true;

            // m_ncArrowSize
            resources.ApplyResources(this.m_ncArrowSize, "m_ncArrowSize");
            this.m_ncArrowSize.Max = double.MaxValue;
            this.m_ncArrowSize.Min = double.MinValue;
            this.m_ncArrowSize.Name = "m_ncArrowSize";
            this.m_ncArrowSize.Precision = 2;
            this.m_ncArrowSize.Value = null;

            // chkArrows
            resources.ApplyResources(this.chkArrows, "chkArrows");
            this.chkArrows.Name = "chkArrows";
            this.chkArrows.UseVisualStyleBackColor = true;
            this.chkArrows.CheckedChanged += new System.EventHandler(this.chkArrows_CheckedChanged);

            // FOGHystemExtranPipeSympologySettingsControl
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grbArrows);
            this.Controls.Add(grbThickness);
            this.Controls.Add(grbColors);
            this.Name = "FOGHystemExtranPipeSympologySettingsControl";

            grbColors.ResumeLayout(false);
            grbColors.PerformLayout();
            grbThickness.ResumeLayout(false);
            grbThickness.PerformLayout();
            this.grbArrows.ResumeLayout(false);
            this.grbArrows.PerformLayout();
            this.pnlArrows.ResumeLayout(false);
            this.pnlArrows.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
