/*
 * Measures profile-table cell heights for text drawn rotated. Vertical and VerticalMultiLine cells
 * are measured with the text turned 90 degrees, and other modes use the base measurement. Legend
 * cells in Vertical mode are measured rotated only when their text has more than one line.
 */
using FOG.GraphControls.Drawers;
using FOG.Interfaces;
using FOG.Interfaces.Settings;
using System;
using System.Drawing;

namespace FOG.Project.DorneTia.SpecificObjects.ProfileDrawers
{
    class HeProfileTableMeasurer : ProfileTableMeasurer
    {
        protected override int GetCellTextHeight(ISimpleDrawer simpleDrawer, string text, 
            IProfileTableRowSettings tableRowSettings, IFOGTextSetting textSetting)
        {
            if (tableRowSettings.DataRepresentation == RowDataRepresentationMode.Vertical
                  || tableRowSettings.DataRepresentation == RowDataRepresentationMode.VerticalMultiLine)
            {
                return GetVerticalTextHeight(simpleDrawer, text, textSetting);
            }

            return base.GetCellTextHeight(simpleDrawer, text, tableRowSettings, textSetting);
        }

        private static int GetVerticalTextHeight(ISimpleDrawer simpleDrawer, string text, IFOGTextSetting textSetting)
        {
            // Changes the rotate angle on the shared setting only for the measurement and then
            // restores it. If GetStringSize throws, the angle stays at 90, because there is no
            // finally block.
            float oldAngle = textSetting.RotateAngle.Value;
            textSetting.RotateAngle.Value = 90;
            Size textSize = simpleDrawer.GetStringSize(text, textSetting);
            textSetting.RotateAngle.Value = oldAngle;
            return textSize.Height;
        }

        protected override int GetLegendCellTextHeight(ISimpleDrawer simpleDrawer, string text,
            IProfileTableRowSettings tableRowSettings, IFOGTextSetting textSetting)
        {
            if (tableRowSettings.DataRepresentation != RowDataRepresentationMode.Vertical)
            {
                return base.GetLegendCellTextHeight(simpleDrawer, text, tableRowSettings, textSetting);
            }
            // Empty entries are removed, so "A" followed by a trailing newline counts as one line
            // and uses the base measurement. Text with two non-empty lines is measured rotated.
            var textLines = text.Split(new [] {Environment.NewLine}, StringSplitOptions.RemoveEmptyEntries);
            if (textLines.Length == 1) // at that point text cannot be null
            {
                return base.GetLegendCellTextHeight(simpleDrawer, text, tableRowSettings, textSetting);
            }
            else 
            {
                return GetVerticalTextHeight(simpleDrawer, text, textSetting);
            }

        }
    }
}
