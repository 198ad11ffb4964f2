/*
 * A WinForms user control for editing one rain series (RegenreiheDO). The series' time/value pairs
 * are shown in a grid bound to a PelraRoBindingList and drawn as one series in a C1Chart.
 * SetRegenschreiber must be called first: it wraps the series' Niederschlag list, hooks the list's
 * FilterChanged and RangeChanged events and draws the chart, or clears grid and chart when given
 * null. An optional time filter window starts at dateditFilterBegin, and its length comes from the
 * track-bar period in zeitraum via GetDauer. SetFilter passes this window to the list, and
 * List_Filterchanged redraws the chart through BindSeries. Buttons import files, append, insert or
 * delete values, change the interval width and save the chart image, while mouse handlers show the
 * value under the cursor and can make its time the filter start.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Chart;
using Evdania.Extran.Data.DataObjects;
using Evdania.Business.Framework;
using Evdania.Extran.Data.ExtranIO;
using Evdania.Gui.Controls;
using Evdania.Extran.Database;

namespace PelraRo
{
    public partial class UCRegenreihe : UserControl
    {
        #region db, System, etc.

        /// <summary>
        /// The series being edited; null until SetRegenschreiber receives one, and EnableButtons
        /// disables the editing buttons and the filter panel while it is null.
        /// </summary>
        private RegenreiheDO m_regen = null;
        /// <summary>
        /// System handed to ExtranIOManager when files are imported.
        /// </summary>
        private EvdaniaSystem m_system = null;

        // GridDataSource
        private PelraRoBindingList m_List;

        // Tooltip für Regendaten
        private ToolTip m_ttRegenGraph;
        // Zeitraum für Filter
        NZeitraum zeitraum ;
        /// <summary>
        /// Filter start and chart X minimum in filtered mode, normally with whole seconds removed;
        /// also the time given to the first value appended to an empty list and the day proposed by
        /// cmdEinfuegen_Click.
        /// </summary>
        private DateTime m_dtAnfang;
        // flag für Programm init.
        bool m_bOnInit;
        /// <summary>
        /// Start of the interval under the mouse in the chart, set by HandleMousePosition and read
        /// by the chart context menu.
        /// </summary>
        DateTime m_LastMousTime;
        /// <summary>
        /// Y-axis maximum captured when fixed scaling is switched on; SkaliereDiagramm reuses it so
        /// later redraws keep the same scale.
        /// </summary>
        private double m_dFixedSkalierungMax;

        public event PropertyChangedEventHandler PropertyChanged;        
        /// <summary>
        /// Raises PropertyChanged only when something has subscribed.
        /// </summary>
        protected void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion
        #region Eigenschaften
        /// <summary>
        /// Series and point last shown in the chart tool tip; -1 means none, so the first point
        /// hovered always updates the labels.
        /// </summary>
        int oldSeries = -1;
        int oldPoint = -1;

        #endregion
        #region Initialisierung

        public UCRegenreihe()
        {
            // Controls must exist before the tool tip, chart formatting and context menus below
            // touch them.
            InitializeComponent();
            m_bOnInit = false;
            // Default filter start until a series or the date edit supplies one.
            m_dtAnfang = DateTime.Now;
            m_ttRegenGraph = new ToolTip();
            // Value tool tip for the chart: shows after 400 ms and hides after 1000 ms.
            m_ttRegenGraph.AutoPopDelay = 1000;
            m_ttRegenGraph.InitialDelay = 400;
            m_ttRegenGraph.SetToolTip(chrtRegendaten, "");
            // Gives the chart its single empty, styled series before any data is bound.
            FormatChart(chrtRegendaten);
            // With no series yet, this disables the editing buttons and the filter panel.
            EnableButtons();
            AddContextMenuDiagramm();
            AddContextMenuGrid();
            lblKommentar.Enabled = false; //noch nicht klar ob das Kommentarfeld auf Nein oder Ja steht
        }

        /// <summary>
        /// Attaches a one-item menu to the chart that makes the hovered interval's start the filter
        /// start; HandleMousePosition removes and re-adds this menu depending on point count.
        /// </summary>
        public void AddContextMenuDiagramm()
        {
            ContextMenu contextMenu = new ContextMenu();
            contextMenu.MenuItems.Add("Zeitpunkt als Filterbeginn", new EventHandler(mnuContextDiagramm_Filter));
            chrtRegendaten.ContextMenu = contextMenu;
        }

        /// <summary>
        /// Attaches the same kind of menu to the grid; gridRegen_MouseUp stores the clicked time in
        /// its Tag.
        /// </summary>
        public void AddContextMenuGrid()
        {
            ContextMenu contextMenu = new ContextMenu();
            contextMenu.MenuItems.Add("Zeitpunkt als Filterbeginn", new EventHandler(mnuContextGrid_Filter));
            gridRegen.ContextMenu = contextMenu;
        }

        /// <summary>
        /// Copies the last hovered interval start into the date edit; the filter is only reapplied
        /// when filtering is switched on, otherwise just the date edit changes.
        /// </summary>
        void mnuContextDiagramm_Filter(object sender, EventArgs args)
        {
            dateditFilterBegin.Value = m_LastMousTime;
            if (!chkFiltern.Checked)
            {
                chkFiltern.Checked = false;
                return;
            }
            SetFilter();
        }

        void gridRegen_MouseUp(object sender, MouseEventArgs e)
        {
            //Wenn die rechte Maustaste gedrückt worden ist wird eine Context-Menu in abhängigkeit der Ausgelösten Spalte generiert
            if (e.Button == MouseButtons.Right)
            {
                // Finds which cell, if any, lies under the right-click.
                DataGridView.HitTestInfo hit = gridRegen.HitTest(e.X, e.Y);
                // A click on the time column keeps the clicked time in Tag before the menu opens, so
                // mnuContextGrid_Filter can use it as the filter start. Other clicks clear Tag.
                gridRegen.ContextMenu.Tag = null;
                if (hit.Type == DataGridViewHitTestType.Cell && hit.ColumnIndex == 0)
                {
                    gridRegen.ContextMenu.Tag = gridRegen[hit.ColumnIndex, hit.RowIndex].Value;
                    gridRegen.ContextMenu.Show(gridRegen, new Point(e.X, e.Y));
                }
            }
        }

        /// <summary>
        /// Acts only when gridRegen_MouseUp stored a DateTime; after a click outside the time
        /// column the Tag is null and nothing happens.
        /// </summary>
        void mnuContextGrid_Filter(object sender, EventArgs args)
        {
            if (gridRegen.ContextMenu.Tag is DateTime)
            {
                dateditFilterBegin.Value = (DateTime)gridRegen.ContextMenu.Tag;
                SetFilter();
            }
        }

        /// <summary>
        /// Binds a series to the control; must run before any list-based handler, since they all
        /// use m_List and m_regen.
        /// </summary>
        public void SetRegenschreiber(EvdaniaSystem system, RegenreiheDO regen)
        {

            m_regen = regen;
            m_system = system;
            if (m_regen != null)
            {
                // cmdSet_Click does nothing while this flag is set, so the rebinding below cannot
                // trigger it.
                m_bOnInit = true;
                // Guarantees the binding list always wraps a real collection, even for a new
                // series.
                if (m_regen.Niederschlag == null)
                {
                    m_regen.Niederschlag = new List<EvdaniaKeyValuePair<DateTime, double?>>();
                }
                // Detaches the previous list's handlers so a replaced list can no longer redraw
                // the chart or update bounds.
                if (m_List != null)
                {
                    m_List.FilterChanged -= new EventHandler(List_Filterchanged);
                    m_List.RangeChanged -= new EventHandler(List_RangeChanged);
                }
                // Only an empty series without a width gets the default of 5 minutes; a series
                // that already has values keeps its width, even when it is not positive.
                if (m_regen.Intervallbreite <= 0 && m_regen.Niederschlag.Count == 0)
                {
                    m_regen.Intervallbreite = 5;
                }
                m_List = new PelraRoBindingList(m_regen.Niederschlag, m_regen.Intervallbreite);
                gridRegen.DataSource = m_List;
                // Column styling needs the columns created by setting DataSource, so it has to
                // follow that line.
                AddCustomDataTableStyle(gridRegen);
                // The filter starts at the first value's time, or at the current time for an empty
                // series.
                if (m_List.Count > 0)
                {
                    dateditFilterBegin.Value = m_List[0].Key;
                }
                else
                {
                    dateditFilterBegin.Value = DateTime.Now;
                }
                m_List.FilterChanged += new EventHandler(List_Filterchanged);
                m_List.RangeChanged += new EventHandler(List_RangeChanged);
                m_List.AddingNew += new AddingNewEventHandler(List_Adding);
                // With filtering on, the list's filter is set and List_Filterchanged redraws;
                // otherwise the chart is drawn directly from the unfiltered list.
                if (chkFiltern.Checked)
                    SetFilter();
                else
                    BindSeries(chrtRegendaten);
                lblKommentar.Enabled = true;
                m_bOnInit = false;
            }
            else
            {
                // No series: the grid is unbound and the chart is reset to one series with zero
                // points.
                gridRegen.DataSource = null;
                var series = FormatChart(chrtRegendaten);
                series.PointData.Length = 0;
                lblKommentar.Enabled = false;
            }
            EnableButtons();
        }

        /// <summary>
        /// A filter change alters the row counts that EnableButtons checks and the data the chart
        /// shows, so both are refreshed.
        /// </summary>
        private void List_Filterchanged(object sender, EventArgs args)
        {
            EnableButtons();
            BindSeries(chrtRegendaten);
        }

        /// <summary>
        /// Forwards the list's range change so the series can update its bounds via
        /// AktualisiereGrenzen.
        /// </summary>
        private void List_RangeChanged(object sender, EventArgs args)
        {
            m_regen.AktualisiereGrenzen();
        }

        private void List_Adding(object sender, AddingNewEventArgs args)
        {
        }

        /// <summary>
        /// Clears every series, adds one new series with a red dotted 1-pixel line, sets the Y axis
        /// to start at 0 with automatic maximum, and returns the new series. Type.GetType is called
        /// with ignoreCase true, so "System.double" resolves to System.Double.
        /// </summary>
        private ChartDataSeries FormatChart(C1.Win.C1Chart.C1Chart c1Chart1)
        {
            ChartDataSeriesCollection seriesList = c1Chart1.ChartGroups[0].ChartData.SeriesList;
            c1Chart1.ChartArea.AxisY.AutoMax = true;
            c1Chart1.ChartArea.AxisY.Min = 0.0;

            seriesList.Clear();
            ChartDataSeries series = seriesList.AddNewSeries();

            seriesList[0].LineStyle.Color = Color.Red;
            seriesList[0].LineStyle.Thickness = 1;
            seriesList[0].LineStyle.Pattern = C1.Win.C1Chart.LinePatternEnum.Dot;
            seriesList[0].LineStyle.LineJoin = System.Drawing.Drawing2D.LineJoin.Bevel;
            seriesList[0].LineStyle.MiterLimit = 5.0f;
            seriesList[0].Y.DataType = Type.GetType("System.double", true, true);

            return series;
        }

        /// <summary>
        /// Rebuilds the chart from m_List.GetChartList. Each point's X is its key plus half the
        /// interval width, so a value at 10:00 with width 5 is drawn at 10:02:30, and null values
        /// are drawn as 0. Errors are shown in a message box; in every case the cursor is restored
        /// and the grid's current cell moves to the last row.
        /// </summary>
        private void BindSeries(C1.Win.C1Chart.C1Chart c1Chart1)
        {
            try
            {
                // Getting the gross rainvalues from datasource
                List<EvdaniaKeyValuePair<DateTime, double?>> listChart = m_List.GetChartList();
                this.Cursor = Cursors.WaitCursor;
                c1Chart1.SuspendLayout();
                c1Chart1.PrintDialogUsage = true;
                ChartDataSeries series = FormatChart(c1Chart1);
                // Unfiltered: the X axis spans all values. Filtered: it spans exactly the filter
                // window.
                if (!chkFiltern.Checked)
                {
                    // The Values can be taken from the chart list and are from the selected List
                    series.PointData.Length = listChart.Count;
                    for (int i = 0; i < listChart.Count; i++)
                    {
                        series.X[i] = listChart[i].Key.AddMinutes((double)m_regen.Intervallbreite / 2);
                        series.Y[i] = listChart[i].Value == null ? 0 : listChart[i].Value;
                    }
                    double dIntervall = (double)m_regen.Intervallbreite / 2;
                    // With one point or none the X range is not set here and keeps its previous
                    // setting.
                    if (listChart.Count > 1)
                    {
                        DateTime dtMin = listChart[0].Key;
                        // Subtracting from DateTime.MinValue would throw, so the half-interval
                        // shift is skipped there.
                        if (dtMin > DateTime.MinValue)
                        {
                            dtMin = dtMin.AddMinutes(dIntervall * -1);
                        }

                        // Example: keys 10:00 and 10:05, width 5, give an axis from 09:57:30 to
                        // 10:07:30, so both midpoints sit inside it.
                        c1Chart1.ChartArea.AxisX.SetMinMax(dtMin, listChart[listChart.Count - 1].Key.AddMinutes(dIntervall));
                    }
                }
                else
                {
                    // Here we get the filter and the filter condition for the chart
                    TimeSpan tsZeitraum = GetDauer();
                    // Example: start 10:00 with period Tag gives an axis from 10:00 to 10:00 on
                    // the next day.
                    c1Chart1.ChartArea.AxisX.SetMinMax(m_dtAnfang, m_dtAnfang + tsZeitraum);
                    series.PointData.Length = listChart.Count;
                    for (int i = 0; i < listChart.Count; i++)
                    {
                        // Despite its name, dIntervall holds the point's value here, with null as
                        // 0.
                        double dIntervall = listChart[i].Value == null ? 0 : (double)listChart[i].Value;

                        series.X[i] = listChart[i].Key.AddMinutes((double)m_regen.Intervallbreite / 2);
                        series.Y[i] = dIntervall;
                    }
                }
                // There must be some scaling well, this is not cool stuff but usefull stuff for our users
                SkaliereDiagramm(c1Chart1, listChart);
                // This is for the clustering of the series
                series.Group.Bar.ClusterWidth = 100;
                // The data gets to fit the chart, so for every skalierung the annotation will suit
                c1Chart1.ChartArea.AxisX.AnnoFormat = C1.Win.C1Chart.FormatEnum.MediumDateTime;
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message);
            }
            finally
            {
                c1Chart1.ResumeLayout();
                this.Cursor = Cursors.Default;
                gridRegen.ClearSelection();
                try
                {
                    // GetLastRow(None) gives the last row's index; any failure to set the current
                    // cell is ignored by the empty catch.
                    if ( this.gridRegen.Rows.Count > 0 )
                        this.gridRegen.CurrentCell = this.gridRegen.Rows[this.gridRegen.Rows.GetLastRow( DataGridViewElementStates.None )].Cells[0];
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Sets the Y axis after each redraw. With fixed scaling it is 0 to m_dFixedSkalierungMax.
        /// Otherwise the largest value (null as 0) decides: below 1 the axis is fixed at 0 to 1, so
        /// values 0.2 and 0.5 give 0–1; otherwise the maximum is automatic, so 0.4 and 3.2 let the
        /// chart choose.
        /// </summary>
        private void SkaliereDiagramm( C1.Win.C1Chart.C1Chart c1Chart1, List<EvdaniaKeyValuePair<DateTime, double?>> listChart )
        {
            c1Chart1.ChartArea.AxisY.AutoMin = false;

            if ( chkFixSkalierung.Checked )
            {
                c1Chart1.ChartArea.AxisY.AutoMax = false;

                c1Chart1.ChartArea.AxisY.Max = m_dFixedSkalierungMax;
                c1Chart1.ChartArea.AxisY.Min = 0;
            }
            else
            {
                double dMax = 0;
                // Sets the point count again to the list size, which matches what BindSeries
                // already set.
                c1Chart1.ChartGroups[0].ChartData.SeriesList[0].PointData.Length = listChart.Count;
                for ( int i = 0; i < listChart.Count; i++ )
                {
                    dMax = Math.Max( dMax, (listChart[i].Value == null) ? 0 : (double) listChart[i].Value );
                }

                if ( dMax < 1 )
                {
                    c1Chart1.ChartArea.AxisY.AutoMax = false;
                    c1Chart1.ChartArea.AxisY.Max = 1;
                    c1Chart1.ChartArea.AxisY.Min = 0;
                }
                else
                {
                    c1Chart1.ChartArea.AxisY.AutoMax = true;
                    c1Chart1.ChartArea.AxisY.Min = 0;
                }
            }
        }

        /// <summary>
        /// Checking the box captures whatever maximum the axis currently shows without redrawing;
        /// unchecking redraws with the automatic scale.
        /// </summary>
        private void chkFixSkalierung_CheckedChanged( object sender, EventArgs e )
        {
            if ( chkFixSkalierung.Checked )
            {
                m_dFixedSkalierungMax = chrtRegendaten.ChartArea.AxisY.Max;
            }
            else
            {
                BindSeries( chrtRegendaten );
            }
        }

        //TimeSpan kann keine Monate und keine Jahre verrechnen
        private TimeSpan GetDauer()
        {
            return GetDauer(false);
        }

        /// <summary>
        /// Returns the filter period for zeitraum, negated when bNegativ is true; for example Tag
        /// with bNegativ gives minus one day. A month counts as 30 days and a year as 365, and any
        /// other zeitraum value falls back to 7 days.
        /// </summary>
        private TimeSpan GetDauer(bool bNegativ)
        {
            int iPos = 1;
            if (bNegativ) iPos = -1;
            TimeSpan tsZeitraum = TimeSpan.FromDays(7 * iPos);
            switch (zeitraum)
            {
                case NZeitraum.Stund: tsZeitraum = TimeSpan.FromHours(1 * iPos);
                    break;
                case NZeitraum.Tag: tsZeitraum = TimeSpan.FromDays(1 * iPos);
                    break;
                case NZeitraum.Woche: tsZeitraum = TimeSpan.FromDays(7 * iPos);
                    break;
                case NZeitraum.Monat: tsZeitraum = TimeSpan.FromDays(30 * iPos);
                    break;
                case NZeitraum.Jahr: tsZeitraum = TimeSpan.FromDays(365 * iPos);
                    break;
            }
            return tsZeitraum;
        }

        /// <summary>
        /// Without a series, all editing buttons and the filter panel are off. With one, delete
        /// needs at least one listed row, and changing the interval width needs an unfiltered count
        /// of 0. cmdImport is not touched here.
        /// </summary>
        private void EnableButtons()
        {
            if (m_regen == null)
            {
                panelFilter.Enabled =
                cmdAnfuegen.Enabled =
                cmdDelete.Enabled =
                cmdSetIntervallbreite.Enabled =
                cmdEinfuegen.Enabled = false;
            }
            else
            {
                panelFilter.Enabled =
                cmdEinfuegen.Enabled =
                cmdAnfuegen.Enabled = true;
                cmdDelete.Enabled = m_List.Count > 0;
                cmdSetIntervallbreite.Enabled = m_List.UnfilterdCount == 0;
            }
        }

        /// <summary>
        /// Imports rain files into m_regen through ExtranIOManager after the import dialog returns
        /// OK, then refreshes the list and the control.
        /// </summary>
        private void cmdImport_Click(object sender, EventArgs e)
        {
            FrmRegenImport frm = new FrmRegenImport();

            if (frm.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    ExtranIOManager regenManager = new ExtranIOManager();
                    regenManager.ExtranSystem = m_system;

                    String message = String.Empty;
                    // Filter index 1 uses Regendateien, which also receives the dialog's
                    // UpdateRegenschreiber choice; every other index uses RegendateienUVF.
                    if (frm.FilterIndex == 1)
                        message = regenManager.Import.Regendateien(frm.FileNames, m_regen, frm.UpdateRegenschreiber);
                    else
                        message = regenManager.Import.RegendateienUVF( m_regen, frm.FileNames );

                    this.Cursor = Cursors.Default;
                    // A non-empty message from the import is shown as is; otherwise a completion
                    // message is shown.
                    if (message.Length > 0)
                    {
                        MessageBox.Show(message);
                    }
                    else
                    {
                        MessageBox.Show(this, Properties.Resource.ImportBeendet, String.Empty);
                    }

                    m_List.Refresh();
                    this.Refresh();

                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message);
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Column 0 (time) uses format "g" and is read-only; column 1 (value) uses "n", is editable
        /// and 80 wide. The indices assume the bound items expose time first and value second.
        /// </summary>
        private void AddCustomDataTableStyle(DataGridView dg)
        {
            dg.DefaultCellStyle.NullValue = "leer";

            dg.Columns[0].DefaultCellStyle.Format = "g";
            dg.Columns[1].DefaultCellStyle.Format = "n";

            dg.Columns[0].ReadOnly = true;
            dg.Columns[1].ReadOnly = false;

            dg.Columns[0].HeaderText = Properties.Resource.RegenreiheZeitpunkt;
            dg.Columns[1].HeaderText = Properties.Resource.RegenreiheWert;
            dg.Columns[1].Width = 80;

            dg.AllowUserToAddRows = false;
            // Null values show as "A" in the value column, overriding "leer" from the grid
            // default; gridRegen_CellFormatting also colours these cells pink.
            gridRegen.Columns[1].DefaultCellStyle.NullValue = "A";
        }

        /// <summary>
        /// The interval width can only change while the list holds no values at all; after the
        /// dialog returns OK, both the series and the list get the new width.
        /// </summary>
        private void cmdSetIntervallbreite_Click(object sender, EventArgs e)
        {
            if (m_List.UnfilterdCount > 0)
            {
                MessageBox.Show(this, Properties.Resource.AenderIntervallNichtMoegl, String.Empty);
            }
            else
            {
                FrmIntervallbreite frm = new FrmIntervallbreite(m_regen.Intervallbreite);
                frm.ShowDialog(this);
                if (frm.DialogResult == DialogResult.OK)
                {
                    m_regen.Intervallbreite = frm.GetIntervallbreite();
                    m_List.Intervall = m_regen.Intervallbreite;
                }
            }
        }

        /// <summary>
        /// Appends an empty value one interval after the selected row, or after the last row when
        /// none is selected; for example, last key 10:00 with width 5 gives 10:05. An empty list
        /// starts at m_dtAnfang, provided m_List.Test accepts it for the width.
        /// </summary>
        private void cmdAnfuegen_Click(object sender, EventArgs e)
        {
            if (m_regen.Intervallbreite <= 0)
            {
                MessageBox.Show(this, Properties.Resource.IntervallbreiteSetzen);
                return;
            }

            DateTime neueZeit = DateTime.Now;

            if (m_List.Count > 0)
            {
                if (gridRegen.SelectedRows.Count > 0)
                {
                    DateTime dt = m_List[gridRegen.SelectedRows[0].Index].Key;
                    neueZeit = dt.AddMinutes(m_regen.Intervallbreite);
                }
                else
                {
                    neueZeit = m_List[m_List.Count - 1].Key.AddMinutes(m_regen.Intervallbreite);
                }
            }
            else
            {
                if (!m_List.Test(m_regen.Intervallbreite, m_dtAnfang))
                {
                    MessageBox.Show(this, Properties.Resource.GanzzahligesViefaches + Helper.ENDL + Properties.Resource.KorrigierenAnfangszeitraums);
                    return;
                }
                neueZeit = m_dtAnfang;
            }

            // The list decides whether the new time fits; the value is added as null and shows as
            // "A".
            if (m_List.CanAddNew(neueZeit, m_regen.Intervallbreite))
            {
                m_List.AddNew(neueZeit, null);
                // damit die selektierten Zeilen nicht bei allen Zeilen angehakt sind
                foreach (DataGridViewRow r in gridRegen.SelectedRows)
                {
                    r.Selected = false;
                }
                // Moves the filter window so the new row becomes visible, when filter adapting is
                // on.
                AdaptFilter(neueZeit);
                // alle Haken raus
                foreach (DataGridViewRow r in gridRegen.Rows)
                {
                    r.Selected = false;
                }
                // und letzte Zeile selektieren
                if (gridRegen.Rows.Count > 0)
                {
                    // Leaves exactly the last row selected.
                    gridRegen.Rows[gridRegen.Rows.Count - 1].Selected = true;
                }
            }
            else
            {
                MessageBox.Show(this, Properties.Resource.AnfuegenNichtMoeglich);
            }

            if (gridRegen.Rows.Count > 0)
                this.gridRegen.CurrentCell = this.gridRegen.Rows[this.gridRegen.Rows.GetLastRow( DataGridViewElementStates.None )].Cells[0];
        }

        /// <summary>
        /// Removes all selected rows in one RemoveRange call, then selects the row before the first
        /// collected index if it still exists. For example, deleting row 4 alone selects row 3;
        /// deleting row 0 leaves nothing selected.
        /// </summary>
        private void cmdDelete_Click(object sender, EventArgs e)
        {
            if (gridRegen.SelectedRows.Count > 0)
            {
                // Arrays to get the right sets of rows to delet
                List<int> rows = new List<int>();
                // Get the Indexes for all the Rows that are selected
                for (int i = 0; i < gridRegen.SelectedRows.Count; i++)
                {
                    rows.Add(gridRegen.SelectedRows[i].Index);
                }
                m_List.RemoveRange(rows);
                foreach (DataGridViewRow r in gridRegen.SelectedRows)
                {
                    r.Selected = false;
                }
                if (rows.Count > 0 && m_List.Count >= rows[0] && m_List.Count > 0 && rows[0] > 0)
                    gridRegen.Rows[rows[0] - 1].Selected = true;
            }
        }

        private void EnsureLastvisibleGrid()
        {
        }

        /// <summary>
        /// Filter index 1, 2 or 3 saves the chart as WMF, BMP or JPEG; any error is shown in a
        /// message box.
        /// </summary>
        private void cmdSavePicture_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.CheckFileExists = false;
                sfd.Filter = "wmf (*.wmf)|*.wmf| bmp (*.bmp)|*.bmp|jpg (*.jpg)|*.jpg";
                sfd.FilterIndex = 1;
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    switch (sfd.FilterIndex)
                    {
                        case 1:
                            chrtRegendaten.SaveImage(sfd.FileName, System.Drawing.Imaging.ImageFormat.Wmf);
                            break;
                        case 2:
                            chrtRegendaten.SaveImage(sfd.FileName, System.Drawing.Imaging.ImageFormat.Bmp);
                            break;
                        case 3:
                            chrtRegendaten.SaveImage(sfd.FileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message);
            }
        }

        /// <summary>
        /// Re-entrancy guard so a MouseMove handled while another is running returns at once.
        /// </summary>
        bool bInMouseMove = false;

        #endregion
        #region Event-Handlers

        /// <summary>
        /// Only the plot area updates the hovered-point labels. Other regions apart from the axes
        /// call HandleMousePosition with -1, which only adjusts the context menu and tool tip.
        /// </summary>
        private void chrtRegendaten_MouseMove(object sender, MouseEventArgs e)
        {
            if (bInMouseMove)
            {
                return;
            }
            bInMouseMove = true;

            // If the selected point has changed, update the ToolTip
            C1.Win.C1Chart.ChartRegionEnum cr = chrtRegendaten.ChartRegionFromCoord(e.X, e.Y);
            ChartDataSeriesCollection seriesCollection = chrtRegendaten.ChartGroups[0].ChartData.SeriesList;

            switch (cr)
            {
                case C1.Win.C1Chart.ChartRegionEnum.AxisX:
                    break;
                case C1.Win.C1Chart.ChartRegionEnum.AxisY:
                    break;
                case C1.Win.C1Chart.ChartRegionEnum.AxisY2:
                    break;
                case C1.Win.C1Chart.ChartRegionEnum.PlotArea:
                    HandleMousePosition(e.X, e.Y, (e.Button.Equals(MouseButtons.Left)));
                    break;
                default:
                    HandleMousePosition(-1, -1, false);
                    break;
            }
            bInMouseMove = false;
        }

        /// <summary>
        /// Shows the value and interval start of the point nearest the mouse in lblIntervall,
        /// lblDatum and the tool tip. Above 5000 points the tool tip is cleared and the chart
        /// context menu removed; at 5000 or fewer the menu is restored. Updates are skipped while
        /// the left button is down and while the mouse stays on the same point.
        /// </summary>
        private void HandleMousePosition(int x, int y, bool leftButtonDown)
        {
            if (chrtRegendaten.ChartGroups.Count < 1)
            {
                return;
            }
            if (chrtRegendaten.ChartGroups[0].ChartData.SeriesList.Count < 1)
            {
                return;
            }
            if (chrtRegendaten.ChartGroups[0].ChartData.SeriesList[0].Length > 5000)
            {
                m_ttRegenGraph.SetToolTip(chrtRegendaten, "");
                chrtRegendaten.ContextMenu = null;
                return;
            }
            else
            {
                if ( chrtRegendaten.ContextMenu == null )
                    AddContextMenuDiagramm();
            }

            if ( x < 0 || y < 0 )
            {
                return;
            }

            int iSeries = -1;
            int iPointIndex = -1;
            int iGroup = -1;
            ChartGroup grp = chrtRegendaten.ChartGroups[0];

            if (grp.CoordToDataIndex(x, y, C1.Win.C1Chart.CoordinateFocusEnum.XandYCoord, ref iSeries, ref iPointIndex, ref iGroup))
            {
                if (iSeries >= 0 && iPointIndex >= 0 && iGroup == 0)
                {
                    if (leftButtonDown)
                        return;

                    if (iSeries == oldSeries && iPointIndex == oldPoint)
                    {
                        return;
                    }
                    // The value is shown rounded to two decimals, e.g. 1.236 shows as 1.24.
                    double dInt = Math.Round(Convert.ToDouble(grp.ChartData[iSeries].Y[iPointIndex]), 2);

                    lblIntervall.Text = dInt.ToString();
                    DateTime dtTemp = (DateTime)grp.ChartData[iSeries].X[iPointIndex];
                    // Undoes the half-interval shift from BindSeries: X 10:02:30 with width 5
                    // gives 10:00.
                    m_LastMousTime = dtTemp.AddMinutes((double)(m_regen.Intervallbreite * -0.5));
                    lblDatum.Text = m_LastMousTime.ToString();

                    string sDescription = lblIntervall.Text + "-" + lblDatum.Text;
                    if (m_ttRegenGraph.GetToolTip(chrtRegendaten) != sDescription)
                    {
                        m_ttRegenGraph.SetToolTip(chrtRegendaten, sDescription);
                    }
                    oldSeries = iSeries;
                    oldPoint = iPointIndex;
                }
            }
        }

        /// <summary>
        /// After a value edit, rounds it to two decimals, e.g. 1.234 becomes 1.23, and redraws the
        /// chart. The cell is only written back when rounding changed it. When both the cell and
        /// the list item are empty, nothing happens.
        /// </summary>
        private void gridRegen_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (gridRegen.Rows[e.RowIndex].Cells[1].Value == null)
            {
                if (!m_List[e.RowIndex].Value.HasValue)
                    return;
            }
            double d = Math.Round((double)gridRegen.Rows[e.RowIndex].Cells[1].Value, 2);
            if (!((double)this.gridRegen.Rows[e.RowIndex].Cells[1].Value).Equals(d))
                gridRegen.Rows[e.RowIndex].Cells[1].Value = d;

            BindSeries(chrtRegendaten);
        }

        /// <summary>
        /// Maps the track-bar position to the NZeitraum member with the same integer value; a
        /// position with no match keeps the previous period. Then it reapplies the filter when
        /// filtering is on.
        /// </summary>
        private void trackBar1_Scroll(object sender, EventArgs e)
        {
            TrackBar tb = (TrackBar)sender;
            foreach (int i in Enum.GetValues(typeof(NZeitraum)))
            {
                if (i == tb.Value)
                    zeitraum = (NZeitraum)Enum.ToObject(typeof(NZeitraum), i);
            }

            m_dtAnfang = (DateTime)dateditFilterBegin.Value;
            // Only whole seconds are removed: 10:05:42 becomes 10:05:00, and milliseconds stay.
            if (m_dtAnfang.Second > 0)
                m_dtAnfang = m_dtAnfang.AddSeconds(m_dtAnfang.Second * -1);

            if (chkFiltern.Checked)
                SetFilter();

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Applies the window from the date edit's time, with seconds removed, to that time plus
        /// one period; for example 10:00 with Tag gives 10:00 to 10:00 the next day.
        /// </summary>
        private void SetFilter()
        {
            m_dtAnfang = (DateTime)dateditFilterBegin.Value;
            if (m_dtAnfang.Second > 0)
                m_dtAnfang = m_dtAnfang.AddSeconds(m_dtAnfang.Second * -1);

            this.Cursor = Cursors.WaitCursor;
            m_List.SetFilter(m_dtAnfang, m_dtAnfang.Add(GetDauer()));
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Switching filtering off clears the list's filter. Redrawing on filter changes goes
        /// through List_Filterchanged.
        /// </summary>
        private void chkFiltern_CheckedChanged(object sender, EventArgs e)
        {
            if (chkFiltern.Checked)
                SetFilter();
            else
                m_List.ClearFilter();
        }

        /// <summary>
        /// Moves the filter start forward by one period, e.g. 1 March 00:00 with Woche becomes 8
        /// March 00:00. The flag keeps cmdSet_Click idle during the assignment.
        /// </summary>
        private void cmdPlus_Click(object sender, EventArgs e)
        {
            m_dtAnfang = ((DateTime)dateditFilterBegin.Value).Add(GetDauer());
            m_bOnInit = true;
            dateditFilterBegin.Value = m_dtAnfang;
            m_bOnInit = false;
            if (chkFiltern.Checked)
            {
                SetFilter();
            }
        }

        /// <summary>
        /// Moves the filter start back by one period, using the negative duration from
        /// GetDauer(true).
        /// </summary>
        private void cmdMinus_Click(object sender, EventArgs e)
        {
            m_dtAnfang = ((DateTime)dateditFilterBegin.Value).Add(GetDauer(true));
            m_bOnInit = true;
            dateditFilterBegin.Value = m_dtAnfang;
            m_bOnInit = false;
            if (chkFiltern.Checked)
            {
                SetFilter();
            }
        }

        /// <summary>
        /// Opens the insert dialog with a proposed time: one interval after the selected row, or
        /// midnight of m_dtAnfang's day. After OK, the value is added with the dialog's time and
        /// value and the filter window is adapted.
        /// </summary>
        private void cmdEinfuegen_Click(object sender, EventArgs e)
        {
            if (m_regen.Intervallbreite <= 0)
            {
                MessageBox.Show(this, Properties.Resource.IntervallbreiteSetzen);
                return;
            }
            FrmIntervallNeu frm = new FrmIntervallNeu(m_List, m_regen.Intervallbreite);
            if (gridRegen.SelectedRows.Count > 0)
            {
                frm.Zeitpunkt = m_List[gridRegen.SelectedRows[0].Index].Key.AddMinutes(m_regen.Intervallbreite);
            }
            else
            {
                frm.Zeitpunkt = new DateTime(m_dtAnfang.Year, m_dtAnfang.Month, m_dtAnfang.Day, 0, 0, 0);
            }
            frm.ShowDialog(this);
            if (frm.DialogResult == DialogResult.OK)
            {
                m_List.AddNew(frm.Zeitpunkt, frm.Wert);
                AdaptFilter(frm.Zeitpunkt);
            }
            if (gridRegen.Rows.Count > 0)
            this.gridRegen.CurrentCell = this.gridRegen.Rows[this.gridRegen.Rows.GetLastRow(DataGridViewElementStates.None)].Cells[0];
        }

        /// <summary>
        /// Only when filter adapting is checked: keeps a new time visible. A time at or before the
        /// filter start, or at or after its end, moves the start to one interval before that time.
        /// For example, start 10:00, period Tag, new time two days later 12:00, width 5 gives a
        /// start of 11:55.
        /// </summary>
        private void AdaptFilter(DateTime dtZeitpunkt)
        {
            if ( !chkFilteranpassen.Checked )
            {
                return;
            }

            DateTime dtBis = ((DateTime) dateditFilterBegin.Value).Add( GetDauer() );
            // ausserhalb Filter: Filter anpassen
            if ( dtZeitpunkt <= ( (DateTime) dateditFilterBegin.Value ) )
            {
                dateditFilterBegin.Value = dtZeitpunkt.AddMinutes( -1 * m_regen.Intervallbreite );
            }
            else if ( dtZeitpunkt >= dtBis )
            {
                dateditFilterBegin.Value = dtZeitpunkt.AddMinutes( -1 * m_regen.Intervallbreite );
            }

            // Minimum period by width: up to 15 minutes Stund, over 15 up to 120 Tag, over 120
            // Woche. A smaller current period is raised, and the track bar is moved to match.
            NZeitraum zeitraumMin = NZeitraum.Stund;
            if ( m_regen.Intervallbreite > 15 && m_regen.Intervallbreite <= 120 )
            {
                zeitraumMin = NZeitraum.Tag;
            }
            else if ( m_regen.Intervallbreite > 120 )
            {
                zeitraumMin = NZeitraum.Woche;
            }
            if ( zeitraum < zeitraumMin )
            {
                trackBar1.Value = (int) zeitraumMin;
                zeitraum = zeitraumMin;
            }

            // Refreshes the cached start from the date edit, which may have just been moved,
            // before reapplying the filter.
            m_dtAnfang = (DateTime) dateditFilterBegin.Value;
            if ( m_dtAnfang.Second > 0 )
                m_dtAnfang = m_dtAnfang.AddSeconds( m_dtAnfang.Second * -1 );

            if ( chkFiltern.Checked )
                SetFilter();
        }

        private void cmdSet_Click(object sender, EventArgs e)
        {
            // Applies the filter from the date edit unless a rebinding or a plus/minus step is in
            // progress.
            if (!m_bOnInit)
                SetFilter();
        }

        /// <summary>
        /// Every grid data error, whatever its context, shows the same invalid-value message.
        /// </summary>
        private void gridRegen_DataError(object sender, DataGridViewDataErrorEventArgs anError)
        {
            // Datenfehler Regenwert
            if (anError.Context == (DataGridViewDataErrorContexts.Parsing | DataGridViewDataErrorContexts.Commit))
            {
                MessageBox.Show(this, Properties.Resource.RegenWertUngueltig, string.Empty);
            }
            else
            {
                MessageBox.Show(this, Properties.Resource.RegenWertUngueltig, string.Empty);
            }
        }

        /// <summary>
        /// Empty values in the value column get a pink background, alongside their "A" null text.
        /// </summary>
        private void gridRegen_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // show Value-NullValue 'A' in RED
            if (e.ColumnIndex == 1)
            {
                if (e.Value == null)
                {
                    e.CellStyle.BackColor = Color.Pink;
                }
            }
        }

        /// <summary>
        /// A double-click resets the cluster width to 100 and redraws the chart.
        /// </summary>
        private void chrtRegendaten_click(object sender, EventArgs e)
        {
            ChartDataSeriesCollection seriesList = chrtRegendaten.ChartGroups[0].ChartData.SeriesList;
            seriesList[0].Group.Bar.ClusterWidth = 100;
            chrtRegendaten.Refresh();
        }
        #endregion
    }
}
