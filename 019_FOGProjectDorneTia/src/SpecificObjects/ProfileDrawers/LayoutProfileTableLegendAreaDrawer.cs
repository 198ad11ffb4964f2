using System.Drawing;
using System.Linq;
using FOG.GraphControls.Drawers;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.Project.DorneTia.SpecificObjects.ProfileDrawers
{
  /// <summary>
  /// Класс, рисующий левую часть таблицы: их заголовки и единицы измерения
  /// </summary>
  internal class LayoutProfileTableLegendAreaDrawer : BaseProfileTableLegendAreaDrawer
  {
    private readonly IProfileVerticalCellDrawer m_verticalDrawer = new ProfileVerticalCellDrawer();
    /// <summary>
    /// Gaps are in points: 2 on the left, and 4 taken from the width in total, which leaves 2 on
    /// the right.
    /// </summary>
    private const int FROM_HEADER_GAP = 2;
    private const int TO_HEADER_GAP = 4;

    #region Overrides of BaseProfileTableLegendAreaDrawer

    /// <summary>
    /// Фабрика-метод для вычислителя границ строк и ячеек рисуемой таблицы
    /// </summary>
    /// <returns>Экземпляр вычислителя границ строк и ячеек рисуемой таблицы</returns>
    protected override ProfileTableMeasurer InstantiateTableMeasurer()
    {
      return new HeProfileTableMeasurer();
    }

    /// <summary>
    /// Расчет требуемой минимальной ширины области
    /// </summary>
    /// <returns>Требуемая ширина области (сумма максимальных ширин заголовков и единиц измерения
    /// с отступом) или 0, если таблица не рисуется</returns>
    public override int GetRequiredWidth(ISimpleDrawer simpleDrawer)
    {
      if (ProfileDataset != null && Settings != null && Settings.IsDrawTable.Value)
      {
        int headerCaptionWidth = GetMaxHeaderCaptionWidth(simpleDrawer);
        int maxUnitWidth = GetMaxUnitWidth(simpleDrawer);

        // Six points of padding are added to cover the two header gaps, which together take 2 + 4
        // points.
        return headerCaptionWidth + maxUnitWidth + simpleDrawer.ConvertFromPointsToUnits(6);
      }

      return 0;
    }

    private int GetMaxUnitWidth(ISimpleDrawer simpleDrawer)
    {
      // Берем стиль ячеек таблицы
      IFOGCellSetting setting = Settings.CellTable;

      // Проходимся по всем строкам таблицы и берем максимальную ширину
      // единиц измерения; для пустого списка возвращается 0
      return ProfileDataset.TableRows.Select(
        row => GetRowUnitWidth(row, simpleDrawer, setting)
        ).DefaultIfEmpty(0).Max();
    }

    private int GetMaxHeaderCaptionWidth(ISimpleDrawer simpleDrawer)
    {
      // Берем стиль ячеек таблицы
      IFOGCellSetting setting = Settings.CellTable;

      // Проходимся по всем строкам таблицы и берем максимальную ширину
      // заголовков; для пустого списка возвращается 0
      return ProfileDataset.TableRows.Select(
        row => GetRowCaptionWidth(row, simpleDrawer, setting)
        ).DefaultIfEmpty(0).Max();
    }

    private int GetRowCaptionWidth(IProfileTableRow row, 
      ISimpleDrawer simpleDrawer, IFOGCellSetting setting)
    {
      string notEnoughSpaceTerminator = NotEnoughSpaceTerminator;
      string captionText = row.Caption;
      // Over-long captions are cut so that, with the terminator included, they take exactly
      // MaxTextLength characters, matching how they are measured.
      if (captionText.Length > MaxTextLength)
      {
        captionText = captionText.Substring(0,
            MaxTextLength - notEnoughSpaceTerminator.Length) + notEnoughSpaceTerminator;
      }

      // Измеряем ширину (возможно, укороченного) заголовка
      return simpleDrawer.GetStringSize(captionText, setting.Text).Width;
    }

    private int GetRowUnitWidth(IProfileTableRow row,
      ISimpleDrawer simpleDrawer, IFOGCellSetting setting)
    {
      return simpleDrawer.GetStringSize(row.Unit, setting.Text).Width;
    }

    /// <summary>
    /// Отрисовать заголовок одного ряда данных в левой части
    /// </summary>
    /// <param name="simpleDrawer">Отрисовщик примитивов</param>
    /// <param name="row">Данные строки</param>
    /// <param name="currentRowContext">Контекст процесса отрисовки (содержит положения ряда
    /// по вертикали, и т.д.)</param>
    protected override void DrawRowHeader(ISimpleDrawer simpleDrawer, IProfileTableRow row, 
      RowHeaderDrawingContext currentRowContext)
    {
      int rowTop = currentRowContext.RowTop;
      int rowHeight = currentRowContext.RowHeight;
      ProfileTableRowsDrawingSettings settings = currentRowContext.Settings;

      var captionRectangle = new Rectangle(AreaBoundary.X + simpleDrawer.ConvertFromPointsToUnits(FROM_HEADER_GAP),
        rowTop, AreaBoundary.Width - simpleDrawer.ConvertFromPointsToUnits(TO_HEADER_GAP), rowHeight);

      // Widths are measured again for every row, so all rows share the same split between caption
      // and unit.
      var maxWidthCaption = GetMaxHeaderCaptionWidth(simpleDrawer);
      var maxWidthUnits = GetMaxUnitWidth(simpleDrawer);

      Rectangle headerRectangle;
      Rectangle unitRectangle;
      // When caption and unit do not both fit, the caption takes the whole width and the unit
      // rectangle is empty.
      if (maxWidthCaption + maxWidthUnits > captionRectangle.Width)
      {
        headerRectangle = captionRectangle;
        unitRectangle = Rectangle.Empty;
      }
      else
      {
        unitRectangle = new Rectangle(
          captionRectangle.Right - maxWidthUnits,
          captionRectangle.Top,
          maxWidthUnits,
          captionRectangle.Height);
        headerRectangle = new Rectangle(
          captionRectangle.Left,
          captionRectangle.Top,
          captionRectangle.Width - unitRectangle.Width,
          captionRectangle.Height);
      }

      DrawCellFrame(simpleDrawer, headerRectangle, settings.CellSetting);
      DrawCellFrame(simpleDrawer, unitRectangle, settings.CellSetting);

      if(row.DataRepresentation == RowDataRepresentationMode.SingleValue
        || row.DataRepresentation == RowDataRepresentationMode.ModuloArithmeticDoubleData)
      {
        DrawCaptionsLeftAlignedAndUnitsToCenter(simpleDrawer, row,
          headerRectangle, unitRectangle, settings);
      }
      else if(row.DataRepresentation == RowDataRepresentationMode.DoubleData)
      {
        string[] rowCaptionParts 
          = row.Caption.Split(new[] { System.Environment.NewLine }, System.StringSplitOptions.RemoveEmptyEntries);
        // A caption made of several lines is drawn vertically when there is a unit rectangle, with its
        // first two parts placed on either side of the left edge of the unit rectangle, and the unit is omitted.
        if(rowCaptionParts.Length > 1 && !unitRectangle.IsEmpty)
        {
          DrawMultipartCaptionVerticalWithoutUnits(simpleDrawer, 
            unitRectangle, rowCaptionParts, settings.CellSetting);
        }
        else
        {
          DrawCaptionsLeftAlignedAndUnitsToCenter(simpleDrawer, row,
            headerRectangle, unitRectangle, settings);
        }
      }
    }

    private void DrawMultipartCaptionVerticalWithoutUnits(ISimpleDrawer simpleDrawer, 
      Rectangle unitRectangle, string[] rowCaptionParts, IFOGCellSetting cellSetting)
    {
      m_verticalDrawer.DrawTextBeforeCellStart = true;
      m_verticalDrawer.DrawCellText(simpleDrawer,
        unitRectangle, rowCaptionParts[0], cellSetting.Text);
      m_verticalDrawer.DrawTextBeforeCellStart = false;
      m_verticalDrawer.DrawCellText(simpleDrawer,
        unitRectangle, rowCaptionParts[1], cellSetting.Text);
    }

    private void DrawCaptionsLeftAlignedAndUnitsToCenter(ISimpleDrawer simpleDrawer,
     IProfileTableRow row, Rectangle captionRectangle, Rectangle unitRectangle, 
      ProfileTableRowsDrawingSettings drawingSettings)
    {
      // The alignment is set before each draw because the cell drawer's alignment state is shared.
      CellDrawer.HorizontalAlignment = StringAlignment.Near;
      DrawCellContent(simpleDrawer, captionRectangle,
        row.Caption, drawingSettings);
      CellDrawer.HorizontalAlignment = StringAlignment.Center;
      DrawCellContent(simpleDrawer, unitRectangle,
        row.Unit, drawingSettings);
    }

    #endregion
  }
}
