/*
 * Helpers for the viewer's curve windows and comparison tables. DiagramScale records the axis
 * bounds a chart was opened with. FrmSkalierungDiagramm lets the user edit the current bounds in
 * four text fields. It writes them to the chart's axes on OK and can refill the fields from the
 * recorded DiagramScale. TableVergleichWrapper bundles the state of a comparison table, and
 * TypFilterElementtyp is one entry of a type filter list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Chart;

namespace Evdania.Viewer.Core
{
    /// <summary>The scale a curve window was opened with, so a changed scale can be reset.</summary>
    public class DiagramScale
    {
        public DiagramScale(bool xIstZahl, object xMin, object xMax, double? yMin, double? yMax, Axis axisX, Axis axisY)
        {
            XIstZahl = xIstZahl;
            XMin = xMin == null ? axisX.Min : ChartDataArray.ToDouble(xMin);
            XMax = xMax == null ? axisX.Max : ChartDataArray.ToDouble(xMax);
            YMin = yMin ?? axisY.Min;
            YMax = yMax ?? axisY.Max;
        }

        public bool XIstZahl { get; }
        public double XMin { get; }
        public double XMax { get; }
        public double YMin { get; }
        public double YMax { get; }
    }

    /// <summary>Dialog that sets the bounds of the axes of a curve window, or resets them to the opening scale.</summary>
    public class FrmSkalierungDiagramm : Form
    {
        private readonly C1Chart m_Chart;
        /// <summary>
        /// Fixed order x min, x max, y min, y max; this index is shared by the labels, the start
        /// values, Anwenden and Zuruecksetzen.
        /// </summary>
        private readonly TextBox[] m_Felder = new TextBox[4];

        public FrmSkalierungDiagramm(C1Chart chart)
        {
            m_Chart = chart;
            Text = "Skalierung";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(260, 170);
            string[] namen = { "x min", "x max", "y min", "y max" };
            double[] werte = { chart.ChartArea.AxisX.Min, chart.ChartArea.AxisX.Max, chart.ChartArea.AxisY.Min, chart.ChartArea.AxisY.Max };
            for (int i = 0; i < 4; i++)
            {
                // Rows are 28 pixels apart and each label sits 2 pixels below its box; for i = 2
                // the label is at y 68 and the box at y 66.
                Controls.Add(new Label { Text = namen[i], Location = new Point(10, 12 + i * 28), AutoSize = true });
                m_Felder[i] = new TextBox { Location = new Point(80, 10 + i * 28), Width = 160, Text = werte[i].ToString() };
                Controls.Add(m_Felder[i]);
            }
            // OK carries DialogResult.OK, so the dialog closes after its click handler; the reset
            // button has no result and leaves the dialog open.
            var ok = new Button { Text = "OK", Location = new Point(10, 130), DialogResult = DialogResult.OK };
            var reset = new Button { Text = "Zurücksetzen", Location = new Point(90, 130), Width = 90 };
            ok.Click += (s, e) => Anwenden();
            reset.Click += (s, e) => Zuruecksetzen();
            Controls.Add(ok);
            Controls.Add(reset);
            AcceptButton = ok;
        }

        /// <summary>The scale the window was opened with.</summary>
        public DiagramScale Skalierung { get; set; }

        /// <summary>
        /// Writes the axes only if all four fields parse; one bad field leaves every axis
        /// unchanged. OK's DialogResult still closes the dialog. Parsing uses the current culture,
        /// as does the ToString that filled the fields.
        /// </summary>
        private void Anwenden()
        {
            double[] w = new double[4];
            for (int i = 0; i < 4; i++)
            {
                if (!double.TryParse(m_Felder[i].Text, out w[i])) return;
            }
            m_Chart.ChartArea.AxisX.Min = w[0];
            m_Chart.ChartArea.AxisX.Max = w[1];
            m_Chart.ChartArea.AxisY.Min = w[2];
            m_Chart.ChartArea.AxisY.Max = w[3];
        }

        /// <summary>
        /// Only refills the text fields; the chart's axes change when OK applies them. Without a
        /// Skalierung it does nothing.
        /// </summary>
        private void Zuruecksetzen()
        {
            if (Skalierung == null) return;
            m_Felder[0].Text = Skalierung.XMin.ToString();
            m_Felder[1].Text = Skalierung.XMax.ToString();
            m_Felder[2].Text = Skalierung.YMin.ToString();
            m_Felder[3].Text = Skalierung.YMax.ToString();
        }
    }

    /// <summary>The settings of a comparison table: the other database, display mode, filter and column layout.</summary>
    public class TableVergleichWrapper
    {
        public TableVergleichWrapper(DatenbankManager dbVergleich, ReportDiffAnzeigeModus modus, string gridFilter, bool doFilter,
            Dictionary<string, bool> colsVisibility, Dictionary<string, int> colsIndex, string anzeigeModus)
        {
            this.dbVergleich = dbVergleich;
            // A missing mode means everything is shown (EReportDiffAnzeigeModus.Alles).
            this.eDiffAnzeigeModus = modus == null ? EReportDiffAnzeigeModus.Alles : modus.EnumReportDiffAnzeigeModus;
            this.gridFilter = gridFilter;
            this.doFilter = doFilter;
            this.colsVisibility = colsVisibility;
            this.colsIndex = colsIndex;
            this.anzeigeModus = anzeigeModus;
        }

        public DatenbankManager dbVergleich;
        public EReportDiffAnzeigeModus eDiffAnzeigeModus;
        public string gridFilter;
        public bool doFilter;
        /// <summary>
        /// Holds the dictionaries passed in, not copies, so changes made by the caller show up
        /// here.
        /// </summary>
        public Dictionary<string, bool> colsVisibility;
        public Dictionary<string, int> colsIndex;
        public string anzeigeModus;
    }

    /// <summary>A filter of the curve dialog: elements of a type table matched by a column.</summary>
    public class TypFilterElementtyp
    {
        public string DisplayName { get; set; }
        public string Elementtyptabelle { get; set; }
        public string MatchColumn { get; set; }

        /// <summary>
        /// List and combo controls show the display name.
        /// </summary>
        public override string ToString() => DisplayName;
    }
}
