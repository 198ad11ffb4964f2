using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Evdania.Extran.Database;
using Evdania.Viewer.Core;

namespace Evdania.Gui.Controls
{
    public enum Objecttype
    {
        Knoten,
        Kante
    }

    /// <summary>Which value of a colouring condition (@1, @2) is filled in.</summary>
    public enum SpecifiedParameter
    {
        Parameter_1,
        Parameter_2
    }

    /// <summary>
    /// Colouring of the network view by value classes: the class table (colour, from, to, count),
    /// the colouring definitions of the configuration and the colouring of nodes and links.
    /// </summary>
    public static class NetzEinfaerben
    {
        /// <summary>A class table: colour, lower bound (@1), upper bound (@2), number of elements; with the element name first when asked.</summary>
        public static DataTable CreateTable(bool mitName)
        {
            var table = new DataTable("Einfaerbung");
            if (mitName) table.Columns.Add("NAME", typeof(string));
            table.Columns.Add("FARBE", typeof(Color));
            table.Columns.Add("VON", typeof(double));
            table.Columns.Add("BIS", typeof(double));
            table.Columns.Add("ANZAHL", typeof(int));
            return table;
        }

        private static List<XmlNode> Definitionen(string art)
        {
            var list = new List<XmlNode>();
            XmlDocument config = ViewerManager.Manager?.AktuelleDatenbank?.CurrentMode?.Config;
            if (config != null)
            {
                foreach (XmlNode n in config.SelectNodes("/Viewdefinition/Netzansicht/Einfaerben/" + art)) list.Add(n);
            }
            return list;
        }

        /// <summary>The node colourings of the current configuration (each with its condition query).</summary>
        public static List<XmlNode> GetListeKnotendefinition() => Definitionen("Knoten");

        public static List<XmlNode> GetListeKantendefinition() => Definitionen("Kante");

        /// <summary>Gives every node and link of the network view its own colour back.</summary>
        public static void StandardEinfaerbung()
        {
            EinfaerbenAusfuehren(null, null, true);
        }

        /// <summary>Colours the named nodes and links of the network view; with reset the others get their own colour back.</summary>
        public static void EinfaerbenAusfuehren(Dictionary<string, Color> knoten, Dictionary<string, Color> kanten, bool zuruecksetzen)
        {
            DatenbankManager db = ViewerManager.Manager?.AktuelleDatenbank;
            if (db == null) return;
            if (zuruecksetzen)
            {
                db.DictKnotenFarbe.Clear();
                db.DictKantenFarbe.Clear();
            }
            foreach (KeyValuePair<string, Color> k in knoten ?? new Dictionary<string, Color>()) db.DictKnotenFarbe[k.Key] = k.Value;
            foreach (KeyValuePair<string, Color> k in kanten ?? new Dictionary<string, Color>()) db.DictKantenFarbe[k.Key] = k.Value;
            db.AktualisiereNetzdarstellung(true, true, true);
        }
    }

    /// <summary>
    /// The colour classes saved in a database, per mode, element kind and colouring
    /// (table EINFAERBUNG, created when missing).
    /// </summary>
    public class EinfaerbungAbfrage
    {
        private const string Tabelle = "EINFAERBUNG";
        protected readonly DirectDatabase m_Database;

        public EinfaerbungAbfrage(DirectDatabase database)
        {
            m_Database = database;
        }

        private void EnsureTable()
        {
            if (!m_Database.TableExists(Tabelle))
            {
                m_Database.ExecuteDirectNonQuery("CREATE TABLE " + Tabelle + " (MODUS VARCHAR(40), OBJEKTTYP INTEGER, INTERNERNAME VARCHAR(200), PARAMETER INTEGER, FARBE INTEGER, VON DOUBLE PRECISION, BIS DOUBLE PRECISION)");
                m_Database.Commit();
            }
        }

        private System.Data.Common.DbCommand Command(string sql, string modus, Objecttype typ, string name)
        {
            System.Data.Common.DbCommand cmd = m_Database.NewCommand(sql);
            foreach (var p in new object[] { modus, (int)typ, name })
            {
                System.Data.Common.DbParameter par = cmd.CreateParameter();
                par.Value = p;
                cmd.Parameters.Add(par);
            }
            return cmd;
        }

        /// <summary>Fills the class table with the classes saved for the colouring.</summary>
        public void ReadEinfaerbeBedingungen(string modus, Objecttype typ, string internername, SpecifiedParameter parameter, DataTable table)
        {
            table.Clear();
            if (m_Database == null || !m_Database.IsOpen) return;
            EnsureTable();
            using (System.Data.Common.DbCommand cmd = Command("SELECT FARBE, VON, BIS FROM " + Tabelle + " WHERE MODUS = ? AND OBJEKTTYP = ? AND INTERNERNAME = ? ORDER BY VON", modus, typ, internername))
            using (System.Data.Common.DbDataReader r = cmd.ExecuteReader())
            {
                while (r.Read())
                {
                    DataRow row = table.NewRow();
                    row["FARBE"] = Color.FromArgb(r.GetInt32(0));
                    row["VON"] = r.IsDBNull(1) ? (object)DBNull.Value : r.GetDouble(1);
                    row["BIS"] = r.IsDBNull(2) ? (object)DBNull.Value : r.GetDouble(2);
                    table.Rows.Add(row);
                }
            }
        }

        /// <summary>Replaces the saved classes of the colouring by those of the table.</summary>
        public void UpdateEinfaerbung(string modus, Objecttype typ, string internername, SpecifiedParameter parameter, DataTable table)
        {
            if (m_Database == null || !m_Database.IsOpen) return;
            EnsureTable();
            using (System.Data.Common.DbCommand del = Command("DELETE FROM " + Tabelle + " WHERE MODUS = ? AND OBJEKTTYP = ? AND INTERNERNAME = ?", modus, typ, internername))
            {
                del.ExecuteNonQuery();
            }
            foreach (DataRow row in table.Rows)
            {
                if (row.RowState == DataRowState.Deleted || row["FARBE"] is DBNull) continue;
                using (System.Data.Common.DbCommand ins = Command("INSERT INTO " + Tabelle + " (MODUS, OBJEKTTYP, INTERNERNAME, PARAMETER, FARBE, VON, BIS) VALUES (?, ?, ?, ?, ?, ?, ?)", modus, typ, internername))
                {
                    foreach (object v in new object[] { (int)parameter, ((Color)row["FARBE"]).ToArgb(), row["VON"], row["BIS"] })
                    {
                        System.Data.Common.DbParameter par = ins.CreateParameter();
                        par.Value = v;
                        ins.Parameters.Add(par);
                    }
                    ins.ExecuteNonQuery();
                }
            }
            m_Database.Commit();
        }
    }

    /// <summary>
    /// Fills a class table: counts the elements of each class with the colouring's condition query
    /// (@1 lower, @2 upper bound) and creates equal classes between two values.
    /// </summary>
    public class EinfaerbenAssistentManager
    {
        private readonly TextBox m_Statistik;
        private readonly DataTable m_Table;
        private readonly XmlNode m_Definition;

        public EinfaerbenAssistentManager(TextBox statistik, DataTable table, XmlNode definition)
        {
            m_Statistik = statistik;
            m_Table = table;
            m_Definition = definition;
        }

        public void ShowStatistik()
        {
            DirectDatabase db = ViewerManager.Manager?.AktuelleDatenbank?.DB;
            string sql = m_Definition?.FirstChild?.InnerText;
            var text = new System.Text.StringBuilder();
            int summe = 0;
            foreach (DataRow row in m_Table.Rows)
            {
                if (row.RowState == DataRowState.Deleted) continue;
                int anzahl = 0;
                if (db != null && db.IsOpen && !string.IsNullOrEmpty(sql))
                {
                    string abfrage = sql.Replace("@1", Zahl(row["VON"])).Replace("@2", Zahl(row["BIS"]));
                    using (System.Data.Common.DbDataReader r = db.ReadSelect(abfrage))
                    {
                        while (r.Read()) anzahl++;
                    }
                }
                row["ANZAHL"] = anzahl;
                summe += anzahl;
                text.AppendLine(string.Format("{0} - {1}: {2}", row["VON"], row["BIS"], anzahl));
            }
            text.AppendLine(string.Format("= {0}", summe));
            m_Statistik.Text = text.ToString();
        }

        private static string Zahl(object value)
        {
            return value is DBNull ? "NULL" : Convert.ToDouble(value).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>Asks for the range and number of classes and fills the table with equal classes coloured blue to red.</summary>
        public void ShowDialog(bool mitStatistik)
        {
            using (var form = new Form { Text = "Klassen", FormBorderStyle = FormBorderStyle.FixedDialog, ClientSize = new Size(260, 130), StartPosition = FormStartPosition.CenterParent })
            {
                var von = new NumericUpDown { Location = new Point(100, 10), Minimum = -100000, Maximum = 100000, DecimalPlaces = 2 };
                var bis = new NumericUpDown { Location = new Point(100, 38), Minimum = -100000, Maximum = 100000, DecimalPlaces = 2, Value = 10 };
                var klassen = new NumericUpDown { Location = new Point(100, 66), Minimum = 1, Maximum = 20, Value = 5 };
                form.Controls.AddRange(new Control[] { new Label { Text = "Von", Location = new Point(10, 12) }, von, new Label { Text = "Bis", Location = new Point(10, 40) }, bis,
                    new Label { Text = "Klassen", Location = new Point(10, 68) }, klassen,
                    new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(100, 96) } });
                if (form.ShowDialog() != DialogResult.OK || bis.Value <= von.Value) return;
                m_Table.Clear();
                int n = (int)klassen.Value;
                double schritt = (double)(bis.Value - von.Value) / n;
                for (int i = 0; i < n; i++)
                {
                    int rot = n == 1 ? 255 : 255 * i / (n - 1);
                    m_Table.Rows.Add(Color.FromArgb(rot, 0, 255 - rot), (double)von.Value + i * schritt, (double)von.Value + (i + 1) * schritt, 0);
                }
            }
            if (mitStatistik) ShowStatistik();
        }
    }

    /// <summary>A colour editor for grid cells: a button showing the colour that opens the colour dialog.</summary>
    public class ColorPicker : Button
    {
        private bool m_Topmost;

        public Color Value
        {
            get { return BackColor; }
            set { BackColor = value; }
        }

        /// <summary>The colour dialog opens above all windows.</summary>
        public void SetTopmost()
        {
            m_Topmost = true;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            using (var dlg = new ColorDialog { Color = Value })
            {
                IWin32Window owner = m_Topmost ? FindForm() : null;
                if (dlg.ShowDialog(owner) == DialogResult.OK) Value = dlg.Color;
            }
        }
    }
}
