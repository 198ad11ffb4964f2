/*
 * A longitudinal section window. It draws the DataSet its launcher provides into a C1Chart once
 * when it is constructed, and again through ShowLaengsschnitt. Each draw clears the old series,
 * sets the axis titles and y range from the launcher, then builds the curves table by table. The
 * launcher must therefore be ready to give its data when the window is created.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using C1.Win.C1Chart;
using Evdania.Viewer.Core;

namespace Evdania.Gui.Controls
{
    /// <summary>
    /// A longitudinal section window: the tables of the launcher drawn over the station (first
    /// numeric column of each table as x, the other numeric columns as curves).
    /// </summary>
    public class UcShowLaengsschnitt : UcBasis
    {
        private readonly IEvdaniaLaengssschnittLauncher m_Launcher;
        private readonly C1Chart m_Chart = new C1Chart { Dock = DockStyle.Fill };

        public UcShowLaengsschnitt(IFrmViewerMain mainForm, IEvdaniaLaengssschnittLauncher launcher, FileInfo datenbank, string programmname)
            : base(mainForm)
        {
            m_Launcher = launcher;
            // Null when no database file is given.
            database = datenbank?.FullName;
            Text = launcher.GetLaengsschnittTitle() + " - " + programmname;
            Size = new System.Drawing.Size(700, 400);
            Controls.Add(m_Chart);
            Zeichnen();
        }

        public IEvdaniaLaengssschnittLauncher GetLauncher()
        {
            return m_Launcher;
        }

        /// <summary>Draws the section again; with reload the launcher reads its data anew.</summary>
        public void ShowLaengsschnitt(bool neuLaden)
        {
            // The flag goes on to the launcher's GetLaengsschnittData.
            Zeichnen(neuLaden);
        }

        private void Zeichnen(bool neuLaden = false)
        {
            ChartDataSeriesCollection serien = m_Chart.ChartGroups[0].ChartData.SeriesList;
            // Series are cleared first so a redraw does not add to the curves already there.
            serien.Clear();
            m_Chart.ChartArea.AxisX.Text = m_Launcher.TextXAchse;
            m_Chart.ChartArea.AxisY.Text = m_Launcher.TextYAchse;
            // The launcher's y range is used only when its maximum is above its minimum; otherwise
            // the axis keeps its bounds.
            if (m_Launcher.YMaxValue > m_Launcher.YMinValue)
            {
                m_Chart.ChartArea.AxisY.Min = m_Launcher.YMinValue;
                m_Chart.ChartArea.AxisY.Max = m_Launcher.YMaxValue;
            }
            DataSet daten = m_Launcher.GetLaengsschnittData(neuLaden);
            // Without data the chart stays empty, with only the axis titles set.
            if (daten == null) return;
            foreach (DataTable table in daten.Tables)
            {
                // x is the first numeric column. Each later numeric column becomes a series
                // against it. Example: columns of type string, double, double, double give x = 1
                // and two series from columns 2 and 3. A table with one numeric column gives no
                // series.
                int x = -1;
                for (int c = 0; c < table.Columns.Count; c++)
                {
                    if (!IsZahl(table.Columns[c].DataType)) continue;
                    if (x < 0) { x = c; continue; }
                    ChartDataSeries s = serien.AddNewSeries();
                    s.Label = table.TableName + " " + table.Columns[c].ColumnName;
                    s.SymbolStyle.Shape = SymbolShapeEnum.None;
                    foreach (DataRow row in table.Rows)
                    {
                        // Cell values go in unconverted, including DBNull.
                        s.X.Add(row[x]);
                        s.Y.Add(row[c]);
                    }
                }
            }
        }

        /// <summary>
        /// Only these six types count as numbers; other numeric types such as byte are skipped.
        /// </summary>
        private static bool IsZahl(Type t) => t == typeof(double) || t == typeof(float) || t == typeof(int) || t == typeof(short) || t == typeof(decimal) || t == typeof(long);
    }
}
