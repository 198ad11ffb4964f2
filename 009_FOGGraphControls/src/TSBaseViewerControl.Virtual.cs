/*
 * Helper classes that the time series viewer builds on its grid and list controls.
 * VirtualTimeSeriesTable fills a DataGridView on demand: the row count comes from one chosen
 * series, and each cell is read from that series' table only when the grid asks for it.
 * TimeSeriesList wraps a ListView whose items stand for series by OID. A checked item marks a
 * series to draw, the selection marks the current series, and an owner-drawn column shows each
 * series' line color. ColorManagingTimeSeriesList adds editing of that color for the selected
 * series.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using FOG.Common;
using FOG.Common.Controls;
using FOG.GraphControls.Settings;
using FOG.Interfaces;
using System.Linq;

namespace FOG.GraphControls
{
    public partial class TSBaseViewerControl
    {
        /// <summary>
        /// Supplies content through the grid's CellValueNeeded event, so the grid holds no values
        /// of its own; RowCount alone decides how many rows it shows.
        /// </summary>
        protected class VirtualTimeSeriesTable
        {
            /// <summary>
            /// Returns the series whose table is displayed, or null for an empty table.
            /// </summary>
            public delegate IFOGTimeSeries TimeSerieSelector();

            #region Constructor
            public VirtualTimeSeriesTable(DataGridView valuesGrid, DataGridViewTextBoxColumn timeColumn, DataGridViewTextBoxColumn valueColumn)
            {
                ValuesGrid = valuesGrid;
                TimeColumn = timeColumn;
                ValueColumn = valueColumn;

                // Both handlers stay attached for the life of the grid; the table never detaches
                // them.
                ValuesGrid.CellValueNeeded += ValuesGrid_CellValueNeeded;
                ValuesGrid.ColumnHeaderMouseClick += ValuesGrid_ColumnHeaderMouseClick;
            }
            #endregion

            #region Properpties
            DataGridView ValuesGrid { get; set; }
            DataGridViewTextBoxColumn TimeColumn { get; set; }
            DataGridViewTextBoxColumn ValueColumn { get; set; }

            /// <summary>
            /// Number of decimals for the value column; a negative number shows values unrounded.
            /// </summary>
            public int NetworkLevelPrecision
            {
                get;
                set;
            }
            public IFogTimeInfoConverter TimeInfoConverter
            {
                get;
                set;
            }

            /// <summary>
            /// Called for every requested cell to pick the series shown; if it is unset, the call
            /// fails inside the caught block and every cell stays blank.
            /// </summary>
            public TimeSerieSelector SelectTimeSerieToShowInTable
            {
                get;
                set;
            }
            #endregion

            #region Methods
            /// <summary>
            /// Call after the shown series changes; null gives an empty grid. Example: a table with
            /// 240 rows makes the grid 240 rows tall.
            /// </summary>
            public void AdjustRowCount(IFOGTimeSeries timeSeriesToShowInTable)
            {
                int rowcount = timeSeriesToShowInTable != null ? timeSeriesToShowInTable.Table.RowCount : 0;
                ChangeRowCount(rowcount);
            }

            void ChangeRowCount(int newRowCount)
            {
                ValuesGrid.RowCount = newRowCount;
                // Invalidating makes the grid request cell values again, so the new series
                // appears.
                ValuesGrid.Invalidate();
            }

            /// <summary>
            /// Builds tab-separated text with one line per row that has a selected cell; the
            /// SortedList orders the lines by row index whatever order the cells were selected in.
            /// </summary>
            public void CopySelectionToClipboard()
            {
                Clipboard.Clear();

                SortedList<int, string> linesInDataTable = new SortedList<int, string>();
                for (int i = 0; i < ValuesGrid.SelectedCells.Count; i++)
                {
                    DataGridViewCell cell = ValuesGrid.SelectedCells[i];
                    // The time text starts the line and each value cell is prefixed with a tab.
                    // Example: selecting value 1.5 and then time 00:10 on one row gives
                    // "00:10\t1.5".
                    string cellstring = cell.ColumnIndex == TimeColumn.Index ? cell.Value.ToString() : ("\t" + cell.Value);

                    if (!linesInDataTable.ContainsKey(cell.RowIndex))
                    {
                        linesInDataTable.Add(cell.RowIndex, cellstring);
                    }
                    else
                    {
                        linesInDataTable[cell.RowIndex] = (cell.ColumnIndex == TimeColumn.Index ? cellstring + linesInDataTable[cell.RowIndex] : linesInDataTable[cell.RowIndex] + cellstring);
                    }
                }

                StringBuilder clipboardString = new StringBuilder();
                foreach (string line in linesInDataTable.Values)
                {
                    clipboardString.AppendLine(line);
                }
                // With nothing selected, the clipboard is left cleared.
                if (clipboardString.Length > 0)
                    Clipboard.SetText(clipboardString.ToString());
            }

            void ValuesGrid_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
            {
                SetCellValueViaSetOfOriginalPoints(e);
            }

            void SetCellValueViaSetOfOriginalPoints(DataGridViewCellValueEventArgs e)
            {
                // Any failure leaves the requested cell blank instead of interrupting painting.
                try
                {
                    IFOGTimeSeries timeSeriesToShowInTable = SelectTimeSerieToShowInTable();

                    if (timeSeriesToShowInTable != null)
                    {
                        IFOGTable4TimeSeries datatable = timeSeriesToShowInTable.Table;
                        if (datatable.RowCount == 0) return;
                        // Rows past the end of the table, possible while RowCount and the series
                        // disagree, are left blank.
                        if (e.RowIndex >= datatable.RowCount) return;

                        if (e.ColumnIndex == TimeColumn.Index)
                        {
                            double time = datatable.GetTimeInSeconds(e.RowIndex);
                            // Times are stored in seconds and turned into display text by
                            // TimeInfoConverter.
                            e.Value = TimeInfoConverter.GetTimeAsStringFromSeconds(time);
                        }
                        else if (e.ColumnIndex == ValueColumn.Index)
                        {
                            int precision = NetworkLevelPrecision;
                            var value = datatable.GetData(e.RowIndex, 0);
                            // Only data column 0 of the table is shown. Example: precision 2 turns
                            // 3.14159 into 3.14, and precision -1 keeps 3.14159.
                            e.Value = precision >= 0 ? Math.Round(value, precision) : value;
                        }
                    }
                }
                catch { }
            }

            void ValuesGrid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
            {
                // A left-click on a visible header toggles the column: if every cell is already
                // selected, all are cleared; otherwise all are selected. With zero rows nothing
                // changes.
                if (e.Button == MouseButtons.Left && ValuesGrid.Columns[e.ColumnIndex].Visible)
                {
                    // the whole column is selected?
                    bool wholecolumnSelected = true;
                    for (int row = 0; row < ValuesGrid.RowCount; row++)
                        wholecolumnSelected &= ValuesGrid.Rows[row].Cells[e.ColumnIndex].Selected;

                    // inverse the selection
                    for (int row = 0; row < ValuesGrid.RowCount; row++)
                        ValuesGrid.Rows[row].Cells[e.ColumnIndex].Selected = !wholecolumnSelected;
                }
            }
            #endregion
        }

        /// <summary>
        /// Keeps ListView items in step with a time series set. Each item's Tag holds the series
        /// OID, and its text sits in sub-item 2, after the two narrow color columns.
        /// </summary>
        protected class TimeSeriesList
        {
            #region ListRow
            /// <summary>
            /// Simple text and OID pair whose ToString gives the text.
            /// </summary>
            protected class ListRow
            {
                public ListRow(string text, int oid)
                {
                    this.Text = text;
                    this.OID = oid;
                }

                public string Text { get; private set; }
                public int OID { get; private set; }

                public override string ToString()
                {
                    return Text;
                }
            } 
            #endregion

            #region Events
            /// <summary>
            /// Set by LoadTimeseries; lookups return null until then.
            /// </summary>
            IFOGTimeSeriesSet m_timeSeriesDataset;

            /// <summary>
            /// Raised when check marks change, that is, when the set of drawn series changes.
            /// </summary>
            public event EventHandler SelectedValueChanged;
            /// <summary>
            /// Raised when the list selection changes, that is, when the current series changes.
            /// </summary>
            public event EventHandler CurrentItemChanged;
            /// <summary>
            /// Bulk updates run inside a SilenceEvents scope, and the two raisers below fire only
            /// while AreEventsAllowed is true.
            /// </summary>
            EventSilencer m_silencer = new EventSilencer();
            #endregion

            #region Properties
            protected ListView ListControl { get; set; }
            #endregion

            #region Methods
            public TimeSeriesList(ListView list)
            {
                ListControl = list;

                // Extra columns with colored lines
                ColumnHeader columnHeader1 = new ColumnHeader() { Text = "", Width = 10 };
                // Two blank 10-pixel columns are placed in front of the caller's columns; column 1
                // is painted with the line color in ListControl_DrawSubItem.
                ListControl.Columns.Insert(0, columnHeader1);
                ColumnHeader columnHeader0 = new ColumnHeader() { Text = "", Width = 10 };
                ListControl.Columns.Insert(1, columnHeader0);

                ListControl.SelectedIndexChanged += ListControl_SelectedValueChanged;
                ListControl.ItemChecked += ListControl_ItemChecked;

                // With OwnerDraw on, every sub-item goes through DrawSubItem, which hands all
                // columns except the color column back to default drawing.
                ListControl.OwnerDraw = true;
                ListControl.DrawSubItem += ListControl_DrawSubItem;
            }

            protected ListViewItem CreateListRow(string text, int oid)
            {
                // The first two sub-items are placeholders for the inserted columns; the OID is
                // boxed in Tag and unboxed as int in GetAssociatedTimeSerie.
                var item = new ListViewItem(" ") { Tag = oid };
                // First item used for drawing the color of the graph line
                item.SubItems.Add(" ");
                item.SubItems.Add(text);
                return item;
            }

            public void LoadTimeseries(IFOGTimeSeriesSet timeSeriesSet)
            {
                // Must be called before the collecting and lookup members, which read this set.
                m_timeSeriesDataset = timeSeriesSet;
                LoadItemsList(timeSeriesSet);
                ListControl.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
            }

            IEnumerable<IFOGTimeSeries> VisualizableTimeSeries
            {
                // Evaluated lazily, in CheckedItems order, each time it is enumerated.
                get { return ListControl.CheckedItems.Cast<ListViewItem>().Select(item => GetAssociatedTimeSerie(item)); }
            }

            /// <summary>
            /// Collects the checked times series from the list
            /// </summary>
            public IFOGSetOfTabData2D CollectVisualizableItems()
            {
                // The result starts as an empty set from the loaded data, so a set must have been
                // loaded first.
                IFOGSetOfTabData2D visualizableSetOfTabData2D = m_timeSeriesDataset.GetEmptySetOfTabData2D();

                foreach (IFOGTimeSeries targetTS in VisualizableTimeSeries)
                {
                    IFOGSetOfTabData2D originSetOfTabData2D = targetTS.SetOfTabData2D;
                    for (int i = 0; i < originSetOfTabData2D.Count; i++)
                    {
                        IFOGTabData2D tab = originSetOfTabData2D.Get(i);
                        // Each tab taken from a series gets that series' description and line
                        // setting before it is added, so every tab carries its own series' caption
                        // and color.
                        tab.Caption = targetTS.Description;
                        tab.LineSetting = targetTS.LineSetting;
                        visualizableSetOfTabData2D.Add(tab);
                    }
                }

                return visualizableSetOfTabData2D;
            }

            /// <summary>
            /// Collects the checked times series from the list
            /// </summary>
            public List<IFOGTimeSeries> CollectVisualizableTimeSeries()
            {
                return VisualizableTimeSeries.ToList(); ;
            }

            /// <summary>
            /// Number of time series that are checked
            /// </summary>
            public int VisualizableItemsCount
            {
                // Counts check marks, which is what the graph draws, not the selection.
                get { return ListControl.CheckedItems.Count; }
            }

            /// <summary>
            /// Number of time series that are selected, but may not be checked
            /// </summary>
            public int SelectedItemsCount
            {
                get { return ListControl.SelectedItems.Count; }
            }

            int SelectedIndex
            {
                get
                {
                    // Returns -1 when nothing is selected; otherwise the first entry of
                    // SelectedIndices.
                    if (ListControl.SelectedIndices.Count > 0)
                    {
                        return ListControl.SelectedIndices[0];
                    }
                    return -1;
                }
            }
            /// <summary>
            /// Null when no set is loaded or nothing is selected; with several items selected, only
            /// one is returned.
            /// </summary>
            public IFOGTimeSeries GetFirstSelectedTimeSerie()
            {
                if (m_timeSeriesDataset == null)
                    return null;

                if (SelectedIndex >= 0)
                {
                    return this[SelectedIndex];
                }
                else return null;
            }
            
            void LoadItemsList(IFOGTimeSeriesSet timeSeriesSet)
            {
                var oids = timeSeriesSet.GetListNames();
                ListControl.BeginUpdate();
                // Clearing, adding and checking happen inside the silenced scope; every loaded
                // series starts out checked.
                using (m_silencer.SilenceEvents())
                {
                    ListControl.Items.Clear();
                    if (oids != null)
                    {
                        foreach (var key in oids)
                        {
                            // GetListNames yields pairs of an OID (Key) and display text (Value).
                            ListControl.Items.Add(CreateListRow(key.Value, key.Key));
                        }
                        for (int i = 0; i < ListControl.Items.Count; i++)
                        {
                            SetVisualizable(i, true);
                        }                            
                    }
                }
                if (ListControl.Items.Count > 0)
                {
                    // The last item is selected after the silenced scope ends, so selection
                    // handling sees the change for the new load.
                    ListControl.Items[ListControl.Items.Count - 1].Selected = true;
                }
                ListControl.EndUpdate();

                ListControl.Refresh();
            }

            /// <summary>
            /// Checks item i exactly when match(i) is true and unchecks it otherwise, inside a
            /// silenced scope; a null predicate changes nothing.
            /// </summary>
            public void SetItemsAsVisualizable(Predicate<int> match)
            {
                if (match != null)
                {
                    ListControl.BeginUpdate();
                    using (m_silencer.SilenceEvents())
                    {
                        for (int i = 0; i < ListControl.Items.Count; i++)
                        {
                            SetVisualizable(i, match(i));
                        }
                    }
                    ListControl.EndUpdate();
                }
            }

            public bool IsVisualizable(int index)
            {
                return ListControl.Items[index].Checked;
            }
            public void SetVisualizable(int index, bool selected)
            {
                ListControl.Items[index].Checked = selected;
            }

            /// <summary>
            /// The index is a ListView item position, not an OID.
            /// </summary>
            public IFOGTimeSeries this[int index]
            {
                get
                {
                    return GetAssociatedTimeSerie(ListControl.Items[index]);
                }
            }

            IFOGTimeSeries GetAssociatedTimeSerie(ListViewItem item)
            {
                // Looks the series up by the OID held in Tag; returns null when no set is loaded.
                var oid = (int)item.Tag;
                if (m_timeSeriesDataset == null)
                    return null;
                return m_timeSeriesDataset.Get(oid);
            }
            #endregion

            #region Handle events
            /// <summary>
            /// A selection change is reported as CurrentItemChanged, and a check change below as
            /// SelectedValueChanged.
            /// </summary>
            void ListControl_SelectedValueChanged(object sender, EventArgs e)
            {
                OnCurrentItemChanged();
            }

            void ListControl_ItemChecked(object sender, ItemCheckedEventArgs e)
            {
                OnSelectedValueChanged();
            }

            void ListControl_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
            {
                // Only column 1, the color column, is drawn by hand.
                if (e.ColumnIndex != 1)
                {
                    e.DrawDefault = true;
                    return;
                }

                e.DrawBackground();

                var targetTS = GetAssociatedTimeSerie(e.Item);

                // draw the line color
                if (targetTS != null && targetTS.LineSetting != null)
                {
                    using (Pen pen = new Pen(targetTS.LineSetting.Color))
                    {
                        // Draws a horizontal line through the vertical middle of the cell.
                        // Example: bounds from y 20 to y 36 put the line at y 28.
                        Point pointLeft = new Point(e.Bounds.Left, (e.Bounds.Bottom + e.Bounds.Top) / 2);
                        Point pointRight = new Point(e.Bounds.Right,
                                                (e.Bounds.Bottom + e.Bounds.Top)/2);

                        e.Graphics.DrawLine(pen, pointLeft, pointRight);
                    }
                }
            }

            protected void OnSelectedValueChanged()
            {
                if (m_silencer.AreEventsAllowed && SelectedValueChanged != null)
                {
                    SelectedValueChanged(this, EventArgs.Empty);
                }
            }

            protected void OnCurrentItemChanged()
            {
                if (m_silencer.AreEventsAllowed && CurrentItemChanged != null)
                {
                    CurrentItemChanged(this, EventArgs.Empty);
                }
            }
            #endregion

            public bool IsDisposed
            {
                // Also true when ListControl is null.
                get { return ListControl == null || ListControl.IsDisposed; }
            }
        }

        protected class ColorManagingTimeSeriesList : TimeSeriesList
        {
            IHelpFactory m_helpFactory;

            public ColorManagingTimeSeriesList(ListView list, IHelpFactory helpFactory) : base(list)
            {
                m_helpFactory = helpFactory;
            }

            /// <summary>
            /// Opens a modal LineSettingForm, owned by the list's form, for the first selected
            /// series; without a selection nothing happens.
            /// </summary>
            public void UpdateTimeSerieLineSettings()
            {
                IFOGTimeSeries targetTS = GetFirstSelectedTimeSerie();
                if (targetTS != null)
                {
                    var settingDialog = new LineSettingForm()
                                            {
                                                Settings = targetTS.LineSetting
                                            };
                    settingDialog.SetHelpFactory(m_helpFactory);
                    if (settingDialog.ShowDialog(ListControl.FindForm()) == DialogResult.OK)
                    {
                        targetTS.LineSetting = settingDialog.Settings;
                        // SelectedValueChanged tells subscribers that the drawing settings
                        // changed, just as a check change does.
                        this.OnSelectedValueChanged();
                    }
                    // The list is repainted even after Cancel, so the color column always matches
                    // the series.
                    this.ListControl.Refresh();
                }
            }
        }
    }
}
