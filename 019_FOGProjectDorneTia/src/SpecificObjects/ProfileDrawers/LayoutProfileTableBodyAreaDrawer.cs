/*
 * Draws the body of the profile table. SingleValue rows go to the base drawer; the other rows are
 * laid out cell by cell from the column edge X coordinates in the row context. Cell text is drawn
 * rotated by the shared m_verticalDrawer and is anchored at the cell's left edge, so each value
 * sits on a column edge. DrawTextBeforeCellStart is set on the shared drawer before every call,
 * because its value carries over from one draw to the next.
 */
using System.Drawing;
using FOG.GraphControls.Drawers;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.Project.DorneTia.SpecificObjects.ProfileDrawers
{
  /// <summary>
  /// Класс, рисующий «теле» таблицы ячеек с данными, относящимися к профилю
  /// </summary>
  internal class LayoutProfileTableBodyAreaDrawer : BaseProfileTableBodyAreaDrawer
  {
    private readonly IProfileVerticalCellDrawer m_verticalDrawer = new ProfileVerticalCellDrawer();

    #region Overrides of BaseProfileTableBodyAreaDrawer

    /// <summary>
    /// Нарисовать один ряд данных в теле таблицы
    /// </summary>
    /// <param name="simpleDrawer">Отрисовщик примитивов</param>
    /// <param name="row">Данные строки</param>
    /// <param name="currentRowContext">Контекст процесса отрисовки (содержит X-границы ячеек, положения ряда
    /// по вертикали, и т.д.)</param>
    protected override void DrawRow(ISimpleDrawer simpleDrawer, IProfileTableRow row,
      RowBodyDrawingContext currentRowContext)
    {
      if (row.DataRepresentation == RowDataRepresentationMode.SingleValue)
      {
        base.DrawRow(simpleDrawer, row, currentRowContext);
        return;
      }

      // Нам известен X-ы всех граней всех ячеек таблицы
      // Значит workindRect.Left = tableXCoordinates[i], а 
      // workingRect.Right = tableXCoordinetes[i + 1]
      var tableXCoordinates = currentRowContext.TableXCoordinates;
      
      int rowTop = currentRowContext.RowTop;
      int rowHeight = currentRowContext.RowHeight;
      
      ProfileTableRowsDrawingSettings settings = currentRowContext.Settings;

      // row[i] is read for every edge index, so the row is expected to hold one item per X
      // coordinate, not one per gap between edges.
      for (int i = 0; i < tableXCoordinates.Count; i++)
      {
        var cell = row[i];
        
        int currentColoumnXBeginning = tableXCoordinates[i];
        // The last edge has no next edge, so its width comes out as 0 here and is replaced just
        // below by the previous column's width. For example, with edges 0, 50 and 120, i=2 gets
        // width 120-50=70, giving a rectangle from 120 to 190. With a single edge the width stays
        // 0.
        int nextColoumnXEnding = i < tableXCoordinates.Count - 1
                                   ? tableXCoordinates[i + 1]
                                   : currentColoumnXBeginning;
        int currentColoumnWidth = nextColoumnXEnding - currentColoumnXBeginning;

        if(currentColoumnWidth == 0 && i > 0)
          currentColoumnWidth = currentColoumnXBeginning - tableXCoordinates[i-1];

        var workingRect = new Rectangle(
          currentColoumnXBeginning, rowTop,
          currentColoumnWidth, rowHeight);

        // No frame is drawn for the rectangle after the last edge; that rectangle only gives room
        // for the text anchored at the last edge.
        if (i != tableXCoordinates.Count - 1)
          base.DrawCellFrame(simpleDrawer, workingRect, settings.CellSetting);

        if(row.DataRepresentation == RowDataRepresentationMode.ModuloArithmeticDoubleData)
        {
          DrawVerticallyAsOneText(simpleDrawer, cell, workingRect, settings);
        }
        else if(row.DataRepresentation == RowDataRepresentationMode.DoubleData)
        {
          // A DoubleData cell that does not hold exactly two values falls back to one combined
          // string from GenerateCellString.
          if(cell.Count != 2)
          {
            DrawVerticallyAsOneText(simpleDrawer, cell, workingRect, settings);
          }
          else
          {
            DrawVerticalTextFromBothSides(simpleDrawer, cell, workingRect, settings);
          }
        }
      }
    }

    private void DrawVerticalTextFromBothSides(ISimpleDrawer simpleDrawer, 
      ITableRowItem cell, Rectangle cellRectangle, ProfileTableRowsDrawingSettings drawingSettings)
    {
      // The parser is initialised with this row's settings first, so both values are formatted
      // according to them.
      RowParser.Initialize(drawingSettings);

      string firstHalf = RowParser.ConvertValueToString(cell[0]);
      string secondHalf = RowParser.ConvertValueToString(cell[1]);

      // The first value is drawn left of the cell's left edge and the second just inside it, so
      // the two values sit on either side of the same edge line.
      m_verticalDrawer.DrawTextBeforeCellStart = true;
      m_verticalDrawer.DrawCellText(simpleDrawer, cellRectangle, firstHalf,
        drawingSettings.TextSettingsForContent);
      m_verticalDrawer.DrawTextBeforeCellStart = false;
      m_verticalDrawer.DrawCellText(simpleDrawer, cellRectangle, secondHalf,
        drawingSettings.TextSettingsForContent);
    }

    private void DrawVerticallyAsOneText(ISimpleDrawer simpleDrawer,
      ITableRowItem cell, Rectangle cellRectangle,
      ProfileTableRowsDrawingSettings drawingSettings)
    {
      // This is reset explicitly, since DrawVerticalTextFromBothSides may have left the shared
      // drawer set to true.
      m_verticalDrawer.DrawTextBeforeCellStart = false;
      string stringToDraw = GenerateCellString(cell, drawingSettings);
      m_verticalDrawer.DrawCellText(simpleDrawer, cellRectangle, stringToDraw,
        drawingSettings.TextSettingsForContent);
    }

    /// <summary>
    /// Фабрика-метод для вычислителя границ строк и ячеек рисуемой таблицы
    /// </summary>
    /// <returns>Экземпляр вычислителя границ строк и ячеек рисуемой таблицы</returns>
    protected override ProfileTableMeasurer InstantiateTableMeasurer()
    {
      return new HeProfileTableMeasurer();
    }

    #endregion
  }
}
