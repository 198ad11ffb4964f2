/*
 * Splits the work area into a grid of subareas and resizes each child area to its cell. It first
 * asks the children for their required sizes. It then fixes the heights of the legend, plot and
 * X-axis rows and the widths of the first two columns, so that the space left to the right equals
 * the right axis width, and builds the grid through SubAreaUtils. The mark-line, draw and
 * background areas share one cell, and the curve legend is placed afterwards inside the resized
 * draw area. Initialize must run before any layout, and the singleton null layout does nothing.
 */
using System;
using System.Drawing;
using FOG.Interfaces;
using FOG.Common;

namespace FOG.GraphControls.Drawers
{
    public class BaseProfileWorkAreaLayout : IProfileWorkAreaLayout
    {
        private IProfileWorkArea m_workArea = null;

        protected IProfileLegendArea LegendArea
        {
            get
            {
                return m_workArea.LegendArea;
            }
        }

        protected IAxisAreaList AxisYList
        {
            get
            {
                return m_workArea.AxisYList;
            }
        }

        protected IAxisArea AxisX
        {
            get
            {
                return m_workArea.AxisX;
            }
        }

        protected IProfileTableArea TableArea
        {
            get
            {
                return m_workArea.TableArea;
            }
        }

        protected IProfileTableLegendArea TableLegendArea
        {
            get
            {
                return m_workArea.TableLegendArea;
            }
        }

        protected Rectangle AreaBoundary
        {
            get
            {
                return m_workArea.AreaBoundary;
            }
        }

        protected IProfileBackgroundMarkLinesArea BackgroundMarkLinesArea
        {
            get
            {
                return m_workArea.BackgroundMarkLinesArea;
            }
        }

        protected IProfileDrawArea DrawArea
        {
            get
            {
                return m_workArea.DrawArea;
            }
        }

        protected IProfileDrawArea DrawBackgroundArea
        {
            get
            {
                return m_workArea.DrawBackgroundArea;
            }
        }

        protected IProfileCurveLegendArea CurveLegendArea
        {
            get
            {
                return m_workArea.CurveLegendArea;
            }
        }

        /// <summary>
        /// Every area property reads through this reference, so it must be set before
        /// UpdateSubareaLayouts or any of those properties is used.
        /// </summary>
        public void Initialize(IProfileWorkArea parentArea)
        {
            m_workArea = parentArea;
        }

        public virtual void UpdateSubareaLayouts(ISimpleDrawer simpleDrawer)
        {
            int requiredLegendHeight = LegendArea.GetRequiredHeight(simpleDrawer);
            int requiredAxisLeftWidth = AxisYList.GetRequiredFromWidth(simpleDrawer);
            int requiredAxisRightWidth = AxisYList.GetRequiredToWidth(simpleDrawer);
            int requiredAxisScaleWidth = AxisX.GetRequiredWidth(simpleDrawer);
            int requiredTableHeight = TableArea.GetRequiredHeight(simpleDrawer);
            int requiredTableLegendWidth = TableLegendArea.GetRequiredWidth(simpleDrawer);
            // The left column holds both the Y axis labels and the table legend, so it takes
            // whichever of the two needs more width.
            int requiredLeftmostWidth = Math.Max(requiredAxisLeftWidth, requiredTableLegendWidth);

            // The plot height is whatever remains after the legend, the X axis and the table.
            int drawAreaHeight = AreaBoundary.Height - requiredAxisScaleWidth - requiredTableHeight - requiredLegendHeight;

            // If that leaves the plot below a third of the area, the plot is enlarged to a third
            // at the table's expense, but never beyond what the legend and X axis leave. Example:
            // a height of 600 with a legend of 30, an axis of 40 and a table of 400 leaves 130;
            // since 390 < 600 the plot becomes min(200, 530) = 200, and the space below the X axis
            // shrinks from 400 to 330.
            if (drawAreaHeight * 3 < AreaBoundary.Height)
            {
                drawAreaHeight = Math.Min(AreaBoundary.Height / 3, AreaBoundary.Height - requiredAxisScaleWidth - requiredLegendHeight);
            }

            int[] rowHeight = new int[3]
                { 
                    requiredLegendHeight, 
                    drawAreaHeight, 
                    requiredAxisScaleWidth 
                };

            int[] columnWidth = new int[2]
                { 
                    requiredLeftmostWidth, 
                    0,
                };

            // The middle column width leaves exactly the right axis width to the right of it.
            columnWidth[1] = AreaBoundary.Width - requiredLeftmostWidth - requiredAxisRightWidth;

            // 计算各个区域所在的边框线
            Rectangle[,] subAreas = GetSubAreas(AreaBoundary, columnWidth, rowHeight);

            // 根据区域所在的边框重新确定绘图区各个分区的大小
            LegendArea.Resize(subAreas[1, 0], simpleDrawer);
            // Cells are indexed [column, row]. As used here, column 0 is the left strip, 1 the
            // middle and 2 the right; row 0 is the legend, 1 the plot, 2 the X axis and 3 the
            // table. The mark-line, draw and background areas all take the plot cell.
            BackgroundMarkLinesArea.Resize(subAreas[1, 1], simpleDrawer);
            DrawArea.Resize(subAreas[1, 1], simpleDrawer);
            DrawBackgroundArea.Resize(subAreas[1, 1], simpleDrawer);
            AxisYList.SetFromExtent(subAreas[0, 1], simpleDrawer);
            AxisYList.SetToExtent(subAreas[2, 1], simpleDrawer);
            AxisX.Resize(subAreas[1, 2], simpleDrawer);
            TableLegendArea.Resize(subAreas[0, 3], simpleDrawer);
            TableArea.Resize(subAreas[1, 3], simpleDrawer);

            // 调整曲线图例的位置
            Size requiredLegendSize = CurveLegendArea.GetRequiredSize(simpleDrawer);
            // The curve legend sits against the draw area's right edge, a quarter of the way down.
            // It reads the draw area bounds set just above, so it must stay after the resizes.
            // Example: a draw area with top 30, height 200 and right edge 700 and a legend of 120
            // by 60 give a 120 by 60 rectangle at (580, 80).
            CurveLegendArea.Resize(new Rectangle(DrawArea.AreaBoundary.Right - requiredLegendSize.Width, DrawArea.AreaBoundary.Top + DrawArea.AreaBoundary.Height / 4, requiredLegendSize.Width, requiredLegendSize.Height), simpleDrawer);
        }

        /// <summary>
        /// 获取原区域的所有小区域
        /// </summary>
        /// <param name="originalArea">要效验的区域</param>
        /// <param name="columnWidth">要划分区域列的宽度</param>
        /// <param name="rowHeight">要划分区域行的高度</param>
        /// <returns>返回区域被划分的小矩形集合</returns>
        protected Rectangle[,] GetSubAreas(Rectangle originalArea, int[] columnWidth, int[] rowHeight)
        {
            return SubAreaUtils.GetSubAreas(originalArea, columnWidth, rowHeight);
        }
    }

    internal class NullProfileWorkAreaLayout : IProfileWorkAreaLayout
    {
        private static NullProfileWorkAreaLayout m_instance = null;

        public static NullProfileWorkAreaLayout Instance
        {
            get
            {
                if (m_instance == null)
                    m_instance = new NullProfileWorkAreaLayout();

                return m_instance;
            }
        }

        private NullProfileWorkAreaLayout() { }

        public void Initialize(IProfileWorkArea parentArea)
        {
        }

        public void UpdateSubareaLayouts(ISimpleDrawer simpleDrawer)
        {
        }
    }
}
