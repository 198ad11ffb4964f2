/*
 * Draws the table body as a grid aligned with the profile's manholes. The device X of each
 * manhole, converted from its fix-up X through the main viewport, becomes a column boundary, and
 * the base table walk calls DrawRow for each visible row. Each pair of neighbouring boundaries
 * forms one framed cell, and rows linked to manhole indexes get one extra unframed cell after the
 * last manhole. A singleton null drawer stands in when there is no body to draw, reporting zero
 * height and refusing to draw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using FOG.Interfaces;
using FOG.Common;

namespace FOG.GraphControls.Drawers
{
    public class BaseProfileTableBodyAreaDrawer : BaseProfileTableAreaDrawer, IProfileTableBodyAreaDrawer
    {
        private IProfileTableBodyArea m_tableArea = null;

        public void Initialize(IProfileTableBodyArea tableArea)
        {
            base.Initialize(tableArea);
            m_tableArea = tableArea;
        }

        public override void DrawDirect(ISimpleDrawer simpleDrawer)
        {
            var rowContext = new RowBodyDrawingContext();

            // With the table switched off the boundary list stays empty; DrawTableComponent also
            // draws no rows in that case.
            if (Settings.IsDrawTable.Value == true)
            {
                rowContext.TableXCoordinates.AddRange(
                    ProfileDataset.Manholes.Select(manhole => MainViewPort.ConvertToDeviceX(manhole.FixUpX)));
            }

            // The cast back to the body context is what gives DrawRow access to the boundary list.
            DrawTableComponent(simpleDrawer, rowContext, (drawer, row, rowCont) => { DrawRow(drawer, row, rowCont as RowBodyDrawingContext); });
        }

        /// <summary>
        /// 负责画出表体中的一行
        /// </summary>
        /// <param name="simpleDrawer"></param>
        /// <param name="row"></param>
        /// <param name="currentRowContext"></param>
        protected virtual void DrawRow(ISimpleDrawer simpleDrawer, IProfileTableRow row, RowBodyDrawingContext currentRowContext)
        {
            List<int> pointsX = currentRowContext.TableXCoordinates;
            ProfileTableRowsDrawingSettings settings = currentRowContext.Settings;
            // N boundaries give N-1 cells. Example: boundaries 10, 60 and 130 give the cells 10–60
            // (width 50) and 60–130 (width 70), filled from row items 0 and 1.
            for (int i = 0; i < pointsX.Count - 1; i++)
            {
                Rectangle rect = CreateUsualCellRectangle(i, currentRowContext);
                DrawCellFrame(simpleDrawer, rect, settings.CellSetting);
                DrawCellContent(simpleDrawer, rect, row[i], settings);
            }

            // A row linked to manhole indexes has a value for the last manhole with no gap after
            // it, so that value gets its own cell; only its content is drawn, with no frame.
            if (row.RowLinkTarget == RowLinkTarget.LinkTargetManholeIndex && pointsX.Count > 1)
            {
                Rectangle rect = CreateLastManholeCellRectangle(currentRowContext);
                int lastManholeIndex = pointsX.Count - 1;
                DrawCellContent(simpleDrawer, rect, row[lastManholeIndex], settings);
            }
        }

        /// <summary>
        /// 创建某一行某一个单元格的矩形
        /// </summary>
        /// <param name="cellIndex"></param>
        /// <param name="currentRowContext"></param>
        /// <returns></returns>
        protected Rectangle CreateUsualCellRectangle(int cellIndex, RowBodyDrawingContext currentRowContext)
        {
            List<int> pointsX = currentRowContext.TableXCoordinates;
            int rowTop = currentRowContext.RowTop;
            int rowHeight = currentRowContext.RowHeight;

            var left = pointsX[cellIndex];
            var right = pointsX[cellIndex + 1];
            var width = right - left;

            return new Rectangle(left, rowTop, width, rowHeight);
        }

        /// <summary>
        /// 创建表体最后一个测点的宽度
        /// </summary>
        /// <param name="currentRowContext"></param>
        /// <returns></returns>
        protected Rectangle CreateLastManholeCellRectangle(RowBodyDrawingContext currentRowContext)
        {
            List<int> pointsX = currentRowContext.TableXCoordinates;
            var rowTop = currentRowContext.RowTop;
            var rowHeight = currentRowContext.RowHeight;

            // The last cell reuses the width of the final gap, cut back at the right edge of the
            // device port and never negative. Example: boundaries 60 and 130 give a width of 70;
            // with the port's right edge at 180 the cell narrows to 50, and with it at 120 the
            // width becomes 0.
            int lastManholeIndex = pointsX.Count - 1;
            int lastManholeLeft = pointsX[lastManholeIndex];
            int prevManholeLeft = pointsX[lastManholeIndex - 1];
            int width = lastManholeLeft - prevManholeLeft;

            if (lastManholeLeft + width > MainViewPort.DevicePort.Right)
                width = Math.Max(0, MainViewPort.DevicePort.Right - lastManholeLeft);

            return new Rectangle(lastManholeLeft, rowTop, width, rowHeight);
        }

        protected class RowBodyDrawingContext : RowDrawingContext
        {
            public List<int> TableXCoordinates { get; private set; }

            public RowBodyDrawingContext()
            {
                TableXCoordinates = new List<int>();
            }
        }
    }

    internal class NullProfileTableBodyAreaDrawer : IProfileTableBodyAreaDrawer
    {
        private static NullProfileTableBodyAreaDrawer m_instance = null;

        public static NullProfileTableBodyAreaDrawer Instance
        {
            get
            {
                if (m_instance == null)
                    m_instance = new NullProfileTableBodyAreaDrawer();
                return m_instance;
            }
        }

        private NullProfileTableBodyAreaDrawer() { }

        public void Initialize(IProfileTableBodyArea parentArea)
        {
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
