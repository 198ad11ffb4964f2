/*
 * A grid dialog built from a FOGDialogStructure: it shows one row per main-table id, with cells
 * taken from the main table and from tables related to it, and lets the user edit, sort, add and
 * delete rows before writing everything back in one workspace edit. The constructor loads one
 * geodatabase table per element and flattens the structure into m_fields, with the key column kept
 * at index 0. OnLoad then draws the headers, recording a cell width per column, reads every table
 * into an in-memory row collection and builds a ParameterDialogRow per main id. Cell events write
 * values into those in-memory rows by following the main table's relationships, and toggle
 * dependent cells. Four panels are kept in step: the header scrolls horizontally with the data,
 * and the key column scrolls vertically with it.
 */
#pragma warning disable 1591

namespace FOG.Project
{
  using System;
  using System.Drawing;
  using System.Collections;
  using System.Diagnostics;
  using System.Windows.Forms;
  using ESRI.ArcGIS.Geodatabase;
  using System.Collections.Generic;

  using FOG.Common;
  using FOG.Interfaces;

  /// <summary>
  ///  Dialog form for data manipulation
  /// </summary>
  public class ParameterDialogForm : StandardApplicationDialog
  {
    /// <summary>
    /// Pixel height of one grid row; it sets the inner panel heights, the wheel scroll step, the Y
    /// position of each row and the shift applied when a row is deleted. btnAddRow_Click and
    /// OnRowDeleted grow and shrink the panels by the literal 22, so the two must stay equal.
    /// </summary>
    private const int ROW_HEIGHT = 22;
    /// <summary>
    /// Gap in pixels after each top-level category, both in the headers and in CreateViewRow's cell
    /// placement; it is also reused as the cell height and as the padding of the key header panel
    /// when there is no add button.
    /// </summary>
    private const int DELTA_BETWEEN_CATEGORIES = 20;
    /// <summary>
    /// Gap in pixels between neighbouring cells inside a category; OnRowDeleted also uses it as the
    /// tolerance when comparing the two panel heights.
    /// </summary>
    private const int DELTA_BETWEEN_CELLS = 3;
    /// <summary>
    /// Exclusive upper bound for the numbers tried when CreateNewIdValue fills the %N% placeholder,
    /// so candidates run from 0 to 9999.
    /// </summary>
    private const int MAX_ID_ALLOWED = 10000;

    /// <summary>
    /// Total width for all middle categories
    /// </summary>
    private int m_categoriesTotalWidth;

    /// <summary>
    /// Dialog collection
    /// </summary>
    protected List<ParameterDialogRow> m_dialogRowsCollection = new List<ParameterDialogRow>();

    /// <summary>
    /// Table with view fields
    /// </summary>
    private List<ViewField> m_viewFields = new List<ViewField>();

    /// <summary>
    /// Collection of cell width
    /// </summary>
    private List<int> m_cellWidth = new List<int>();

    /// <summary>
    /// Parent parameter dialog manager
    /// </summary>
    private IParameterDialogManager m_parent;

    /// <summary>
    /// Keyed by the structure's table name; only the main table's entry is read, by
    /// GetFirstRelatedRow and UpdateRelationship, and each relationship there links an origin field
    /// of the main row to a destination table. When a table name occurs twice, the first list
    /// registered is kept.
    /// </summary>
    private Dictionary<string, IList<FOGDialogRelationShip>> m_tableRelationShips =
      new Dictionary<string, IList<FOGDialogRelationShip>>();

    /// <summary>
    /// Collection of categories widths
    /// </summary>
    private List<int> m_categoriesWidths = new List<int>();

    /// <summary>
    /// Structure description for data dialog form
    /// </summary>
    private FOGDialogStructure m_dialogStructure;

    /// <remarks>
    /// The key is the table name in lower case format
    /// </remarks>
    private Dictionary<string, IFogElement> m_elementList = new Dictionary<string, IFogElement>();

    /// <remarks>
    /// The key is the table name in lower case format
    /// </remarks>
    protected Dictionary<string, IFogRowCollection> m_rowCollectionsByTable = new Dictionary<string, IFogRowCollection>();

    /// <remarks>
    /// The key is the table name in lower case format
    /// </remarks>
    private Dictionary<string, ITable> m_tableList = new Dictionary<string, ITable>();

    /// <summary>
    /// Table column collections
    /// </summary>
    /// <remarks>
    /// The key is the table name in lower case format
    /// </remarks>
    private Dictionary<string, List<FOGDialogColumn>> m_tableFields = new Dictionary<string, List<FOGDialogColumn>>();

    /// <summary>
    /// Column collections
    /// </summary>
    private List<FOGDialogColumn> m_fields = new List<FOGDialogColumn>();

    /// <summary>
    /// Current column index
    /// </summary>
    private int m_column;
    /// <summary>
    /// Set by CollectColumnInformation to the table flagged IsMainTable (the last such table wins)
    /// and used as the key into m_elementList and m_rowCollectionsByTable. While it stays empty,
    /// every lookup by it throws, which FillDialogForm catches and shows as a message.
    /// </summary>
    protected string m_mainTableName = "";

    /// <summary>
    /// Managing file extension
    /// </summary>
    private IFogExtension m_fogExtension;

    /// <summary>
    /// This flag shows, that the changes is rising by internal logics of the dialog.
    /// </summary>
    private bool m_internalUpdateInProcess = false;

    /// <summary>
    /// pnlHeader/pnlHeaderInner hold the column headers, pnlParameter/pnlParameterInner the data
    /// cells, pnlObjectId/pnlObjectIdInner the key column and pnlStatic the key header; each outer
    /// panel scrolls an inner panel sized to the full content.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Panel pnlParameterInner;
    private System.Windows.Forms.Panel pnlHeaderInner;
    private System.Windows.Forms.Panel pnlHeader;
    private System.Windows.Forms.Panel pnlParameter;
    private System.Windows.Forms.SplitContainer splitContainer;
    private System.Windows.Forms.Panel pnlStatic;
    private System.Windows.Forms.Panel pnlObjectId;
    private System.Windows.Forms.Panel pnlObjectIdInner;
    private System.Windows.Forms.Button btnOk;
    private System.Windows.Forms.Button btnAddRow;
    private System.Windows.Forms.Button btnApply;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.ImageList imageList1;

    /// <summary>
    /// The constructor prepares data only; controls for headers and rows are created in OnLoad.
    /// FillTableList has to run before CollectColumnInformation, because AddColumnToCollection
    /// consults m_tableList to build the per-table column lists.
    /// </summary>
    public ParameterDialogForm(IList<IFogElement> elements, string dialogCaption, FOGDialogStructure dialogStructure, bool showAddButton, IParameterDialogManager parent)
    {
      // The extension found here is used later only by ApplyChanges, to reach the current
      // project's workspace.
      IFogApplicationFactory factory = new Fog.Application.FogApplicationFactory();
      IFogApplication app = factory.CreateApplication();
      m_fogExtension = app.ExtensionEnvironment.GetExtension(FOG.Common.ApplicationContext.Current.Application);

      m_dialogStructure = dialogStructure;

      FillTableList(elements);
      InitializeComponent();

      // The caption is shown with two leading spaces.
      this.Text = "  " + dialogCaption;
      // The visibility of the add button doubles as a mode switch: the layout code reads it to
      // pick row offsets, to give each row a delete button and to size the key column.
      this.btnAddRow.Visible = showAddButton;
      CollectColumnInformation();

      m_parent = parent;
      // Wheel events from the form and both scrolling panels go to one handler, and scroll events
      // of the data and key panels go to one synchronising handler, so either panel moves the
      // other.
      this.MouseWheel += new MouseEventHandler(dlg_MouseWheel);
      this.pnlParameter.MouseWheel += new MouseEventHandler(dlg_MouseWheel);
      this.pnlObjectId.MouseWheel += new MouseEventHandler(dlg_MouseWheel);
      this.pnlParameter.Scroll += new ScrollEventHandler(pnlParameter_Scroll);
      this.pnlObjectId.Scroll += new ScrollEventHandler(pnlParameter_Scroll);
    }

    /// <summary>
    /// The grid is built here rather than in the constructor, so the designer layout is in place
    /// when positions are computed. After filling, the inner panels are sized to the content: for
    /// example, 10 rows give a height of 10 × 22 = 220 px and the width is the category total.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      FillDialogForm();

      this.pnlParameterInner.Width = this.m_categoriesTotalWidth;
      this.pnlParameterInner.Height = this.m_dialogRowsCollection.Count * ROW_HEIGHT;
      this.pnlHeaderInner.Width = this.m_categoriesTotalWidth;
      this.pnlObjectIdInner.Height = this.pnlParameterInner.Height;

      // When the data panel shows a horizontal scroll bar, the key panel is made shorter by that
      // bar's height so that its visible rows line up with the data rows.
      if (this.pnlParameter.HorizontalScroll.Enabled && this.pnlParameter.HorizontalScroll.Visible)
      {
        this.pnlObjectId.Height -= SystemInformation.HorizontalScrollBarHeight;
      }

      // The header and key panels receive the data panel's scroll range so that the values copied
      // across by the scroll handlers fall inside their own range.
      if (this.pnlHeader.HorizontalScroll.Enabled)
      {
        this.pnlHeader.HorizontalScroll.Minimum = this.pnlParameter.HorizontalScroll.Minimum;
        this.pnlHeader.HorizontalScroll.Maximum = this.pnlParameter.HorizontalScroll.Maximum;
      }

      if (this.pnlObjectId.VerticalScroll.Enabled)
      {
        this.pnlObjectId.VerticalScroll.Minimum = this.pnlParameter.VerticalScroll.Minimum;
        this.pnlObjectId.VerticalScroll.Maximum = this.pnlParameter.VerticalScroll.Maximum;
      }

      this.pnlObjectId.Height = this.pnlParameter.Height;
    }

    /// <summary>
    /// Keeps the key panel's height matched to the data viewport after every resize and copies the
    /// data panel's vertical offset to it.
    /// </summary>
    protected override void OnResize(EventArgs e)
    {
      base.OnResize(e);
      // The null check covers resize events raised before InitializeComponent has created the
      // panels.
      if (pnlParameter != null && pnlParameter.HorizontalScroll.Enabled)
      {
        if (pnlParameter.HorizontalScroll.Visible)
        {
          pnlObjectId.Height = pnlParameter.Height - SystemInformation.HorizontalScrollBarHeight;
        }
        else
        {
          pnlObjectId.Height = pnlParameter.Height;
        }

        this.pnlObjectId.VerticalScroll.Value = pnlParameter.VerticalScroll.Value;
      }
    }

    /// <summary>
    /// Over-ride handler closes form on escape key
    /// </summary>
    protected override void OnKeyDown(KeyEventArgs e)
    {
      // The base call comes first, so a KeyDown subscriber that sets Handled keeps Escape from
      // closing the dialog.
      base.OnKeyDown(e);
      if (!e.Handled)
      {
        if (e.KeyCode == Keys.Escape)
        {
          this.Close();
        }
      }
    }

    /// <param name="sender">Sender object</param>
    /// <param name="e">Mouse info</param>
    private void dlg_MouseWheel(object sender, MouseEventArgs e)
    {
      // Turns wheel movement into a scroll of whole rows and routes it through
      // pnlParameter_Scroll, so the data and key panels move together. A positive Delta scrolls up
      // and is clamped to Minimum with a First event; a negative Delta scrolls down and is clamped
      // to Maximum with a Last event.
      if (SystemInformation.NativeMouseWheelSupport && SystemInformation.MouseWheelPresent)
      {
        try
        {
          if (this.pnlParameter.VerticalScroll.Enabled && this.pnlParameter.VerticalScroll.Visible)
          {
            // The product is taken before the integer division, then scaled by the row height:
            // Delta 120 with 3 wheel lines gives 120 × 3 / 120 × 22 = 66 px, and Delta −120 gives
            // −66, made positive by Math.Abs. Delta 60 with 3 lines gives 180 / 120 = 1 row, or 22
            // px.
            int scrollOffset = Math.Abs(e.Delta * SystemInformation.MouseWheelScrollLines / 120 * ROW_HEIGHT);

            int newScrollPos = this.pnlParameter.VerticalScroll.Value;
            // The direction is taken from the sign of Delta, since the offset itself is always
            // positive.
            if (e.Delta > 0)
            {
              if ((newScrollPos - scrollOffset) >= this.pnlParameter.VerticalScroll.Minimum)
              {
                pnlParameter_Scroll(this.pnlParameter, new ScrollEventArgs(ScrollEventType.SmallDecrement, newScrollPos, newScrollPos - scrollOffset, ScrollOrientation.VerticalScroll));
              }
              else
              {
                pnlParameter_Scroll(this.pnlParameter, new ScrollEventArgs(ScrollEventType.First, newScrollPos, this.pnlParameter.VerticalScroll.Minimum, ScrollOrientation.VerticalScroll));
              }
            }
            else
            {
              if ((newScrollPos + scrollOffset) <= this.pnlParameter.VerticalScroll.Maximum)
              {
                pnlParameter_Scroll(this.pnlParameter, new ScrollEventArgs(ScrollEventType.SmallIncrement, newScrollPos, newScrollPos + scrollOffset, ScrollOrientation.VerticalScroll));
              }
              else
              {
                pnlParameter_Scroll(this.pnlParameter, new ScrollEventArgs(ScrollEventType.Last, newScrollPos, this.pnlParameter.VerticalScroll.Maximum, ScrollOrientation.VerticalScroll));
              }
            }
          }
          else if (this.pnlParameter.HorizontalScroll.Enabled)
          {
            bool bVisible = this.pnlParameter.HorizontalScroll.Visible;
          }
        }
        // Mouse Wheel error에 대한 예외 처리.
        catch (Exception)
        {
        }
      }
    }

    /// <param name="sender">패널 이벤트</param>
    /// <param name="e">Scrolling  이벤트</param>
    private void pnlParameter_Scroll(object sender, ScrollEventArgs e)
    {
      // Handles real scroll events of the data and key panels as well as the synthetic ones from
      // the wheel handler, copying the new offset to the companion panel. AutoScrollPosition reads
      // back negative coordinates but is set with positive ones, which is why current positions
      // pass through Math.Abs before being reused.
      Point Location = Point.Empty;

      /// HORIZONTAL SCROLL
      if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
      {
        // Horizontal movement is mirrored only when the header panel can scroll and the value
        // really changed; the header moves to the same X while the data panel keeps its current Y.
        if (this.pnlHeader.HorizontalScroll.Enabled)
        {
          if (e.NewValue != e.OldValue)
          {
            // SmallDecrement 등을 발생하는 경우 출력 범위 이하로 scroll bar가 움직이기 때문에 음수값이 발생할 수 있음.

            int HScrollValue = Math.Max(e.NewValue, pnlParameter.HorizontalScroll.Minimum);

            Point lHeaderPoint = new Point(HScrollValue, 0);
            Point lDataPoint = new Point(HScrollValue, Math.Abs(pnlParameter.AutoScrollPosition.Y));

            pnlHeader.AutoScrollPosition = lHeaderPoint;
            pnlParameter.AutoScrollPosition = lDataPoint;
            return;
          }
        }
      }
      else /// VERTICAL SCROLL
      {
        // Vertical movement moves the key panel and the data panel to the same Y, while each keeps
        // its own horizontal offset.
        if (this.pnlObjectId.VerticalScroll.Enabled)
        {
          if (e.NewValue != e.OldValue)
          {
            // The same lower clamp as in the horizontal branch, so a step below Minimum lands on
            // Minimum.
            int VScrollValue = Math.Max(e.NewValue, pnlParameter.VerticalScroll.Minimum);

            Point objPoint = this.pnlObjectId.AutoScrollPosition;
            Point lObjectPoint = new Point(Math.Abs(objPoint.X), VScrollValue);
            Point lDataPoint = new Point(Math.Abs(pnlParameter.AutoScrollPosition.X), VScrollValue);

            pnlObjectId.AutoScrollPosition = lObjectPoint;
            pnlParameter.AutoScrollPosition = lDataPoint;
          }
        }
      }
    }

    /// <summary>
    /// To prohibit appearance of null values into the comboboxes, associated with
    /// key database fields.
    /// </summary>
    /// <remarks>
    /// We don't process, if data base field is nullable to avoid unpredictable behavior of
    /// application and data base managing systems (e.g. unique indexes). But if we call
    /// the default dialog form for the inserting new row into parcel table, we catch violation of
    /// 'fk_land_parcels_...' constraint after pressing ok button, because column values is null,
    /// and it's not allowed per data base. So we need to control the leave of data base in correct state.
    /// </remarks>
    public bool ProhibitNullValuesForKeyComboboxes { get; set; }

    #region Initialization

    /// <summary>
    /// Fill column table
    /// </summary>
    /// <param name="elements">The element List</param>
    private void FillTableList(IList<IFogElement> elements)
    {
      // Each element is cast to IFogDataLayerSet to reach its geodatabase table, then registered
      // in both dictionaries under the dataset name. A repeated name makes Dictionary.Add throw,
      // and that exception leaves the constructor.
      foreach (IFogElement element in elements)
      {
        // 기존의 d c# 코드로는 Feature가 더 이상 테이블 인터페이스를 상속하지 않기 때문에 오류발생.
        ITable esriTable = ((IFogDataLayerSet)element).ESRITable;
        m_tableList.Add(((IDataset)esriTable).Name, esriTable);
        m_elementList.Add(((IDataset)esriTable).Name, element);
      }
    }

    /// <summary>
    /// Collection column information
    /// </summary>
    private void CollectColumnInformation()
    {
      // Flattens the structure into m_fields by visiting only top-level table elements and, inside
      // each, fields and columns placed directly in the table, in a category, or in a subcategory
      // of a category; anything nested deeper is not visited. A second pass then turns the field
      // names in dependencies into positions within m_fields.
      if (m_dialogStructure != null)
      {
        for (int i = 0; i < m_dialogStructure.Elements.Count; i++)
        {
          FOGDialogElement tableElement = (FOGDialogElement)m_dialogStructure.Elements[i];
          if (tableElement.TypeElement == fogDialogTypeElement.fogDialogTypeElementTable)
          {
            FOGDialogTable table = (FOGDialogTable)tableElement;

            // Only the first relationship list seen for a table name is stored.
            if (!m_tableRelationShips.ContainsKey(table.TableName))
            {
              m_tableRelationShips.Add(table.TableName, table.RelationShips);
            }

            if (table.IsMainTable)
            {
              m_mainTableName = table.TableName;
            }

            // Visiting order decides the index each column gets in m_fields, and CreateViewRow
            // pairs that index with m_cellWidth, which is filled in header-drawing order, so both
            // walks have to reach columns in the same order.
            foreach (FOGDialogElement subElement in table.Elements)
            {
              if (subElement.TypeElement == fogDialogTypeElement.fogDialogTypeElementField ||
                subElement.TypeElement == fogDialogTypeElement.fogDialogTypeElementColumn)
              {
                AddColumnToCollection((FOGDialogColumn)subElement);
              }
              else if (subElement.TypeElement == fogDialogTypeElement.fogDialogTypeElementCategory)
              {
                FOGDialogCategory category = (FOGDialogCategory)subElement;
                for (int j = 0; j < category.Elements.Count; j++)
                {
                  FOGDialogElement fieldOrSubCategoryElement = category.Elements[j];
                  if (fieldOrSubCategoryElement.TypeElement == fogDialogTypeElement.fogDialogTypeElementSubCategory)
                  {
                    FOGDialogSubCategory fieldOrSubCategory = (FOGDialogSubCategory)fieldOrSubCategoryElement;
                    for (int k = 0; k < fieldOrSubCategory.Elements.Count; k++)
                    {
                      FOGDialogElement fogFieldElement = fieldOrSubCategory.Elements[k];
                      if (fogFieldElement.TypeElement == fogDialogTypeElement.fogDialogTypeElementField ||
                        fogFieldElement.TypeElement == fogDialogTypeElement.fogDialogTypeElementColumn)
                      {
                        AddColumnToCollection((FOGDialogColumn)fogFieldElement);
                      }
                    }
                  }
                  else if (fieldOrSubCategoryElement.TypeElement == fogDialogTypeElement.fogDialogTypeElementField ||
                    fieldOrSubCategoryElement.TypeElement == fogDialogTypeElement.fogDialogTypeElementColumn)
                  {
                    AddColumnToCollection((FOGDialogColumn)fieldOrSubCategoryElement);
                  }
                }
              }
            }
          }
        }
        
        // Resolves each dependency's DependentFieldName to a position in m_fields, because the row
        // code addresses dependent controls by that position. Matching is by field name only,
        // without regard to table, and the first match wins; a name with no match leaves
        // DependentFieldIndex unchanged.
        for (int fieldIndex = 0; fieldIndex < m_fields.Count; fieldIndex++)
        {
          if (m_fields[fieldIndex].TypeElement == fogDialogTypeElement.fogDialogTypeElementField)
          {
            FOGDialogField field = (FOGDialogField)m_fields[fieldIndex];

            for (int eventIndex = 0; eventIndex < field.Events.Count; eventIndex++)
            {
              FOGDialogEvent dialogEvent = field.Events[eventIndex];
              for (int dependencyIndex = 0; dependencyIndex < dialogEvent.Dependences.Count; dependencyIndex++)
              {
                string dependenceFieldName = dialogEvent.Dependences[dependencyIndex].DependentFieldName;
                for (int searchIndex = 0; searchIndex < m_fields.Count; searchIndex++)
                {
                  if (m_fields[searchIndex].TypeElement == fogDialogTypeElement.fogDialogTypeElementField &&
                    dependenceFieldName == ((FOGDialogField)m_fields[searchIndex]).Name)
                  {
                    dialogEvent.Dependences[dependencyIndex].DependentFieldIndex = searchIndex;
                    break;
                  }
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Add column to collection
    /// </summary>
    /// <param name="column">Column</param>
    private void AddColumnToCollection(FOGDialogColumn column)
    {
      // Slot 0 of m_fields is reserved for the key column: the first call inserts a null
      // placeholder, a key column overwrites slot 0 with Index 0, and every other column is
      // appended with its position as Index. For calls A, K (key), B the list ends as [K, A, B],
      // with A.Index 1 and B.Index 2. A second key column replaces the first.
      if (m_fields.Count == 0)
      {
        m_fields.Add(null);
      }
      if (!column.IsKeyField)
      {
        column.Index = m_fields.Count;
        m_fields.Add(column);
      }
      else
      {
        column.Index = 0;
        m_fields[0] = column;
      }

      // The per-table column list is kept only for tables that have a loaded element, and a column
      // is added to it once.
      if (m_tableList.ContainsKey(column.TableName))
      {
        List<FOGDialogColumn> listOfColumns;
        if (!this.m_tableFields.TryGetValue(column.TableName, out listOfColumns))
        {
          listOfColumns = new List<FOGDialogColumn>();
          this.m_tableFields.Add(column.TableName, listOfColumns);
        }

        if (!listOfColumns.Contains(column))
        {
          listOfColumns.Add(column);
        }
      }
    }

    /// <summary>
    /// To know if it's the view field
    /// </summary>
    /// <param name="table">Table</param>
    /// <param name="field">Field</param>
    /// <returns>True - for view field, false - for not view field</returns>
    private bool IsNeedViewField(ITable table, IField field)
    {
      // view field 로 사용하기 위한 타입은 int, short, string이 utility network manager를 위해서는 필요하다.
      // 여기서는 해당 타입으로 나타나는 것을 정확하게 지워준다.
      if (table is IFeatureClass)
      {
        // Feature-class geometry fields, namely the shape, length and area fields, never get a
        // column. The remaining fields qualify only for small integer, integer, single, double,
        // string and date types, so object-id, GUID, blob and similar types are left out.
        IFeatureClass fc = (IFeatureClass)table;
        if (field.Name == fc.ShapeFieldName) return false;
        if (fc.LengthField != null && field.Name == fc.LengthField.Name) return false;
        if (fc.AreaField != null && field.Name == fc.AreaField.Name) return false;
      }

      switch (field.Type)
      {
        case esriFieldType.esriFieldTypeSmallInteger:
        case esriFieldType.esriFieldTypeInteger:
        case esriFieldType.esriFieldTypeSingle:
        case esriFieldType.esriFieldTypeDouble:
        case esriFieldType.esriFieldTypeString:
        case esriFieldType.esriFieldTypeDate:
          {
            return true;
          }
        default:
          {
            return false;
          }
      }
    }

    /// <summary>
    /// Calculate total category with
    /// </summary>
    private void CalculateTotalWidthForCategories()
    {
      // Total data width = 9 + sum of top-level category widths + one 20 px gap between each pair.
      // Categories of 200 and 300 px give 9 + 500 + 20 = 529 px. Fields placed directly in the
      // table, outside any category, add nothing to this total.
      int idFieldWidth = 9;

      for (int i = 0; i < m_categoriesWidths.Count; i++)
      {
        idFieldWidth += m_categoriesWidths[i];
      }
      m_categoriesTotalWidth = (m_categoriesWidths.Count - 1) * DELTA_BETWEEN_CATEGORIES + idFieldWidth;
    }

    /// <summary>
    /// Draw header for field
    /// </summary>
    /// <param name="field">Field</param>
    /// <param name="location">Location</param>
    private int DrawFieldHeader(FOGDialogField dialogField, Point location)
    {
      // Draws one field header and returns its right edge, which the caller uses as the next X. A
      // field gets a header, a ViewField entry, a width in m_cellWidth and a column number only
      // when its table is loaded and IsNeedViewField accepts its type; otherwise nothing is added
      // and 0 is returned.
      Panel pnlHeaderMy = this.pnlHeaderInner;

      bool isIdField = false;

      if (this.m_tableList.ContainsKey(dialogField.TableName))
      {
        IFogElement element = this.m_elementList[dialogField.TableName];

        ITable table = ((IFogDataLayerSet)element).ESRITable;
        IFields fields = table.Fields;
        
        // The element's own field list is searched by name, and the index found is the one
        // ViewField stores.
        int index = ((IDbSetFields)element.Fields).FindESRIIndex(dialogField.Name);
        IField field = ((IDbSetFields)element.Fields).FindESRIField(dialogField.Name);

        int cellWidth = 0;
        // A check-box field is 40 px wide, another visible field is sized by CellSize from its
        // geodatabase type, and a hidden field gets width 0 while still taking a slot in
        // m_cellWidth.
        if (IsNeedViewField(table, field))
        {
          this.m_viewFields.Add(new ViewField(table, index));

          if (dialogField.Viewtype == fogDialogViewType.fogDialogCheckBox)
          {
            cellWidth = 40;
          }
          else if (dialogField.Visible)
          {
            cellWidth = CellSize(field.Type);
          }

          m_cellWidth.Add(cellWidth);
          Point pt;
          
          // The key field's header goes into the fixed pnlStatic panel instead of the scrolling
          // header, and that panel is moved to X 30 when rows have delete buttons, or X 10 when
          // they do not.
          if (dialogField.IsKeyField)
          {
            pnlHeaderMy = this.pnlStatic;

            pt = new Point(0, 5);
            pt.X = this.btnAddRow.Visible ? 30 : 10;
            this.pnlStatic.Location = pt;
            this.pnlStatic.Width = cellWidth;
            isIdField = true;
          }

          HeaderLabel headerLabel = new HeaderLabel(location, cellWidth, dialogField.Caption, isIdField);
          pnlHeaderMy.Controls.Add(headerLabel);

          // Sort buttons are added only for visible text, empty, calendar and advanced-text
          // fields, which leaves check-box fields without them.
          if (dialogField.Visible)
          {
            if (dialogField.Viewtype == fogDialogViewType.fogDialogTextBox ||
              dialogField.Viewtype == fogDialogViewType.fogDialogViewTypeEmpty ||
              dialogField.Viewtype == fogDialogViewType.fogDialogCalendar ||
              dialogField.Viewtype == fogDialogViewType.fogDialogAdvTextBox)
            {
              Size sortingButtonSize = new Size(15, 15);
              // Two 15 × 15 buttons are centred under the header at Y 60: ascending at X + width /
              // 2 − 18, descending at X + width / 2 + 3. For a header at X 100 with width 160 they
              // sit at 162 and 183. The first point passes the direction (0 ascending, 1
              // descending) and the current column number, which buttonSort_Click reads back from
              // Tag.
              ButtonSort buttonAscendingSorting = new ButtonSort(new Point(0, m_column), isIdField, new Point((location.X + (cellWidth / 2)) - (sortingButtonSize.Width + 3), 60), sortingButtonSize, this.imageList1.Images["aSort.bmp"]);

              buttonAscendingSorting.Click += new EventHandler(buttonSort_Click);
              buttonAscendingSorting.GotFocus += new EventHandler(control_GotFocus);
              pnlHeaderMy.Controls.Add(buttonAscendingSorting);
              ButtonSort buttonDescendingSorting = new ButtonSort(new Point(1, m_column), isIdField, new Point((location.X + (cellWidth / 2)) + 3, 60), sortingButtonSize, this.imageList1.Images["deSort.bmp"]);
              buttonDescendingSorting.Click += new EventHandler(buttonSort_Click);
              buttonDescendingSorting.GotFocus += new EventHandler(control_GotFocus);
              pnlHeaderMy.Controls.Add(buttonDescendingSorting);
            }
          }

          // m_column counts drawn headers across fields and columns; it becomes the column number
          // of the sort buttons, which RowComparer uses as an index into each row's Controls.
          m_column++;
          return headerLabel.Right;
        }
      }
      return 0;
    }

    /// <summary>
    /// Draw header for category
    /// </summary>
    /// <param name="category">Category</param>
    /// <param name="location">Location</param>
    private int DrawCategoryHeader(FOGDialogSubCategory category, Point location)
    {
      // CategoryWidth draws the children first, 15 px lower, and returns their span; the category
      // caption is then drawn 18 px high over exactly that span. Only top-level categories record
      // their width for CalculateTotalWidthForCategories and for the category jumps in
      // CreateViewRow; subcategories are drawn but not recorded.
      int width = CategoryWidth(category, location);
      HeaderControl controlHeader = new HeaderControl(location, new Size(width, 18), category.Caption, category.DrawLine);
      this.pnlHeaderInner.Controls.Add(controlHeader);
      if (category.TypeElement == fogDialogTypeElement.fogDialogTypeElementCategory)
      {
        m_categoriesWidths.Add(width);
      }

      return controlHeader.Right;
    }

    /// <summary>
    /// Define category width
    /// </summary>
    /// <param name="category">Category</param>
    /// <param name="location">Location</param>
    /// <returns>Width category</returns>
    private int CategoryWidth(FOGDialogElement category, Point location)
    {
      // Lays out the children left to right, recursing through nested subcategories, and returns
      // the distance from the start to the last child's right edge. Two fields 160 and 80 px wide
      // starting at X 100 end at 260, then 263 after the gap, then 343, so the width is 243 when
      // each label's right edge is its X plus its width.
      Point pt = new Point(location.X, location.Y + 15);
      FOGDialogSubCategory subCategory = (FOGDialogSubCategory)category;
      for (int i = 0; i < subCategory.Elements.Count; i++)
      {
        FOGDialogElement subCategoryElement = subCategory.Elements[i];
        if (subCategoryElement.TypeElement == fogDialogTypeElement.fogDialogTypeElementField)
        {
          FOGDialogField field = (FOGDialogField)subCategoryElement;
          pt.X = DrawFieldHeader(field, pt);
        }
        else if (subCategoryElement.TypeElement == fogDialogTypeElement.fogDialogTypeElementColumn)
        {
          FOGDialogColumn column = (FOGDialogColumn)subCategoryElement;
          pt.X = DrawColumnHeader(column, pt);
        }
        else if (subCategoryElement.TypeElement == fogDialogTypeElement.fogDialogTypeElementSubCategory)
        {
          FOGDialogSubCategory subCategorySubItem = (FOGDialogSubCategory)subCategoryElement;
          pt.X = DrawCategoryHeader(subCategorySubItem, pt);
        }
        // The 3 px gap goes only between children, never after the last one, so the span ends
        // exactly at the last header.
        if (i != subCategory.Elements.Count - 1)
        {
          pt.X += DELTA_BETWEEN_CELLS;
        }
      }
      return pt.X - location.X;
    }

    /// <summary>
    /// Draw a header for column
    /// </summary>
    /// <param name="column">Column</param>
    /// <param name="location">Location</param>
    private int DrawColumnHeader(FOGDialogColumn column, Point location)
    {
      // Non-field columns get fixed widths: 40 px for a check box, 50 px for a button, 70 px
      // otherwise. Unlike fields, they always add a width and a column number, whatever their
      // visibility.
      bool isIdField = false;
      Panel pnlHeaderMy = this.pnlHeaderInner;
      int cellWidth = 0;
      if (column.Viewtype == fogDialogViewType.fogDialogCheckBox)
      {
        cellWidth = 40;
      }
      else if (column.Viewtype == fogDialogViewType.fogDialogButton)
      {
        cellWidth = 50;
      }
      else
      {
        cellWidth = 70;
      }

      // A key column, like a key field, puts its header in pnlStatic.
      if (column.IsKeyField)
      {
        isIdField = true;
        pnlHeaderMy = this.pnlStatic;
      }
      this.m_cellWidth.Add(cellWidth);
      HeaderLabel headerLabel = new HeaderLabel(location, cellWidth, column.Caption, isIdField);

      pnlHeaderMy.Controls.Add(headerLabel);
      m_column++;
      return headerLabel.Right;
    }

    #endregion

    #region Fill Form

    /// <summary>
    /// Fill parameter dialog form
    /// </summary>
    private void FillDialogForm()
    {
      // Builds the grid in three phases: headers with their widths, panel layout, then one visual
      // row per main id. Any exception resets the cursor and is shown in a message box, leaving
      // the dialog open with whatever was built up to that point.
      try
      {
        this.Cursor = Cursors.WaitCursor;
        // The first non-key header starts at X 9 in the scrolling header panel.
        Point columnPoint = new Point(9, 0);

        // Draw column headers
        foreach (FOGDialogElement dialogElement in m_dialogStructure.Elements)
        {
          if (dialogElement.TypeElement == fogDialogTypeElement.fogDialogTypeElementTable)
          {
            foreach (FOGDialogElement element in ((FOGDialogTable)dialogElement).Elements)
            {
              if (element.TypeElement == fogDialogTypeElement.fogDialogTypeElementField)
              {
                FOGDialogField field = (FOGDialogField)element;
                if (field.IsKeyField)
                {
                  // The key field's header is drawn at (0, 17) in pnlStatic and does not advance
                  // columnPoint.
                  DrawFieldHeader(field, new Point(0, 17));
                }
                else
                {
                  // Field headers and categories add their gap after the returned right edge,
                  // while column headers do not.
                  columnPoint.X = DrawFieldHeader(field, columnPoint) + DELTA_BETWEEN_CELLS;
                }
              }
              else if (element.TypeElement == fogDialogTypeElement.fogDialogTypeElementColumn)
              {
                columnPoint.X = DrawColumnHeader((FOGDialogColumn)element, columnPoint);
              }
              else if (element.TypeElement == fogDialogTypeElement.fogDialogTypeElementCategory)
              {
                columnPoint.X = DrawCategoryHeader((FOGDialogCategory)element, columnPoint) + DELTA_BETWEEN_CATEGORIES;
              }
            }
          }
        }

        // The key header panel is 4 px wider than the key cell when rows have delete buttons, and
        // 20 px wider otherwise; an 80 px key gives 84 or 100 px. m_cellWidth[0] is read as the
        // key's width.
        this.pnlStatic.Width = this.btnAddRow.Visible ? 4 + m_cellWidth[0] : DELTA_BETWEEN_CATEGORIES + m_cellWidth[0];

        this.pnlObjectId.Width = 30 + m_cellWidth[0] + 4 * SystemInformation.VerticalScrollBarWidth;

        this.pnlObjectIdInner.Width = 30 + m_cellWidth[0];

        // The splitter sits 5 px right of the key column, and the same distance becomes the left
        // pane's minimum size, so the user cannot drag it over the key cells.
        this.splitContainer.SplitterDistance = this.pnlObjectIdInner.Width + 5;
        this.splitContainer.Panel1MinSize = this.splitContainer.SplitterDistance;

        this.pnlHeader.Left = 2;
        this.pnlHeaderInner.Left = 2;

        this.pnlParameter.Left = 2;
        // The data viewport is as wide as the header viewport, so both scroll across the same
        // visible range.
        this.pnlParameter.Width = this.pnlHeader.Right - this.pnlParameter.Left;
        this.pnlParameterInner.Left = 2;

        this.pnlObjectIdInner.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
        this.pnlObjectId.Anchor = AnchorStyles.Left | AnchorStyles.Bottom | AnchorStyles.Top | AnchorStyles.Right;
        this.pnlStatic.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;

        // Must run after every header is drawn, because the category widths are collected during
        // drawing, and before rows are built, because CreateViewRow reads the total.
        CalculateTotalWidthForCategories();

        // Fill collection of objects
        Dictionary<string, IList<string>> tableNames_IdsInNaturalOrder = new Dictionary<string, IList<string>>();

        // Every structure table that has a loaded element is read completely; the structure
        // chooses the collection type, and the element's FaceIDFieldName serves as the id field.
        foreach (string tblName in m_dialogStructure.TableNameList)
        {
          FOGDialogTable tableStructure = this.m_dialogStructure[tblName] as FOGDialogTable;
          if (tableStructure != null)
          {
            IFogElement table;
            if (this.m_elementList.TryGetValue(tblName, out table))
            {
              IList<string> idsInNaturalOrder;

              // The id lists are kept per table, but only the main table's list is used to order
              // the rows.
              IFogRowCollection rowCollection = CollectAllRows(table,
                                                               tableStructure.UniqueKey,
                                                               tableStructure.SortingField,
                                                               ((IDbSetFields)table.Fields).FaceIDFieldName,
                                                               out idsInNaturalOrder);
              this.m_rowCollectionsByTable[tblName] = rowCollection;

              tableNames_IdsInNaturalOrder[tblName] = idsInNaturalOrder;
            }
          }
        }

        // Both lookups throw when the main table was not read, and the catch block below reports
        // that.
        IFogRowCollection mainRowCollection = this.m_rowCollectionsByTable[this.m_mainTableName];
        IList<string> idsOfMainRowsInNaturalOrder = tableNames_IdsInNaturalOrder[this.m_mainTableName];

        int rowIndex = 0;

        // Rows appear in the order their ids were first met while reading. A unique-id collection
        // gives one row per id; an id-list collection gives one row for every record sharing the
        // id. Records with an empty id, and every record of a plain FogRowCollectionBase, produce
        // no visual row.
        foreach (String mainId in idsOfMainRowsInNaturalOrder)
        {
          if (mainRowCollection is IFogRowUniqueIdCollection)
          {
            this.m_dialogRowsCollection.Add(CreateViewRow(((IFogRowUniqueIdCollection)mainRowCollection)[mainId], rowIndex, true));
            rowIndex++;
          }
          else if (mainRowCollection is IFogRowIdListCollection)
          {
            foreach (IFogRow mainRow in ((IFogRowIdListCollection)mainRowCollection)[mainId])
            {
              this.m_dialogRowsCollection.Add(CreateViewRow(mainRow, rowIndex, true));
              rowIndex++;
            }
          }
        }
        
        this.Cursor = Cursors.Default;
      }
      catch (System.Exception ex)
      {
        this.Cursor = Cursors.Default;
        MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    /// <summary>
    /// Gets all the rows of a table, in a FogRowCollection of the adequate type according to the parameters.
    /// </summary>
    /// <param name="element">
    /// The element.
    /// </param>
    /// <param name="uniqueID">
    /// If this parameter is true, the collection returned is of type FogUniqueIdRowCollection.
    /// Otherwiser, a collection of type FogRowIdUnsortedListCollection or FogRowIdSortedListCollection is returned, depending
    /// on whether sortFieldFogName identifies an existing and sortable field in the element.
    /// </param>
    /// <param name="sortFieldName">
    /// The name of the FOG field used for sorting, if empty or if the field cannot be used for sorting, no sorting is performed.
    /// </param>
    /// <param name="idFieldName">
    /// The ID field name.
    /// </param>
    /// <param name="idsInNaturalOrder">
    /// Out parameter: the Ids of the rows.
    /// </param>
    /// <returns>The collection of FogRows read.</returns>
    private IFogRowCollection CollectAllRows(IFogElement element, bool uniqueID, string sortFieldName, string idFieldName, out IList<string> idsInNaturalOrder)
    {
      // The collection type is chosen in priority order: unique ids first, then a sort field, then
      // an id field, and FogRowCollectionBase when none of these apply.
      IFogRowCollection newCollection;

      if (uniqueID)
      {
        // We use a FogUniqueIdRowCollection to force unique ids of rows.
        newCollection = new FogUniqueIdRowCollection(element);
      }
      else if (!string.IsNullOrEmpty(sortFieldName))
      {
        // We sort the rows according to the sorting order.
        newCollection = new FogRowIdSortedListCollection(element);
        ((IFogRowIdSortedListCollection)newCollection).SortFieldFogName = sortFieldName;
      }
      else if (!string.IsNullOrEmpty(idFieldName))
      {
        // No unique id, but multiple rows can have the same id, so we use IFogRowIdListCollection.
        newCollection = new FogRowIdUnsortedListCollection(element);
      }
      else
      {
        newCollection = new FogRowCollectionBase(element);
      }

      // Without an id field the index is −1, so every id stays empty and idsInNaturalOrder comes
      // back empty.
      int idFieldIndex = !string.IsNullOrEmpty(idFieldName) ? ((IDbSetFields)element.Fields).FindESRIIndex(idFieldName) : -1;

      // The Ids of the rows, collected in a simple list is used later in
      // building the user interface, it is important to keep the natural order of the rows.
      idsInNaturalOrder = new List<string>();

      // We read through all the rows of the element, in an external FogRow and then add to the new collection, in order to issue no 'update' calls to
      // the database.
      Dictionary<string, string> alreadyKnownIds = new Dictionary<string, string>();

      // A search cursor over the whole table (null filter); the using block releases it as soon as
      // all rows are copied.
      using (FOGCursor searchCursor = FOGCursor.MakeSearchCursor(((IFogDataLayerSet)element).ESRITable, null, true))
      {
        foreach (IRow sourceRow in searchCursor.Rows)
        {
          // Each record is copied into a new FogRow created by the element, inside an internal
          // update session that ends right after the copy.
          IFogRow row = ((IFogDataLayerSet)element).CreateNewRow();

          using (row.CreateInternalUpdateSession())
          {
            row.FromRowBuffer((IRowBuffer)sourceRow);
          }
          
          string idValue = string.Empty;

          // A null id value becomes an empty string.
          if (idFieldIndex >= 0)
          {
            object v = row[idFieldIndex];
            idValue = v == null ? string.Empty : v.ToString();
          }

          // Ids are recorded once each, in reading order, while every record is still added to the
          // collection: ids A, B, A and empty give the list [A, B] and a collection of four rows.
          if (!string.IsNullOrEmpty(idValue) && !alreadyKnownIds.ContainsKey(idValue))
          {
            alreadyKnownIds.Add(idValue, idValue);
            idsInNaturalOrder.Add(idValue);
          }

          newCollection.Add(row);
        }
      }

      return newCollection;
    }

    /// <summary>
    /// Create view row
    /// </summary>
    /// <param name="mainRow">Main row</param>
    /// <param name="rowIndex">Row index</param>
    /// <param name="existing">Contains {true} if row is existing in data base. Otherwise, {false}</param>
    /// <returns>Return ParameterDialogRow</returns>
    protected virtual ParameterDialogRow CreateViewRow(IFogRow mainRow, int rowIndex, bool existing)
    {
      // Builds the controls of one visual row, one per entry of m_fields, positions them, wires
      // their events and applies the enable/disable dependencies. The returned row is not added to
      // m_dialogRowsCollection here; the caller does that.
      ParameterDialogRow tempDialogRow = this.MakeParameterDialogRow(mainRow);

      Point pt = new Point();
      // Deleted rows are skipped when counting, so a new row takes the first free slot below the
      // visible ones: with 3 visible rows it lands at Y 2 + 3 × 22 = 68.
      int visibleRowCount = GetVisibleRowCount();

      // A negative rowIndex means the row is being appended, so it takes the current list count,
      // which is the position it will have in m_dialogRowsCollection, where the handlers look it
      // up.
      if (rowIndex < 0)
      {
        rowIndex = this.m_dialogRowsCollection.Count;
      }
      // The key cell starts at X 25 when a delete button precedes it, or at X 3 otherwise.
      if (this.btnAddRow.Visible)
      {
        pt.X = 25;
      }
      else
      {
        pt.X = 3;
      }
      pt.Y = 2 + visibleRowCount * ROW_HEIGHT;

      // The data part spans the full category width and the key part the space right of the key
      // panel's left edge; the two parent panels receive the cells, and the delete image is used
      // when the add button is visible.
      tempDialogRow.InitializeRow(rowIndex,
                                  pt.Y,
                                  new Size(this.m_categoriesTotalWidth, ROW_HEIGHT),
                                  new Size(this.splitContainer.Width - this.pnlObjectIdInner.Left, ROW_HEIGHT),
                                  this.pnlParameterInner,
                                  this.pnlObjectIdInner, 
                                  this.btnAddRow.Visible,
                                  this.imageList1.Images["del.bmp"]);

      // Focus on any cell of the row reaches control_GotFocus, which realigns the panels after
      // WinForms scrolls the focused cell into view.
      tempDialogRow.InternalControlGotFocus += this.control_GotFocus;

      if (this.btnAddRow.Visible)
      {
        tempDialogRow.DeleteButton.Click += new EventHandler(btnDeleteRow_Click);
      }

      // categoryWidth holds the right boundary of the current top-level category in data-panel
      // coordinates; when a cell reaches it, placement jumps a category gap and the boundary moves
      // on by the next category's width plus the gap.
      int indexOfCategory = 0;
      int categoryWidth = m_categoriesWidths[indexOfCategory];
      System.Windows.Forms.Control control;
      string idValue = "";

      // One control is created per m_fields entry, in order, because the dependency and update
      // code index row.Controls with m_fields positions.
      for (int i = 0; i < this.m_fields.Count; i++)
      {
        FOGDialogColumn column = this.m_fields[i];
        // A plain Control is the placeholder for any column type that gets no specific cell below,
        // so the positions stay aligned.
        control = new System.Windows.Forms.Control();

        // Cells are 20 px high and as wide as their header, with m_cellWidth read at the same
        // index as m_fields.
        Size cs = new Size(this.m_cellWidth[i], DELTA_BETWEEN_CATEGORIES);
        // The cell gets its row and column as a point; the handlers later use the cell's RowIndex
        // and ColumnIndex to find the row in m_dialogRowsCollection and the column in m_fields.
        Point loc = new Point(rowIndex, i);

        if (column.TypeElement == fogDialogTypeElement.fogDialogTypeElementField)
        {
          FOGDialogField dialogField = (FOGDialogField)column;

          // Main-table fields read from the main row itself; other tables read from the row linked
          // by the main table's relationship, or show null when no such row exists.
          IFogRow relatedRow = GetFirstRelatedRow(mainRow, dialogField.TableName);

          int fieldIndex = ((IDbSetFields)this.m_elementList[dialogField.TableName].Fields).FindESRIIndex(dialogField.Name);

          IField field = ((IFogDataLayerSet)this.m_elementList[dialogField.TableName]).ESRITable.Fields.get_Field(fieldIndex);

          object cellValue = null;

          if (relatedRow != null)
          {
            cellValue = relatedRow[fieldIndex];
          }
          else
          {
            cellValue = null;
          }

          // The key value is kept in idValue because the key column sits at index 0 and is
          // processed first, so later hidden text fields in the same row can hold it.
          if (dialogField.IsKeyField)
          {
            idValue = CommonUtils.IsNull(cellValue) ? string.Empty : cellValue.ToString();
          }

          if (dialogField.Viewtype == fogDialogViewType.fogDialogTextBox)
          {
            if (dialogField.Visible)
            {
              // Numeric geodatabase types get a numeric cell of the matching width; every other
              // type, including string and date, gets a text cell that writes its value back when
              // it loses focus.
              if (field.Type == esriFieldType.esriFieldTypeDouble)
              {
                control = new SimpleNumericCell(cellValue, fogDialogTableDataType.DataTypeDouble, loc, dialogField.IsKeyField, pt, cs);
              }
              else if (field.Type == esriFieldType.esriFieldTypeSingle)
              {
                control = new SimpleNumericCell(cellValue, fogDialogTableDataType.DataTypeSingle, loc, dialogField.IsKeyField, pt, cs);
              }
              else if (field.Type == esriFieldType.esriFieldTypeSmallInteger)
              {
                control = new SimpleNumericCell(cellValue, fogDialogTableDataType.DataTypeSmallInt, loc, dialogField.IsKeyField, pt, cs);
              }
              else if (field.Type == esriFieldType.esriFieldTypeInteger)
              {
                control = new SimpleNumericCell(cellValue, fogDialogTableDataType.DataTypeInt, loc, dialogField.IsKeyField, pt, cs);
              }
              else
              {
                control = new SimpleTextCell(cellValue, fogDialogTableDataType.DataTypeString, loc, dialogField.IsKeyField, pt, cs);

                ((SimpleTextCell)control).TextChanged += cell_TextChanged;
                ((SimpleTextCell)control).LostFocus += new EventHandler(cell_LostFocus);
              }
            }
            else
            {
              // A hidden text-box field gets an invisible zero-width cell that holds the row's key
              // value rather than the field's own value.
              control = new SimpleTextCell(idValue, fogDialogTableDataType.DataTypeString, loc, false, pt, new Size(0, cs.Height));
              control.Visible = false;
            }
          }
          else if (dialogField.Viewtype == fogDialogViewType.fogDialogViewTypeEmpty)
          {
            // The field named as ManagingControl of a non-main table becomes a combobox listing
            // that table's rows, and choosing one relinks the main row; other empty-type fields
            // get a combobox built from the field's domain. Both accept null only if the field is
            // nullable and ProhibitNullValuesForKeyComboboxes is false.
            if (dialogField.TableName != this.m_mainTableName &&
              dialogField.Name == ((FOGDialogTable)this.m_dialogStructure[dialogField.TableName]).ManagingControl)
            {
              control = new DatasetCombobox(loc, pt, cs, dialogField.IsKeyField, this.m_rowCollectionsByTable[dialogField.TableName], 
                field.IsNullable && !this.ProhibitNullValuesForKeyComboboxes, cellValue);
            }
            else
            {
              IDomain domain = field.Domain;
              control = new ComboBoxDomain(loc, pt, cs, dialogField.IsKeyField, domain, cellValue, field.IsNullable && !this.ProhibitNullValuesForKeyComboboxes);
            }
            ((ComboBox)control).SelectedIndexChanged += comboBox_SelectedIndexChanged;
          }
          else if (dialogField.Viewtype == fogDialogViewType.fogDialogCheckBox)
          {
            control = new Switcher(cellValue, loc, pt, cs);
            ((Switcher)control).CheckedChanged += chkbox_CheckedChanged;
          }
          else if (dialogField.Viewtype == fogDialogViewType.fogDialogCalendar)
          {
            fogDialogCalendarType calendarType = dialogField.CalendarType;
            control = new CalendarCell(cellValue, calendarType, loc, dialogField.IsKeyField, pt, cs);
            ((CalendarCell)control).ValueChanged += cell_TextChanged;
          }
          else if (dialogField.Viewtype == fogDialogViewType.fogDialogAdvTextBox)
          {
            control = new AdvancedTextBox(cellValue, loc, pt, cs, dialogField.Extension);
            ((AdvancedTextBox)control).InnerTextChanged += cell_TextChanged;
            ((AdvancedTextBox)control).LostFocus += new System.EventHandler(this.cell_LostFocus);
          }

          /// Field 맵 러더로부터 입력한 속성의 READ ONLY 상태를 가져와 적용시킨다.
          if (column.ReadOnly == true)
          {
            // A read-only column is shown but disabled.
            control.Enabled = false;
          }
        }
        else
        {
          // Among non-field columns only button columns get a real cell, an edit button that opens
          // the parent manager's dialog; other kinds keep the empty placeholder.
          FOGDialogColumn dialogColumn = column;
          
          if (dialogColumn.Viewtype == fogDialogViewType.fogDialogButton)
          {
            control = new ButtonCell("", loc, pt, cs, this.imageList1.Images["edit.bmp"]);
            control.Click += new EventHandler(cell_Click);
          }

        }
        // After the key cell, which is widened by 18 px when there is no delete button, placement
        // restarts at (9, 0) for the data cells.
        if (column.IsKeyField)
        {
          if (!this.btnAddRow.Visible)
          {
            control.Width += 18;
          }
          pt.X = 9;
          pt.Y = 0;
        }
        else
        {
          // Each next cell starts at the previous cell's right edge plus a gap. Widths [200, 300]:
          // a 160 px cell at 9 ends at 169, under the 200 boundary, so the next starts at 172; an
          // 80 px cell there ends at 252, which crosses 200, so the boundary becomes 200 + 300 +
          // 20 = 520 and the next cell starts at 272.
          pt.X = control.Right;
          if (categoryWidth <= pt.X)
          {
            indexOfCategory++;
            // Once the last category boundary has been passed, no gap at all is added between
            // cells.
            if ((this.m_categoriesWidths.Count - 1) >= indexOfCategory)
            {
              categoryWidth += m_categoriesWidths[indexOfCategory] + DELTA_BETWEEN_CATEGORIES;
              pt.X += DELTA_BETWEEN_CATEGORIES;
            }
          }
          else
          {
            pt.X += DELTA_BETWEEN_CELLS;
          }
        }

        tempDialogRow.AddControl(control, column.IsKeyField);
      }

      // Dependencies are applied only after all controls exist, since a source can enable or
      // disable a control later in the row.
      ApplyDependenciesToRow(tempDialogRow);

      // The header's scrollable width follows the data panel's, keeping the two scroll ranges
      // equal.
      this.pnlHeaderInner.Width = this.pnlParameterInner.Width;

      return tempDialogRow;
    }

    /// <summary>
    /// Makes a new ParameterDialogRow. New ParameterDialogRow or descendants can override this method.
    /// </summary>
    /// <param name="mainRow">The main row for the dialog.</param>
    /// <returns>A ParameterDialogRow instance.</returns>
    protected virtual ParameterDialogRow MakeParameterDialogRow(IFogRow mainRow)
    {
      // Subclasses override this to supply their own row type; CreateViewRow then initialises and
      // fills whatever is returned.
      return new ParameterDialogRow(mainRow, this);
    }

    /// <summary>
    /// Finds a row related to the main row, in the table identified by the name passed as parameter.
    /// </summary>
    /// <param name="mainRow">The main row. The id value in this row is properly compared with the values of the
    /// database rows to find the related row.</param>
    /// <param name="tableName">The name of the table in which to look for the row of interest.</param>
    /// <returns>A FogRow in the table in which to look, or null if no such row exists.</returns>
    private IFogRow GetFirstRelatedRow(IFogRow mainRow, string tableName)
    {
      // Main-table fields belong to the main row itself. For another table, the main table's
      // relationship whose destination is that table supplies an origin field whose value in the
      // main row is the key looked up in that table's collection.
      if (tableName == this.m_mainTableName)
      {
        return mainRow;
      }

      IFogElement mainElement = this.m_elementList[this.m_mainTableName];
      IFogRowCollection tableRowCollection = this.m_rowCollectionsByTable[tableName];

      IFogRow tableRow;

      if (this.m_tableRelationShips.ContainsKey(this.m_mainTableName))
      {
        foreach (FOGDialogRelationShip rel in this.m_tableRelationShips[this.m_mainTableName])
        {
          if (tableName == rel.DestinationTableName)
          {
            // The key is read with 'as string', so a non-string origin value gives a null key.
            string relationKey = mainRow[((IDbSetFields)mainElement.Fields).FindESRIIndex(rel.OriginFieldName)] as string;

            // A unique-id collection yields the row for the key; an id-list collection yields the
            // first of its rows; any other collection, or an empty list, yields null.
            if (tableRowCollection is IFogRowUniqueIdCollection)
            {
              tableRow = ((IFogRowUniqueIdCollection)tableRowCollection)[relationKey];
            }
            else if (tableRowCollection is IFogRowIdListCollection && tableRowCollection.Count > 0)
            {
              IList<IFogRow> rowList = ((IFogRowIdListCollection)tableRowCollection)[relationKey];
              tableRow = rowList != null && rowList.Count > 0 ? rowList[0] : null;
            }
            else
            {
              tableRow = null;
            }
            
            return tableRow;
          }
        }
      }

      // Null is also returned when the main table has no relationship to the requested table.
      return null; // Data structure needs modification
    }

    /// <summary>
    /// Update current relationship
    /// </summary>
    /// <param name="mainRow">Main row</param>
    /// <param name="newRelatedRow">New related row</param>
    /// <param name="column">Changed column</param>
    private void UpdateRelationship(IFogRow mainRow, IFogRow newRelatedRow, FOGDialogColumn column, ParameterDialogRow dialogRow)
    {
      // Called when a dataset combobox changes: for each relationship of the main table that
      // points at the column's table, the main row's origin field receives the new related row's
      // destination value, or null when nothing is selected. That table's controls in the row are
      // then refreshed.
      if (this.m_tableRelationShips.ContainsKey(this.m_mainTableName))
      {
        IFogElement relatedElement = this.m_elementList[column.TableName];
        IFogElement mainElement = this.m_elementList[this.m_mainTableName];
        foreach (FOGDialogRelationShip rel in this.m_tableRelationShips[this.m_mainTableName])
        {
          if (column.TableName == rel.DestinationTableName)
          {
            string val = null;
            if (newRelatedRow != null)
            {
              val = newRelatedRow[((IDbSetFields)relatedElement.Fields).FindESRIIndex(rel.DestinationFieldName)] as string;
            }
            mainRow[((IDbSetFields)mainElement.Fields).FindESRIIndex(rel.OriginFieldName)] = val;

            UpdateControls(column.TableName, dialogRow);
          }
        }
      }
    }

    /// <summary>
    /// Update controls for only the specific table
    /// </summary>
    /// <param name="tableName">The source table name</param>
    /// <param name="dialogRow">A dialog row in which to update controls</param>
    /// <remarks>
    /// It takes the controls of the Option buffer as a source for updating and updates by tableName
    /// </remarks>
    protected void UpdateControls(string tableName, ParameterDialogRow dialogRow)
    {
      //// ResponsiblePersonID와 같이 subtype role을 맡는 필드가 같은 테이블과 다른 테이블에 존재하기 때문에.
      //// 아래의 if문 체크를 삽입해서 있어야지만 test data를 적절하게 출력할 수 있다.

      this.m_internalUpdateInProcess = true;
      // The flag makes the combobox, check-box and lost-focus handlers ignore changes caused by
      // setting cell values here, so those values are not written straight back into the rows; the
      // finally block clears it even if an update throws.
      try
      {
        for (int i = 0; i < this.m_fields.Count; i++)
        {
          FOGDialogColumn column = this.m_fields[i];

          if (string.IsNullOrEmpty(tableName) || column.TableName == tableName)
          {
            if (column.TypeElement == fogDialogTypeElement.fogDialogTypeElementField)
            {
              FOGDialogField dialogField = (FOGDialogField)column;

              // The related row is looked up once per matching column, using the table name passed
              // in.
              IFogRow relatedRow = GetFirstRelatedRow(dialogRow.MainRow, tableName);

              object cellValue = null;

              if (relatedRow != null)
              {
                int fieldIndex = relatedRow.Element.Fields.FindESRIIndex(dialogField.Name);
                cellValue = relatedRow[fieldIndex];
              }

              // A dataset combobox column is rebuilt in every visual row from the table's current
              // collection, each keeping its own selected value, so all rows offer the same list
              // after edits.
              if (dialogRow.Controls[i] is DatasetCombobox)
              {
                foreach (ParameterDialogRow pr in this.m_dialogRowsCollection)
                {
                  ((DatasetCombobox)pr.Controls[i]).UpdateItems(this.m_rowCollectionsByTable[tableName],
                    ((DatasetCombobox)pr.Controls[i]).CellValue);
                }
              }

              // A cell is updated only when a related row was found; otherwise it keeps the value
              // it had.
              if (relatedRow != null && dialogRow.Controls[i] is IParameterDialogFieldCell)
              {
                ((IParameterDialogFieldCell)dialogRow.Controls[i]).CellValue = cellValue;
              }
            }
          }
        }
      }
      finally
      {
        this.m_internalUpdateInProcess = false;
      }
    }

    /// <summary>
    /// Apply dependencies to controls of a row
    /// </summary>
    /// <param name="row">the row to which the dependencies are applied</param>
    internal void ApplyDependenciesToRow(ParameterDialogRow row)
    {
      // Loop over all dependencies and apply to controls
      for (int i = 0; i < m_fields.Count; i++)
      {
        // Sets the enabled state of each dependent control from the current value of its source
        // control. For Checked events the target is enabled when the switch equals EnableStatus,
        // or takes EnableStatus directly when the source is not a Switcher; for IndexChanged
        // events it is enabled only when the selected domain value equals Index.
        for (int j = 0; j < this.m_fields[i].Events.Count; j++)
        {
          FOGDialogEvent dialogEvent = m_fields[i].Events[j];

          for (int k = 0; k < dialogEvent.Dependences.Count; k++)
          {
            FOGDialogDependence dependence = dialogEvent.Dependences[k];
            // Starting from false means a null selection, a source of another kind or any other
            // event type leaves the target disabled; if several dependencies aim at one control,
            // the last one processed decides.
            bool depValue = false;

            if (dialogEvent.TypeEvent == fogDialogTypeEvent.fogDialogTypeEventChecked)
            {
              depValue = ((FOGDialogDependenceEnabled)dependence).EnableStatus;

              if (row.Controls[i] is Switcher)
              {
                // With EnableStatus true, an unchecked switch gives false == true, so the
                // dependent control is disabled.
                depValue = depValue == ((Switcher)row.Controls[i]).Checked;
              }
            }
            else if (dialogEvent.TypeEvent == fogDialogTypeEvent.fogDialogTypeEventIndexChanged)
            {
              int index = ((FOGDialogDependenceEnabled)dependence).Index;
              
              if (row.Controls[i] is ComboBoxDomain)
              {
                object selectedValue = ((ComboBoxDomain)row.Controls[i]).SelectedDomainValue;
                
                if (selectedValue != null)
                {
                  depValue = (index == Convert.ToInt32(selectedValue));
                }
              }
            }

            row.Controls[dependence.DependentFieldIndex].Enabled = depValue;
          }
        }
      }
    }

    #endregion

    #region Event handlers 

    /// <summary>
    /// Event when a control receive a focus
    /// </summary>
    private void control_GotFocus(object sender, EventArgs e)
    {
      try
      {
        // When a cell gains focus, WinForms can scroll its panel to bring it into view; this
        // handler copies the new offset to the companion panels. Setting a ScrollBar Value outside
        // its range throws ArgumentOutOfRangeException, and the catch block ignores it.
        Control gotFocusControl = (Control)sender;
        if (gotFocusControl.Parent != null)
        {
          // A sort button lives in the header, so the data panel follows the header horizontally.
          if (gotFocusControl is ButtonSort)
          {
            pnlParameter.HorizontalScroll.Value = pnlHeader.HorizontalScroll.Value;
            pnlParameter.Update();
            return;
          }

          if (gotFocusControl.Parent.Parent != null)
          {
            // Panels are recognised by the Name of the cell's grandparent. A data cell makes the
            // key panel follow vertically and the header follow horizontally; a cell in the key
            // area makes the data panel follow vertically.
            if (gotFocusControl.Parent.Parent.Name == pnlParameterInner.Name)
            {
              pnlObjectId.VerticalScroll.Value = pnlParameter.VerticalScroll.Value;
              pnlObjectId.Update();
              pnlHeader.HorizontalScroll.Value = pnlParameter.HorizontalScroll.Value;
              pnlHeader.Update();
            }
            else if (gotFocusControl.Parent.Parent.Name == pnlObjectId.Name)
            {
              pnlParameter.VerticalScroll.Value = pnlObjectId.VerticalScroll.Value;
              pnlParameter.Update();
            }
          }
        }
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Gets visible row count
    /// </summary>
    /// <returns>visible row count</returns>
    private int GetVisibleRowCount()
    {
      // Counts rows whose main row exists and is not marked deleted; this count fixes the Y
      // position of new rows.
      int result = 0;
      foreach (ParameterDialogRow dialogRow in m_dialogRowsCollection)
      {
        if (dialogRow.MainRow != null && dialogRow.MainRow.RowStatus != FogRowStatuses.FogDeleted)
        {
          result++;
        }
      }
      return result;
    }

    /// <summary>
    /// Set value from cell to Row
    /// </summary>
    /// <param name="column">Field info</param>
    /// <param name="row">FoG row</param>
    /// <param name="cellValue">Cell value</param>
    private void SetValueFromCellToRow(FOGDialogColumn column, ParameterDialogRow row, object cellValue)
    {
      // Writes a cell value into the in-memory related row only; the database is changed later by
      // ApplyChanges. The column must be a FOGDialogField, and when no related row exists the
      // value is dropped.
      IFogRow relatedRow = this.GetFirstRelatedRow(row.MainRow, column.TableName);
      if (relatedRow != null)
      {
        int fieldIndex = relatedRow.Element.Fields.FindESRIIndex(((FOGDialogField)column).Name);
        relatedRow[fieldIndex] = cellValue;
      }
    }

    /// <summary>
    /// Event when a cell has been clicked
    /// </summary>
    private void cell_Click(Object sender, EventArgs e)
    {
      // Edit buttons open the parent manager's dialog for "table.field" with the related row and
      // that table's collection. When it returns true, the returned collection replaces the stored
      // one and the table's cells in this row are refreshed.
      ButtonCell buttonCell = (ButtonCell)sender;
      int rowIndex = buttonCell.RowIndex;
      int columnIndex = buttonCell.ColumnIndex;
      ParameterDialogRow row = this.m_dialogRowsCollection[rowIndex];
      FOGDialogColumn column = this.m_fields[columnIndex];
      
      IFogRowCollection dataRowCollection = this.m_rowCollectionsByTable[column.TableName];

      IFogRow relatedRow = GetFirstRelatedRow(row.MainRow, column.TableName);

      if (relatedRow != null)
      {
        int indexFaceID = relatedRow.Element.Fields.FindESRIIndex(relatedRow.Element.Fields.FaceIDFieldName);
      }
      
      string tableAndFieldName = column.TableName + "." + column.Name;
      
      if (m_parent.ShowDialog(tableAndFieldName, column.Caption, relatedRow, ref dataRowCollection))
      {
        this.m_rowCollectionsByTable[column.TableName] = dataRowCollection;
        UpdateControls(column.TableName, row);
      }
    }

    /// <summary>
    /// Event when combobox change selected index
    /// </summary>
    private void comboBox_SelectedIndexChanged(Object sender, EventArgs e)
    {
      // Changes caused by UpdateControls are ignored, so refreshing a combobox does not feed its
      // value back into the rows.
      if (this.m_internalUpdateInProcess)
      {
        return;
      }

      if (sender is Control)
      {
        Control sourceControl = (Control)sender;
        int rowIndex = ((IParameterDialogFieldCell)sourceControl).RowIndex;
        int columnIndex = ((IParameterDialogFieldCell)sourceControl).ColumnIndex;
        ParameterDialogRow row = this.m_dialogRowsCollection[rowIndex];
        FOGDialogColumn column = this.m_fields[columnIndex];
        // A domain combobox writes its selected code into the row (for fields only) and then
        // updates its dependent cells; a dataset combobox instead relinks the main row to the
        // chosen related row.
        if (sender is ComboBoxDomain)
        {
          ComboBoxDomain cb = (ComboBoxDomain)sender;
          if (column is FOGDialogField)
          {
            this.SetValueFromCellToRow(column, row, cb.SelectedDomainValue);
          }

          ProcessComboboxChangedEvent(column, rowIndex, cb.SelectedDomainValue);
        }
        else if (sender is DatasetCombobox)
        {
          DatasetCombobox cb = (DatasetCombobox)sender;
          IFogRow newRelatedRow = cb.GetSelectedValue() as IFogRow;

          UpdateRelationship(row.MainRow, newRelatedRow, column, row);
        }
      }
    }

    /// <summary>
    /// Updates only the given row, for IndexChanged events with Enabled dependences: the target is
    /// enabled when the selection, converted to int, equals Index. A null selection leaves the
    /// target's state as it is; with Index 2 and a selection of 2 the target is enabled.
    /// </summary>
    internal void ProcessComboboxChangedEvent(FOGDialogColumn column, int rowIndex, object selectedValue)
    {
      for (int eventIndex = 0; eventIndex < column.Events.Count; eventIndex++)
      {
        FOGDialogEvent dialogEvent = column.Events[eventIndex];
        if (dialogEvent.TypeEvent == fogDialogTypeEvent.fogDialogTypeEventIndexChanged)
        {
          FOGDialogEventIndexChanged eventIndexChanged = (FOGDialogEventIndexChanged)dialogEvent;

          for (int i = 0; i < eventIndexChanged.Dependences.Count; i++)
          {
            FOGDialogDependence dependence = eventIndexChanged.Dependences[i];

            if (dependence.TypeDependence == fogDialogTypeDependence.fogDialogTypeDependenceEnabled)
            {
              if (this.m_dialogRowsCollection[rowIndex].Controls != null)
              {
                if (selectedValue != null)
                {
                  this.m_dialogRowsCollection[rowIndex].Controls[dependence.DependentFieldIndex].Enabled =
                    (Convert.ToInt32(selectedValue) == ((FOGDialogDependenceEnabled)dependence).Index);
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Event when checkbox change state for checkboxcell
    /// </summary>
    private void chkbox_CheckedChanged(Object sender, EventArgs e)
    {
      // Ignored during internal updates; otherwise the switch's value is stored in the row and its
      // dependents are updated.
      if (this.m_internalUpdateInProcess)
      {
        return;
      }

      Switcher cb = (Switcher)sender;
      int rowIndex = cb.RowIndex;
      int columnIndex = cb.ColumnIndex;
      ParameterDialogRow row = this.m_dialogRowsCollection[rowIndex];
      FOGDialogColumn column = this.m_fields[columnIndex];

      this.SetValueFromCellToRow(column, row, cb.CellValue);

      ProcessCheckedEvents(column, rowIndex, cb.Checked);
    }
    
    /// <summary>
    /// The dependent control is enabled when the check state equals EnableStatus, so EnableStatus
    /// false inverts the switch: checking the box disables the target.
    /// </summary>
    internal void ProcessCheckedEvents(FOGDialogColumn column, int rowIndex, bool isColumnChecked)
    {
      for (int eventIndex = 0; eventIndex < column.Events.Count; eventIndex++)
      {
        FOGDialogEvent dialogEvent = column.Events[eventIndex];
        if (dialogEvent.TypeEvent == fogDialogTypeEvent.fogDialogTypeEventChecked)
        {
          FOGDialogEventChecked eventChecked = (FOGDialogEventChecked)dialogEvent;

          for (int i = 0; i < eventChecked.Dependences.Count; i++)
          {
            FOGDialogDependence dependence = eventChecked.Dependences[i];

            if (dependence.TypeDependence == fogDialogTypeDependence.fogDialogTypeDependenceEnabled)
            {
              if (this.m_dialogRowsCollection[rowIndex].Controls != null)
              {
                this.m_dialogRowsCollection[rowIndex].Controls[dependence.DependentFieldIndex].Enabled =
                  (isColumnChecked == ((FOGDialogDependenceEnabled)dependence).EnableStatus);
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Event when cell has lost focus
    /// </summary>
    private void cell_LostFocus(object sender, EventArgs e)
    {
      // Text and advanced-text cells commit their value when they lose focus, not on every
      // keystroke, since the text-changed handler does nothing.
      if (this.m_internalUpdateInProcess)
      {
        return;
      }

      Control c = (Control)sender;
      if (c is IParameterDialogFieldCell)
      {
        int rowIndex = ((IParameterDialogFieldCell)c).RowIndex;
        int columnIndex = ((IParameterDialogFieldCell)c).ColumnIndex;
        ParameterDialogRow row = this.m_dialogRowsCollection[rowIndex];
        FOGDialogColumn column = this.m_fields[columnIndex];

        this.SetValueFromCellToRow(column, row, ((IParameterDialogFieldCell)c).CellValue);
      }
    }

    /// <summary>
    /// Event when cell text has been changed
    /// </summary>
    private void cell_TextChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Event forsorting column
    /// </summary>
    /// <param name="sender">Sender info object</param>
    /// <param name="e">Event info</param>
    private void buttonSort_Click(object sender, EventArgs e)
    {
      // Sorts the visual rows by the clicked column and direction, then moves each visible row to
      // its new slot. Exceptions are ignored, and the cursor is reset afterwards either way.
      ButtonSort buttonAgr = (ButtonSort)sender;
      bool ascending = ((Point)buttonAgr.Tag).X == 0;
      int column = ((Point)buttonAgr.Tag).Y;

      this.Cursor = Cursors.WaitCursor;
      try
      {
        // Sorting happens on a copy that is then written back in place, so the list instance stays
        // the same; List.Sort is not stable, so rows that compare equal may change order.
        List<ParameterDialogRow> tempDialogRowsCollection = new List<ParameterDialogRow>(m_dialogRowsCollection);
        tempDialogRowsCollection.Sort(new RowComparer(ascending, column));

        for (int i = 0; i < m_dialogRowsCollection.Count; i++)
        {
          m_dialogRowsCollection[i] = tempDialogRowsCollection[i];
        }

        int j;
        for (j = 0; j < this.m_fields.Count; j++)
        {
          if (!this.m_fields[j].IsKeyField)
          {
            break;
          }
        }

        // index counts visible rows only, so deleted rows leave no gaps: the third visible row
        // gets Y 2 + 22 × 2 = 46. Each row also receives its new list position i, which handlers
        // use to find it; deleted rows are neither moved nor renumbered.
        int index = -1;
        for (int i = 0; i < m_dialogRowsCollection.Count; i++)
        {
          ParameterDialogRow row = this.m_dialogRowsCollection[i];
          if (row.MainRow != null && row.MainRow.RowStatus != FogRowStatuses.FogDeleted)
          {
            index++;
            row.ChangeRowIndex(
              i,
              2 + ROW_HEIGHT * index);
          }
        }
      }
      catch (Exception)
      {
      }
      this.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Event for apply changes
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event</param>
    private void btnApply_Click(object sender, EventArgs e)
    {
      // Writes changes without closing, so the user can continue editing.
      ApplyChanges();
    }

    /// <summary>
    /// Delete row button clicked
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event</param>
    private void btnDeleteRow_Click(object sender, EventArgs e)
    {
      // The delete button's Tag is parsed as the row's position in m_dialogRowsCollection. The
      // main row leaves the main table's in-memory collection and the row's controls are removed,
      // but the visual row stays in the list so that the positions of later rows remain valid. Any
      // exception is ignored.
      try
      {
        Button btn = (Button)sender;
        int rowIndex = Int32.Parse(btn.Tag.ToString());
        ParameterDialogRow dialogRow = m_dialogRowsCollection[rowIndex];
        if (dialogRow != null)
        {
          this.m_rowCollectionsByTable[this.m_mainTableName].Remove(dialogRow.MainRow);
          dialogRow.RemoveControls();
          dialogRow.Clear();
        }

        OnRowDeleted(rowIndex, dialogRow);
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Handler method called, when row removed
    /// </summary>
    /// <param name="rowIndex">Index of row</param>
    /// <param name="dialogRow">Parameter dialog row</param>
    private void OnRowDeleted(int rowIndex, ParameterDialogRow dialogRow)
    {
      // Every row after the deleted one, including rows deleted earlier, is shifted up by one row
      // height, and both inner panels shrink by the same 22 px.
      if (dialogRow != null)
      {
        for (int i = rowIndex + 1; i < this.m_dialogRowsCollection.Count; i++)
        {
          this.m_dialogRowsCollection[i].ShiftControls(-ROW_HEIGHT);
        }
      }

      this.pnlObjectIdInner.Height -= 22;
      this.pnlParameterInner.Height -= 22;
      // The scroll ranges are copied again, since the content height has changed. If the key panel
      // and data panel heights differ by more than 3 px, the key panel is resized to the data
      // panel minus the scroll-bar height.
      if (this.pnlObjectId.VerticalScroll.Enabled)
      {
        this.pnlObjectId.VerticalScroll.Minimum = this.pnlParameter.VerticalScroll.Minimum;
        this.pnlObjectId.VerticalScroll.Maximum = this.pnlParameter.VerticalScroll.Maximum;
        if (Math.Abs(pnlObjectId.Height - pnlParameter.Height) > DELTA_BETWEEN_CELLS) //// 3 pixels it's enought
        {
          pnlObjectId.Height = pnlParameter.Height - SystemInformation.HorizontalScrollBarHeight;
        }
        this.pnlObjectId.VerticalScroll.Value = this.pnlParameter.VerticalScroll.Value;
        this.pnlParameter.Update();
        this.pnlObjectId.Update();
      }
    }

    /// <summary>
    /// Event for cancel button
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event</param>
    private void btnCancel_Click(object sender, EventArgs e)
    {
      // Closes the dialog without calling ApplyChanges, so nothing is written to the database.
      this.Close();
    }

    /// <summary>
    /// Event on add new row button
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event</param>
    private void btnAddRow_Click(object sender, EventArgs e)
    {
      // Appends a new main row at the end of the grid, grows both inner panels by one row and
      // scrolls to the bottom so that the new row is visible.
      IFogRow mainRow = CreateNewMainRow();
      m_dialogRowsCollection.Add(CreateViewRow(mainRow, -1, false));

      // The key panel's anchors are narrowed to Left|Top while its height changes and restored
      // afterwards.
      AnchorStyles oldAnchors = pnlObjectIdInner.Anchor;

      this.pnlObjectIdInner.Anchor = AnchorStyles.Left | AnchorStyles.Top;

      this.pnlObjectIdInner.Height += 22;
      pnlParameterInner.Height = pnlObjectIdInner.Height;

      if (pnlObjectId.VerticalScroll.Enabled)
      {
        pnlObjectId.VerticalScroll.Minimum = this.pnlParameter.VerticalScroll.Minimum;
        pnlObjectId.VerticalScroll.Maximum = this.pnlParameter.VerticalScroll.Maximum;

        if (this.pnlParameter.VerticalScroll.Visible)
        {
          pnlParameter.VerticalScroll.Value = pnlParameter.VerticalScroll.Maximum;
          pnlObjectId.VerticalScroll.Value = pnlObjectId.VerticalScroll.Maximum;
        }
      }

      this.pnlObjectIdInner.Anchor = oldAnchors;
    }

    /// <summary>
    /// Create a new row of the main table with a generated id
    /// </summary>
    /// <returns>The new main row</returns>
    private IFogRow CreateNewMainRow()
    {
      // Creates a main-table row with default values, gives its id field a value generated from
      // the key field's default pattern and, when the table has a GUID field, a new GUID.
      IFogElement mainElement = this.m_elementList[this.m_mainTableName];
      IFogRow newRow = ((IFogDataLayerSet)mainElement).CreateNewRowInitializedWithDefaults();

      int idIndex = ((IDbSetFields)mainElement.Fields).FindESRIIndex(((IDbSetFields)mainElement.Fields).FaceIDFieldName);
      // The key field in slot 0 of m_fields supplies the pattern, and existing ids come from the
      // main collection.
      newRow[idIndex] = CreateNewIdValue(((FOGDialogField)this.m_fields[0]).DefaultValue, this.m_rowCollectionsByTable[this.m_mainTableName]);

      int guidIndex = ((IDbSetFields)mainElement.Fields).FindESRIIndex("GUID");
      if (guidIndex > -1)
      {
        newRow[guidIndex] = CommonUtils.CreateGUID();
      }

      // The row is added to the main collection at once, so the next generated id sees it and does
      // not repeat it.
      this.m_rowCollectionsByTable[this.m_mainTableName].Add(newRow);
      return newRow;
    }

    /// <summary>
    /// Event for OK button click
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event</param>
    private void btnOk_Click(object sender, EventArgs e)
    {
      // ApplyChanges reports its own errors; the form closes afterwards in either case.
      ApplyChanges();
      this.Close();
    }

    /// <summary>
    /// Get value from control
    /// </summary>
    /// <param name="control">Control</param>
    /// <returns>Value</returns>
    private object GetControlValue(Control control)
    {
      // Returns the value a cell shows: text for text cells, Value for numeric and calendar cells,
      // the check state for switches and the domain code for domain comboboxes; any other control
      // gives null.
      if (control is SimpleTextCell ||
        control is AdvancedTextBox)
      {
        return control.Text;
      }
      if (control is SimpleNumericCell)
      {
        return ((SimpleNumericCell)control).Value;
      }
      if (control is Switcher)
      {
        return ((Switcher)control).Checked;
      }
      if (control is ComboBoxDomain)
      {
        return ((ComboBoxDomain)control).SelectedDomainValue;
      }
      if (control is CalendarCell)
      {
        return ((CalendarCell)control).Value;
      }

      return null;
    }

    /// <summary>
    /// Apply changes
    /// </summary>
    private void ApplyChanges()
    {
      // 데이터 업데이트를 수행한다.
      // 기존의 c#의 방식에서는 모든 element들은 VT_WITH_NOTE_TABLE에서 상속받은 디비 set라는 식으로 정의되어 ESRI table을 이루었다.
      // 그러나, 현재의 방식은 Feature와 Table은 완전한 별개로 진행되기 때문에. 테이블을 저장할 때의 방식이 달라진다.
      // 여기서는 Worspace 방식을 사용하여 기존의 Field 맵러 쿼리문보다는 훨씬 안정성을 가지며 업데이트를 보장하도록 한다.

      FogWorkspaceEditingOperation workspace = FogWorkspaceEditingOperation.Create(((IFogDbContext)((IFOGRepository)this.m_fogExtension.ProjectRepository).CurrentProject.Structure).Workspace);

      // All tables are written inside one workspace edit operation. Related tables are applied
      // first and the main table last; StopEditing uses the undo label from the resources, and any
      // exception calls AbortEditing and shows the message.
      try
      {
        workspace.StartEditing();

        foreach (string tblName in this.m_rowCollectionsByTable.Keys)
        {
          if (tblName != this.m_mainTableName)
          {
            this.m_rowCollectionsByTable[tblName].ApplyAllRows();
          }
        }

        this.m_rowCollectionsByTable[this.m_mainTableName].ApplyAllRows();

        workspace.StopEditing(Common.Properties.Resources.UNDO_REDO_PARAMETERS_DIALOG_FORM);
      }
      catch (Exception ex)
      {
        workspace.AbortEditing();
        MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    /// <summary>
    /// Writes one collection in three passes: records marked deleted are removed through an update
    /// cursor, detached rows are inserted, and modified rows are written back by OID. Each pass
    /// marks its rows with their new status once its cursor is closed.
    /// </summary>
    private void ApplyAllRows(IFogRowCollection rowCollection)
    {
      IFogElement element = rowCollection.Element;

      try
      {
        // Delete 처리

        IFogRowCollection rowsOfStatusToDelete = rowCollection.CollectRowsOfStatus(FogRowStatuses.FogDeleted);
        IQueryFilter queryFilter = rowsOfStatusToDelete.MakeStandardQuery();

        if (queryFilter != null)
        {
          using (FOGCursor updateCursor = FOGCursor.MakeUpdateCursor(((IFogDataLayerSet)element).ESRITable, queryFilter))
          {
            foreach (IRow rowToDelete in updateCursor.Rows)
            {
              updateCursor.DeleteCurrent();
            }
          }
          
          foreach (IFogRow rowOfFogCollection in rowsOfStatusToDelete)
          {
            // Rows just deleted are set to detached and taken out of the collection, so the insert
            // pass that follows, which collects detached rows, does not insert them again.
            rowOfFogCollection.RowStatus = FogRowStatuses.FogDetached;
            rowCollection.Remove(rowOfFogCollection);
          }

        }

        // Insert 처리
        IFogRowCollection rowsOfStatusToInsert = rowCollection.CollectRowsOfStatus(FogRowStatuses.FogDetached);
        int countOfRowsToInsert = rowsOfStatusToInsert.Count;
        // One insert cursor serves all new rows, with a fresh buffer filled from each row.
        if (countOfRowsToInsert > 0)
        {
          //// You can't keep these cursors 'floating'. You must close and dispose a cursor as soon as you no longer need it.
          using (FOGCursor insertCursor = FOGCursor.MakeInsertCursor(((IFogDataLayerSet)element).ESRITable))
          {
            foreach (IFogRow rowOfFogCollection in rowsOfStatusToInsert)
            {
              IRowBuffer buffer = ((IFogDataLayerSet)element).ESRITable.CreateRowBuffer();
              
              rowOfFogCollection.ToRowBuffer(buffer);
              
              insertCursor.InsertRow(buffer);
            }
          }

          //// After the insert cursor with all new rows is flushed/closed, we set row statuses to 'FogPersistent'.
          //// Otherwise the row object will be out of sync with da database.
          foreach (IFogRow rowOfFogCollection in rowsOfStatusToInsert)
          {
            rowOfFogCollection.RowStatus = FogRowStatuses.FogPersistent;
          }
        }

        // Update Statement
        IFogRowCollection rowOfStatusToUpdate = rowCollection.CollectRowsOfStatus(FogRowStatuses.FogModified);
        queryFilter = rowOfStatusToUpdate.MakeStandardQuery();

        if (queryFilter != null)
        {
          // The update cursor visits only the modified rows selected by the query, finds each
          // one's in-memory row by OID, copies the values over and commits them with
          // UpdateCurrent.
          FOGCursor updateCursor = FOGCursor.MakeUpdateCursor(((IFogDataLayerSet)element).ESRITable, queryFilter);
          try
          {
            foreach (IRow row in updateCursor.Rows)
            {
              IFogRow rowOfFogCollection = rowOfStatusToUpdate.GetByOID(row.OID);
              rowOfFogCollection.ToRowBuffer((IRowBuffer)row);
              updateCursor.UpdateCurrent();
            }
          }
          finally
          {
            if (updateCursor != null)
            {
              updateCursor.Dispose();
            }
          }

          foreach (IFogRow rowOfFogCollection in rowOfStatusToUpdate)
          {
            rowOfFogCollection.RowStatus = FogRowStatuses.FogPersistent;
          }
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Get size for field type
    /// </summary>
    /// <param name="fieldType">Type for field</param>
    /// <returns>Cell size</returns>
    private int CellSize(esriFieldType fieldType)
    {
      // Column width in pixels by geodatabase type: string 160, small integer 70, single 80,
      // integer 80, double 100, date 130; any other type gives 0.
      int width = 0;
      if (fieldType == esriFieldType.esriFieldTypeString)
      {
        width = 160;
      }
      else if (fieldType == esriFieldType.esriFieldTypeSmallInteger)
      {
        width = 70;
      }
      else if (fieldType == esriFieldType.esriFieldTypeSingle)
      {
        width = 80;
      }
      else if (fieldType == esriFieldType.esriFieldTypeInteger)
      {
        width = 80;
      }
      else if (fieldType == esriFieldType.esriFieldTypeDouble)
      {
        width = 100;
      }
      else if (fieldType == esriFieldType.esriFieldTypeDate)
      {
        width = 130;
      }
      return width;
    }

    /// <summary>
    /// Create (if necessary) a new value of id
    /// </summary>
    /// <param name="xmlDefaultValue">Last id</param>
    /// <param name="rowCollection">Row collection</param>
    /// <returns>New ID value</returns>
    private string CreateNewIdValue(string xmlDefaultValue, IFogRowCollection rowCollection)
    {
      // The trimmed default is returned as is when it is empty or has no %N% placeholder, even if
      // that id is already used. With %N%, the first number from 0 to 9999 whose expansion is not
      // an existing row id is used: pattern P-%N% with P-0 and P-1 taken gives P-2. When all 10000
      // are taken, an empty string is returned.
      string result = xmlDefaultValue.Trim();
      if (result.Length > 0)
      {
        if (result.Contains("%N%"))
        {
          Dictionary<string, string> generated = new Dictionary<string, string>();
          // Existing ids come from every row in the collection, including rows added in this
          // session.
          foreach (IFogRow row in rowCollection)
          {
            string id = ((IDistinguishable)row).ID;
            if (!string.IsNullOrEmpty(id) && !generated.ContainsKey(id))
            {
              generated.Add(id, id);
            }
          }

          for (int i = 0; i < MAX_ID_ALLOWED; i++)
          {
            string cur = result.Replace("%N%", i.ToString());
            if (!generated.ContainsKey(cur))
            {
              // Found a valid id that does not exist yet.
              return cur;
            }
          }

          //// Couldn't generate a legal id, a domain of ids might be exhausted, or the logic has to be refined.
          return string.Empty;
        }
      }
      return result;
    }

    #endregion

    /// <summary>
    /// Clean resources
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // components owns the image list; the base class disposes the form's controls.
      if (disposing && this.components != null)
      {
        this.components.Dispose();
      }

      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Designer-built layout, with positions and sizes read from the form's resources. The image
    /// keys set at the end (aSort.bmp, deSort.bmp, del.bmp, edit.bmp) are the names the code uses
    /// to fetch sort, delete and edit images.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParameterDialogForm));
      this.splitContainer = new System.Windows.Forms.SplitContainer();
      this.pnlStatic = new System.Windows.Forms.Panel();
      this.pnlObjectId = new System.Windows.Forms.Panel();
      this.pnlObjectIdInner = new System.Windows.Forms.Panel();
      this.pnlParameter = new System.Windows.Forms.Panel();
      this.pnlParameterInner = new System.Windows.Forms.Panel();
      this.pnlHeader = new System.Windows.Forms.Panel();
      this.pnlHeaderInner = new System.Windows.Forms.Panel();
      this.btnOk = new System.Windows.Forms.Button();
      this.btnAddRow = new System.Windows.Forms.Button();
      this.btnApply = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.imageList1 = new System.Windows.Forms.ImageList(this.components);
      this.splitContainer.Panel1.SuspendLayout();
      this.splitContainer.Panel2.SuspendLayout();
      this.splitContainer.SuspendLayout();
      this.pnlObjectId.SuspendLayout();
      this.pnlParameter.SuspendLayout();
      this.pnlHeader.SuspendLayout();
      this.SuspendLayout();
      // 
      // splitContainer
      // 
      this.splitContainer.AccessibleDescription = null;
      this.splitContainer.AccessibleName = null;
      resources.ApplyResources(this.splitContainer, "splitContainer");
      this.splitContainer.BackgroundImage = null;
      this.splitContainer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
      this.splitContainer.Font = null;
      this.splitContainer.Name = "splitContainer";
      // 
      // splitContainer.Panel1
      // 
      this.splitContainer.Panel1.AccessibleDescription = null;
      this.splitContainer.Panel1.AccessibleName = null;
      resources.ApplyResources(this.splitContainer.Panel1, "splitContainer.Panel1");
      this.splitContainer.Panel1.BackgroundImage = null;
      this.splitContainer.Panel1.Controls.Add(this.pnlStatic);
      this.splitContainer.Panel1.Controls.Add(this.pnlObjectId);
      this.splitContainer.Panel1.Font = null;
      // 
      // splitContainer.Panel2
      // 
      this.splitContainer.Panel2.AccessibleDescription = null;
      this.splitContainer.Panel2.AccessibleName = null;
      resources.ApplyResources(this.splitContainer.Panel2, "splitContainer.Panel2");
      this.splitContainer.Panel2.BackgroundImage = null;
      this.splitContainer.Panel2.Controls.Add(this.pnlParameter);
      this.splitContainer.Panel2.Controls.Add(this.pnlHeader);
      this.splitContainer.Panel2.Font = null;
      // 
      // pnlStatic
      // 
      this.pnlStatic.AccessibleDescription = null;
      this.pnlStatic.AccessibleName = null;
      resources.ApplyResources(this.pnlStatic, "pnlStatic");
      this.pnlStatic.BackgroundImage = null;
      this.pnlStatic.Font = null;
      this.pnlStatic.Name = "pnlStatic";
      // 
      // pnlObjectId
      // 
      this.pnlObjectId.AccessibleDescription = null;
      this.pnlObjectId.AccessibleName = null;
      resources.ApplyResources(this.pnlObjectId, "pnlObjectId");
      this.pnlObjectId.BackgroundImage = null;
      this.pnlObjectId.Controls.Add(this.pnlObjectIdInner);
      this.pnlObjectId.Font = null;
      this.pnlObjectId.Name = "pnlObjectId";
      // 
      // pnlObjectIdInner
      // 
      this.pnlObjectIdInner.AccessibleDescription = null;
      this.pnlObjectIdInner.AccessibleName = null;
      resources.ApplyResources(this.pnlObjectIdInner, "pnlObjectIdInner");
      this.pnlObjectIdInner.BackgroundImage = null;
      this.pnlObjectIdInner.Font = null;
      this.pnlObjectIdInner.Name = "pnlObjectIdInner";
      // 
      // pnlParameter
      // 
      this.pnlParameter.AccessibleDescription = null;
      this.pnlParameter.AccessibleName = null;
      resources.ApplyResources(this.pnlParameter, "pnlParameter");
      this.pnlParameter.BackgroundImage = null;
      this.pnlParameter.Controls.Add(this.pnlParameterInner);
      this.pnlParameter.Font = null;
      this.pnlParameter.Name = "pnlParameter";
      // 
      // pnlParameterInner
      // 
      this.pnlParameterInner.AccessibleDescription = null;
      this.pnlParameterInner.AccessibleName = null;
      resources.ApplyResources(this.pnlParameterInner, "pnlParameterInner");
      this.pnlParameterInner.BackgroundImage = null;
      this.pnlParameterInner.Font = null;
      this.pnlParameterInner.Name = "pnlParameterInner";
      // 
      // pnlHeader
      // 
      this.pnlHeader.AccessibleDescription = null;
      this.pnlHeader.AccessibleName = null;
      resources.ApplyResources(this.pnlHeader, "pnlHeader");
      this.pnlHeader.BackColor = System.Drawing.SystemColors.Control;
      this.pnlHeader.BackgroundImage = null;
      this.pnlHeader.Controls.Add(this.pnlHeaderInner);
      this.pnlHeader.Font = null;
      this.pnlHeader.Name = "pnlHeader";
      // 
      // pnlHeaderInner
      // 
      this.pnlHeaderInner.AccessibleDescription = null;
      this.pnlHeaderInner.AccessibleName = null;
      resources.ApplyResources(this.pnlHeaderInner, "pnlHeaderInner");
      this.pnlHeaderInner.BackgroundImage = null;
      this.pnlHeaderInner.Font = null;
      this.pnlHeaderInner.Name = "pnlHeaderInner";
      // 
      // btnOk
      // 
      this.btnOk.AccessibleDescription = null;
      this.btnOk.AccessibleName = null;
      resources.ApplyResources(this.btnOk, "btnOk");
      this.btnOk.BackgroundImage = null;
      this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnOk.Font = null;
      this.btnOk.Name = "btnOk";
      this.btnOk.UseVisualStyleBackColor = true;
      this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
      // 
      // btnAddRow
      // 
      this.btnAddRow.AccessibleDescription = null;
      this.btnAddRow.AccessibleName = null;
      resources.ApplyResources(this.btnAddRow, "btnAddRow");
      this.btnAddRow.BackgroundImage = null;
      this.btnAddRow.Font = null;
      this.btnAddRow.Name = "btnAddRow";
      this.btnAddRow.UseVisualStyleBackColor = true;
      this.btnAddRow.Click += new System.EventHandler(this.btnAddRow_Click);
      // 
      // btnApply
      // 
      this.btnApply.AccessibleDescription = null;
      this.btnApply.AccessibleName = null;
      resources.ApplyResources(this.btnApply, "btnApply");
      this.btnApply.BackgroundImage = null;
      this.btnApply.Font = null;
      this.btnApply.Name = "btnApply";
      this.btnApply.UseVisualStyleBackColor = true;
      this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.AccessibleDescription = null;
      this.btnCancel.AccessibleName = null;
      resources.ApplyResources(this.btnCancel, "btnCancel");
      this.btnCancel.BackgroundImage = null;
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Font = null;
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // imageList1
      // 
      this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
      this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
      this.imageList1.Images.SetKeyName(0, "aSort.bmp");
      this.imageList1.Images.SetKeyName(1, "deSort.bmp");
      this.imageList1.Images.SetKeyName(2, "del.bmp");
      this.imageList1.Images.SetKeyName(3, "edit.bmp");
      // 
      // ParameterDialogForm
      // 
      this.AccessibleDescription = null;
      this.AccessibleName = null;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackgroundImage = null;
      this.Controls.Add(this.splitContainer);
      this.Controls.Add(this.btnOk);
      this.Controls.Add(this.btnAddRow);
      this.Controls.Add(this.btnApply);
      this.Controls.Add(this.btnCancel);
      this.Font = null;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
      this.Name = "ParameterDialogForm";
      this.splitContainer.Panel1.ResumeLayout(false);
      this.splitContainer.Panel2.ResumeLayout(false);
      this.splitContainer.ResumeLayout(false);
      this.pnlObjectId.ResumeLayout(false);
      this.pnlParameter.ResumeLayout(false);
      this.pnlHeader.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion

    /// <summary>
    /// Comparer implementation
    /// </summary>
    private sealed class RowComparer : IComparer<ParameterDialogRow>, IComparer
    {
      /// <summary>
      /// Ascending multiplies results by 1 and descending by −1, but only for value comparisons.
      /// </summary>
      private bool m_ascending;
      /// <summary>
      /// Index into each row's Controls, taken from the header column number of the sort button.
      /// </summary>
      private int m_column;

      /// <summary>
      /// Consructor
      /// </summary>
      /// <param name="ascending">The direction of sorting</param>
      /// <param name="column">The number of column by which sorting is made</param>
      public RowComparer(bool ascending, int column)
      {
        m_ascending = ascending;
        m_column = column;
      }

      /// <summary>
      /// IComparer interface implementation
      /// </summary>
      private int Compare(Control ctrl1, Control ctrl2)
      {
        // Values are compared only when both controls are of the same cell kind; a null or a mixed
        // pair, and switches, buttons, dataset comboboxes and placeholders, all count as equal.
        if (ctrl1 == null || ctrl2 == null)
        {
          return 0;
        }

        if (ctrl1 is SimpleTextCell && ctrl2 is SimpleTextCell)
        {
          return CompareSimpleTypeValue(((SimpleTextCell)ctrl1).Text, ((SimpleTextCell)ctrl2).Text);
        }
        else if (ctrl1 is SimpleNumericCell && ctrl2 is SimpleNumericCell)
        {
          return CompareSimpleTypeValue(((SimpleNumericCell)ctrl1).Value, ((SimpleNumericCell)ctrl2).Value);
        }
        else if (ctrl1 is ComboBoxDomain && ctrl2 is ComboBoxDomain)
        {
          // Domain comboboxes sort by their displayed name, not by the stored code.
          return CompareSimpleTypeValue(((ComboBoxDomain)ctrl1).SelectedDomainName, ((ComboBoxDomain)ctrl2).SelectedDomainName);
        }
        else if (ctrl1 is CalendarCell && ctrl2 is CalendarCell)
        {
          return CompareSimpleTypeValue(((CalendarCell)ctrl1).Value, ((CalendarCell)ctrl2).Value);
        }
        else if (ctrl1 is AdvancedTextBox && ctrl2 is AdvancedTextBox)
        {
          return CompareSimpleTypeValue(((AdvancedTextBox)ctrl1).Text, ((AdvancedTextBox)ctrl2).Text);
        }

        return 0;
      }

      /// <summary>
      /// Non-generic entry point; anything other than two rows compares as equal.
      /// </summary>
      public int Compare(object x, object y)
      {
        if (x is ParameterDialogRow && y is ParameterDialogRow)
        {
          ParameterDialogRow dlgRow1 = (ParameterDialogRow)x;
          ParameterDialogRow dlgRow2 = (ParameterDialogRow)y;

          return Compare(dlgRow1, dlgRow2);
        }
        return 0;
      }
      
      /// <summary>
      /// DBNull counts as null, and nulls sort before any value. Two values are compared only when
      /// their runtime types match and are double, int, float, short, string or DateTime; otherwise
      /// they count as equal, so int 3 against double 3.0 gives 0.
      /// </summary>
      private static int CompareSimpleTypeValue(object obj1, object obj2)
      {
        if (Convert.IsDBNull(obj1))
        {
          obj1 = null;
        }

        if (Convert.IsDBNull(obj2))
        {
          obj2 = null;
        }

        if (obj1 == null && obj2 == null)
        {
          return 0;
        }

        if (obj1 != null && obj2 == null)
        {
          return 1;
        }
        
        if (obj1 == null && obj2 != null)
        {
          return -1;
        }

        Debug.Assert(obj1 != null);

        if (obj1.GetType() == obj2.GetType())
        {
          if (obj1 == obj2)
          {
            return 0;
          }

          if (obj1 is double)
          {
            return ((double)obj1).CompareTo((double)obj2);
          }
          if (obj1 is int)
          {
            return ((int)obj1).CompareTo((int)obj2);
          }
          if (obj1 is float)
          {
            return ((float)obj1).CompareTo((float)obj2);
          }
          if (obj1 is short)
          {
            return ((short)obj1).CompareTo((short)obj2);
          }
          // Strings compare case-insensitively with the current culture.
          if (obj1 is string)
          {
            return string.Compare((string)obj1, (string)obj2, true, System.Globalization.CultureInfo.CurrentCulture);
          }
          if (obj1 is DateTime)
          {
            return ((DateTime)obj1).CompareTo((DateTime)obj2);
          }
        }
        return 0;
      }

      /// <summary>
      /// Generic comparer implementation
      /// </summary>
      public int Compare(ParameterDialogRow x, ParameterDialogRow y)
      {
        // Rows that lack the sort column come before rows that have it, and rows without controls
        // come before rows with them. These results return before the direction is applied, so
        // they hold in both directions.
        if (x.Controls != null && y.Controls != null)
        {
          if (m_column < 0 || (m_column >= x.Controls.Count && m_column >= y.Controls.Count)) // Both collections are undersized
          {
            return 0;
          }

          if (m_column >= x.Controls.Count && m_column < y.Controls.Count)
          {
            return -1;
          }

          if (m_column < x.Controls.Count && m_column >= y.Controls.Count)
          {
            return 1;
          }

          int result = Compare(x.Controls[m_column], y.Controls[m_column]);
          // When the sort column ties and both rows have the same number of controls, the first
          // column from the left that differs decides.
          if (result == 0)
          {
            if (y.Controls.Count == x.Controls.Count)
            {
              // If the data in the row is in sync.
              for (int i = 0; i < x.Controls.Count; i++)
              {
                result = Compare(x.Controls[i], y.Controls[i]);
                if (result != 0)
                {
                  break;
                }
              }
            }
            else
            {
              Debug.Assert(false, "Sorting a non-homogeneous table");
            }
          }
          // The sign flips for descending order, tie-breaks included: texts b and a give 1, turned
          // into −1, so b comes first.
          return (m_ascending ? 1 : -1) * result;
        }
        else if (x.Controls == null && y.Controls == null)
        {
          return 0;
        }
        else if (x.Controls == null && y.Controls != null)
        {
          return -1;
        }
        else if (x.Controls != null && y.Controls == null)
        {
          return 1;
        }

        return 0;
      }
    }
  }
}
