/*
 * Provides an abstract, COM-visible property page that edits how an IDynamicResultLayer symbolizes
 * its result values, either as unique values or as class breaks. Class breaks can optionally be
 * wrapped in a direction-line renderer that carries an arrow symbol. SetObjects picks the layer
 * and the active view out of the set it receives, and InitializeByRenderer fills one of two grids
 * from the layer's current renderer. User edits to the grids, checkboxes, radio buttons and arrow
 * symbol mark the page dirty; Apply then builds a new renderer from the grid rows and gives it,
 * with a fresh legend group, to the layer. The m_isInitializing flag is shared by the handlers and
 * keeps fills done by the code itself from counting as user edits.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;

using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.DisplayUI;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.esriSystem;

using FOG.Interfaces;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Project;
using FOG.Project.Customization;

namespace Fog.Extension.Customization.DynamicLayer
{
  [Guid("FFF8B3FA-AB14-4235-B94D-3C0354D4F90F")]
  [ComVisible(true)]
  public abstract class DynamicResultLayerPropertyPage : FOG.Common.BasePropertyPage
  {
    /// <summary>
    /// Width and height in pixels of each symbol preview bitmap; previews are centred on half of
    /// it, which is 8.
    /// </summary>
    internal const int SYMBOL_BITMAP_SIZE = 16;

    /// <summary>
    /// Layer being edited. SetObjects sets it and Deactivate clears it; Apply, InitializeByRenderer
    /// and QueryObject read it.
    /// </summary>
    private IDynamicResultLayer m_targetLayer;
    /// <summary>
    /// View refreshed by Apply. It stays null when the set holds no IActiveView, and then no
    /// refresh happens.
    /// </summary>
    private IActiveView m_activeView;
    /// <summary>
    /// Renderer read from the layer by SetObjects, and replaced by a newly built one in Apply.
    /// </summary>
    private IValueOrientedRenderer m_currentFeatureRenderer;

    /// <summary>
    /// True when the source feature class holds points. SetSymbolToRow then draws a centred point
    /// instead of a horizontal line.
    /// </summary>
    private bool m_isPointLayer;
    /// <summary>
    /// Holds the arrow symbol used when direction display is on, and raises SymbolChanged when the
    /// user picks a new one.
    /// </summary>
    readonly ArrowButtonManager m_arrowSymbolButton;

    /// <summary>
    /// Set while the code fills grids or adds rows itself, so that the change handlers do not mark
    /// the page dirty.
    /// </summary>
    private bool m_isInitializing;

    protected DynamicResultLayerPropertyPage()
    {
      InitializeComponent();

      // Starts with a fresh arrow marker, so a default arrow exists before any direction renderer
      // is loaded.
      m_arrowSymbolButton = new ArrowButtonManager(btnArrow, this)
      {
        ArrowSymbol = new ArrowMarkerSymbolClass()
      };

      m_pageTitle = Resources.TITLE_DYNAMIC_LAYER_PAGE;
      BitmapName = "Fog.Extension.Customization.DynamicLayer.DynamicResultLayerPropertyPage.bmp";

      // Ties the arrow button's Enabled state to the direction checkbox, so the arrow can be
      // edited only while direction display is checked.
      btnArrow.DataBindings.Add("Enabled", chkShowDirection, "Checked");

      // CellParsing turns typed To text into a double before CellValueChanged copies it into the
      // next row.
      dgvClasses.CellParsing += dgvClasses_CellParsing;
      dgvClasses.CellValueChanged += dgvClasses_CellValueChanged;
      dgvUniqueValues.CellValueChanged += dgvUniqueValues_CellValueChanged;

      m_arrowSymbolButton.SymbolChanged += OnArrowSymbolChanged;

    }

    #region IFogPropertyPage4 Members

    /// <summary>
    /// Returns true as soon as any object in the set is a dynamic result layer. A null or empty set
    /// gives false. Reset rewinds the set before Next is called.
    /// </summary>
    public override Boolean Applies(ISet objects)
    {
      // Check for a null set.
      if (objects == null || objects.Count == 0)
        return false;

      objects.Reset();
      object currentObject;
      while ((currentObject = objects.Next()) != null)
      {
        if (currentObject is IDynamicResultLayer)
          return true;
      }

      return false;
    }

    /// <summary>
    /// Walks the whole set. Every IDynamicResultLayer found becomes the target and reloads the
    /// page, so with several layers the last one wins. An IActiveView found is kept for the refresh
    /// in Apply. A null or empty set leaves the earlier targets as they were.
    /// </summary>
    public override void SetObjects(ISet objects)
    {
      // Check for null set.
      if (objects == null || objects.Count == 0)
        return;

      // Capture the target objects.
      m_activeView = null;
      m_targetLayer = null;
      objects.Reset();

      object currentObject;
      while ((currentObject = objects.Next()) != null)
      {
        if (currentObject is IDynamicResultLayer)
        {
          m_targetLayer = currentObject as IDynamicResultLayer;
          m_currentFeatureRenderer = m_targetLayer.DynamicValueBasedRenderer;
          // The layer must already have a source feature class here, because its ShapeType is read
          // directly.
          m_isPointLayer = m_targetLayer.SourceFeatureClass.ShapeType == esriGeometryType.esriGeometryPoint;
          InitializeByRenderer();
        }
        else if (currentObject is IActiveView)
        {
          m_activeView = currentObject as IActiveView;
        }
      }
    }

    /// <summary>
    /// Drops the references to the layer, view and renderer. The grid contents stay until the next
    /// SetObjects.
    /// </summary>
    public override void Deactivate()
    {
      m_targetLayer = null;
      m_activeView = null;
      m_currentFeatureRenderer = null;
    }

    /// <summary>
    /// Does nothing unless the page is dirty. Otherwise the renderer is rebuilt from scratch from
    /// the grid of the checked radio button rather than edited in place, so rows removed from the
    /// grid disappear from the layer.
    /// </summary>
    public override void Apply()
    {
      // Apply if we need to.
      if (m_dirtyFlag)
      {
        // Refesh the map view and the TOC.
        if (m_activeView != null)
        {
          m_activeView.PartialRefresh(esriViewDrawPhase.esriViewGeography, null, null);
          m_activeView.ContentsChanged();
        }

        if (m_targetLayer != null)
        {
          if (rbClassBreaksRenderer.Checked)
          {
            m_currentFeatureRenderer = new ValueBasedClassBreaksRenderer();
            IValueClassBreaksRenderer classBreaksRenderer = (IValueClassBreaksRenderer)m_currentFeatureRenderer;

            // Each row becomes one interval built from its From value, its To value, the symbol
            // kept in the symbol cell's Tag, and its comment text. A row with no symbol passes a
            // null symbol.
            for (int rowIndex = 0; rowIndex < dgvClasses.RowCount; rowIndex++)
            {
              double fromValue = Convert.ToDouble(dgvClasses.Rows[rowIndex].Cells[colFrom.Index].Value);
              double toValue = Convert.ToDouble(dgvClasses.Rows[rowIndex].Cells[colTo.Index].Value);
              ISymbol symbol = dgvClasses.Rows[rowIndex].Cells[colSymbol.Index].Tag as ISymbol;
              string label = dgvClasses.Rows[rowIndex].Cells[colComments.Index].Value.ToString();
              classBreaksRenderer.AddInterval(fromValue, toValue, symbol, label);
            }
            // The absolute-values flag is written only in class-breaks mode; unique-value mode
            // leaves the layer's setting unchanged.
            m_targetLayer.TreatResultsAsAbsolute = chkUseAbsoluteValues.Checked;

            // With direction on, the class-breaks renderer becomes the base of a direction
            // renderer, which also takes the button's arrow and becomes the layer's renderer.
            if (chkShowDirection.Checked)
            {
              m_currentFeatureRenderer = new ValueBasedDirectionLineRenderer();
              ((IValueLineDirectionRenderer)m_currentFeatureRenderer).BaseRenderer = (IValueOrientedRenderer)classBreaksRenderer;
              ((IValueLineDirectionRenderer)m_currentFeatureRenderer).DirectionArrow = m_arrowSymbolButton.ArrowSymbol;
            }
          }
          else if (rbUniqueValueRendering.Checked)
          {
            m_currentFeatureRenderer = new ValueBasedUniqueValueRenderer();
            var valueBaseRenderer = (IValueUniqueValueRenderer)m_currentFeatureRenderer;
            for (int rowIndex = 0; rowIndex < dgvUniqueValues.RowCount; rowIndex++)
            {
              var value = dgvUniqueValues.Rows[rowIndex].Cells[colUniqueValue.Index].Value;
              // A null cell value is passed as null; any other value, including the empty string
              // from a new row, is passed as its string form.
              var valueNew = value == null ? null : value.ToString();
              var symbol = dgvUniqueValues.Rows[rowIndex].Cells[colUniqueSymbol.Index].Tag as ISymbol;
              var label = dgvUniqueValues.Rows[rowIndex].Cells[colUniqueLabel.Index].Value.ToString();
              valueBaseRenderer.AddCorrespondence(valueNew, symbol, label);
            }
          }

          m_targetLayer.DynamicValueBasedRenderer = m_currentFeatureRenderer;
          // The legend group is regenerated from the renderer just assigned and headed by the
          // layer name, so the layer must also implement ILayer.
          ILegendGroup symbologyGroup = m_currentFeatureRenderer.MakeLegendGroup();
          symbologyGroup.Heading = ((ILayer)m_targetLayer).Name;
          m_targetLayer.SymbolizationLegendGroup = symbologyGroup;
        }

        // Set the flag back to false since we've now applied the changes.
        SetPageDirty(false);
      }
    }

    #endregion


    #region IFogPropertyPageRenderer Members

    /// <summary>
    /// Loads the controls from m_currentFeatureRenderer while the m_isInitializing guard is set.
    /// The direction checkbox is cleared first and checked again only for a direction renderer
    /// whose base is class breaks. A null renderer, or one of another kind, leaves the grids and
    /// radio buttons as they were.
    /// </summary>
    private void InitializeByRenderer()
    {
      if (m_targetLayer == null)
      {
        return;
      }

      m_isInitializing = true;
      if (m_currentFeatureRenderer != null)
      {
        // Initializing paging by current renderer
        chkShowDirection.Checked = false;

        if (m_currentFeatureRenderer is IValueClassBreaksRenderer)
        {
          InitByClassBreaksRenderer((IValueClassBreaksRenderer)m_currentFeatureRenderer);
          chkUseAbsoluteValues.Checked = m_targetLayer.TreatResultsAsAbsolute;
        }
        else if (m_currentFeatureRenderer is IValueUniqueValueRenderer)
        {
          var uniqueValueRenderer = (IValueUniqueValueRenderer)m_currentFeatureRenderer;
          rbUniqueValueRendering.Checked = true;
          rendererTabControl.SelectedTab = tabPageUnique;
          dgvUniqueValues.Rows.Clear();
          ISymbol symbol = null;
          string label = null;
          // Reads each stored value and looks up its symbol and label by that value, so the rows
          // follow the renderer's Values order.
          for (int index = 0; index < uniqueValueRenderer.ValuesCount; index++)
          {
            string value = uniqueValueRenderer.Values[index];
            uniqueValueRenderer.GetCorrespondence(value, out symbol, out label);
            AddUniqueRow(value, symbol, label);
          }
        }
        else if (m_currentFeatureRenderer is IValueLineDirectionRenderer &&
                 ((IValueLineDirectionRenderer)m_currentFeatureRenderer).BaseRenderer is IValueClassBreaksRenderer)
        {
          // Fills the class grid from the direction renderer's base and restores its arrow,
          // mirroring the wrapping that Apply does.
          InitByClassBreaksRenderer(((IValueLineDirectionRenderer)m_currentFeatureRenderer).BaseRenderer as IValueClassBreaksRenderer);

          chkShowDirection.Checked = true;
          m_arrowSymbolButton.ArrowSymbol = ((IValueLineDirectionRenderer)m_currentFeatureRenderer).DirectionArrow;
          chkUseAbsoluteValues.Checked = m_targetLayer.TreatResultsAsAbsolute;
        }
      }
      m_isInitializing = false;
    }

    /// <summary>
    /// Selects class-breaks mode and its tab, then replaces the grid rows with one row per
    /// interval, in index order.
    /// </summary>
    private void InitByClassBreaksRenderer(IValueClassBreaksRenderer classBreaksRenderer)
    {
      rbClassBreaksRenderer.Checked = true;

      rendererTabControl.SelectedTab = tabPageClassBreaks;
      dgvClasses.Rows.Clear();
      double low = 0, high = 0;
      ISymbol symbol = null;
      string description = null;
      for (int intervalIndex = 0; intervalIndex < classBreaksRenderer.IntervalCount; intervalIndex++)
      {
        classBreaksRenderer.GetInterval(intervalIndex, out low, out high, out symbol, out description);
        AddClassRow(low, high, symbol, description);
      }
    }

    #endregion


    #region Page Control event handlers

    /// <summary>
    /// Both radio buttons share this handler, so switching modes runs it for each of them. Only the
    /// panel that matches the checked button is enabled; the selected tab is not changed here.
    /// </summary>
    private void rb_RendererTypeChanged(object sender, EventArgs e)
    {
      if (!m_isInitializing)
      {
        SetPageDirty(true);
      }

      pnlUnique.Enabled = rbUniqueValueRendering.Checked;
      pnlClassBreaks.Enabled = !rbUniqueValueRendering.Checked;
    }

    #region Class Breaks Renderer

    /// <summary>
    /// Appends a class that continues from the last one: its From is the previous row's To, its To
    /// is double.MaxValue, and it reuses the previous symbol. For example, a last row of 0–10
    /// yields a new row of 10–MaxValue labelled "10- ". An empty grid gets one MinValue–MaxValue
    /// row with no symbol.
    /// </summary>
    private void btnAddRow_Click(object sender, EventArgs e)
    {
      // The guard keeps CellValueChanged from handling these programmatic writes and copying the
      // new To into another row.
      m_isInitializing = true;
      SetPageDirty(true);

      if (dgvClasses.RowCount > 0)
      {
        double lastValue = FogValuesConverter.ToDouble(dgvClasses.Rows[dgvClasses.RowCount - 1].Cells[colTo.Index].Value, double.MaxValue);
        ISymbol lastSymbol = dgvClasses.Rows[dgvClasses.RowCount - 1].Cells[colSymbol.Index].Tag as ISymbol;

        AddClassRow(lastValue, double.MaxValue, lastSymbol, lastValue + "- ");
      }
      else
      {
        AddClassRow(double.MinValue, double.MaxValue, null, " - ");
      }

      m_isInitializing = false;
    }

    /// <summary>
    /// Fills a new class row and selects its first visible cell. The symbol cell receives its
    /// preview through SetSymbolToRow.
    /// </summary>
    private void AddClassRow(double fromValue, double toValue, ISymbol symbol, string label)
    {
      ((System.ComponentModel.ISupportInitialize)dgvClasses).BeginInit();

      var rowIndex = dgvClasses.Rows.Add();
      var newRow = dgvClasses.Rows[rowIndex];
      newRow.Cells[colFrom.Index].Value = fromValue;
      newRow.Cells[colTo.Index].Value = toValue;
      newRow.Cells[colComments.Index].Value = label;
      SetSymbolToRow(newRow.Index, colSymbol.Index, dgvClasses, symbol);
      var visibleCol = FOG.GraphControls.GridColumns.FirstColumn(dgvClasses.Columns, DataGridViewElementStates.Visible);
      newRow.Cells[visibleCol.Index].Selected = true;

      ((System.ComponentModel.ISupportInitialize)dgvClasses).EndInit();
    }

    /// <summary>
    /// Renders the symbol into a 16x16 white bitmap through the symbol's device-context calls. The
    /// bitmap becomes the cell value and the symbol is stored in the cell Tag, where Apply and
    /// EditSymbol read it back. A null symbol shows the cell's NullValue image and leaves Tag
    /// unchanged.
    /// </summary>
    void SetSymbolToRow(int rowIndex, int cellIndex, DataGridView dataGrid, ISymbol symbol)
    {
      var row = dataGrid.Rows[rowIndex];
      if (symbol == null)
      {
        row.Cells[cellIndex].Value = row.Cells[cellIndex].Style.NullValue;
        return;
      }

      FogBitmap bmp = new FogBitmap();
      bmp.CreateBitmap(new Size(SYMBOL_BITMAP_SIZE, SYMBOL_BITMAP_SIZE), Color.White);
      using (var g = Graphics.FromImage(bmp.Bitmap))
      {
        // The symbol draws into the HDC of the bitmap's Graphics. SetupDC must come before Draw,
        // and ResetDC must come before ReleaseHdc frees that handle.
        symbol.SetupDC(g.GetHdc().ToInt32(), null);

        IGeometry geometry;
        // A point layer previews a marker at (8,8); other layers preview a line from (1,8) to
        // (15,8) across the bitmap.
        if (m_isPointLayer)
        {
          geometry = GeometryUtils.CreatePoint(SYMBOL_BITMAP_SIZE / 2, SYMBOL_BITMAP_SIZE / 2, null);
        }
        else
        {
          geometry = new PolylineClass();
          var fromPoint = GeometryUtils.CreatePoint(1, SYMBOL_BITMAP_SIZE / 2, null);
          var toPoint = GeometryUtils.CreatePoint(SYMBOL_BITMAP_SIZE - 1, SYMBOL_BITMAP_SIZE / 2, null);
          ((ESRI.ArcGIS.Geometry.IPolyline)geometry).FromPoint = fromPoint;
          ((ESRI.ArcGIS.Geometry.IPolyline)geometry).ToPoint = toPoint;
        }
        symbol.Draw(geometry);
        symbol.ResetDC();
        g.ReleaseHdc();
      }
      row.Cells[cellIndex].Value = bmp.Bitmap;
      row.Cells[cellIndex].Tag = symbol;
    }

    #endregion

    #region Unique Value Renderer

    /// <summary>
    /// Adds one row to the unique-value grid holding the value, the label and the symbol preview.
    /// </summary>
    private void AddUniqueRow(string value, ISymbol symbol, string label)
    {
      ((System.ComponentModel.ISupportInitialize)dgvUniqueValues).BeginInit();

      var rowIndex = dgvUniqueValues.Rows.Add();
      var newRow = dgvUniqueValues.Rows[rowIndex];
      newRow.Cells[colUniqueValue.Index].Value = value;
      newRow.Cells[colUniqueLabel.Index].Value = label;
      SetSymbolToRow(newRow.Index, colUniqueSymbol.Index, dgvUniqueValues, symbol);

      DataGridViewColumn col = FOG.GraphControls.GridColumns.FirstColumn(dgvClasses.Columns, DataGridViewElementStates.Visible);
      newRow.Cells[col.Index].Selected = true;

      ((System.ComponentModel.ISupportInitialize)dgvUniqueValues).EndInit();
    }


    #endregion

    #region DataGrid event handlers

    /// <summary>
    /// Removes the last class row, whatever is selected. An empty grid is left alone.
    /// </summary>
    private void btnDeleteSelectedRow_Click(object sender, EventArgs e)
    {
      if (dgvClasses.Rows.Count == 0)
        return;

      SetPageDirty(true);

      ((System.ComponentModel.ISupportInitialize)dgvClasses).BeginInit();
      dgvClasses.Rows.RemoveAt(dgvClasses.Rows.Count - 1);
      ((System.ComponentModel.ISupportInitialize)dgvClasses).EndInit();
    }

    /// <summary>
    /// A user edit of a To value is copied into the next row's From, which keeps the classes
    /// contiguous. For example, setting row 0's To to 25 sets row 1's From to 25. The last row has
    /// no next row, and the From column is read-only, so From values change only this way.
    /// </summary>
    private void dgvClasses_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
      if (m_isInitializing)
        return;

      SetPageDirty(true);
      if (e.ColumnIndex == colTo.Index && e.RowIndex != dgvClasses.Rows.Count - 1)
      {
        dgvClasses.Rows[e.RowIndex + 1].Cells[colFrom.Index].Value = dgvClasses.Rows[e.RowIndex].Cells[colTo.Index].Value;
      }
    }

    private void dgvUniqueValues_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
      if (m_isInitializing)
        return;

      SetPageDirty(true);
    }

    /// <summary>
    /// Only To cells are parsed here. The text is tried first with the current culture and then
    /// with the invariant culture, so "2.5" parses to 2.5 even where the current culture uses a
    /// comma. Text that neither parse accepts becomes 0. ParsingApplied stops the grid from
    /// applying its own parsing.
    /// </summary>
    private void dgvClasses_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
    {
      // Reset Invalid values 
      if (e.ColumnIndex == colTo.Index)
      {
        var cellValue = (string)e.Value;
        double newValue;
        if (double.TryParse(cellValue, NumberStyles.Float, CultureInfo.CurrentCulture, out newValue) ||
            double.TryParse(cellValue, NumberStyles.Float, CultureInfo.InvariantCulture, out newValue))
        {
          e.Value = newValue;
        }
        else
        {
          e.Value = 0d;
        }
        e.ParsingApplied = true;
      }
    }

    /// <summary>
    /// A RowIndex of -1 is the header, so only symbol cells of data rows open the selector.
    /// </summary>
    private void dgvClasses_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
      if (e.ColumnIndex == colSymbol.Index && e.RowIndex >= 0)
      {
        EditSymbol(dgvClasses, e);
      }
    }

    /// <summary>
    /// Same test as dgvClasses_CellDoubleClick, but for the unique-value grid.
    /// </summary>
    private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
      if (e.ColumnIndex == colUniqueSymbol.Index && e.RowIndex >= 0)
      {
        EditSymbol(dgvUniqueValues, e);
      }
    }

    /// <summary>
    /// Opens the symbol selector seeded with the cell's current symbol. If the user confirms, the
    /// first symbol it returns replaces both the preview and the Tag, and the page is marked dirty.
    /// Cancelling leaves the cell unchanged.
    /// </summary>
    private void EditSymbol(DataGridView dataGrid, DataGridViewCellEventArgs e)
    {
      ISymbol oldSymbol = dataGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag as ISymbol;
      ISymbolSelector selector = new SymbolSelectorClass();
      selector.AddSymbol(oldSymbol);
      if (selector.SelectSymbol(Handle.ToInt32()))
      {
        oldSymbol = selector.GetSymbolAt(0);
        SetSymbolToRow(e.RowIndex, e.ColumnIndex, dataGrid, oldSymbol);
        SetPageDirty(true);
      }
    }

    private void OnArrowSymbolChanged(object sender, EventArgs e)
    {
      SetPageDirty(true);
    }


    /// <summary>
    /// Adds a unique row with an empty value, no symbol and the label " - ". The value column is
    /// read-only, so that value cannot be typed in the grid.
    /// </summary>
    private void btnAddUnique_Click(object sender, EventArgs e)
    {
      m_isInitializing = true;
      SetPageDirty(true);

      AddUniqueRow(String.Empty, null, " - ");

      m_isInitializing = false;
    }

    /// <summary>
    /// Removes the last unique-value row. An empty grid is left alone.
    /// </summary>
    private void btnRemoveUnique_Click(object sender, EventArgs e)
    {
      if (dgvUniqueValues.Rows.Count == 0)
        return;

      SetPageDirty(true);

      ((System.ComponentModel.ISupportInitialize)dgvUniqueValues).BeginInit();
      dgvUniqueValues.Rows.RemoveAt(dgvUniqueValues.Rows.Count - 1);
      ((System.ComponentModel.ISupportInitialize)dgvUniqueValues).EndInit();
    }

    #endregion

    /// <summary>
    /// Marks the page dirty only for user clicks, not for values set by InitializeByRenderer.
    /// </summary>
    private void chkUseAbsoluteValues_CheckedChanged(object sender, EventArgs e)
    {
      if (!m_isInitializing)
        SetPageDirty(true);
    }

    /// <summary>
    /// Same guard as chkUseAbsoluteValues_CheckedChanged, for the direction checkbox.
    /// </summary>
    private void chkShowDirection_CheckedChanged(object sender, EventArgs e)
    {
      if (!m_isInitializing)
        SetPageDirty(true);
    }

    #endregion

    #region IFogPropertyPage5 Members

    /// <summary>
    /// Returns the given object when it is a dynamic result layer; otherwise returns a new layer
    /// from the subclass factory, which includes the null case.
    /// </summary>
    public override object CreateCompatibleObject(object kind)
    {
      IDynamicResultLayer layer;
      if (kind == null || !(kind is IDynamicResultLayer))
        layer = CreateDynamicPresetDataResultLayer();
      else
        layer = (IDynamicResultLayer)kind;

      return layer;
    }

    /// <summary>
    /// Copies the source feature class, absolute flag, id field, renderer and current time step
    /// from the given layer onto the target layer, so SetObjects must have set the target first.
    /// Objects of any other type are ignored.
    /// </summary>
    public override void QueryObject(object theObject)
    {
      var dynamicLayer = theObject as IDynamicResultLayer;
      if (dynamicLayer != null)
      {
        //  Sync query object from dynamicLayer
        m_targetLayer.SourceFeatureClass = dynamicLayer.SourceFeatureClass;
        m_targetLayer.TreatResultsAsAbsolute = dynamicLayer.TreatResultsAsAbsolute;
        m_targetLayer.IdField = dynamicLayer.IdField;
        m_targetLayer.DynamicValueBasedRenderer = dynamicLayer.DynamicValueBasedRenderer;
        m_targetLayer.CurrentDataTimeStep = dynamicLayer.CurrentDataTimeStep;
      }

    }

    #endregion

    #region Plugin Function

    /// <summary>
    /// COM registration hook. The registered type's GUID forms the CLSID key that is handed to
    /// LayerPropertyPages.
    /// </summary>
    [ComRegisterFunction, ComVisible(false)]
    private static void RegisterFunction(Type registerType)
    {
      ArcGISCategoryRegistration(registerType);
    }

    [ComVisible(false), ComUnregisterFunction]
    private static void UnregisterFunction(Type registerType)
    {
      ArcGISCategoryUnregistration(registerType);
    }

    private static void ArcGISCategoryRegistration(Type registerType)
    {
      // The doubled braces in the format string put the GUID inside literal braces.
      string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
      LayerPropertyPages.Register(regKey);
    }

    private static void ArcGISCategoryUnregistration(Type registerType)
    {
      string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
      LayerPropertyPages.Unregister(regKey);
    }
    #endregion

    #region Dispose

    /// <summary>
    /// The arrow button manager is disposed whatever the value of disposing is.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      if (m_arrowSymbolButton != null)
        m_arrowSymbolButton.Dispose();
      base.Dispose(disposing);
    }

    #endregion

    /// <summary>
    /// Subclasses supply the layer that CreateCompatibleObject returns when it is not given one.
    /// </summary>
    protected abstract IDynamicResultLayer CreateDynamicPresetDataResultLayer();

    #region Page Control members

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.TabControl rendererTabControl;
    private System.Windows.Forms.TabPage tabPageUnique;
    private System.Windows.Forms.TabPage tabPageClassBreaks;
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
    private System.Windows.Forms.DataGridViewImageColumn colSymbol;
    private System.Windows.Forms.DataGridViewTextBoxColumn colFrom;
    private System.Windows.Forms.DataGridViewTextBoxColumn colTo;
    private System.Windows.Forms.DataGridViewTextBoxColumn colComments;
    private System.Windows.Forms.DataGridViewImageColumn colUniqueSymbol;
    private System.Windows.Forms.DataGridViewTextBoxColumn colUniqueValue;
    private System.Windows.Forms.DataGridViewTextBoxColumn colUniqueLabel;
    private System.Windows.Forms.CheckBox chkShowDirection;
    private System.Windows.Forms.CheckBox chkUseAbsoluteValues;
    private System.Windows.Forms.Button btnArrow;

    /// <summary>
    /// Lays out the two tabs with their grids and buttons and wires the click, check and
    /// double-click handlers. Unique-value mode starts checked until a renderer is loaded.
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
      // DynamicResultLayerPropertyPage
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
    #endregion

  }
}
