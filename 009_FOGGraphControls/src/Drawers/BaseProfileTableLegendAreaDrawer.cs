/*
 * Draws the table's left-hand legend column: one framed, left-aligned header per table row. Each
 * header shows the row caption followed by its unit in parentheses, unless the unit is empty or
 * equals the no-unit marker. Required width is the widest header, cut to a maximum length and
 * measured with the table cell text setting, plus a border on each side. Row placement reuses the
 * base table walk so the headers line up with the body rows. A singleton null drawer reports zero
 * size and never draws.
 */
using System;
using System.Linq;
using System.Drawing;
using FOG.Interfaces;
using FOG.Interfaces.Settings;
using FOG.Common;

namespace FOG.GraphControls.Drawers
{
    public class BaseProfileTableLegendAreaDrawer : BaseProfileTableAreaDrawer, IProfileTableLegendAreaDrawer
    {
        IProfileTableLegendArea m_tableLegendArea = null;

        public void Initialize(IProfileTableLegendArea tableLegendArea)
        {
            base.Initialize(tableLegendArea);
            m_tableLegendArea = tableLegendArea;
        }

        protected string NotEnoughSpaceTerminator
        {
            get
            {
                return m_tableLegendArea.NotEnoughSpaceTerminator;
            }
        }

        protected string NoUnit
        {
            get
            {
                return m_tableLegendArea.NoUnit;
            }
        }

        protected int MaxTextLength
        {
            get
            {
                return m_tableLegendArea.MaxTextLength;
            }
        }

        protected override IProfileCellDrawer InstantiateCellDrawer()
        {
            var cellDrawer = base.InstantiateCellDrawer();
            // Legend text is placed at the near edge instead of using the cell drawer's default
            // alignment.
            cellDrawer.HorizontalAlignment = StringAlignment.Near;
            return cellDrawer;
        }

        public virtual int GetRequiredWidth(ISimpleDrawer simpleDrawer)
        {
            if (ProfileDataset == null || Settings == null || Settings.IsDrawTable.Value == false)
                return 0;

            IFOGCellSetting tableSetting = Settings.CellTable;

            // DefaultIfEmpty turns an empty row list into a width of 0 instead of letting Max
            // throw.
            double requiredTextWidth = ProfileDataset
                .TableRows
                .Select(row => GetLegendRowWidth(row, NotEnoughSpaceTerminator, simpleDrawer, tableSetting))
                .DefaultIfEmpty()
                .Max();

            var borderWidth = Settings.TitleTable.Border.Width;

            // Example: a widest text of 87.4 and a border width of 1.5 give 87.4 + 3 = 90.4,
            // rounded up to 91.
            int width = (int)Math.Ceiling(requiredTextWidth + 2 * borderWidth);
            return width;
        }

        public override void DrawDirect(ISimpleDrawer simpleDrawer)
        {
            // draw table
            var rowContext = new RowHeaderDrawingContext();

            DrawTableComponent(simpleDrawer, rowContext, (drawer, row, rowCont) => { DrawRowHeader(drawer, row, rowCont as RowHeaderDrawingContext); });
        }

        protected virtual int GetLegendRowWidth(IProfileTableRow row, string terminator, ISimpleDrawer simpleDrawer, IFOGCellSetting setting)
        {
            string text = row.Caption;
            if (row.Unit.Length > 0 && row.Unit != NoUnit)
                text += string.Format("({0})", row.Unit);

            // Overlong text keeps MaxTextLength minus the terminator length in characters and then
            // adds the terminator, so the result is exactly MaxTextLength long; with a limit of 10
            // and "..." that is 7 characters plus "...".
            if (text.Length > MaxTextLength)
                text = text.Substring(0, MaxTextLength - terminator.Length) + terminator; // 超过MAX_TEXT_LENGTH的被截断

            Size size = simpleDrawer.GetStringSize(text, setting.Text);
            return size.Width;
        }

        protected virtual void DrawRowHeader(ISimpleDrawer simpleDrawer, IProfileTableRow row, RowHeaderDrawingContext currentRowContext)
        {
            var rowTop = currentRowContext.RowTop;
            var rowHeight = currentRowContext.RowHeight;

            // 绘制每行表头容器
            var settings = currentRowContext.Settings;
            // The frame is inset by 2 points on the left, converted to drawing units, and the
            // width is reduced by 4 points so that the right side has the same inset.
            Rectangle rect = new Rectangle(AreaBoundary.X + simpleDrawer.ConvertFromPointsToUnits(2), rowTop,
                AreaBoundary.Width - simpleDrawer.ConvertFromPointsToUnits(4), rowHeight);
            DrawCellFrame(simpleDrawer, rect, settings.CellSetting);

            // 获取表头的文本
            string text = row.Caption;
            // Uses the same caption-and-unit rule as GetLegendRowWidth and the measurer, so the
            // drawn text matches the text that was measured for width and height.
            if (row.Unit.Length > 0 && row.Unit != NoUnit)
                text += string.Format("({0})", row.Unit);

            // 绘制表头中文本
            DrawCellContent(simpleDrawer, rect, text, settings);
        }

        protected class RowHeaderDrawingContext : RowDrawingContext
        {
        }
    }

    internal class NullProfileTableLegendAreaDrawer : IProfileTableLegendAreaDrawer
    {
        private static NullProfileTableLegendAreaDrawer m_instance = null;
        public static NullProfileTableLegendAreaDrawer Instance
        {
            get
            {
                return (m_instance == null) ?
                    (m_instance = new NullProfileTableLegendAreaDrawer()) :
                    m_instance;
            }
        }

        private NullProfileTableLegendAreaDrawer()
        {
        }

        public void Initialize(IProfileTableLegendArea parentArea)
        {
        }

        public int GetRequiredWidth(ISimpleDrawer simpleDrawer)
        {
            return 0;
        }

        public int GetRequiredHeight(ISimpleDrawer simpleDrawer)
        {
            return 0;
        }

        public void DrawDirect(ISimpleDrawer simpleDrawer)
        {
        }

        public bool CanDrawArea()
        {
            return false;
        }
    }
}
