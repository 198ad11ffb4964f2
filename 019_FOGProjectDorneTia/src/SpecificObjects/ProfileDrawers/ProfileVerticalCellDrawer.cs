using System.Drawing;
using FOG.GraphControls.Drawers;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.Project.DorneTia.SpecificObjects.ProfileDrawers
{
  internal class ProfileVerticalCellDrawer : BaseProfileCellDrawer, IProfileVerticalCellDrawer
  {
    public ProfileVerticalCellDrawer() : base( string.Empty )
    {
    }

    #region Implementation of IProfileVerticalCellDrawer

    /// <summary>
    /// Свойство, определяющее, будет ли текст рисоваться перед началом ячейки (если да, слева от ее
    /// левого края) или внутри ячейки у ее левого края (для false)
    /// </summary>
    public bool DrawTextBeforeCellStart
    {
      get;
      set;
    }

    #endregion

    #region Overrides of BaseProfileCellDrawer

    /// <summary>
    /// Нарисовать текст ячейки вертикально (с поворотом на 90 градусов), укорачивая его,
    /// если он не помещается по высоте ячейки
    /// </summary>
    /// <param name="simpleDrawer">Отрисовщик примитивов</param>
    /// <param name="rectangle">Прямоугольник, в котором должен быть нарисован текст</param>
    /// <param name="text">Текст</param>
    /// <param name="textSetting">Стиль текста</param>
    public override void DrawCellText(ISimpleDrawer simpleDrawer, Rectangle rectangle, string text, IFOGTextSetting textSetting)
    {
      // The angle is forced to 90 only while drawing and restored in finally, because the setting
      // object belongs to the caller.
      float oldRotateAngle = textSetting.RotateAngle.Value;
      textSetting.RotateAngle.Value = 90;
      try
      {
        Size originalStringSize = simpleDrawer.GetStringSize(text, textSetting);
        // Empty text measures zero and draws nothing, which also prevents division by zero below.
        if (originalStringSize.Width == 0 || originalStringSize.Height == 0)
          return;
        Size terminatorSize = simpleDrawer.GetStringSize(StringBreakTerminator, textSetting);

        // Rotated text uses its height as its length along the cell. For example, a 40-unit cell
        // and 80-unit text give a factor of 0.5.
        double factor = (float)rectangle.Height / (float)originalStringSize.Height;

        // When even the terminator does not fit, nothing is drawn.
        if (terminatorSize.Height <= rectangle.Height)
        {
          if (originalStringSize.Height > rectangle.Height)
          {
            // The number of characters kept scales with the factor, minus one and minus the
            // terminator length, and is clamped at 0; for 20 characters at factor 0.5 with a
            // 3-character terminator, 6 characters are kept.
            int totalChars = (int)(text.Length * factor) - 1;
            totalChars = totalChars - StringBreakTerminator.Length < 0 ? 0 : totalChars - StringBreakTerminator.Length;
            text = text.Substring(0, totalChars) + StringBreakTerminator;
            originalStringSize = simpleDrawer.GetStringSize(text, textSetting);
          }

          int fortyPointGap = simpleDrawer.ConvertFromPointsToUnits(4);
          // The text sits 4 points above the cell bottom when there is room for it, and otherwise
          // flush with the bottom.
          int bottom = originalStringSize.Height + fortyPointGap < rectangle.Height ?
            rectangle.Bottom - originalStringSize.Height/2 - fortyPointGap : rectangle.Bottom - originalStringSize.Height / 2;
          int gap = originalStringSize.Width / 2;
          // The position is the text centre, offset by half the rotated width to the left of or
          // inside the left edge.
          var textPosition = DrawTextBeforeCellStart ?
            new Point(rectangle.Left - gap, bottom) :
            new Point(rectangle.Left + gap, bottom);

          simpleDrawer.DrawString(textPosition, text, textSetting);
        }
      }
      finally
      {
        textSetting.RotateAngle.Value = oldRotateAngle;
      }
    }

    #endregion
  }
}
