/*
 * Table body drawer that left-aligns every value of normal-representation rows linked to manhole
 * indexes, including the extra cell after the last manhole. All other rows go to the base DrawRow
 * unchanged. The cell drawer is shared with the rest of the table, so its alignment is switched to
 * near only while each of these cells is drawn and is then put back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics;
using FOG.Interfaces;
using FOG.GraphControls.ConstructPrimitive;

namespace FOG.GraphControls.Drawers
{
    public class ProfileTableBodyAreaDrawerWithManholeAlignment : BaseProfileTableBodyAreaDrawer
    {
        protected override void DrawRow(ISimpleDrawer simpleDrawer, IProfileTableRow row, RowBodyDrawingContext currentRowContext)
        {
            if (row.DataRepresentation != RowDataRepresentationMode.Normal
                || row.RowLinkTarget != RowLinkTarget.LinkTargetManholeIndex)
            {
                base.DrawRow(simpleDrawer, row, currentRowContext);
                return;
            }

            DrawLeftOrientedManholeValues(simpleDrawer, row, currentRowContext);
        }

        private void DrawLeftOrientedManholeValues(ISimpleDrawer simpleDrawer, IProfileTableRow row, RowBodyDrawingContext currentRowContext)
        {
            List<int> pointsX = currentRowContext.TableXCoordinates;
            ProfileTableRowsDrawingSettings settings = currentRowContext.Settings;
            // Same grid as the base row: framed cells between neighbouring boundaries, then an
            // unframed cell for the last manhole.
            for (int i = 0; i < pointsX.Count - 1; i++)
            {
                Rectangle rect = CreateUsualCellRectangle(i, currentRowContext);
                DrawCellFrame(simpleDrawer, rect, settings.CellSetting);
                DrawLeftAlignedHorizontalCellContent(simpleDrawer, rect, row[i], settings);
            }

            Rectangle correspondingRect = CreateLastManholeCellRectangle(currentRowContext);
            int lastManholeIndex = pointsX.Count - 1;
            DrawLeftAlignedHorizontalCellContent(simpleDrawer, correspondingRect, row[lastManholeIndex], settings);
        }

        private void DrawLeftAlignedHorizontalCellContent(ISimpleDrawer simpleDrawer,
            Rectangle rect,
            ITableRowItem cell,
            ProfileTableRowsDrawingSettings drawingSettings)
        {
            if (rect.IsEmpty == true)
                return;

            // The old alignment is restored after the try/catch, so it is put back even when
            // drawing the text fails and is traced; otherwise later cells would also be drawn
            // left-aligned.
            StringAlignment oldAlignment = this.CellDrawer.HorizontalAlignment;

            try
            {
                string text = GenerateCellString(cell, drawingSettings);

                this.CellDrawer.HorizontalAlignment = StringAlignment.Near;
                this.CellDrawer.DrawCellText(simpleDrawer, rect, text, drawingSettings.TextSettingsForContent);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }

            this.CellDrawer.HorizontalAlignment = oldAlignment;
        }
    }
}
