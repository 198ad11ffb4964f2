/*
 * Draws text and borders inside one table cell. DrawCellText measures the text and, if it is too
 * wide, cuts it by the width ratio and appends the terminator string. It then anchors the text at
 * the cell's vertical center, near the left or right edge or at the center, according to
 * HorizontalAlignment. Text that is taller than the cell, or measures zero, is not drawn.
 * DrawCellFrame draws the rectangle in the cell colour, then optional vertical and horizontal
 * border lines, and swallows any exception in either step.
 */
using System;
using FOG.Interfaces;
using System.Drawing;
using FOG.Interfaces.Settings;
using FOG.Common.Utilities;

namespace FOG.GraphControls.Drawers
{
    public class BaseProfileCellDrawer : IProfileCellDrawer
    {
        /// <summary>
        /// Inset from the cell edge for Near and Far alignment. It is given in points and converted
        /// to drawer units before use.
        /// </summary>
        protected const int PRE_TEXT_GAP_IN_POINTS = 4;

        public BaseProfileCellDrawer(string stringTerminator)
        {
            // Marks cut-off text, and is also drawn on its own when text drawing throws.
            StringBreakTerminator = stringTerminator;
            HorizontalAlignment = StringAlignment.Center;
        }

        protected string StringBreakTerminator { get; set; }

        #region IProfileCellDrawer Members

        public StringAlignment HorizontalAlignment { get; set; }

        public virtual void DrawCellText(ISimpleDrawer simpleDrawer, Rectangle rectangle, string text, IFOGTextSetting textSetting)
        {
            try
            {
                Size textSize = simpleDrawer.GetStringSize(text, textSetting);
                Size terminatorSize = simpleDrawer.GetStringSize(StringBreakTerminator, textSetting);
                // Not used when the text width is zero, because the check below then skips
                // drawing.
                double scale = (float)rectangle.Width / textSize.Width;

                if (textSize.Width != 0 && textSize.Height != 0 && textSize.Height <= rectangle.Height)
                {
                    // string do not fit in a cell
                    if (textSize.Width > rectangle.Width)
                    {
                        // When even the terminator is wider than the cell, the text becomes empty
                        // and nothing visible is drawn.
                        if (terminatorSize.Width < rectangle.Width)
                        {
                            // Example: 20 characters measuring 200 units in a 100-unit cell give
                            // scale 0.5, so (int)(20 × 0.5) − 1 = 9. With a 3-character
                            // terminator, 6 characters are kept before it. This assumes width
                            // grows in proportion to character count.
                            int charctersToDraw = (int)(text.Length * scale) - 1;
                            // Clamped at zero so Substring never gets a negative length. In that
                            // case only the terminator is drawn.
                            charctersToDraw = charctersToDraw - StringBreakTerminator.Length < 0 ? 0 : charctersToDraw - StringBreakTerminator.Length;
                            text = text.Substring(0, charctersToDraw) + StringBreakTerminator;
                        }
                        else
                            text = string.Empty;

                        textSize = simpleDrawer.GetStringSize(text, textSetting);
                    }

                    Point point;

                    // The gap is applied only for Near and Far alignment. Center alignment uses
                    // the exact center.
                    int	gapLength = simpleDrawer.ConvertFromPointsToUnits(PRE_TEXT_GAP_IN_POINTS);

                    if (HorizontalAlignment == StringAlignment.Near)
                    {
						point = new Point(rectangle.Left + gapLength, rectangle.GetCenter().Y);
                    }
                    else if (HorizontalAlignment == StringAlignment.Far)
                    {
						point = new Point(rectangle.Right - gapLength, rectangle.GetCenter().Y);
                    }
                    else
                    {
						point = rectangle.GetCenter();
                    }

					// The vertical alignment is always Center, so the anchor's Y is the cell's
					// middle. HorizontalAlignment is passed on together with the anchor point.
					simpleDrawer.DrawString(new TextBinding(point, StringAlignment.Center, HorizontalAlignment), text, textSetting);
                }
            }
            catch (Exception ex)
            {
				// On any exception while measuring, cutting or drawing, only the terminator is
				// drawn, at the cell center.
				simpleDrawer.DrawString(rectangle.GetCenter(), StringBreakTerminator, textSetting);
            }
        }

        public virtual void DrawCellFrame(ISimpleDrawer simpleDrawer, Rectangle rectangle, IFOGCellSetting settings)
        {
            try
            {
                simpleDrawer.DrawRectangle(rectangle, settings.Color);

                try
                {
                    // If reading the flag or drawing throws, the vertical lines are skipped and
                    // the horizontal lines below are still tried.
                    if (settings.IsDrawVerticalLine.Value)
                    {
                        // Left edge, then the right edge at X + Width.
                        Point start = new Point(rectangle.X, rectangle.Y);
                        Point finish = new Point(rectangle.X, rectangle.Y + rectangle.Height);
                        simpleDrawer.DrawLine(start, finish, settings.Border);

                        start = new Point(rectangle.X + rectangle.Width, rectangle.Y);
                        finish = new Point(rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height);
                        simpleDrawer.DrawLine(start, finish, settings.Border);
                    }
                }
                catch(Exception ex)
                {
                }

                try
                {
                    if (settings.IsDrawHorizontalLine.Value)
                    {
                        // Top edge, then the bottom edge at Y + Height.
                        Point start = new Point(rectangle.X, rectangle.Y);
                        Point finish = new Point(rectangle.X + rectangle.Width, rectangle.Y);
                        simpleDrawer.DrawLine(start, finish, settings.Border);

                        start = new Point(rectangle.X, rectangle.Y + rectangle.Height);
                        finish = new Point(rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height);
                        simpleDrawer.DrawLine(start, finish, settings.Border);
                    }
                }
                catch (Exception ex)
                {
                }
            }
            catch(Exception ex)
            {
            }
        }

        #endregion
    }
}
