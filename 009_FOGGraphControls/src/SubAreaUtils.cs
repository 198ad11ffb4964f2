/*
 * Static helpers that divide a System.Drawing rectangle into a padded inner area or a grid of
 * cells, plus Rectangle/RectangleF conversions and a corner-to-rectangle builder. The fixed
 * layouts, 2X1 through 4X2, return arrays indexed [row, column]. They place the requested
 * boundaries and give the rest of the area to the last row and column, so neighbouring cells share
 * edges. GetSubAreas builds any grid from size arrays but indexes [column, row]. Each method
 * clamps or reorders its inputs in its own way, as noted on it.
 */
using System;
using System.Drawing;
using System.Linq;

using System.Windows.Forms;


namespace FOG.GraphControls
{
  internal
   class SubAreaUtils
  {
    #region Static methods

    /// <summary>
    /// Shrinks the area by the padding on all four sides, and width and height stop at 0 rather
    /// than going negative. Example: (10, 20, 100, 50) with padding 30 gives (40, 50, 40, 0), since
    /// 50 - 60 is clamped to 0.
    /// </summary>
    static public Rectangle GetSubArea(
    Rectangle originalArea,
    int padding)
    {
      int resultWidth = originalArea.Width - 2 * padding;
      if (resultWidth < 0)
      {
        resultWidth = 0;
      }
      int resultHeight = originalArea.Height - 2 * padding;
      if (resultHeight < 0)
      {
        resultHeight = 0;
      }
      return new Rectangle(
          originalArea.X + padding,
          originalArea.Y + padding,
          resultWidth,
          resultHeight);
    }

    /// <summary>
    /// Converts through the edge coordinates, so the result has the same position and size as the
    /// integer rectangle.
    /// </summary>
    static public RectangleF MakeFromRectangle(Rectangle rectangle)
    {
      return RectangleF.FromLTRB(
          rectangle.Left,
          rectangle.Top,
          rectangle.Right,
          rectangle.Bottom);
    }

    /// <summary>
    /// Scales the edges, not just the size, so the position moves too. Example: (10, 20, 30, 40)
    /// with kx 2 and ky 0.5 gets left 20, top 10, right 80 and bottom 30, i.e. (20, 10, 60, 20).
    /// </summary>
    static public RectangleF ScaleRectangle(RectangleF rectangle, float kx, float ky)
    {
      return RectangleF.FromLTRB(
          rectangle.Left * kx,
          rectangle.Top * ky,
          rectangle.Right * kx,
          rectangle.Bottom * ky);
    }

    /// <summary>
    /// Rectangle and RectangleF are value types, so both overloads return an independent value
    /// equal to the input.
    /// </summary>
    static public Rectangle CloneRectangle(Rectangle originalArea)
    {
      return new Rectangle(
          originalArea.X,
          originalArea.Y,
          originalArea.Width,
          originalArea.Height);
    }

    static public RectangleF CloneRectangle(RectangleF originalArea)
    {
      return new RectangleF(
          originalArea.X,
          originalArea.Y,
          originalArea.Width,
          originalArea.Height);
    }
    /// <summary>
    /// Same as the integer overload, but each side uses its own Padding value; Horizontal is Left +
    /// Right and Vertical is Top + Bottom. Example: (0, 0, 100, 50) with Left 10, Top 5, Right 20,
    /// Bottom 5 gives (10, 5, 70, 40).
    /// </summary>
    static public Rectangle GetSubArea(
        Rectangle originalArea,
        Padding padding)
    {
      int resultWidth = originalArea.Width - padding.Horizontal;
      if (resultWidth < 0)
      {
        resultWidth = 0;
      }
      int resultHeight = originalArea.Height - padding.Vertical;
      if (resultHeight < 0)
      {
        resultHeight = 0;
      }
      return new Rectangle(
          originalArea.X + padding.Left,
          originalArea.Y + padding.Top,
          resultWidth,
          resultHeight);
    }

    /// <summary>
    /// Top row [0,0] is firstRowHeight tall and bottom row [1,0] takes the rest, both at full
    /// width. The height is clamped to the area: with height 100, a value of 30 gives rows of 30
    /// and 70, while 150 gives 100 and 0.
    /// </summary>
    static public Rectangle[,] GetSubArea2X1(Rectangle originalArea, int firstRowHeight)
    {
      Rectangle[,] result = new Rectangle[2, 1];
      if (firstRowHeight > originalArea.Height)
      {
        firstRowHeight = originalArea.Height;
      }
      result[0, 0] = new Rectangle(originalArea.X,
                                   originalArea.Y,
                                   originalArea.Width,
                                   firstRowHeight);
      result[1, 0] = new Rectangle(originalArea.X,
                                   originalArea.Y + firstRowHeight,
                                   originalArea.Width,
                                   originalArea.Height - firstRowHeight);
      return result;
    }

    /// <summary>
    /// Column counterpart of GetSubArea2X1. The left cell [0,0] is firstColumnWidth wide and the
    /// right cell [0,1] takes the remaining width, both at full height.
    /// </summary>
    static public Rectangle[,] GetSubArea1X2(Rectangle originalArea, int firstColumnWidth)
    {
      Rectangle[,] result = new Rectangle[1, 2];
      if (firstColumnWidth > originalArea.Width)
      {
        firstColumnWidth = originalArea.Width;
      }
      result[0, 0] = new Rectangle(originalArea.X,
                                   originalArea.Y,
                                   firstColumnWidth,
                                   originalArea.Height);
      result[0, 1] = new Rectangle(originalArea.X + firstColumnWidth,
                                   originalArea.Y,
                                   originalArea.Width - firstColumnWidth,
                                   originalArea.Height);
      return result;
    }

    /// <summary>
    /// Cuts the area with one vertical and one horizontal line, each offset clamped to the area.
    /// Example: (0, 0, 200, 100) with column 50 and row 40 gives [0,0] (0,0,50,40), [0,1]
    /// (50,0,150,40), [1,0] (0,40,50,60) and [1,1] (50,40,150,60).
    /// </summary>
    static public Rectangle[,] GetSubArea2X2(
        Rectangle originalArea,
        int firstColumnWidth,
        int firstRowHeight)
    {
      Rectangle[,] result = new Rectangle[2, 2];
      if (firstRowHeight > originalArea.Height)
      {
        firstRowHeight = originalArea.Height;
      }
      if (firstColumnWidth > originalArea.Width)
      {
        firstColumnWidth = originalArea.Width;
      }
      result[0, 0] = new Rectangle(originalArea.X,
                                   originalArea.Y,
                                   firstColumnWidth,
                                   firstRowHeight);
      result[0, 1] = new Rectangle(originalArea.X + firstColumnWidth,
                                   originalArea.Y,
                                   originalArea.Width - firstColumnWidth,
                                   firstRowHeight);
      result[1, 0] = new Rectangle(originalArea.X,
                                   originalArea.Y + firstRowHeight,
                                   firstColumnWidth,
                                   originalArea.Height - firstRowHeight);
      result[1, 1] = new Rectangle(originalArea.X + firstColumnWidth,
                                   originalArea.Y + firstRowHeight,
                                   originalArea.Width - firstColumnWidth,
                                   originalArea.Height - firstRowHeight);
      return result;
    }

    /// <summary>
    /// Two rows and three columns. The two given widths are each clamped to the full width and
    /// ordered so the smaller comes first, and the third column takes the remaining width. Example:
    /// width 300 with widths 100 and 50 becomes 50 and 100, placing columns at x 0, 50 and 150, the
    /// last 150 wide.
    /// </summary>
    static public Rectangle[,] GetSubArea2X3(
        Rectangle originalArea,
        int firstColumnWidth,
        int secondColumnWidth,
        int firstRowHeight)
    {
      Rectangle[,] result = new Rectangle[2, 3];
      if (firstColumnWidth > originalArea.Width)
      {
        firstColumnWidth = originalArea.Width;
      }
      if (secondColumnWidth > originalArea.Width)
      {
        secondColumnWidth = originalArea.Width;
      }
      // After this swap the narrower of the two widths is always the first column.
      if (firstColumnWidth > secondColumnWidth)
      {
        int swap = firstColumnWidth;
        firstColumnWidth = secondColumnWidth;
        secondColumnWidth = swap;
      }
      if (firstRowHeight > originalArea.Height)
      {
        firstRowHeight = originalArea.Height;
      }
      result[0, 0] = new Rectangle(originalArea.X,
                                   originalArea.Y,
                                   firstColumnWidth,
                                   firstRowHeight);
      result[0, 1] = new Rectangle(originalArea.X + firstColumnWidth,
                                   originalArea.Y,
                                   secondColumnWidth,
                                   firstRowHeight);
      result[0, 2] = new Rectangle(originalArea.X + firstColumnWidth + secondColumnWidth,
                                   originalArea.Y,
                                   originalArea.Width - firstColumnWidth - secondColumnWidth,
                                   firstRowHeight);
      result[1, 0] = new Rectangle(originalArea.X,
                                   originalArea.Y + firstRowHeight,
                                   firstColumnWidth,
                                   originalArea.Height - firstRowHeight);
      result[1, 1] = new Rectangle(originalArea.X + firstColumnWidth,
                                   originalArea.Y + firstRowHeight,
                                   secondColumnWidth,
                                   originalArea.Height - firstRowHeight);
      result[1, 2] = new Rectangle(originalArea.X + firstColumnWidth + secondColumnWidth,
                                   originalArea.Y + firstRowHeight,
                                   originalArea.Width - firstColumnWidth - secondColumnWidth,
                                   originalArea.Height - firstRowHeight);
      return result;
    }

    /// <summary>
    /// Here the two row values are offsets from the top, not heights. After clamping and ordering,
    /// rows span 0..first, first..second and second..height. Example: height 100 with 70 and 30
    /// swaps them to 30 and 70, giving rows 30, 40 and 30 tall; the first column is clamped, and
    /// the second takes the rest.
    /// </summary>
    static public Rectangle[,] GetSubArea3X2(
        Rectangle originalArea,
        int firstColumnWidth,
        int firstRowHeight,
        int secondRowHeight)
    {
      Rectangle[,] result = new Rectangle[3, 2];

      if (firstRowHeight > originalArea.Height)
      {
        firstRowHeight = originalArea.Height;
      }
      if (secondRowHeight > originalArea.Height)
      {
        secondRowHeight = originalArea.Height;
      }
      // Ordering keeps the middle row's height, second - first, from going negative.
      if (firstRowHeight > secondRowHeight)
      {
        int swap = firstRowHeight;
        firstRowHeight = secondRowHeight;
        secondRowHeight = swap;
      }
      if (firstColumnWidth > originalArea.Width)
      {
        firstColumnWidth = originalArea.Width;
      }
      result[0, 0] = new Rectangle(originalArea.X,
                                   originalArea.Y,
                                   firstColumnWidth,
                                   firstRowHeight);
      result[0, 1] = new Rectangle(originalArea.X + firstColumnWidth,
                                   originalArea.Y,
                                   originalArea.Width - firstColumnWidth,
                                   firstRowHeight);
      result[1, 0] = new Rectangle(originalArea.X,
                                   originalArea.Y + firstRowHeight,
                                   firstColumnWidth,
                                   secondRowHeight - firstRowHeight);
      result[1, 1] = new Rectangle(originalArea.X + firstColumnWidth,
                                   originalArea.Y + firstRowHeight,
                                   originalArea.Width - firstColumnWidth,
                                   secondRowHeight - firstRowHeight);
      result[2, 0] = new Rectangle(originalArea.X,
                                   originalArea.Y + secondRowHeight,
                                   firstColumnWidth,
                                   originalArea.Height - secondRowHeight);
      result[2, 1] = new Rectangle(originalArea.X + firstColumnWidth,
                                   originalArea.Y + secondRowHeight,
                                   originalArea.Width - firstColumnWidth,
                                   originalArea.Height - secondRowHeight);
      return result;
    }

    /// <summary>
    /// Two rows by four columns. Each width is clamped to the space left after the earlier ones,
    /// and the fourth column gets the remainder. Example: width 100 with 40, 50 and 30 keeps 40 and
    /// 50, cuts the third to 10 and leaves 0 for the fourth. The single row split works as in
    /// GetSubArea2X1.
    /// </summary>
    static public Rectangle[,] GetSubArea2X4(
        Rectangle originalArea,
        int firstColumnWidth,
        int secondColumnWidth,
        int thirdColumnWidth,
        int firstRowHeight)
    {
      Rectangle[,] result = new Rectangle[2, 4];

      if (firstColumnWidth > originalArea.Width)
      {
        firstColumnWidth = originalArea.Width;
      }
      if (secondColumnWidth > originalArea.Width - firstColumnWidth)
      {
        secondColumnWidth = originalArea.Width - firstColumnWidth;
      }
      if (thirdColumnWidth > originalArea.Width - firstColumnWidth - secondColumnWidth)
      {
        thirdColumnWidth = originalArea.Width - firstColumnWidth - secondColumnWidth;
      }
      int fourthColumnWidth = originalArea.Width - firstColumnWidth - secondColumnWidth - thirdColumnWidth;

      if (firstRowHeight > originalArea.Height)
      {
        firstRowHeight = originalArea.Height;
      }
      int secondRowHeight = originalArea.Height - firstRowHeight;

      result[0, 0] = new Rectangle(originalArea.X,
                                   originalArea.Y,
                                   firstColumnWidth,
                                   firstRowHeight);
      result[0, 1] = new Rectangle(originalArea.X + firstColumnWidth,
                                   originalArea.Y,
                                   secondColumnWidth,
                                   firstRowHeight);
      result[0, 2] = new Rectangle(originalArea.X + firstColumnWidth + secondColumnWidth,
                                   originalArea.Y,
                                   thirdColumnWidth,
                                   firstRowHeight);
      result[0, 3] = new Rectangle(originalArea.X + firstColumnWidth + secondColumnWidth + thirdColumnWidth,
                                   originalArea.Y,
                                   fourthColumnWidth,
                                   firstRowHeight);

      result[1, 0] = new Rectangle(originalArea.X,
                                   originalArea.Y + firstRowHeight,
                                   firstColumnWidth,
                                   secondRowHeight);
      result[1, 1] = new Rectangle(originalArea.X + firstColumnWidth,
                                   originalArea.Y + firstRowHeight,
                                   secondColumnWidth,
                                   secondRowHeight);
      result[1, 2] = new Rectangle(originalArea.X + firstColumnWidth + secondColumnWidth,
                                   originalArea.Y + firstRowHeight,
                                   thirdColumnWidth,
                                   secondRowHeight);
      result[1, 3] = new Rectangle(originalArea.X + firstColumnWidth + secondColumnWidth + thirdColumnWidth,
                                   originalArea.Y + firstRowHeight,
                                   fourthColumnWidth,
                                   secondRowHeight);

      return result;
    }

    /// <summary>
    /// General grid builder with one more column than columnWidths entries and one more row than
    /// rowHeights entries; a null array means a single column or row. Each listed size is cut to
    /// the space still left, and the last column or row takes the remainder. Example: width 100
    /// with columnWidths {30, 90} gives columns 30, 70 and 0 wide at x 0, 30 and 100.
    /// </summary>
    static public Rectangle[,] GetSubAreas(
        Rectangle originalArea,
        int[] columnWidths,
        int[] rowHeights)
    {
      int resultWidth = columnWidths == null ? 1 : columnWidths.Length + 1;
      int resultHeight = rowHeights == null ? 1 : rowHeights.Length + 1;
      Rectangle[,] result = new Rectangle[resultWidth, resultHeight];

      int partX = 0;
      for (int widthIndex = 0; widthIndex < resultWidth; widthIndex++)
      {
        bool isLastWidthColumn = (widthIndex == resultWidth - 1) || (columnWidths == null);
        int currPartWidth = (!isLastWidthColumn) ?
            columnWidths[widthIndex]
            : originalArea.Width - partX;
        // Takes the smaller of the requested width and the width still left, so a column never
        // reaches past the right edge.
        int resultPartWidth = (originalArea.Width - partX > currPartWidth) ?
            currPartWidth
            : originalArea.Width - partX;
        // partY restarts at 0 for each column, so every column is split by the same row pattern.
        int partY = 0;
        for (int heightIndex = 0; heightIndex < resultHeight; heightIndex++)
        {
          bool isLastHeightColumn = (heightIndex == resultHeight - 1) || (rowHeights == null);
          int currPartHeight = (!isLastHeightColumn) ?
              rowHeights[heightIndex]
              : originalArea.Height - partY;
          int resultPartHeight = (originalArea.Height - partY > currPartHeight) ?
              currPartHeight
              : originalArea.Height - partY;
          result[widthIndex, heightIndex] =
              new Rectangle(originalArea.X + partX,
                            originalArea.Y + partY,
                            resultPartWidth,
                            resultPartHeight);
          partY += resultPartHeight;
        }
        partX += resultPartWidth;
      }
      return result;
    }
    /// <summary>
    /// Like GetSubArea3X2 but with three row offsets: each is clamped to the height, then three
    /// compare-and-swap steps sort them ascending. Example: with height 100, offsets 80, 20 and 50
    /// become 20, 50 and 80, so the rows are 20, 30, 30 and 20 tall.
    /// </summary>
    static public Rectangle[,] GetSubArea4X2(
        Rectangle originalArea,
        int firstColumnWidth,
        int firstRowHeight,
        int secondRowHeight,
        int thirdRowHeight)
    {
      Rectangle[,] result = new Rectangle[4, 2];

      if (firstRowHeight > originalArea.Height)
      {
        firstRowHeight = originalArea.Height;
      }
      if (secondRowHeight > originalArea.Height)
      {
        secondRowHeight = originalArea.Height;
      }
      if (thirdRowHeight > originalArea.Height)
      {
        thirdRowHeight = originalArea.Height;
      }
      if (firstRowHeight > secondRowHeight)
      {
        int swap = firstRowHeight;
        firstRowHeight = secondRowHeight;
        secondRowHeight = swap;
      }
      if (firstRowHeight > thirdRowHeight)
      {
        int swap = firstRowHeight;
        firstRowHeight = thirdRowHeight;
        thirdRowHeight = swap;
      }
      if (secondRowHeight > thirdRowHeight)
      {
        int swap = secondRowHeight;
        secondRowHeight = thirdRowHeight;
        thirdRowHeight = swap;
      }
      if (firstColumnWidth > originalArea.Width)
      {
        firstColumnWidth = originalArea.Width;
      }
      result[0, 0] = new Rectangle(originalArea.X,
                                   originalArea.Y,
                                   firstColumnWidth,
                                   firstRowHeight);
      result[0, 1] = new Rectangle(originalArea.X + firstColumnWidth,
                                   originalArea.Y,
                                   originalArea.Width - firstColumnWidth,
                                   firstRowHeight);
      result[1, 0] = new Rectangle(originalArea.X,
                                   originalArea.Y + firstRowHeight,
                                   firstColumnWidth,
                                   secondRowHeight - firstRowHeight);
      result[1, 1] = new Rectangle(originalArea.X + firstColumnWidth,
                                   originalArea.Y + firstRowHeight,
                                   originalArea.Width - firstColumnWidth,
                                   secondRowHeight - firstRowHeight);
      result[2, 0] = new Rectangle(originalArea.X,
                                   originalArea.Y + secondRowHeight,
                                   firstColumnWidth,
                                   thirdRowHeight - secondRowHeight);
      result[2, 1] = new Rectangle(originalArea.X + firstColumnWidth,
                                   originalArea.Y + secondRowHeight,
                                   originalArea.Width - firstColumnWidth,
                                   thirdRowHeight - secondRowHeight);
      result[3, 0] = new Rectangle(originalArea.X,
                                   originalArea.Y + thirdRowHeight,
                                   firstColumnWidth,
                                   originalArea.Height - thirdRowHeight);
      result[3, 1] = new Rectangle(originalArea.X + firstColumnWidth,
                                   originalArea.Y + thirdRowHeight,
                                   originalArea.Width - firstColumnWidth,
                                   originalArea.Height - thirdRowHeight);
      return result;
    }

    /// <summary>
    /// Builds a rectangle from two opposite corners given in any order, so width and height come
    /// out non-negative. Example: corners (50, 10) and (20, 40) give (20, 10, 30, 30).
    /// </summary>
    static public Rectangle GetNormalizeRectangle(
        int x1,
        int y1,
        int x2,
        int y2)
    {
      int locLeft = Math.Min(x1, x2);
      int locTop = Math.Min(y1, y2);

      int locRight = Math.Max(x1, x2);
      int locBottom = Math.Max(y1, y2);

      int locWidth = locRight - locLeft;
      int locHeight = locBottom - locTop;

      return new Rectangle(locLeft, locTop, locWidth, locHeight);
    }

    /// <summary>
    /// Corner coordinates are relative to originalArea, so they are shifted by its X and Y,
    /// normalised, then clipped by Intersect on the local value. Example: area (100, 100, 50, 50)
    /// with corners (40, 40) and (-10, 60) gives (90, 140, 50, 20) before clipping and (100, 140,
    /// 40, 10) after. A rectangle wholly outside the area becomes Rectangle.Empty.
    /// </summary>
    static public Rectangle GetRectangle(
        Rectangle originalArea,
        int locMinX,
        int locMinY,
        int locMaxX,
        int locMaxY)
    {
      Rectangle selectedRectangle = GetNormalizeRectangle(
          originalArea.X + locMinX,
          originalArea.Y + locMinY,
          originalArea.X + locMaxX,
          originalArea.Y + locMaxY);

      selectedRectangle.Intersect(originalArea);

      return selectedRectangle;
    }
    #endregion
  }
}
