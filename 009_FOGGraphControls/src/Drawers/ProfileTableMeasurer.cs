/*
 * Measures the height a table row needs: the taller of its caption-and-unit text and every value
 * it holds, each measured through the drawer with the row's content text setting, plus a tenth.
 * The table drawers call it both when summing the table's required height and when placing each
 * row, so the reserved height and the drawn rows match.
 */
using System;
using System.Linq;
using FOG.Interfaces;
using System.Drawing;
using FOG.Common;

namespace FOG.GraphControls.Drawers
{
    public class ProfileTableMeasurer : IProfileTableMeasurer
    {
        IProfileTableArea m_tableArea = null;

        protected IRowParser RowParser { get; set; }

        public void Initialize(IProfileTableArea tableArea, IRowParser rowParser)
        {
            m_tableArea = tableArea;
            RowParser = rowParser;
        }

        protected FOG.Interfaces.Settings.ITableAreaSetting Settings
        {
            get
            {
                return m_tableArea.Settings;
            }
        }

        protected string NoValue
        {
            get
            {
                return m_tableArea.NoValueText;
            }
        }

        public virtual int GetRowHeight(IProfileTableRow tableRow, ISimpleDrawer simpleDrawer, IProfileTableRowsDrawingSettings drawingSettings)
        {
            int rowHeight = 0;

            // Hidden rows, and every row when the area has no settings, take no height.
            if (Settings == null || drawingSettings.CanShowCell == false)
                return rowHeight;

            string cellString = tableRow.Caption;
            
            if (tableRow.Unit.Length > 0 && tableRow.Unit != m_tableArea.NoUnit)
                cellString += string.Format("({0})", tableRow.Unit);

            // For a row with no items, the no-value text is measured instead when it is longer
            // than the caption-and-unit text.
            if (tableRow.Count == 0 && NoValue.Length > cellString.Length)
                cellString = NoValue;

            rowHeight = GetLegendCellTextHeight(simpleDrawer, cellString, tableRow, drawingSettings.TextSettingsForContent);

            foreach (ITableRowItem rowItems in tableRow)
            {
                for (int i = 0; i < rowItems.Count; i++)
                {
                    object cell = rowItems[i];
                    // Null values are measured as empty strings.
                    string text = (cell == null) ? string.Empty : cell.ToString();

                    rowHeight = Math.Max(rowHeight, GetCellTextHeight(simpleDrawer, text, tableRow, drawingSettings.TextSettingsForContent));
                }
            }

            // A tenth is added and the result truncated: 20 becomes 22, and 15 becomes 16.
            return (int)(rowHeight * 1.1);
        }        

        protected virtual int GetCellTextHeight(ISimpleDrawer simpleDrawer, string text, IProfileTableRowSettings tableRowSettings, FOG.Interfaces.Settings.IFOGTextSetting textSetting)
        {
            Size textSize = simpleDrawer.GetStringSize(text, textSetting);
            return textSize.Height;
        }

        protected virtual int GetLegendCellTextHeight(ISimpleDrawer simpleDrawer, string text, IProfileTableRowSettings tableRowSettings, FOG.Interfaces.Settings.IFOGTextSetting textSetting)
        {
            Size textSize = simpleDrawer.GetStringSize(text, textSetting);
            return textSize.Height;
        }
    }
}
