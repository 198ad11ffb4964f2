/*
 * Draws a table cell's frame and text into a rectangle using cell and text settings, with a
 * settable horizontal alignment of type StringAlignment.
 */
using System.Drawing;
using FOG.Interfaces.Settings;

namespace FOG.Interfaces
{
  public interface IProfileCellDrawer
  {
    void DrawCellFrame(ISimpleDrawer simpleDrawer, Rectangle rectangle, IFOGCellSetting settings);

    void DrawCellText(ISimpleDrawer simpleDrawer, Rectangle rectangle, string text, IFOGTextSetting textSetting);

    StringAlignment HorizontalAlignment { get; set; }
  }
}
