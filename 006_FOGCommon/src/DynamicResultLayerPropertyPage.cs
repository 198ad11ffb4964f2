/*
 * Edits the renderer of a dynamic result layer through a COM-visible ArcGIS layer property page.
 * SetObjects scans the inspected set, keeps the layer and any active view, and fills either the
 * class-breaks grid or the unique-values grid from the layer's current renderer through
 * InitializeByRenderer. Grid edits, buttons, check boxes and the arrow button mark the page dirty,
 * while m_isInitializing keeps code-driven fills from doing so. Apply builds a new renderer from
 * the grid rows, wrapping class breaks in a direction-line renderer when arrows are checked, and
 * hands it and its legend group to the layer. Each symbol cell keeps the ISymbol in its Tag and a
 * 16x16 preview bitmap as its Value. The static COM functions register the class as a layer
 * property page.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.DisplayUI;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Display;
using FOG.Interfaces;
using FOG.Common.Properties;

namespace FOG.Common
{
    /// <summary>
    /// A Property page that allows changing the ID and the Dynamic Value based renderer <see cref="IDynamicResultLayer"/>
    /// </summary>
    [Guid(GUID), ComVisible(true), ProgId(PROG_ID), ClassInterface(ClassInterfaceType.None)]
    public class DynamicResultLayerPropertyPage : BasePropertyPage
    {
        #region Constants

        /// <summary>
        /// The ProgID Guid
        /// </summary>
        internal new const string PROG_ID = "FOG.Common.DynamicResultLayerPropertyPage";
        
        /// <summary>
        /// The ClassGuid Guid
        /// </summary>
        internal new const string GUID = "6E94E87D-2B07-4092-96BE-E2465246A94E";

        /// <summary>
        /// Defines the default width and height of the symbol picture box
        /// </summary>
        internal const int SYMBOL_BITMAP_SIZE = 16;
        
        #endregion

        #region Class Members

        /// <summary>
        /// The target layer. May come as null, check
        /// </summary>
        private IDynamicResultLayer m_targetLayer;
        /// <summary>
        /// The target active view. Mainly to auto refresh the TOC. May be null.
        /// </summary>
        private IActiveView m_activeView;

        /// <summary>
        /// The current feature renderer. May not come
        /// </summary>
        private FOG.Interfaces.IValueOrientedRenderer m_currentFeatureRenderer;

        /// <summary>
        /// Is this a point layer?
        /// True if we deal with Point layer and false if we deal with a Line layer.
        /// </summary>
        private bool m_isPointLayer;

        /// <summary>
        /// The direction arrow selector
        /// </summary>
        private readonly ArrowButtonManager m_arrowSymbolButton;

        /// <summary>
        /// True while the controls are filled by code, so changes don't dirty the page
        /// </summary>
        private bool m_isInitializing;

        #endregion
        
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DynamicResultLayerPropertyPage"/> class.
        /// </summary>
        public DynamicResultLayerPropertyPage()
        {
            // Must run first, because btnArrow, the grids and the check boxes used below are
            // created here.
            InitializeComponent();

            // Starts with a fresh arrow marker symbol, so a symbol exists before any renderer has
            // been read; InitializeByRenderer replaces it when the layer has a direction renderer.
            m_arrowSymbolButton = new ArrowButtonManager(btnArrow, this)
                                          {
                                              ArrowSymbol = new ArrowMarkerSymbolClass()
                                          };

            
            // Title and icon fields come from the page base class; the icon is read from an
            // embedded bitmap whose manifest name must match the string exactly.
            m_pageTitle = Resources.TITLE_DYNAMIC_LAYER_PAGE;
            m_bitmap = (FogBitmap)(System.Drawing.Bitmap)System.Drawing.Image.FromStream (this.GetType().Assembly.GetManifestResourceStream("FOG.Common.ArcGisSystem.Custom.DynamicLayer.DynamicResultLayerPropertyPage.bmp"));

            // Binding keeps the arrow button enabled exactly while the show-direction box is
            // checked, with no handler code.
            btnArrow.DataBindings.Add("Enabled", chkShowDirection, "Checked");

            // These grid handlers are wired here rather than in InitializeComponent: parsing turns
            // typed 'to' text into doubles, and value changes dirty the page and chain class
            // boundaries.
            dgvClasses.CellParsing += dgvClasses_CellParsing;
            dgvClasses.CellValueChanged += dgvClasses_CellValueChanged;
            dgvUniqueValues.CellValueChanged += dgvUniqueValues_CellValueChanged;

            // Arrow symbol changes dirty the page.
            m_arrowSymbolButton.SymbolChanged += OnArrowSymbolChanged;
        }

        #endregion

        #region IPropertyPage Implementation
        /// <summary>
        /// Determines whether the page applies to the specified object.
        /// </summary>
        /// <param name="objects">An ISet of objects being inspected.</param>
        /// <returns>True or false </returns>
        public override bool Applies(ISet objects)
        {
            // Bug 11491. If 'null' or empty set don't apply
            if (objects == null || objects.Count == 0)
                return false;

            // ISet is walked with an internal cursor, so it is reset before Next is called until
            // it returns null.
            objects.Reset();
            object currentObj;
            while ((currentObj = objects.Next()) != null)
            {
                // Returns true as soon as one dynamic result layer is found; other objects in the
                // set do not matter.
                if (currentObj is IDynamicResultLayer)
                    return true;
            }

            // No member of the set is a dynamic result layer, so the page is not offered.
            return false;
        }

        /// <summary>
        /// Sets the objects.
        /// </summary>
        /// <param name="objects">The objects.</param>
        public override void SetObjects(ISet objects)
        {
            // Bug 11491. If 'null' or empty set don't apply
            if (objects == null || objects.Count == 0)
                return;

            // Reset to null so garbage collected will let us unload.
            m_activeView = null;
            // Both references are cleared before the scan, so a set without an active view or
            // layer does not leave one from an earlier call.
            m_targetLayer = null;

            // Same cursor walk as in Applies.
            objects.Reset();
            object currentObj;
            while ((currentObj = objects.Next()) != null)
            {
                if (currentObj is IDynamicResultLayer)
                {
                    // If the set holds several dynamic result layers, each overwrites these fields
                    // and reruns InitializeByRenderer, so the last one is the one edited.
                    m_targetLayer = currentObj as IDynamicResultLayer;

                    // The page reads the layer's existing renderer here; Apply later replaces it
                    // with a newly built object.
                    m_currentFeatureRenderer = m_targetLayer.DynamicValueBasedRenderer;

                    // Any shape other than a point, polygons included, gets the line-style preview
                    // in SetSymbolToRow.
                    m_isPointLayer = m_targetLayer.SourceFeatureClass.ShapeType ==
                           esriGeometryType.esriGeometryPoint;

                    // Called after the renderer and m_isPointLayer are set, because the preview
                    // bitmaps drawn while filling rows depend on both.
                    InitializeByRenderer();
                }
                else if (currentObj is IActiveView)
                {
                    // Kept just so Apply can refresh the view and the table of contents.
                    m_activeView = currentObj as IActiveView;
                }
            }            
        }

        /// <summary>
        /// Deactivates this instance.
        /// </summary>
        public override void Deactivate()
        {
            // Releases the layer, view and renderer references; the grids keep their rows and the
            // symbols stored in cell Tags.
            m_targetLayer = null;
            m_activeView = null;
            m_currentFeatureRenderer = null;
        }

        /// <summary>
        /// Applies the changes on the target
        /// </summary>
        public override void Apply()
        {
            // Only apply when page is dirty (changes were made!)
            if (m_dirtyFlag)
            {
                // Partially refresh map
                if (m_activeView != null)
                {
                    // The geography phase is refreshed and a contents change is signalled here,
                    // within the same Apply call that swaps the renderer below.
                    m_activeView.PartialRefresh(esriViewDrawPhase.esriViewGeography, null, null);
                    m_activeView.ContentsChanged();
                }

                // Define new renderer before any other property is changed
                if (m_targetLayer != null)
                {
                    #region Class or Unique Rendering definition

                    // A new renderer is built from the grid on each Apply, so rows removed from
                    // the grid are absent from it; if neither radio button is checked, the
                    // renderer read in SetObjects is assigned back unchanged.
                    if (rbClassBreaksRenderer.Checked)
                    {
                        // Create new ClassBreaksRenderer with the supposed details
                        m_currentFeatureRenderer
                            = new ValueBasedClassBreaksRenderer();

                        // This typed reference is kept because m_currentFeatureRenderer may be
                        // replaced by the direction wrapper further down.
                        IValueClassBreaksRenderer classBreaksRenderer = (IValueClassBreaksRenderer)m_currentFeatureRenderer;

                        // Run on all the classes grid table and create new classes
                        for (int i = 0; i < dgvClasses.RowCount; i++)
                        {
                            double rowFrom = Convert.ToDouble(dgvClasses.Rows[i].Cells[colFrom.Index].Value);
                            double rowTo = Convert.ToDouble(dgvClasses.Rows[i].Cells[colTo.Index].Value);
                            // The symbol lives in the cell Tag; a row that never got a symbol
                            // yields null here.
                            ISymbol rowSymbol = dgvClasses.Rows[i].Cells[colSymbol.Index].Tag as ISymbol;
                            string rowLabel = dgvClasses.Rows[i].Cells[colComments.Index].Value.ToString();

                            // Intervals are added in grid order; rows [MinValue, 10] and [10,
                            // MaxValue] become two intervals sharing the boundary 10.
                            classBreaksRenderer.AddInterval(rowFrom, rowTo, rowSymbol, rowLabel);
                        }

                        // The absolute-values flag is written only in the class-breaks branch; the
                        // unique-value branch leaves the layer's flag as it was.
                        m_targetLayer.TreatResultsAsAbsolute = chkUseAbsoluteValues.Checked;

                        // With arrows checked the class-breaks renderer becomes the base of a
                        // direction renderer, and that wrapper is what the layer receives;
                        // InitializeByRenderer recognises and unwraps it.
                        if (chkShowDirection.Checked)
                        {
                            // The wrapper takes the arrow symbol currently held by the arrow
                            // button manager.
                            m_currentFeatureRenderer = new ValueBasedDirectionLineRenderer();

                            ((IValueLineDirectionRenderer)m_currentFeatureRenderer).BaseRenderer = (FOG.Interfaces.IValueOrientedRenderer)classBreaksRenderer;
                            ((IValueLineDirectionRenderer)m_currentFeatureRenderer).DirectionArrow = m_arrowSymbolButton.ArrowSymbol;
                        }                        
                    }
                    else if (rbUniqueValueRendering.Checked)
                    {
                        // Unique-value rows become value-to-symbol correspondences in grid order.
                        m_currentFeatureRenderer = new ValueBasedUniqueValueRenderer();
                        IValueUniqueValueRenderer uniqueValueRenderer = (IValueUniqueValueRenderer)m_currentFeatureRenderer;

                        for (int i = 0; i < dgvUniqueValues.RowCount; i++)
                        {
                            object val = dgvUniqueValues.Rows[i].Cells[colUniqueValue.Index].Value;
                            // A null value cell is passed on as a null string instead of throwing
                            // on ToString.
                            string rowValue = val == null ? null : val.ToString();
                            // Symbol again comes from the cell Tag, null when never chosen.
                            ISymbol rowSymbol = dgvUniqueValues.Rows[i].Cells[colUniqueSymbol.Index].Tag as ISymbol;
                            string rowLabel = dgvUniqueValues.Rows[i].Cells[colUniqueLabel.Index].Value.ToString();

                            // Use the custom method to add new value correspondence
                            uniqueValueRenderer.AddCorrespondence(rowValue, rowSymbol, rowLabel);
                        }
                    }

                    // Apply to the Target object!
                    m_targetLayer.DynamicValueBasedRenderer = m_currentFeatureRenderer;

                    // The legend group is built from the renderer just assigned, so it matches
                    // what the layer draws.
                    ILegendGroup symbolizationLegendGroup =
                        m_currentFeatureRenderer.MakeLegendGroup();

                    // The heading uses the layer name through ILayer, so the target layer object
                    // must also implement ILayer or this cast throws.
                    symbolizationLegendGroup.Heading
                        = ((ILayer) m_targetLayer).Name;

                    // Stored on the layer for its legend and table-of-contents entries.
                    m_targetLayer.SymbolizationLegendGroup = symbolizationLegendGroup;

                    #endregion
                }

                // Set the page un-dirty
                SetPageDirty(false);
            }
        }

        #endregion

        #region Control State Functions

        /// <summary>
        /// Initializes the page by the feature renderer (Class Breaks or Unique Value).
        /// </summary>
        private void InitializeByRenderer()
        {
            // With no target layer the controls are left as they are.
            if (m_targetLayer == null)
            {
                return;
            }

            // Set while checkboxes, radio buttons and grid cells are filled by code, so their
            // change handlers neither dirty the page nor chain class values.
            m_isInitializing = true;

            // A null renderer leaves every control in its previous state.
            if (m_currentFeatureRenderer != null)
            {
                // By Default we dont show direction arrow
                chkShowDirection.Checked = false;

                #region Class Breaks or Dynamic Value Renderer initialization


                // Shortcut to the two of them. Easy, isn't it?
                if (m_currentFeatureRenderer is IValueClassBreaksRenderer)
                {
                    // Plain class-breaks renderer: grid filled, class-breaks mode selected, arrows
                    // left unchecked.
                    InitByClassBreaksRenderer((IValueClassBreaksRenderer)m_currentFeatureRenderer);

                    // Absolute-values box mirrors the layer flag that Apply writes back in
                    // class-breaks mode.
                    chkUseAbsoluteValues.Checked = m_targetLayer.TreatResultsAsAbsolute;
                }
                    #endregion
                
                #region Unique or Dynamic Value Renderer initialization
                else if (m_currentFeatureRenderer is IValueUniqueValueRenderer)
                {
                    // Unique-value renderer: radio button and tab switched, then the grid rebuilt
                    // from the renderer's values.
                    IValueUniqueValueRenderer uniqueRenderer
                        = (IValueUniqueValueRenderer)m_currentFeatureRenderer;

                    // Set the fields as unique renderer
                    rbUniqueValueRendering.Checked = true;
                    // Tab selection follows the radio button so the visible grid matches the mode.
                    rendererTabControl.SelectedTab = tabPageUnique;

                    // Cleared first so rerunning SetObjects does not append to rows from an
                    // earlier layer.
                    dgvUniqueValues.Rows.Clear();

                    // Values are read by index from 0 to ValuesCount - 1, and each value is looked
                    // up again to get its symbol and label.
                    for (int i = 0; i < uniqueRenderer.ValuesCount; i++)
                    {
                        string rendererValue = uniqueRenderer.Values[i];
                        ISymbol rendererSymbol;
                        string rendererLabel;

                        uniqueRenderer.GetCorrespondence(rendererValue,
                                                         out rendererSymbol, out rendererLabel);

                        // Add the row now
                        AddUniqueRow(rendererValue, rendererSymbol, rendererLabel);
                    }
                }
                    #endregion
                
                #region Directional lines, same initialization as Class Breaks, set the arrow cover
                else if (m_currentFeatureRenderer is IValueLineDirectionRenderer &&
                    ((IValueLineDirectionRenderer)m_currentFeatureRenderer).BaseRenderer != null &&
                    ((IValueLineDirectionRenderer)m_currentFeatureRenderer).BaseRenderer is IValueClassBreaksRenderer)
                {
                    // Direction renderer over a class-breaks base: the grid is filled from the
                    // base; a direction renderer with any other base matches no branch and the
                    // grids keep their earlier content.
                    InitByClassBreaksRenderer( (((IValueLineDirectionRenderer)m_currentFeatureRenderer).BaseRenderer as IValueClassBreaksRenderer));

                    // Arrows...
                    chkShowDirection.Checked = true;
                    // Restores the arrow so Apply can hand it back to a new direction renderer.
                    m_arrowSymbolButton.ArrowSymbol = ((IValueLineDirectionRenderer)m_currentFeatureRenderer).DirectionArrow;

                    // Same layer flag as in the plain class-breaks branch.
                    chkUseAbsoluteValues.Checked = m_targetLayer.TreatResultsAsAbsolute;
                }
                #endregion
            }

            // Code-driven filling is over; later control changes again dirty the page.
            m_isInitializing = false;
        }

        /// <summary>
        /// Inits the page by the feature RendererCast content <see cref="IValueClassBreaksRenderer"/>
        /// </summary>
        /// <param name="classBreaksRenderer">The class breaks renderer.</param>
        private void InitByClassBreaksRenderer(IValueClassBreaksRenderer classBreaksRenderer)
        {
            // Set class breaks window
            rbClassBreaksRenderer.Checked = true;
            // Checking the radio button and selecting the tab puts the page in class-breaks mode
            // before the rows are filled.
            rendererTabControl.SelectedTab = tabPageClassBreaks;

            // Cleared so intervals are not appended to rows from a previous fill.
            dgvClasses.Rows.Clear();

            // Intervals are read by index from 0 to IntervalCount - 1 and added in that order,
            // keeping the grid order equal to the renderer order.
            for (int i = 0; i < classBreaksRenderer.IntervalCount; i++)
            {
                double rendererFrom; double rendererTo;
                ISymbol rendererSymbol;
                string rendererLabel;

                // Each interval yields its bounds, symbol and label through out parameters,
                // matching the four grid columns.
                classBreaksRenderer.GetInterval(i, out rendererFrom, out rendererTo,
                                                out rendererSymbol, out rendererLabel);

                // Add the row now
                AddClassRow(rendererFrom, rendererTo, rendererSymbol, rendererLabel);
            }
        }

        #endregion

        #region Control Events

        #region Renderers And Buttons Handling

        /// <summary>
        /// Handles the CheckedChanged event of the rb_RendererType Radio Buttons
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void rb_RendererTypeChanged(object sender, EventArgs e)
        {
            // Both radio buttons share this handler, so a switch runs it twice, once for the
            // button unchecking and once for the one checking.
            if (!m_isInitializing)
                SetPageDirty(true);

            // Panels are enabled in opposite states, so only the grid of the chosen renderer can
            // be edited.
            pnlUnique.Enabled = rbUniqueValueRendering.Checked;
            pnlClassBreaks.Enabled = !rbUniqueValueRendering.Checked;
        }

        #region Grid Buttons

        /// <summary>
        /// The intervals grid's row adding button
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnAddRow_Click(object sender, EventArgs e)
        {
            // Set so the CellValueChanged raised while the new row is filled does not copy its
            // 'to' into other rows; dirtiness is set explicitly just below.
            m_isInitializing = true;

            // Always dirty on grid changes
            SetPageDirty(true);

            // If rows exist should copy the last one to keep a pattern
            if (dgvClasses.RowCount > 0)
            {
                // Take the next row starting point...
                double rowFrom = FogValuesConverter.ToDouble(dgvClasses.Rows[dgvClasses.RowCount - 1].Cells[colTo.Index].Value,
                                                             double.MaxValue);

                // The new row reuses the last row's symbol; e.g. a last row [5, 20] gives a new
                // row [20, MaxValue] labelled "20- ".
                ISymbol rowSymbol = dgvClasses.Rows[dgvClasses.RowCount - 1].Cells[colSymbol.Index].Tag as ISymbol;

                // Add the class row with all the stuff
                AddClassRow(rowFrom, double.MaxValue, rowSymbol, rowFrom + "- ");            
            }
            else
            {
                // The first row covers the whole double range, from double.MinValue to
                // double.MaxValue, with no symbol.
                AddClassRow(double.MinValue, double.MaxValue, null, " - ");
            }

            // Later grid edits go back to dirtying and chaining.
            m_isInitializing = false;
        }

        /// <summary>
        /// Adds the class row.
        /// </summary>
        /// <param name="fromValue">From value.</param>
        /// <param name="toValue">To value.</param>
        /// <param name="symbol">The symbol.</param>
        /// <param name="label">The label.</param>
        private void AddClassRow(double fromValue, double toValue, ISymbol symbol, string label)
        {
            ((System.ComponentModel.ISupportInitialize)dgvClasses).BeginInit();

            // Add row
            DataGridViewRow row = dgvClasses.Rows[dgvClasses.Rows.Add()];
            row.Cells[colFrom.Index].Value = fromValue;
            row.Cells[colTo.Index].Value = toValue;   
            // The label goes to the comments column, which Apply passes to the renderer as the
            // interval label.
            row.Cells[colComments.Index].Value = label;

            // Set symbol to the right cell
            SetSymbolToRow(row.Index, colSymbol.Index, dgvClasses, symbol);

            // Select added row (at cell selection mode)
            DataGridViewColumn firstVisibleColumn
                = dgvClasses.Columns.GetFirstColumn(DataGridViewElementStates.Visible);
            // Selects the new row's first visible cell, since the grid is in cell selection mode.
            row.Cells[firstVisibleColumn.Index].Selected = true;

            ((System.ComponentModel.ISupportInitialize)dgvClasses).EndInit();
        }

        /// <summary>
        /// Sets the symbol to row.
        /// </summary>
        /// <param name="rowIndex">Index of the row.</param>
        /// <param name="cellIndex">Index of the cell.</param>
        /// <param name="dataGrid">The data grid.</param>
        /// <param name="symbol">The symbol.</param>
        private void SetSymbolToRow(int rowIndex, int cellIndex, DataGridView dataGrid, ISymbol symbol)
        {
            // Works on any grid, given the row and the symbol column index.
            DataGridViewRow row = dataGrid.Rows[rowIndex];

            // Set default symbol if symbol is null.
            if (symbol == null)
            {
                // With no symbol the cell shows the column's null image and the Tag is left as it
                // was.
                row.Cells[cellIndex].Value = row.Cells[cellIndex].Style.NullValue;
                return;
            }

            // Convert symbol to bitmap
            FogBitmap tempBitmap = new FogBitmap();
            // Preview canvas is SYMBOL_BITMAP_SIZE square (16x16) on white.
            tempBitmap.CreateBitmap(new System.Drawing.Size(SYMBOL_BITMAP_SIZE, SYMBOL_BITMAP_SIZE), System.Drawing.Color.White);
            using (System.Drawing.Graphics tempGraphics = System.Drawing.Graphics.FromImage(tempBitmap.Bitmap))
            {
                // The symbol draws through the GDI device context of the bitmap's Graphics until
                // ResetDC below.
                symbol.SetupDC(tempGraphics.GetHdc().ToInt32(), null);
                IGeometry tempGeometry;

                if (m_isPointLayer)
                {
                    // Point layers draw one marker at the canvas centre, (8, 8).
                    tempGeometry = GeometryUtils.CreatePoint(SYMBOL_BITMAP_SIZE / 2,
                                                SYMBOL_BITMAP_SIZE / 2);
                }
                else
                {
                    // Other layers draw a horizontal line from x = 16/16 = 1 to x = 16*15/16 = 15,
                    // at y = 8.
                    tempGeometry = new PolylineClass();
                    IPoint fromPoint = GeometryUtils.CreatePoint(SYMBOL_BITMAP_SIZE / 16, SYMBOL_BITMAP_SIZE / 2);
                    IPoint toPoint = GeometryUtils.CreatePoint(SYMBOL_BITMAP_SIZE * 15/ 16, SYMBOL_BITMAP_SIZE / 2);

                    ((IPolyline)tempGeometry).FromPoint = fromPoint;
                    ((IPolyline)tempGeometry).ToPoint = toPoint;

                }

                // Draws into the bitmap and then releases the device context.
                symbol.Draw(tempGeometry);
                symbol.ResetDC();
            }

            // Set bitmap result to table's cell item, make the value the bitmap and the tag the symbol for easy retriving
            row.Cells[cellIndex].Value = tempBitmap.Bitmap;
            // Tag holds the ISymbol that Apply and EditSymbol read back; Value is just the preview
            // image.
            row.Cells[cellIndex].Tag = symbol;
        }

        /// <summary>
        /// Adds the unique row.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="symbol">The symbol.</param>
        /// <param name="label">The label.</param>
        private void AddUniqueRow(string value, ISymbol symbol, string label)
        {
            ((System.ComponentModel.ISupportInitialize)dgvUniqueValues).BeginInit();

            // Add row
            DataGridViewRow row = dgvUniqueValues.Rows[dgvUniqueValues.Rows.Add()];
            // Value and label are set straight; the value column is read-only, so values come from
            // the renderer or from the add button.
            row.Cells[colUniqueValue.Index].Value = value;
            row.Cells[colUniqueLabel.Index].Value = label;

            // Set symbol to the right cell
            SetSymbolToRow(row.Index, colUniqueSymbol.Index, dgvUniqueValues, symbol);

            // Select added row (at cell selection mode)
            DataGridViewColumn firstVisibleColumn
                = dgvClasses.Columns.GetFirstColumn(DataGridViewElementStates.Visible);
            // Selects the first visible cell of the new row, using the column order of dgvClasses.
            row.Cells[firstVisibleColumn.Index].Selected = true;

            ((System.ComponentModel.ISupportInitialize)dgvUniqueValues).EndInit();
        }

        /// <summary>
        /// Handles the Click event of the btnDeleteSelectedRow control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnDeleteSelectedRow_Click(object sender, EventArgs e)
        {
            // Always dirty on grid changes
            SetPageDirty(true);

            // The page is marked dirty even when the grid is empty and nothing is removed.
            if (dgvClasses.Rows.Count == 0)
                return;

            // Delete the last row (always at cell mode, ever!)
            // If deleting any other than last, the entire set is brokened!
            ((System.ComponentModel.ISupportInitialize)dgvClasses).BeginInit();
            // The last row is removed, not the selected one, so each remaining row's 'from' still
            // equals the previous row's 'to'.
            dgvClasses.Rows.RemoveAt(dgvClasses.Rows.Count - 1);
            ((System.ComponentModel.ISupportInitialize)dgvClasses).EndInit();
        }

        /// <summary>
        /// Handles the CellValueChanged event of the dgvClasses.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DataGridViewCellEventArgs"/> instance containing the event data.</param>
        private void dgvClasses_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (!m_isInitializing)
            {
                // User edits dirty the page; code-driven fills skip this whole block.
                SetPageDirty(true);
		
                // Replace the next row's value automatically
                if (e.ColumnIndex == colTo.Index &&
                    e.RowIndex != dgvClasses.Rows.Count - 1)
                {
                    // Editing a 'to' copies it into the next row's 'from': rows [0, 10], [10, 20]
                    // become [0, 15], [15, 20] when 10 is changed to 15; that copy raises this
                    // event again for the 'from' column, which chains no further.
                    dgvClasses.Rows[e.RowIndex + 1].Cells[colFrom.Index].Value =
                        dgvClasses.Rows[e.RowIndex].Cells[colTo.Index].Value;
                }
            }
        }        

        /// <summary>
        /// Handles the CellValueChanged event of the dgvUniqueValues.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DataGridViewCellEventArgs"/> instance containing the event data.</param>
        private void dgvUniqueValues_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Unique-value edits only dirty the page; there is no chaining between rows.
            if (!m_isInitializing)
            {
                SetPageDirty(true);
            }
        }

        /// <summary>
        /// Makes sure morons will be able to fill in right data details
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DataGridViewCellParsingEventArgs"/> instance containing the event data.</param>
        private void dgvClasses_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            // Allow moron fields in values. We want to allow them to enter the right 
            // thing in the 'to' column, as oppose to the 'from' column, hence the
            // check.
            if (e.ColumnIndex == colTo.Index)
            {
                // For this text column the typed content arrives as a string.
                string newValue = (string)e.Value;
                double result;

                // Current culture is tried first, then invariant: where the decimal separator is a
                // comma, "2.5" fails the first try and parses as 2.5 in the second.
                if (Double.TryParse(newValue, NumberStyles.Float, CultureInfo.CurrentCulture, out result)
                    || Double.TryParse(newValue, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
                {
                    // The cell stores a double, the same type AddClassRow writes.
                    e.Value = result;
                }    
                else
                {
                    // Reset value to 0, in the worst case its an error anyway so there's no point
                    // leaving the user uninformed
                    e.Value = 0.0;
                }

                // Marks parsing as done so the grid does not apply its own conversion; only the
                // 'to' column reaches here, because 'from' is read-only.
                e.ParsingApplied = true;
            }
        }

        #endregion
        #endregion
        #region Symbol Selection Handling

        /// <summary>
        /// Handles the CellDoubleClick event of the dgv control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DataGridViewCellEventArgs"/> instance containing the event data.</param>
        private void dgvClasses_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Symbol column only; a double-click elsewhere keeps normal cell editing.
            if (e.ColumnIndex == colSymbol.Index)
            {
                // Opens the symbol selector for the clicked class row.
                EditSymbol(dgvClasses, e);
            }
        }

        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Same rule for the unique-value grid's symbol column.
            if (e.ColumnIndex == colUniqueSymbol.Index)
            {
                // Opens the symbol selector for the clicked unique-value row.
                EditSymbol(dgvUniqueValues, e);
            }
        }

        /// <summary>
        /// Lets the user edit the symbol of the double clicked cell.
        /// </summary>
        /// <param name="dataGrid">The data grid.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DataGridViewCellEventArgs"/> instance containing the event data.</param>
        private void EditSymbol(DataGridView dataGrid, DataGridViewCellEventArgs e)
        {
            // Header double-clicks give row index -1 and are ignored.
            if (e.RowIndex < 0)
                return;

            // The current symbol comes from the Tag and may be null for a row that never got one.
            ISymbol currentSymbol
                = dataGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag as ISymbol;

            // The selector is seeded with the current symbol.
            ISymbolSelector theCarlSelector = new SymbolSelectorClass();
            theCarlSelector.AddSymbol(currentSymbol);
            // Shown modally over the page window; the block runs only when the user confirms.
            if (theCarlSelector.SelectSymbol(Handle.ToInt32()))
            {
                // The chosen symbol is read from index 0 of the selector.
                currentSymbol = theCarlSelector.GetSymbolAt(0);

                // Redraws the preview and stores the new symbol in the Tag.
                SetSymbolToRow(e.RowIndex, e.ColumnIndex, dataGrid, currentSymbol);

                // Dirtied only after a confirmed choice; a cancelled dialog leaves the page
                // unchanged.
                SetPageDirty(true);
            }
        }

        /// <summary>
        /// Arrow symbol changes dirty the page without checking m_isInitializing.
        /// </summary>
        private void OnArrowSymbolChanged(object sender, EventArgs e)
        {
            SetPageDirty(true);
        }
        #endregion

        #region Unique Buttons Handling

        #region Grid Buttons

        /// <summary>
        /// The unique grid's row adding button
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnAddUnique_Click(object sender, EventArgs e)
        {
            // Suppresses change handling while the row is filled; dirtiness is set directly below.
            m_isInitializing = true;

            // Always dirty on grid changes
            SetPageDirty(true);

            // The new row has an empty value, no symbol and the label " - ".
            AddUniqueRow("", null, " - ");

            // Later grid edits dirty the page again.
            m_isInitializing = false;
        }

        /// <summary>
        /// Handles the Click event of the btnRemoveUnique control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnRemoveUnique_Click(object sender, EventArgs e)
        {
            // Always dirty on grid changes
            SetPageDirty(true);

            // As with class rows, dirty is set even when the grid is empty.
            if (dgvUniqueValues.Rows.Count == 0)
                return;

            // Delete the last row (always at cell mode, ever!)
            // If deleting any other than last, the entire set is brokened!
            ((System.ComponentModel.ISupportInitialize)dgvUniqueValues).BeginInit();
            // The last row is removed, whatever cell is selected.
            dgvUniqueValues.Rows.RemoveAt(dgvUniqueValues.Rows.Count - 1);
            ((System.ComponentModel.ISupportInitialize)dgvUniqueValues).EndInit();
        }

        #endregion

        #endregion

        #region Absolute Values Usage and other external check boxes

        /// <summary>
        /// User toggles dirty the page; toggles made during initialization do not.
        /// </summary>
        private void chkUseAbsoluteValues_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_isInitializing)
            {
                SetPageDirty(true);
            }
        }

        /// <summary>
        /// Same rule; the arrow button's enabled state follows this box through the data binding.
        /// </summary>
        private void chkShowDirection_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_isInitializing)
            {
                SetPageDirty(true);
            }
        }

        #endregion

        #endregion

        #region ICopyPasteCapablePropertyPage Implementation

        /// <summary>
        /// Returns the given object when it is already a dynamic result layer; otherwise a new
        /// DynamicPresetDataResultLayer is made.
        /// </summary>
        public override object CreateCompatibleObject(object kind)
        {
            if (kind != null && kind is IDynamicResultLayer)
            {
                return kind;
            }
            var dynamicPresetDataResultLayer = new DynamicPresetDataResultLayer();
            
            return dynamicPresetDataResultLayer;
        }

        /// <summary>
        /// Copies source feature class, absolute flag, ID field, renderer and time step from the
        /// given layer onto the target, so SetObjects must have set m_targetLayer first.
        /// </summary>
        public override void QueryObject(object theObject)
        {
            var lyr = theObject as IDynamicResultLayer;
            if (lyr != null)
            {
                m_targetLayer.SourceFeatureClass = lyr.SourceFeatureClass;
                m_targetLayer.TreatResultsAsAbsolute = lyr.TreatResultsAsAbsolute;
                m_targetLayer.IdField = lyr.IdField;
                m_targetLayer.DynamicValueBasedRenderer = lyr.DynamicValueBasedRenderer;
                m_targetLayer.CurrentDataTimeStep = lyr.CurrentDataTimeStep;
            }
        }

        #endregion

        #region Class Registration/ Disposal

        /// <summary>
        /// Handles ArcGIS Class Registration
        /// </summary>
        /// <param name="registerType">Type of the register.</param>
        [ComRegisterFunction, ComVisible(false)]
        private static void RegisterFunction(Type registerType)
        {
            // Runs during COM registration of this type.
            ArcGISCategoryRegistration(registerType);
        }

        /// <summary>
        /// Handles ArcGIS Class Unregistration
        /// </summary>
        /// <param name="registerType">Type of the register.</param>
        [ComUnregisterFunction, ComVisible(false)]
        private static void UnregisterFunction(Type registerType)
        {
            // Runs during COM unregistration of this type.
            ArcGISCategoryUnregistration(registerType);
        }

        /// <summary>
        /// Apply ArcGIS Class Registration
        /// </summary>
        /// <param name="registerType">Type of the register.</param>
        private static void ArcGISCategoryRegistration(Type registerType)
        {
            // The doubled braces put braces around the GUID, giving a key of the form
            // HKEY_CLASSES_ROOT\CLSID\{guid}.
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            // Adds that class key to the layer property page category.
            LayerPropertyPages.Register(regKey);
        }

        /// <summary>
        /// Apply ArcGIS Class Unregistration
        /// </summary>
        /// <param name="registerType">Type of the register.</param>
        private static void ArcGISCategoryUnregistration(Type registerType)
        {
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            // Removes the class key from the same category.
            LayerPropertyPages.Unregister(regKey);
        }


        /// <summary>
        /// Disposes designer components when disposing, then the arrow button manager on either
        /// path, then the base page.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();                
            }

            if (m_arrowSymbolButton != null)
            {
                m_arrowSymbolButton.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DynamicResultLayerPropertyPage));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.label1 = new System.Windows.Forms.Label();
            this.rendererTabControl = new System.Windows.Forms.TabControl();
            this.tabPageUnique = new System.Windows.Forms.TabPage();
            this.pnlUnique = new System.Windows.Forms.Panel();
            this.btnRemoveUnique = new System.Windows.Forms.Button();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.btnAddUnique = new System.Windows.Forms.Button();
            this.dgvUniqueValues = new System.Windows.Forms.DataGridView();
            this.colUniqueSymbol = new System.Windows.Forms.DataGridViewImageColumn();
            this.colUniqueValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colUniqueLabel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPageClassBreaks = new System.Windows.Forms.TabPage();
            this.pnlClassBreaks = new System.Windows.Forms.Panel();
            this.btnArrow = new System.Windows.Forms.Button();
            this.chkUseAbsoluteValues = new System.Windows.Forms.CheckBox();
            this.chkShowDirection = new System.Windows.Forms.CheckBox();
            this.btnDeleteSelectedRow = new System.Windows.Forms.Button();
            this.btnAddRow = new System.Windows.Forms.Button();
            this.dgvClasses = new System.Windows.Forms.DataGridView();
            this.colSymbol = new System.Windows.Forms.DataGridViewImageColumn();
            this.colFrom = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colComments = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblAmountOfClasses = new System.Windows.Forms.Label();
            this.rbUniqueValueRendering = new System.Windows.Forms.RadioButton();
            this.rbClassBreaksRenderer = new System.Windows.Forms.RadioButton();
            this.rendererTabControl.SuspendLayout();
            this.tabPageUnique.SuspendLayout();
            this.pnlUnique.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvUniqueValues)).BeginInit();
            this.tabPageClassBreaks.SuspendLayout();
            this.pnlClassBreaks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvClasses)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // rendererTabControl
            // 
            this.rendererTabControl.Controls.Add(this.tabPageUnique);
            this.rendererTabControl.Controls.Add(this.tabPageClassBreaks);
            resources.ApplyResources(this.rendererTabControl, "rendererTabControl");
            this.rendererTabControl.Name = "rendererTabControl";
            this.rendererTabControl.SelectedIndex = 0;
            // 
            // tabPageUnique
            // 
            this.tabPageUnique.Controls.Add(this.pnlUnique);
            resources.ApplyResources(this.tabPageUnique, "tabPageUnique");
            this.tabPageUnique.Name = "tabPageUnique";
            this.tabPageUnique.UseVisualStyleBackColor = true;
            // 
            // pnlUnique
            // 
            this.pnlUnique.Controls.Add(this.btnRemoveUnique);
            this.pnlUnique.Controls.Add(this.btnAddUnique);
            this.pnlUnique.Controls.Add(this.dgvUniqueValues);
            resources.ApplyResources(this.pnlUnique, "pnlUnique");
            this.pnlUnique.Name = "pnlUnique";
            // 
            // btnRemoveUnique
            // 
            resources.ApplyResources(this.btnRemoveUnique, "btnRemoveUnique");
            this.btnRemoveUnique.ImageList = this.imageList;
            this.btnRemoveUnique.Name = "btnRemoveUnique";
            this.btnRemoveUnique.UseVisualStyleBackColor = true;
            this.btnRemoveUnique.Click += new System.EventHandler(this.btnRemoveUnique_Click);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.imageList.Images.SetKeyName(0, "add.bmp");
            this.imageList.Images.SetKeyName(1, "delete.bmp");
            this.imageList.Images.SetKeyName(2, "movedown.bmp");
            this.imageList.Images.SetKeyName(3, "moveup.bmp");
            this.imageList.Images.SetKeyName(4, "rename.bmp");
            this.imageList.Images.SetKeyName(5, "select.bmp");
            this.imageList.Images.SetKeyName(6, "unselect.bmp");
            // 
            // btnAddUnique
            // 
            resources.ApplyResources(this.btnAddUnique, "btnAddUnique");
            this.btnAddUnique.ImageList = this.imageList;
            this.btnAddUnique.Name = "btnAddUnique";
            this.btnAddUnique.UseVisualStyleBackColor = true;
            this.btnAddUnique.Click += new System.EventHandler(this.btnAddUnique_Click);
            // 
            // dgvUniqueValues
            // 
            this.dgvUniqueValues.AllowUserToAddRows = false;
            this.dgvUniqueValues.AllowUserToDeleteRows = false;
            this.dgvUniqueValues.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dgvUniqueValues, "dgvUniqueValues");
            this.dgvUniqueValues.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvUniqueValues.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvUniqueValues.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvUniqueValues.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colUniqueSymbol,
            this.colUniqueValue,
            this.colUniqueLabel});
            this.dgvUniqueValues.MultiSelect = false;
            this.dgvUniqueValues.Name = "dgvUniqueValues";
            this.dgvUniqueValues.RowHeadersVisible = false;
            this.dgvUniqueValues.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvUniqueValues.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvUniqueValues.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellDoubleClick);
            // 
            // colUniqueSymbol
            // 
            this.colUniqueSymbol.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colUniqueSymbol.FillWeight = 50F;
            resources.ApplyResources(this.colUniqueSymbol, "colUniqueSymbol");
            this.colUniqueSymbol.Name = "colUniqueSymbol";
            this.colUniqueSymbol.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // colUniqueValue
            // 
            this.colUniqueValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colUniqueValue.DefaultCellStyle = dataGridViewCellStyle2;
            this.colUniqueValue.FillWeight = 75F;
            resources.ApplyResources(this.colUniqueValue, "colUniqueValue");
            this.colUniqueValue.Name = "colUniqueValue";
            this.colUniqueValue.ReadOnly = true;
            this.colUniqueValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colUniqueLabel
            // 
            this.colUniqueLabel.FillWeight = 300F;
            resources.ApplyResources(this.colUniqueLabel, "colUniqueLabel");
            this.colUniqueLabel.Name = "colUniqueLabel";
            // 
            // tabPageClassBreaks
            // 
            this.tabPageClassBreaks.Controls.Add(this.pnlClassBreaks);
            resources.ApplyResources(this.tabPageClassBreaks, "tabPageClassBreaks");
            this.tabPageClassBreaks.Name = "tabPageClassBreaks";
            this.tabPageClassBreaks.UseVisualStyleBackColor = true;
            // 
            // pnlClassBreaks
            // 
            this.pnlClassBreaks.Controls.Add(this.btnArrow);
            this.pnlClassBreaks.Controls.Add(this.chkUseAbsoluteValues);
            this.pnlClassBreaks.Controls.Add(this.chkShowDirection);
            this.pnlClassBreaks.Controls.Add(this.btnDeleteSelectedRow);
            this.pnlClassBreaks.Controls.Add(this.btnAddRow);
            this.pnlClassBreaks.Controls.Add(this.dgvClasses);
            this.pnlClassBreaks.Controls.Add(this.lblAmountOfClasses);
            this.pnlClassBreaks.Controls.Add(this.label1);
            resources.ApplyResources(this.pnlClassBreaks, "pnlClassBreaks");
            this.pnlClassBreaks.Name = "pnlClassBreaks";
            // 
            // btnArrow
            // 
            resources.ApplyResources(this.btnArrow, "btnArrow");
            this.btnArrow.Name = "btnArrow";
            this.btnArrow.UseVisualStyleBackColor = true;
            // 
            // chkUseAbsoluteValues
            // 
            resources.ApplyResources(this.chkUseAbsoluteValues, "chkUseAbsoluteValues");
            this.chkUseAbsoluteValues.Name = "chkUseAbsoluteValues";
            this.chkUseAbsoluteValues.UseVisualStyleBackColor = true;
            this.chkUseAbsoluteValues.CheckedChanged += new System.EventHandler(this.chkUseAbsoluteValues_CheckedChanged);
            // 
            // chkShowDirection
            // 
            resources.ApplyResources(this.chkShowDirection, "chkShowDirection");
            this.chkShowDirection.Name = "chkShowDirection";
            this.chkShowDirection.UseVisualStyleBackColor = true;
            this.chkShowDirection.CheckedChanged += new System.EventHandler(this.chkShowDirection_CheckedChanged);
            // 
            // btnDeleteSelectedRow
            // 
            resources.ApplyResources(this.btnDeleteSelectedRow, "btnDeleteSelectedRow");
            this.btnDeleteSelectedRow.ImageList = this.imageList;
            this.btnDeleteSelectedRow.Name = "btnDeleteSelectedRow";
            this.btnDeleteSelectedRow.UseVisualStyleBackColor = true;
            this.btnDeleteSelectedRow.Click += new System.EventHandler(this.btnDeleteSelectedRow_Click);
            // 
            // btnAddRow
            // 
            resources.ApplyResources(this.btnAddRow, "btnAddRow");
            this.btnAddRow.ImageList = this.imageList;
            this.btnAddRow.Name = "btnAddRow";
            this.btnAddRow.UseVisualStyleBackColor = true;
            this.btnAddRow.Click += new System.EventHandler(this.btnAddRow_Click);
            // 
            // dgvClasses
            // 
            this.dgvClasses.AllowUserToAddRows = false;
            this.dgvClasses.AllowUserToDeleteRows = false;
            this.dgvClasses.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dgvClasses, "dgvClasses");
            this.dgvClasses.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvClasses.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvClasses.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvClasses.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSymbol,
            this.colFrom,
            this.colTo,
            this.colComments});
            this.dgvClasses.MultiSelect = false;
            this.dgvClasses.Name = "dgvClasses";
            this.dgvClasses.RowHeadersVisible = false;
            this.dgvClasses.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvClasses.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvClasses.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvClasses_CellDoubleClick);
            // 
            // colSymbol
            // 
            this.colSymbol.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colSymbol.FillWeight = 50F;
            resources.ApplyResources(this.colSymbol, "colSymbol");
            this.colSymbol.Name = "colSymbol";
            this.colSymbol.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // colFrom
            // 
            this.colFrom.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colFrom.DefaultCellStyle = dataGridViewCellStyle4;
            this.colFrom.FillWeight = 75F;
            resources.ApplyResources(this.colFrom, "colFrom");
            this.colFrom.Name = "colFrom";
            this.colFrom.ReadOnly = true;
            this.colFrom.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colTo
            // 
            this.colTo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colTo.FillWeight = 75F;
            resources.ApplyResources(this.colTo, "colTo");
            this.colTo.Name = "colTo";
            // 
            // colComments
            // 
            this.colComments.FillWeight = 200F;
            resources.ApplyResources(this.colComments, "colComments");
            this.colComments.Name = "colComments";
            // 
            // lblAmountOfClasses
            // 
            resources.ApplyResources(this.lblAmountOfClasses, "lblAmountOfClasses");
            this.lblAmountOfClasses.Name = "lblAmountOfClasses";
            // 
            // rbUniqueValueRendering
            // 
            resources.ApplyResources(this.rbUniqueValueRendering, "rbUniqueValueRendering");
            this.rbUniqueValueRendering.Checked = true;
            this.rbUniqueValueRendering.Name = "rbUniqueValueRendering";
            this.rbUniqueValueRendering.TabStop = true;
            this.rbUniqueValueRendering.UseVisualStyleBackColor = true;
            this.rbUniqueValueRendering.CheckedChanged += new System.EventHandler(this.rb_RendererTypeChanged);
            // 
            // rbClassBreaksRenderer
            // 
            resources.ApplyResources(this.rbClassBreaksRenderer, "rbClassBreaksRenderer");
            this.rbClassBreaksRenderer.Name = "rbClassBreaksRenderer";
            this.rbClassBreaksRenderer.TabStop = true;
            this.rbClassBreaksRenderer.UseVisualStyleBackColor = true;
            this.rbClassBreaksRenderer.CheckedChanged += new System.EventHandler(this.rb_RendererTypeChanged);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rbClassBreaksRenderer);
            this.Controls.Add(this.rbUniqueValueRendering);
            this.Controls.Add(this.rendererTabControl);
            this.Name = "DynamicResultLayerPropertyPage";
            this.rendererTabControl.ResumeLayout(false);
            this.tabPageUnique.ResumeLayout(false);
            this.pnlUnique.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvUniqueValues)).EndInit();
            this.tabPageClassBreaks.ResumeLayout(false);
            this.pnlClassBreaks.ResumeLayout(false);
            this.pnlClassBreaks.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvClasses)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Container for designer components such as the image list.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabControl rendererTabControl;
        private System.Windows.Forms.TabPage tabPageUnique;
        private System.Windows.Forms.TabPage tabPageClassBreaks;
        /// <summary>
        /// Starts checked from the designer, so the page opens in unique-value mode until a
        /// renderer is read.
        /// </summary>
        private System.Windows.Forms.RadioButton rbUniqueValueRendering;
        private System.Windows.Forms.RadioButton rbClassBreaksRenderer;
        private System.Windows.Forms.Panel pnlUnique;
        private System.Windows.Forms.Panel pnlClassBreaks;
        private System.Windows.Forms.Label lblAmountOfClasses;
        private System.Windows.Forms.DataGridView dgvClasses;
        private System.Windows.Forms.Button btnDeleteSelectedRow;
        private System.Windows.Forms.Button btnAddRow;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Button btnRemoveUnique;
        private System.Windows.Forms.Button btnAddUnique;
        private System.Windows.Forms.DataGridView dgvUniqueValues;
        /// <summary>
        /// The symbol column holds the preview bitmap in Value and the ISymbol in Tag.
        /// </summary>
        private System.Windows.Forms.DataGridViewImageColumn colSymbol;
        /// <summary>
        /// Read-only in the designer; its values come from AddClassRow and from chaining in
        /// dgvClasses_CellValueChanged.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn colFrom;
        /// <summary>
        /// The one editable bound column, parsed to doubles by dgvClasses_CellParsing.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn colTo;
        private System.Windows.Forms.DataGridViewTextBoxColumn colComments;
        private System.Windows.Forms.DataGridViewImageColumn colUniqueSymbol;
        /// <summary>
        /// Read-only in the designer, so unique values come from the renderer or as the empty
        /// string from the add button.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn colUniqueValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn colUniqueLabel;
        /// <summary>
        /// Toggles the direction wrapper in Apply and enables btnArrow through the binding.
        /// </summary>
        private System.Windows.Forms.CheckBox chkShowDirection;
        private System.Windows.Forms.CheckBox chkUseAbsoluteValues;
        /// <summary>
        /// Managed by ArrowButtonManager, which owns the arrow symbol.
        /// </summary>
        private System.Windows.Forms.Button btnArrow;

        #endregion
        #endregion
    }
}
