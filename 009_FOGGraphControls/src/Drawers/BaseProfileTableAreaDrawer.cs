/*
 * Shared base for the profile table drawers. On initialization it builds a row parser, a table
 * measurer that is given that parser, and a cell drawer, each through an overridable factory, and
 * the default parser and cell drawer share one "..." truncation marker. Required height is the
 * minimum height plus the measured height of every dataset row that has a content setting. Drawing
 * walks the visible row-setting names in order, measures each matching row, passes it to a
 * caller-supplied row callback and moves down a running top coordinate kept in a context object
 * that subclasses extend. Cell text goes through the row parser and the cell drawer, and failures
 * in one cell are traced, not thrown.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Diagnostics;
using FOG.Interfaces;
using FOG.Interfaces.Settings;
using FOG.GraphControls.ConstructPrimitive;
using FOG.Common;

namespace FOG.GraphControls.Drawers
{
    public abstract class BaseProfileTableAreaDrawer : BaseProfileAreaDrawer, IProfileTableAreaDrawer
    {
        /// <summary>
        /// Marker for text cut short for lack of space; the default row parser and the default cell
        /// drawer are both given this value.
        /// </summary>
        const string STRING_BREAK_TERMINATOR = "...";
        IProfileTableArea m_tableArea = null;

        protected ProfileTableMeasurer TableMeasurer { get; set; }
        protected IProfileCellDrawer CellDrawer { get; set; }
        protected IRowParser RowParser { get; set; }

        /// <summary>
        /// Order matters: the parser is created before the measurer because the measurer is
        /// initialized with it. Subclasses swap any of the three objects by overriding the
        /// Instantiate methods, which run only here.
        /// </summary>
        protected void Initialize(IProfileTableArea tableArea)
        {
            base.Initialize(tableArea);
            m_tableArea = tableArea;

            RowParser = InstantiateRowParser();

            TableMeasurer = InstantiateTableMeasurer();
            TableMeasurer.Initialize(tableArea, RowParser);

            CellDrawer = InstantiateCellDrawer();
        }

        protected ITableAreaSetting Settings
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

        protected int MinRequiredHeight
        {
            get
            {
                return m_tableArea.MinRequiredHeight;
            }
        }

        protected virtual ProfileTableMeasurer InstantiateTableMeasurer()
        {
            return new ProfileTableMeasurer();
        }

        protected virtual IRowParser InstantiateRowParser()
        {
            var rowParser = new SimpleRowParser();
            rowParser.NotEnoughSpaceTerminator = STRING_BREAK_TERMINATOR;
            return rowParser;
        }

        protected virtual IProfileCellDrawer InstantiateCellDrawer()
        {
            return new BaseProfileCellDrawer(STRING_BREAK_TERMINATOR);
        }

        /// <summary>
        /// Returns 0 when there are no settings, no dataset or the table is switched off. Example:
        /// a minimum height of 20 and two rows measured at 22 and 33 give 75.
        /// </summary>
        public int GetRequiredHeight(ISimpleDrawer simpleDrawer)
        {
            if (Settings == null
                || ProfileDataset == null
                || Settings.IsDrawTable.Value == false)
                return 0;

            int requiredHeight = MinRequiredHeight;
            // Update table heigth
            IFOGCellSetting tableSetting = Settings.CellTable;
            // Rows whose setting name has no content setting add 0; the measurer also returns 0 on
            // its own when the settings report that the cell cannot be shown.
            requiredHeight += ProfileDataset.TableRows.Select(row => new
            {
                row,
                cellContentSetting = ContentPresentationSettings.TableLegend.TableSet.GetRowSetting(row.SettingName)
            })
                .Select(e => new
                {
                    e.row,
                    e.cellContentSetting,
                    rowDrawingSettings = new ProfileTableRowsDrawingSettings(tableSetting, e.cellContentSetting, e.row)
                })
                .Select(e => e.cellContentSetting == null ? 0 : TableMeasurer.GetRowHeight(e.row, simpleDrawer, e.rowDrawingSettings))
                .Sum();

            return requiredHeight;
        }

        /// <summary>
        /// One settings object in the context serves every row: its cell setting is fixed once, and
        /// its content setting is replaced for each setting name before that group is measured and
        /// drawn.
        /// </summary>
        protected void DrawTableComponent(ISimpleDrawer simpleDrawer, RowDrawingContext currentRowContext, DrawRowAction doDrawRow)
        {
            var settings = currentRowContext.Settings;

            if (Settings.IsDrawTable.Value == true)
            {
                settings.CellSetting = Settings.CellTable;
                currentRowContext.RowTop = AreaBoundary.Top;
                ITableRowArray rows = ProfileDataset.TableRows;
                var tableSettings = ContentPresentationSettings.TableLegend.TableSet;
                // Rows are drawn in the order of the visible name set, not in dataset order, and
                // several rows that share a setting name are stacked one below the other.
                foreach (string settingName in tableSettings.VisibleOrderNameSet)
                {
                    settings.CellContentSetting = tableSettings.GetRowSetting(settingName);
                    if (settings.CanShowCell == false)
                        continue;

                    foreach (IProfileTableRow row in rows.GetRowsCorrespondingToSetting(settingName))
                    {
                        // Example: with the area top at 100 and rows of 22 and 33, the rows start
                        // at 100 and 122, and a next row would start at 155.
                        currentRowContext.RowHeight = TableMeasurer.GetRowHeight(row, simpleDrawer, settings);
                        doDrawRow(simpleDrawer, row, currentRowContext);
                        currentRowContext.RowTop += currentRowContext.RowHeight;
                    }
                }
            }
        }

        public override bool CanDrawArea()
        {
            return
                base.CanDrawArea() &&
                Settings != null;
        }

        protected void DrawCellFrame(ISimpleDrawer simpleDrawer,
            Rectangle rect,
            IFOGCellSetting settings)
        {
            if (rect.IsEmpty == true)
                return;

            CellDrawer.DrawCellFrame(simpleDrawer, rect, settings);
        }

        protected virtual void DrawCellContent(ISimpleDrawer simpleDrawer, 
            Rectangle rect, 
            ITableRowItem cell, 
            IProfileTableRowsDrawingSettings drawingSettings)
        {
            if (rect.IsEmpty == true)
                return;
            // Any failure while building or drawing the text is only traced, so one bad cell does
            // not stop the rest of the table from drawing.
            try
            {//获取每行数据内容
                string text = GenerateCellString(cell, drawingSettings);
                CellDrawer.DrawCellText(simpleDrawer, rect, text, drawingSettings.TextSettingsForContent);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        protected void DrawCellContent(ISimpleDrawer simpleDrawer, 
            Rectangle rect, 
            string text, 
            ProfileTableRowsDrawingSettings drawingSettings)
        {
            // Wraps a plain string in a row item so fixed text, such as a legend caption, goes
            // through the same parser path as data cells.
            DrawCellContent(simpleDrawer, rect, new TableRowItem(text), drawingSettings);
        }

        protected string GenerateCellString(ITableRowItem cell, IProfileTableRowsDrawingSettings drawingSettings)
        {
            // The shared parser is re-initialized with the given settings on every call, so its
            // output follows the row now being drawn and not the row drawn before it.
            RowParser.Initialize(drawingSettings);

            return RowParser.GetCellTextAsSingleString(cell);
        }

        /// <summary>
        /// Carries the running row top, the current row height and the mutable drawing settings
        /// between DrawTableComponent and the row callback; subclasses add their own per-row data.
        /// </summary>
        protected class RowDrawingContext
        {
            public int RowTop { get; set; }
            public int RowHeight { get; set; }

            public ProfileTableRowsDrawingSettings Settings { get; private set; }

            public RowDrawingContext()
            {
                Settings = new ProfileTableRowsDrawingSettings();
            }
        }

        protected delegate void DrawRowAction(ISimpleDrawer simpleDrawer, IProfileTableRow row, RowDrawingContext currentRowContext);
    }
}
