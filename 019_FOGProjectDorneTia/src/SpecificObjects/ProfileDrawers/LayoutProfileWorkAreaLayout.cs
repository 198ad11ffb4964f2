/*
 * Recomputes the rectangles of every part of the profile work area. It measures the required sizes
 * of the legend, both Y axes, the X axis, the table and the table legend. GetSubAreas then splits
 * AreaBoundary into a grid, which this code indexes as three columns and four rows, and each part
 * is resized to its cell or span. The left column is shared by the left Y axis and the table
 * legend, and the middle column holds the drawing, background, X axis and table. The curve legend
 * gets an empty rectangle at the drawing area's top-right corner.
 */
using System;
using System.Drawing;
using FOG.GraphControls.Drawers;
using FOG.Interfaces;

namespace FOG.Project.DorneTia.SpecificObjects.ProfileDrawers
{
  /// <summary>
  /// Схема компоновки границ рабочей области и ее частей
  /// </summary>
  internal class LayoutProfileWorkAreaLayout : BaseProfileWorkAreaLayout
  {
    #region Overrides of BaseProfileWorkAreaLayout

    /// <summary>
    /// Пересчитать положения всех частей рабочей области для отведенного для этого устройства вывода
    /// прямоугольника (<see cref="IDrawAreaLayout.AreaBoundary"/>)
    /// </summary>
    /// <param name="simpleDrawer">Простой отрисовщик примитивов с требуемым сглаживанием</param>
    public override void UpdateSubareaLayouts(ISimpleDrawer simpleDrawer)
    {
      int legendHeight = LegendArea.GetRequiredHeight(simpleDrawer);
      int axisYLeftWidth = AxisYList.GetRequiredFromWidth(simpleDrawer);
      int axisYRightWidth = AxisYList.GetRequiredToWidth(simpleDrawer);
      // With no right axis, its width mirrors the left one, so the plot keeps equal side margins.
      if(axisYRightWidth == 0)
        axisYRightWidth = axisYLeftWidth;

      // The X axis height is taken from its GetRequiredWidth.
      int axisXHeight = AxisX.GetRequiredWidth(simpleDrawer);
      // The table body and the table legend share the bottom row, so it takes the taller of the
      // two to keep their rows aligned.
      int tableHeight = Math.Max(
        TableArea.GetRequiredHeight(simpleDrawer),
        TableLegendArea.GetRequiredHeight(simpleDrawer));
      int tableLegendWidth = TableLegendArea.GetRequiredWidth(simpleDrawer);

      // The left column must fit whichever is wider, the left Y axis or the table legend, because
      // they are stacked in it.
      int margin = Math.Max(axisYLeftWidth, tableLegendWidth);

      int tableLeftMargin = legendHeight;

      // The middle column gets whatever width is left and the second row whatever height is left.
      // For example, width 1000 with margin 80 and right axis 80 gives 840; height 600 with legend
      // 40, X axis 30 and table 200 gives 330.
      Rectangle[,] calculatedAreas = GetSubAreas(
        AreaBoundary,
        new[] { margin, AreaBoundary.Width - margin - axisYRightWidth },
        new[] { tableLeftMargin, AreaBoundary.Height - axisXHeight - tableHeight - legendHeight, axisXHeight });

      // The legend spans all three columns of the first row.
      Rectangle legendAreaHorizontal =
        new Rectangle(calculatedAreas[0, 0].X, calculatedAreas[0, 0].Y,
          calculatedAreas[0, 0].Width + calculatedAreas[1, 0].Width + calculatedAreas[2, 0].Width,
          calculatedAreas[1, 0].Height);
      ((IResizableArea)LegendArea).Resize(legendAreaHorizontal, simpleDrawer);
      ((IResizableArea) BackgroundMarkLinesArea).Resize(calculatedAreas[1, 1], simpleDrawer);
      ((IResizableArea)DrawArea).Resize(calculatedAreas[1, 1], simpleDrawer);
      ((IResizableArea)DrawBackgroundArea).Resize(calculatedAreas[1, 1], simpleDrawer);
      ((IBiVerticalArea) AxisYList).SetFromExtent(calculatedAreas[0, 1], simpleDrawer);
      ((IBiVerticalArea)AxisYList).SetToExtent(calculatedAreas[2, 1], simpleDrawer);

      // The X axis gets a zero-height rectangle placed at the top of the row beneath the drawing
      // area.
      var axisXRectangle = new Rectangle(calculatedAreas[1, 2].X, calculatedAreas[1, 2].Y,
        calculatedAreas[1, 2].Width, 0);
      ((IResizableArea) AxisX).Resize(axisXRectangle, simpleDrawer);
      ((IResizableArea) TableLegendArea).Resize(calculatedAreas[0,3], simpleDrawer);
      ((IResizableArea) TableArea).Resize(calculatedAreas[1,3], simpleDrawer);
      ((IResizableArea)CurveLegendArea).Resize( new Rectangle(DrawArea.AreaBoundary.Right, DrawArea.AreaBoundary.Top, 0,0), simpleDrawer);
    }

    #endregion
  }
}
