/*
 * Small modal dialogs of the viewer. Most derive from FrmDialogBasis, whose Feld places one
 * control under the last, grows the window and moves OK and Cancel below. A subclass adds its
 * fields in the constructor and hooks btnOK.Click to check input or write results back. Setting
 * DialogResult to None there keeps the dialog open. The SQL console, the maximum evaluation and
 * the comparison dialogs take the database from ViewerManager.Manager.AktuelleDatenbank and do
 * nothing, or show nothing, when there is none.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Evdania.Viewer.Core.Report;

namespace Evdania.Viewer.Core
{
    /// <summary>Base of the viewer's small dialogs: fields stacked from the top, OK and Cancel at the bottom.</summary>
    public class FrmDialogBasis : Form
    {
        /// <summary>
        /// Top of the next field; it starts at 12 and moves down by each field's height plus 8.
        /// </summary>
        private int m_Y = 12;
        protected readonly Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK };
        protected readonly Button btnAbbrechen = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel };

        public FrmDialogBasis()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            // Only the size of a dialog without fields; every Feld call sets it again.
            ClientSize = new Size(420, 120);
            AcceptButton = btnOK;
            CancelButton = btnAbbrechen;
            Controls.Add(btnOK);
            Controls.Add(btnAbbrechen);
        }

        /// <summary>
        /// With a caption the label takes 120 pixels at x 12 and the control 270 pixels at x 136;
        /// without one the control spans 394 pixels. Example: a first field 22 high at y 12 moves
        /// m_Y to 42, makes the window 86 high and puts the buttons at y 50. Returns the control so
        /// callers can keep it in a field.
        /// </summary>
        protected T Feld<T>(string beschriftung, T control, int hoehe = 22) where T : Control
        {
            if (!string.IsNullOrEmpty(beschriftung))
            {
                Controls.Add(new Label { Text = beschriftung, Location = new Point(12, m_Y + 3), Size = new Size(120, 18) });
                control.Location = new Point(136, m_Y);
                control.Size = new Size(270, hoehe);
            }
            else
            {
                control.Location = new Point(12, m_Y);
                control.Size = new Size(394, hoehe);
            }
            Controls.Add(control);
            m_Y += hoehe + 8;
            ClientSize = new Size(420, m_Y + 44);
            btnOK.Location = new Point(236, m_Y + 8);
            btnAbbrechen.Location = new Point(320, m_Y + 8);
            return control;
        }
    }

    /// <summary>Name and comment of a new group of elements.</summary>
    public class FrmGruppeBezeichnung : FrmDialogBasis
    {
        private readonly TextBox m_Gruppe;
        private readonly TextBox m_Kommentar;

        public FrmGruppeBezeichnung()
        {
            Text = "Neue Gruppe";
            m_Gruppe = Feld("Gruppe:", new TextBox());
            m_Kommentar = Feld("Kommentar:", new TextBox { Multiline = true }, 60);
            // The click handler runs before the dialog closes; a blank or whitespace-only group
            // name keeps it open.
            btnOK.Click += (s, e) => { if (string.IsNullOrWhiteSpace(m_Gruppe.Text)) DialogResult = DialogResult.None; };
        }

        /// <summary>
        /// Trimmed here, so callers get the name without surrounding blanks.
        /// </summary>
        public string Gruppe => m_Gruppe.Text.Trim();
        public string Kommentar => m_Kommentar.Text;
    }

    /// <summary>The names of the groups a comparison creates: new elements and changed elements.</summary>
    public class FrmVergleichsgruppenErzeugen : FrmDialogBasis
    {
        private readonly TextBox m_Neu;
        private readonly TextBox m_Geaendert;

        public FrmVergleichsgruppenErzeugen(string titel)
        {
            Text = titel;
            // Default group names are the title followed by " neu" and " geändert".
            m_Neu = Feld("Neue Elemente:", new TextBox { Text = titel + " neu" });
            m_Geaendert = Feld("Geänderte Elemente:", new TextBox { Text = titel + " geändert" });
        }

        public string GroupNew => m_Neu.Text.Trim();
        public string GroupChanged => m_Geaendert.Text.Trim();
    }

    /// <summary>Asks whether a report with long sections shall really be made.</summary>
    public class FrmReportLangNachfrage : FrmDialogBasis
    {
        private readonly TextBox m_Details;

        public FrmReportLangNachfrage()
        {
            Text = "Bericht erzeugen";
            // A null caption makes the text span the full width.
            Feld(null, new Label { Text = "Das Erzeugen des Berichts kann länger dauern. Fortfahren?" });
            m_Details = Feld(null, new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical }, 90);
            btnOK.Text = "Ja";
            // The buttons return Yes and No, so callers test for DialogResult.Yes rather than OK.
            btnOK.DialogResult = DialogResult.Yes;
            btnAbbrechen.Text = "Nein";
            btnAbbrechen.DialogResult = DialogResult.No;
        }

        public void SetDetailsText(string text)
        {
            m_Details.Text = text;
        }
    }

    /// <summary>Tells that long-term simulation results need the long-term licence.</summary>
    public class FrmLangzeitWerbung : FrmDialogBasis
    {
        public FrmLangzeitWerbung(bool datenbankGeoeffnet)
        {
            Text = "Langzeit";
            Feld(null, new Label
            {
                Text = datenbankGeoeffnet
                    ? "Diese Datenbank enthält Ergebnisse einer Langzeitsimulation. Sie kann nur mit einer Langzeit-Lizenz ausgewertet werden."
                    : "Langzeitsimulationen können nur mit einer Langzeit-Lizenz ausgewertet werden."
            }, 48);
            // Only a notice, so only the OK button is shown.
            btnAbbrechen.Visible = false;
        }
    }

    /// <summary>The company data printed in report headers.</summary>
    public class FrmFirmendaten : FrmDialogBasis
    {
        public FrmFirmendaten(Einstellungen einstellungen)
        {
            Text = "Firmendaten";
            EinstellungenFirmendaten d = einstellungen.Firmendaten;
            // The empty caption of the second office line places that box without a label across
            // the full width.
            TextBox logo = Feld("Logo (Datei):", new TextBox { Text = d.Logo });
            TextBox buero1 = Feld("Büro:", new TextBox { Text = d.Buero1 });
            TextBox buero2 = Feld(string.Empty, new TextBox { Text = d.Buero2 });
            TextBox strasse = Feld("Straße:", new TextBox { Text = d.Strasse });
            TextBox ort = Feld("Ort:", new TextBox { Text = d.Ort });
            TextBox telefon = Feld("Telefon:", new TextBox { Text = d.Telefon });
            TextBox fax = Feld("Fax:", new TextBox { Text = d.Fax });
            TextBox mail = Feld("E-Mail:", new TextBox { Text = d.EMail });
            TextBox web = Feld("Internet:", new TextBox { Text = d.Web });
            // Values reach the settings object and are saved only on OK; Cancel leaves the company
            // data unchanged.
            btnOK.Click += (s, e) =>
            {
                d.Logo = logo.Text; d.Buero1 = buero1.Text; d.Buero2 = buero2.Text; d.Strasse = strasse.Text; d.Ort = ort.Text;
                d.Telefon = telefon.Text; d.Fax = fax.Text; d.EMail = mail.Text; d.Web = web.Text;
                einstellungen.Save();
            };
        }
    }

    /// <summary>Which bars of a bar chart are shown.</summary>
    public class FrmBalkenauswahl : FrmDialogBasis
    {
        public FrmBalkenauswahl(Dictionary<string, UcShowBalken.BalkenElement> werte)
        {
            Text = "Balkenauswahl";
            // Each bar is listed under its key, checked if it is shown now.
            CheckedListBox liste = Feld(null, new CheckedListBox { CheckOnClick = true }, 200);
            foreach (KeyValuePair<string, UcShowBalken.BalkenElement> w in werte) liste.Items.Add(w.Key, w.Value.Anzeigen);
            btnOK.Click += (s, e) =>
            {
                // The items are the dictionary keys, so each one is cast back to a string to find
                // its element. Every element's Anzeigen is overwritten, checked or not.
                for (int i = 0; i < liste.Items.Count; i++) werte[(string)liste.Items[i]].Anzeigen = liste.GetItemChecked(i);
            };
        }
    }

    /// <summary>A query console on the current database; the result is shown as a table.</summary>
    public class FrmSQL : Form
    {
        /// <summary>
        /// Not based on FrmDialogBasis: a resizable window with the query box filling the space
        /// above the run button.
        /// </summary>
        public FrmSQL()
        {
            Text = "SQL";
            Size = new Size(560, 320);
            var sql = new TextBox { Multiline = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Both, Font = new Font(FontFamily.GenericMonospace, 9) };
            var ausfuehren = new Button { Text = "Ausführen", Dock = DockStyle.Bottom };
            ausfuehren.Click += (s, e) =>
            {
                DatenbankManager db = ViewerManager.Manager?.AktuelleDatenbank;
                // Does nothing without a current, open database or with a blank query.
                if (db?.DB == null || !db.DB.IsOpen || string.IsNullOrWhiteSpace(sql.Text)) return;
                try
                {
                    // The reader goes to the database manager to be shown; any error from the
                    // query appears as a message with the window title.
                    db.ShowSqlResult(db.DB.ReadSelect(sql.Text));
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, Text);
                }
            };
            Controls.Add(sql);
            Controls.Add(ausfuehren);
        }
    }

    /// <summary>
    /// The maximum values of the current database: one table per query of the configuration
    /// (/Viewdefinition/Maximalauswertung/SQL).
    /// </summary>
    public class FrmMaximalauswertung : Form
    {
        /// <summary>
        /// Runs the text of every SQL node as a query and gives each result its own tab.
        /// </summary>
        public FrmMaximalauswertung()
        {
            Text = "Maximalauswertung";
            Size = new Size(700, 450);
            var tabs = new TabControl { Dock = DockStyle.Fill };
            Controls.Add(tabs);
            DatenbankManager db = ViewerManager.Manager?.AktuelleDatenbank;
            XmlNodeList abfragen = db?.CurrentMode?.Config?.SelectNodes("/Viewdefinition/Maximalauswertung/SQL");
            // Without a database or a configuration the window opens with no tabs.
            if (db?.DB == null || abfragen == null) return;
            foreach (XmlNode abfrage in abfragen)
            {
                var table = new DataTable();
                try
                {
                    // A query that fails is logged and skipped, so it gets no tab and the
                    // remaining queries still run.
                    table.Load(db.DB.ReadSelect(abfrage.InnerText));
                }
                catch (Exception e)
                {
                    Evdania.IO.Logger.Log.Message(e);
                    continue;
                }
                // The tab caption comes from the DisplayName attribute and falls back to the
                // table's name.
                var page = new TabPage(abfrage.Attributes?["DisplayName"]?.Value ?? table.TableName);
                page.Controls.Add(new DataGridView { Dock = DockStyle.Fill, DataSource = table, ReadOnly = true });
                tabs.TabPages.Add(page);
            }
        }
    }

    /// <summary>Chooses the curves (type and element) a report shows in its diagram sections.</summary>
    public class FrmSelectGraphsForReport : FrmDialogBasis
    {
        public FrmSelectGraphsForReport(Bericht bericht, XmlDocument docConfigFile)
        {
            Text = "Ganglinien für den Bericht";
            CheckedListBox liste = Feld(null, new CheckedListBox { CheckOnClick = true }, 240);
            DirectDatabaseListe(bericht, liste);
            btnOK.Click += (s, e) =>
            {
                bericht.ListeEigeneGanglinien.Clear();
                // The report's own curve list is replaced by exactly the checked entries.
                foreach (TypDiagrammausgabe g in liste.CheckedItems) bericht.ListeEigeneGanglinien.Add(g);
            };
        }

        private static void DirectDatabaseListe(Bericht bericht, CheckedListBox liste)
        {
            DatenbankManager db = ViewerManager.Manager?.AktuelleDatenbank;
            if (db?.DB == null) return;
            foreach (TypDiagrammausgabe g in bericht.GetListVordefinierteGanglinien(db.DB))
            {
                // A predefined curve starts checked if the report already has one with the same
                // name, section name and curve type.
                bool gewaehlt = bericht.ListeEigeneGanglinien.Any(x => x.Name == g.Name && x.Abschnittsname == g.Abschnittsname && x.Ganglinientyp == g.Ganglinientyp);
                liste.Items.Add(g, gewaehlt);
            }
        }
    }

    /// <summary>Chooses the database the current one is compared with and the table; opens the comparison table.</summary>
    public class FrmErgebnisvergleich : FrmDialogBasis
    {
        public FrmErgebnisvergleich()
        {
            Text = "Ergebnisvergleich";
            ComboBox datenbanken = Feld("Vergleich mit:", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Basename" });
            ComboBox tabellen = Feld("Tabelle:", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            ViewerManager manager = ViewerManager.Manager;
            DatenbankManager aktuell = manager?.AktuelleDatenbank;
            foreach (DatenbankManager db in manager?.DatenbankListe ?? new List<DatenbankManager>())
            {
                // The current database is left out, since it is compared with the others.
                if (db != aktuell) datenbanken.Items.Add(db);
            }
            foreach (string t in aktuell?.Uebersicht.Keys.ToList() ?? new List<string>()) tabellen.Items.Add(t);
            btnOK.Click += (s, e) =>
            {
                var vergleich = datenbanken.SelectedItem as DatenbankManager;
                var tabelle = tabellen.SelectedItem as string;
                // Both choices are required; otherwise the dialog stays open.
                if (vergleich == null || tabelle == null) { DialogResult = DialogResult.None; return; }
                // The table's definition from the configuration is looked up by name; it is null
                // if the configuration has none.
                XmlNode node = aktuell.CurrentMode?.Config?.SelectSingleNode(string.Format("/Viewdefinition/Tabelle[@Name=\"{0}\"]", tabelle));
                // The comparison table is opened here, before the dialog closes.
                manager.OpenVergleichstabelle(aktuell.CurrentMode, aktuell, vergleich, tabelle, tabelle, null, null, node, true);
            };
        }
    }

    /// <summary>Chooses the databases whose models are compared with the current one.</summary>
    public class FrmModelvergleich : FrmDialogBasis
    {
        public FrmModelvergleich(ViewerManager manager)
        {
            Text = "Modellvergleich";
            CheckedListBox liste = Feld(null, new CheckedListBox { CheckOnClick = true }, 160);
            liste.DisplayMember = "Basename";
            foreach (DatenbankManager db in manager.DatenbankListe)
            {
                if (db != manager.AktuelleDatenbank) liste.Items.Add(db);
            }
            btnOK.Click += (s, e) =>
            {
                // With nothing checked, the comparison is called with an empty list.
                List<IDatenbankManager> andere = liste.CheckedItems.Cast<IDatenbankManager>().ToList();
                Modelvergleich.Vergleich(manager.AktuelleDatenbank, andere);
            };
        }
    }
}
