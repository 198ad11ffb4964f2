/*
 * Lists the report definitions from the current database's view configuration, loads the selected
 * one by merging its config file with its include files and deserializing the result into a
 * Bericht, and opens a report window for it. The constructor fills the report list, and selecting
 * the first entry runs the selection handler, so _bericht is already set when the Load handler and
 * the option setter read it. The user picks sections, page and date options, a group filter and,
 * optionally, a comparison database; btnShow_Click copies these onto _bericht. Two expand buttons
 * toggle extra panels, and the form height is rebuilt from heights recorded at Load plus fixed
 * deltas. The own-curve choice is read from the database's report settings and written back to
 * them on closing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Evdania.Gui.Controls;
using Evdania.Viewer.Core.Report;

namespace Evdania.Viewer.Core
{
    public partial class FrmReportManager : FrmStandardFensterBasis
    {
        /// <summary>
        /// Limit for the summed record counts of the checked sections in btnShow_Click; above it
        /// the long-duration confirmation may be shown. A separate per-table limit of 500 decides
        /// which sections are named in that dialog.
        /// </summary>
        private const int SchwellwertAnzDaten = 1000;

        /// <summary>
        /// Report currently loaded from the selected list entry; it is replaced on every selection
        /// change, and btnShow_Click hands this same instance to the report window.
        /// </summary>
        private Bericht _bericht;
        /// <summary>
        /// Expanded state of the further-options panel and the comparison panel; each button click
        /// flips one flag, and the height getters read both.
        /// </summary>
        private bool _isWeitereOptOn, _isVergleichsberOn;
        /// <summary>
        /// Config document of the selected report, with its include files appended, as left by
        /// lstBerichte_SelectedIndexChanged; it is passed to HatSelektierbareGanglinien and
        /// ShowGanglinienForReport.
        /// </summary>
        private XmlDocument _docConfigFile;

        /// <summary>
        /// Pixels added to the comparison group box, and to the offset of gbOptionen, while the
        /// comparison panel is open.
        /// </summary>
        private static int _deltaHeightGBoxVerglBericht = 40;
        /// <summary>
        /// Pixels added to gbWeiterOpt, gbOptionen and the form while further options are open.
        /// </summary>
        private static int _deltaHeightWeitereOpts = 118;

        /// <summary>
        /// Report settings shared through the current database; the own-curve flag and list are
        /// copied into each loaded report and copied back in FrmReportManager_FormClosing.
        /// </summary>
        private readonly ReportEinstellung _reportEinst;
        /// <summary>
        /// Maps each display name in lstBerichte to its Bericht node in the view configuration; the
        /// selection handler looks the node up by the item text.
        /// </summary>
        private readonly Dictionary<string, System.Xml.XmlNode> _dictBerichtDisplayname;

        /// <summary>
        /// These five values are captured once in the Load handler, before any panel is expanded;
        /// the toggle handlers add the static deltas to them rather than to the current sizes, so
        /// repeated toggling never accumulates height.
        /// </summary>
        private int _heightFrmCollapsed;                 // (+ _deltaHeightGBoxVerglBericht + _deltaHeightWeitereOpts) wenn Vergleichsber bzw weitere Opts geöffnet sind
        private int _heightGBoxVerglBerichtCollapsed;    // + _deltaHeightGBoxVerglBericht, wenn offen
        private int _heightGBoxWeitereOptsCollapsed;     // + _deltaHeightWeitereOpts, wenn offen
        private int _locationYGBoxWeitereOpts;           // + deltaHeightGBoxVerglBericht, wenn offen
        private int _heightGBoxOptionenCollapsed;        // + deltaHeightWeitereOpts, wenn offen



        #region Methoden

        /// <summary>
        /// Throws InvalidOperationException when no report is visible or the first one cannot be
        /// loaded, so code that creates this dialog must allow construction to fail.
        /// </summary>
        public FrmReportManager()
        {
            InitializeComponent();

            if ((ViewerManager.Manager != null) && (ViewerManager.Manager.Icon != null))
            {
                Icon = ViewerManager.Manager.Icon;
            }

            _dictBerichtDisplayname = new Dictionary<string, XmlNode>();
            lstBerichte.Items.Clear();
            // Each Bericht node of the current mode's configuration is listed unless its
            // InvisibleKlasse attribute is non-empty and the mode reports that class as invisible.
            foreach (XmlNode nodeBericht in ViewerManager.Manager.AktuelleDatenbank.CurrentMode.Config.SelectNodes("/Viewdefinition/Bericht"))
            {
                XmlNode invisibleKlasse = nodeBericht.SelectSingleNode("@InvisibleKlasse");
                if ((invisibleKlasse == null)||
                    (String.IsNullOrEmpty(invisibleKlasse.Value))||
                    (!ViewerManager.Manager.AktuelleDatenbank.CurrentMode.IsInVisible(invisibleKlasse.Value)))
                {
                    // The name comes from the DisplayName attribute; failing that, it comes from
                    // the Bezeichnung attribute of the root Bericht element in the referenced
                    // ConfigFile, and it stays empty when that file cannot be opened or has no
                    // root Bericht.
                    string displayName = String.Empty;
                    XmlNode displNodeName = nodeBericht.SelectSingleNode("@DisplayName");
                    if (displNodeName != null)
                    {
                        displayName = displNodeName.Value;
                    }
                    else
                    {
                        // Only the name is read from this document here; the full merge with
                        // include files happens when the entry is selected.
                        _docConfigFile = DatenbankManager.OpenXML(nodeBericht.SelectSingleNode("@ConfigFile").Value, false);
                        if (_docConfigFile != null)
                        {
                            XmlNode nodeBerichtInBerichtsDef;

                            XmlNode nodeBerichtInInclude = _docConfigFile.SelectSingleNode("/Bericht");
                            if (nodeBerichtInInclude != null)
                            {
                                nodeBerichtInBerichtsDef = nodeBerichtInInclude.SelectSingleNode("@Bezeichnung");
                                displayName = nodeBerichtInBerichtsDef.Value;
                            }
                        }
                    }

                    // Dictionary.Add throws ArgumentException on a second report with the same
                    // display name, so display names must be unique across the visible
                    // definitions.
                    _dictBerichtDisplayname.Add(displayName, nodeBericht);
                    lstBerichte.Items.Add(displayName);
                }
            }

            // Must be assigned before the first entry is selected below, because the selection
            // handler reads the own-curve settings from this object.
            _reportEinst = ViewerManager.Manager.AktuelleDatenbank.Reporteinstellungen;

            if (lstBerichte.Items.Count > 0)
            {
                lstBerichte.SelectedIndex = 0;
                // If the first report could not be loaded, the handler has already shown the
                // reason, and the dialog cannot be used.
                if (_bericht == null)
                {
                    throw new InvalidOperationException(Properties.Resources.KeineBerichte);
                }
            }
            else
            {
                throw new InvalidOperationException(Properties.Resources.KeineBerichte);
            }

            // SetBerichtsEinstellungenToFrm copies the flags of the first loaded report into the
            // check boxes once more.
            txtDatum.Value = DateTime.Now;
            SetBerichtsEinstellungenToFrm();

            // Themenliste: Disable the horizontal scroll bar
            colForVerticalScrollbar.Width = lstThemen.Width;

            _isWeitereOptOn     = false;
            _isVergleichsberOn  = false;

            // Set after SetBerichtsEinstellungenToFrm, so for the first report this overrides its
            // MitSeitenanzahl in the form; later selections set the radio buttons from the report
            // again.
            rbSeiteMAnzahl.Checked = true;

            // Gruppenliste lesen
            List<string> liste = ViewerManager.Manager.AktuelleDatenbank.DB.Gruppen.GetList();
            // Index 0 is the all-groups entry; btnShow_Click applies a group filter only for an
            // index above 0.
            this.cbGruppen.Items.Add(String.Format("({0})", Properties.Resources.Alle));
            this.cbGruppen.SelectedIndex = 0;
            // With no groups in the database, the group label and combo stay disabled, and the
            // filter remains empty.
            if (liste.Count == 0)
            {
                this.lblGruppen.Enabled = false;
                this.cbGruppen.Enabled = false;
            }
            else
            {
                this.cbGruppen.Items.AddRange(liste.ToArray());
            }
        }

        /// <summary>
        /// Runs after the constructor, so _bericht and _docConfigFile belong to the first report.
        /// </summary>
        private void FrmReportManager_Load(object sender, EventArgs e)
        {
            this.Text += " - " + ViewerManager.Manager.AktuelleDatenbank.Basename;

            bool istVordefinierteGLDefVorhanden = (_bericht.GetListVordefinierteGanglinien(ViewerManager.Manager.AktuelleDatenbank.DB).Count > 0);
            // The curve-definition button is enabled when the merged config has selectable curves,
            // and otherwise only when the database holds predefined curve definitions.
            btnGLsDefinieren.Enabled = (_bericht.HatSelektierbareGanglinien(_docConfigFile)) ? true : istVordefinierteGLDefVorhanden;


            // The designer layout is taken as the collapsed state; both panels start closed, so
            // these values are the baselines for all later resizing.
            _heightFrmCollapsed             = Height;
            _heightGBoxVerglBerichtCollapsed= gboxVergleich.Height;
            _heightGBoxWeitereOptsCollapsed = gbWeiterOpt.Height;
            _heightGBoxOptionenCollapsed    = gbOptionen.Height;

            // Stores the Y position of gbOptionen, which the comparison toggle moves down by
            // _deltaHeightGBoxVerglBericht.
            _locationYGBoxWeitereOpts       = gbOptionen.Location.Y;

            bool datenbanklisteEnabled = false;

            // A comparison needs another open database with a different file name and the same
            // program name. The loop stops at the first match, so the counter ends at 0 or 1; for
            // example, the current database plus one other of the same program gives 1 and enables
            // the group.
            if (ViewerManager.Manager.DatenbankListe.Count > 1)
            {
                int anzVergleichsDBForCurDB = 0;
                foreach (DatenbankManager dbMana in ViewerManager.Manager.DatenbankListe)
                {
                    if ((!dbMana.Dateiname.Equals(ViewerManager.Manager.AktuelleDatenbank.Dateiname)) && (dbMana.CurrentMode.Programmname.Equals(ViewerManager.Manager.AktuelleDatenbank.CurrentMode.Programmname)))
                    {
                        anzVergleichsDBForCurDB++;
                    }
                    if (anzVergleichsDBForCurDB > 0)
                    {
                        break;
                    }
                }

                datenbanklisteEnabled = anzVergleichsDBForCurDB >= 1;
            }
            gboxVergleich.Enabled = datenbanklisteEnabled;

            // Anzeigemodus-Combobox für Vergleichsberichte befüllen
            if (datenbanklisteEnabled)
            {
                cboxVerglArt.Items.Clear();
                string[] names  = Enum.GetNames(typeof(EReportDiffAnzeigeModus));

                // Walks the names in reverse of the order Enum.GetNames returns them, so the name
                // returned last becomes the first item and the preselected mode.
                for (int i = names.Length - 1; i >= 0; i--)
                {
                    EReportDiffAnzeigeModus attr = (EReportDiffAnzeigeModus)Enum.Parse(typeof(EReportDiffAnzeigeModus), names[i]);
                    ReportDiffAnzeigeModus anzeigeModus = new ReportDiffAnzeigeModus(attr);
                    cboxVerglArt.Items.Add(anzeigeModus);
                }
                if (cboxVerglArt.Items.Count > 0)
                {
                    cboxVerglArt.SelectedIndex = 0;
                }
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void chkDatum_CheckedChanged(object sender, EventArgs e)
        {
            txtDatum.Enabled = chkDatum.Checked;
        }

        private void chkSeitenzahl_CheckedChanged(object sender, EventArgs e)
        {
            txtSeite.Enabled = chkSeitenzahl.Checked;
            lbSeite.Enabled = chkSeitenzahl.Checked;
            rbSeite.Enabled = chkSeitenzahl.Checked;
            rbSeiteMAnzahl.Enabled = chkSeitenzahl.Checked;
        }

        /// <summary>
        /// Does nothing when no report is loaded; otherwise it updates each section, may ask for
        /// confirmation, copies the options and opens a non-modal report window.
        /// </summary>
        private void btnShow_Click(object sender, EventArgs e)
        {
            if (this._bericht != null)
            {
                this.Cursor = Cursors.WaitCursor;
                int anzDaten = 0;
                List<string> listLangeAbschnitte = new List<string>();

                // Only sections listed in lstThemen are updated; sections left out by their show
                // condition keep the Anzeigen value they were deserialized with.
                foreach (ListViewItem itemThemenliste in lstThemen.Items)
                {
                    BerichtAbschnitt abschnittTheme = _bericht.GetAbschnitt(itemThemenliste.Text);
                    if (abschnittTheme != null)
                        abschnittTheme.Anzeigen = itemThemenliste.Checked;
                    else
                        abschnittTheme.Anzeigen = false;
                    // Counts come from the cached table overview of the database. Example: two
                    // checked sections with 400 and 700 records give 1100, which exceeds 1000 and
                    // triggers the prompt, and only the 700-record section is named as long.
                    if ((abschnittTheme.Anzeigen)&&
                        (abschnittTheme.RelevanteTabelle != null) &&
                        (ViewerManager.Manager.AktuelleDatenbank.Uebersicht.ContainsKey(abschnittTheme.RelevanteTabelle)))
                    {
                        int anzDatenInTabelle = ViewerManager.Manager.AktuelleDatenbank.Uebersicht[abschnittTheme.RelevanteTabelle].Anzahl;
                        anzDaten += anzDatenInTabelle;

                        if (anzDatenInTabelle > 500)
                        {
                            listLangeAbschnitte.Add(abschnittTheme.Bezeichnung);
                        }
                    }
                }

                // nachfrage wegen erwartete lange Dauer
                if (anzDaten > SchwellwertAnzDaten)
                {
                    // The prompt can be switched off: the settings entry whose title equals the
                    // dialog's window text is looked up, and if it exists with Anzeigen false,
                    // generation continues without asking.
                    bool frdNachfrage = true;
                    FrmReportLangNachfrage dlg = new FrmReportLangNachfrage();
                    EinstellungenAbschaltbarerDialog einstLangNachfr = null;
                    einstLangNachfr = ViewerManager.Settings.AbschaltbarerDialog.Find(delegate(EinstellungenAbschaltbarerDialog f)
                            {
                                return (f.Title == dlg.Text);
                            });
                    if (einstLangNachfr != null)
                    {
                        if (!einstLangNachfr.Anzeigen)
                            frdNachfrage = false;
                    }

                    if (frdNachfrage)
                    {
                        // The details text is a singular or plural heading plus one line per long
                        // section; it stays empty when the total exceeds the limit but no single
                        // table has over 500 records, for example three sections of 400 records
                        // each.
                        string langeAbschnitte = String.Empty;
                        if (listLangeAbschnitte.Count == 1)
                        {
                            langeAbschnitte = Properties.Resources.Bericht_GenerierungLangerAbschnitt;
                        }
                        else if (listLangeAbschnitte.Count > 1)
                        {
                            langeAbschnitte = Properties.Resources.Bericht_GenerierungLangeAbschnitte;
                        }

                        foreach (string bezeichnung in listLangeAbschnitte)
                        {
                            langeAbschnitte += String.Format("\r\n {0}", bezeichnung);
                        }

                        dlg.SetDetailsText(langeAbschnitte);

                        // Any answer other than Yes returns to the dialog without building a
                        // report.
                        if (dlg.ShowDialog() != DialogResult.Yes)
                        {
                            this.Cursor = Cursors.Default;
                            return;    // zurueck zur Parametereingabe-Maske
                        }
                    }
                }

                // bericht erzeugen

                _bericht.MitBerichtskopf = chkBerichtskopf.Checked;
                // The options are copied onto the report on every click, so each report window
                // gets the state of the controls at the moment it was opened.
                _bericht.MitDatum = chkDatum.Checked;
                _bericht.MitSeitenzahl = chkSeitenzahl.Checked;
                _bericht.MitSeitenanzahl = rbSeiteMAnzahl.Checked;
                _bericht.Inhaltsverzeichnis = chkInhaltsverzeichnis.Checked;
                _bericht.Deckblatt = chkDeckblatt.Checked;
                _bericht.GemeinsameSkalierung = chkGanglinienSkalierung.Checked;
                _bericht.LeereAbschnitteDrucken = chkLeereAbschnitte.Checked;
                _bericht.GruppenFilter = String.Empty;
                
                // The text of the selected group is the filter; when the combo is disabled or the
                // all-groups entry is selected, the filter is empty.
                if (this.cbGruppen.Enabled && (this.cbGruppen.SelectedIndex > 0))
                    _bericht.GruppenFilter = this.cbGruppen.SelectedItem.ToString();
                else
                    _bericht.GruppenFilter = String.Empty;

                FrmShowReport frmReport = null;

                // A comparison report is built only when the checkbox is checked and a database
                // object is selected; a missing display mode falls back to Alles. The start page
                // number from txtSeite is cast to int.
                if (cbVergleich.Checked && (cbDatenbankliste.SelectedItem is DatenbankManager))
                {
                    DatenbankManager dbManaVergl = (DatenbankManager)cbDatenbankliste.SelectedItem;
                    ReportDiffAnzeigeModus diffAnzeigeModus = cboxVerglArt.SelectedItem as ReportDiffAnzeigeModus;
                    if (diffAnzeigeModus == null)
                        diffAnzeigeModus = new ReportDiffAnzeigeModus(EReportDiffAnzeigeModus.Alles);
                    frmReport = new FrmShowReport(dbManaVergl, diffAnzeigeModus, _bericht, txtDatum.Value, (int)txtSeite.Value);
                }
                else
                {
                    frmReport = new FrmShowReport(_bericht, txtDatum.Value, (int)txtSeite.Value);
                }

                // Shown non-modally, so the manager stays open and can produce further reports.
                frmReport.Show();
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Loads the selected definition: it opens its config file, appends the include files,
        /// deserializes the result into a Bericht, applies the title and own-curve settings, and
        /// then refills the section list and option check boxes. When the file is missing or
        /// loading throws, it shows a message and closes the dialog.
        /// </summary>
        private void lstBerichte_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selItem = lstBerichte.SelectedItem;
            // Themenliste leeren
            lstThemen.Items.Clear();
            if (selItem != null)
            {
                XmlNode nodeBerichtsDefinition = null;
                if (_dictBerichtDisplayname.TryGetValue(selItem.ToString(), out nodeBerichtsDefinition))
                {
                    string configFile = nodeBerichtsDefinition.SelectSingleNode("@ConfigFile").Value;
                    try
                    {
                        _docConfigFile = DatenbankManager.OpenXML(configFile, false);

                        if (_docConfigFile != null)
                        {
                            XmlNode nodeBericht = _docConfigFile.SelectSingleNode("/Bericht");

                            // Each Include element's text names a file; the children of that
                            // file's document element are imported into the config document and
                            // appended under /Bericht, so the serializer reads them as if they
                            // were written in the main file.
                            foreach (XmlNode nodeInclude in _docConfigFile.SelectNodes("/Bericht/Include"))
                            {
                                // Datei aus Sub-Dir; schema, root tag ist "Include"
                                XmlDocument docInclude = DatenbankManager.OpenXML(nodeInclude.InnerText, true);  // "true" processed Fehler342939, vorher: nicht

                                foreach (XmlNode i in docInclude.DocumentElement.ChildNodes)
                                {
                                    XmlNode importedInclude = _docConfigFile.ImportNode(i, true);
                                    nodeBericht.AppendChild(importedInclude);
                                }
                            }

                            // The merged document is written out as a string and read back,
                            // because XmlSerializer needs a reader. With XmlResolver null, no
                            // external DTDs or entities are fetched while reading.
                            StringReader stringReaderConfigFile = new StringReader(_docConfigFile.OuterXml);
                            XmlTextReader xmlTextReaderConfigFile = new XmlTextReader(stringReaderConfigFile);
                            xmlTextReaderConfigFile.XmlResolver = null;
                            XmlSerializer serVLConfigFile = new XmlSerializer(typeof(Bericht));

                            _bericht = (Bericht)serVLConfigFile.Deserialize(xmlTextReaderConfigFile);

                            // A Title attribute on the view-config node takes priority; otherwise
                            // the list's display name replaces the report's own Bezeichnung when
                            // the two differ.
                            XmlNode eTitle = nodeBerichtsDefinition.SelectSingleNode("@Title");
                            if (eTitle != null)
                            {
                                _bericht.Bezeichnung = eTitle.Value;
                            }
                            else if (!selItem.ToString().Equals(_bericht.Bezeichnung))
                            {
                                _bericht.Bezeichnung = selItem.ToString();
                            }
                        }
                        else
                        {
                            // Datei existiert nicht..
                            MessageBox.Show(String.Format(Properties.Resources.BerichtConfigFehlt, configFile, selItem.ToString()));
                            // When this runs from the constructor's first selection, _bericht
                            // stays null, and the constructor then throws.
                            this.Close();
                            return;
                        }
                    }
                    catch (Exception exc)
                    {
                        Evdania.IO.Logger.Log.Message(exc);
                        MessageBox.Show(exc.Message);
                        this.Close();
                        return;
                    }
                }
                // The shared own-curve settings are applied to every newly loaded report, so the
                // choice made in the curve dialog carries over when switching reports and when the
                // dialog is opened again.
                _bericht.MitEigenerGanglinienliste = _reportEinst.mitEigenerGLDef;
                _bericht.ListeEigeneGanglinien = _reportEinst.listNachtrSelectedGLs;

                FillBerichtsthemenliste();
                SetBerichtsEinstellungenToFrm();    // überschreibt evtl. eingestellte Parameter beim vorigen Samplebericht
            }
        }

        /// <summary>
        /// Adds one item per section whose show condition holds, with the section in Tag; sections
        /// without data are still listed, in gray with a tooltip. Own-curve sections are then
        /// rechecked.
        /// </summary>
        private void FillBerichtsthemenliste()
        {
            lstThemen.Items.Clear();
            foreach (BerichtAbschnitt a in _bericht.Abschnitt)
            {
                a.BedingungShowAbschnittResult = GetAbschnittBedingungShowResult(a);
                a.HatDaten = GetAbschnittHatDaten(a);

                ListViewItem item = new ListViewItem(a.Bezeichnung);
                if (a.BedingungShowAbschnittResult)
                {
                    if (!a.HatDaten)
                    {
                        item.ForeColor = System.Drawing.Color.Gray;
                        item.ToolTipText = String.Format(Properties.Resources.ReportAbschnittKeineDaten, item.Text);
                    }

                    // The item is checked from the section's configured Anzeigen value; checking
                    // it raises lstThemen_ItemChecked, which keeps it because the show condition
                    // holds.
                    item.Checked = a.Anzeigen && a.BedingungShowAbschnittResult;

                    item.Tag = a;
                    lstThemen.Items.Add(item);
                }
            }

            // nachtraeglich def. Ganglinien-Abschnitte checken:
            Set_BerichtsthemenNachtraeglDefinierteGanglinien_Checked();
        }

        /// <summary>
        /// Used when the report takes its curves from the own list, after filling the list and
        /// after the curve dialog returns OK. Curve sections with a matching own curve get HatDaten
        /// and Anzeigen set, are checked if they were not, and are recolored; items are never
        /// unchecked here.
        /// </summary>
        private void Set_BerichtsthemenNachtraeglDefinierteGanglinien_Checked()
        {
            if (!_bericht.MitEigenerGanglinienliste)
            {
                // nachtraeglich (eigene) definierte Ganglinie drucken, oder vordefinierte?
                // --> break
                return;
            }

            foreach (BerichtAbschnitt a in _bericht.Abschnitt)
            {
                // nur fuer Ganglinien-Abschnitte:
                if (a.Item is TypGanglinie)
                {
                    a.BedingungShowAbschnittResult = GetAbschnittBedingungShowResult(a);
                    if (a.BedingungShowAbschnittResult)
                    {
                        bool hatNachtrGanglinieninForTheme = GetAbschnittHatNachtraeglichDefGLs(a);

                        if (hatNachtrGanglinieninForTheme)
                        {
                            bool hatDaten = GetAbschnittHatDaten(a);
                            a.HatDaten = hatDaten;
                            a.Anzeigen = hatDaten;

                            ListViewItem lvItem = null;

                            // Finds the list item by its Tag; sections left out by their show
                            // condition have no item and are skipped.
                            foreach (ListViewItem item in lstThemen.Items)
                            {
                                if (item.Tag.Equals(a))
                                {
                                    lvItem = item;
                                }
                            }

                            if (lvItem != null)
                            {
                                // This branch is reached only with the own list in use and a
                                // matching curve, so GetAbschnittHatDaten takes its own-list path
                                // and returns true; the item therefore ends up checked and drawn
                                // black.
                                if (!lvItem.Checked)
                                    lvItem.Checked = ((!a.Anzeigen) || (!a.BedingungShowAbschnittResult)) ? false : hatNachtrGanglinieninForTheme;

                                if (!a.HatDaten)
                                {
                                    lvItem.ForeColor = System.Drawing.Color.Gray;
                                    lvItem.ToolTipText = String.Format(Properties.Resources.ReportAbschnittKeineDaten, lvItem.Text);
                                }
                                else
                                {
                                    lvItem.ForeColor = System.Drawing.Color.Black;
                                    lvItem.ToolTipText = String.Empty;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each change raises lstThemen_ItemChecked, which reverts only items whose section's show
        /// condition is false.
        /// </summary>
        private void btnAllesAuswaehlen_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in lstThemen.Items)
                item.Checked = true;
        }

        private void btnAuswahlInvertieren_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in lstThemen.Items)
                item.Checked = !item.Checked;
        }

        private void btnKeineAuswahl_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in lstThemen.Items)
                item.Checked = false;
        }

        private void btnFirmendaten_Click(object sender, EventArgs e)
        {
            FrmFirmendaten dlgFirmendaten = new FrmFirmendaten(ViewerManager.Settings);
            dlgFirmendaten.ShowDialog();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(EvdaniaHelp.SecretHelpParentWindow, EvdaniaHelp.HelpFile, HelpNavigator.TopicId, EvdaniaHelpTopicId_HEViewer.Berichtsassistent);
        }

        /// <summary>
        /// Mirrors the loaded report's flags into the controls; both page radio buttons are set
        /// explicitly, so the previous report's choices do not remain.
        /// </summary>
        private void SetBerichtsEinstellungenToFrm()
        {
            chkDatum.Checked            = _bericht.MitDatum;
            chkSeitenzahl.Checked       = _bericht.MitSeitenzahl;
            rbSeiteMAnzahl.Checked      = _bericht.MitSeitenanzahl;
            rbSeite.Checked             = !_bericht.MitSeitenanzahl;
            chkBerichtskopf.Checked     = _bericht.MitBerichtskopf;
            chkInhaltsverzeichnis.Checked   = _bericht.Inhaltsverzeichnis;
            chkDeckblatt.Checked            = _bericht.Deckblatt;
            chkGanglinienSkalierung.Checked = _bericht.GemeinsameSkalierung;
            chkLeereAbschnitte.Checked      = _bericht.LeereAbschnitteDrucken;
        }

        /// <summary>
        /// Flips the further-options panel: swaps the button icon from an embedded bitmap, keeping
        /// the old one if the resource is missing, shows or hides the extra check boxes and the
        /// curve button, and grows both option boxes by 118 pixels.
        /// </summary>
        private void btnWeitereOptionen_Click(object sender, EventArgs e)
        {
            _isWeitereOptOn = !(_isWeitereOptOn);

            Assembly asm = Assembly.GetExecutingAssembly();
            System.IO.Stream iconStream = null;
            if (_isWeitereOptOn)
            {
                iconStream = asm.GetManifestResourceStream("Evdania.Viewer.Icons.Collapse_large.bmp");
            }
            else
            {
                iconStream = asm.GetManifestResourceStream("Evdania.Viewer.Icons.Expand_large.bmp");
            }
            if (iconStream != null)
            {
                btnWeitereOptionen.Image = System.Drawing.Image.FromStream(iconStream);
            }

            chkDeckblatt.Visible = _isWeitereOptOn;
            chkInhaltsverzeichnis.Visible = _isWeitereOptOn;
            chkGanglinienSkalierung.Visible = _isWeitereOptOn;
            chkLeereAbschnitte.Visible = _isWeitereOptOn;

            btnGLsDefinieren.Visible = _isWeitereOptOn;

            if (_isWeitereOptOn)
            {
                gbWeiterOpt.Size = new System.Drawing.Size(gbWeiterOpt.Width, _heightGBoxWeitereOptsCollapsed + _deltaHeightWeitereOpts);          // Weitere Optionen - groszgezoomt
                gbOptionen.Size = new System.Drawing.Size(gbOptionen.Width, _heightGBoxOptionenCollapsed + _deltaHeightWeitereOpts);             // Unter-GroupBoxen
            }
            else
            {
                gbWeiterOpt.Size = new System.Drawing.Size(gbWeiterOpt.Width, _heightGBoxWeitereOptsCollapsed);
                gbOptionen.Size = new System.Drawing.Size(gbOptionen.Width, _heightGBoxOptionenCollapsed);
            }

            // Recomputed from both flags, so the two panels combine. Example: a collapsed form of
            // 400 pixels with both panels open becomes 400 + 40 + 118 = 558.
            Size = new System.Drawing.Size(Width, GetCurrentHeightForm());             // Dialog
        }

        /// <summary>
        /// Opens the curve-definition dialog with the current report and its merged config; only an
        /// OK result refreshes the curve sections, and that refresh returns at once unless the
        /// report uses its own curve list.
        /// </summary>
        private void btnGLsDefinieren_Click(object sender, EventArgs e)
        {
            DialogResult dlgResult = ViewerManager.Manager.AktuelleDatenbank.ShowGanglinienForReport(_bericht, _docConfigFile);
            if (dlgResult == DialogResult.OK)
            {
                Set_BerichtsthemenNachtraeglDefinierteGanglinien_Checked();
            }
        }

        /// <summary>
        /// Writes the own-curve flag and list back to the shared settings for the next loaded
        /// report and the next dialog; a null list is stored as an empty list.
        /// </summary>
        private void FrmReportManager_FormClosing(object sender, FormClosingEventArgs e)
        {
            _reportEinst.mitEigenerGLDef = _bericht.MitEigenerGanglinienliste;
            if (_bericht.ListeEigeneGanglinien != null)
            {
                _reportEinst.listNachtrSelectedGLs = _bericht.ListeEigeneGanglinien;
            }
            else
            {
                _reportEinst.listNachtrSelectedGLs = new List<TypDiagrammausgabe>();
            }
        }

        /// <summary>
        /// Rebuilds the database combo on every change: it holds the open databases with a
        /// different file name and the same program name, each file name once. Unchecking leaves
        /// the combo empty.
        /// </summary>
        private void cbVergleich_CheckedChanged(object sender, EventArgs e)
        {
            lbVergleich.Enabled = cbVergleich.Checked;
            cbDatenbankliste.Enabled = cbVergleich.Checked;
            lbDiffAnzeigeModus.Enabled = cbVergleich.Checked;
            cboxVerglArt.Enabled = cbVergleich.Checked;

            cbDatenbankliste.Items.Clear();

            if (cbVergleich.Checked)
            {
                bool dbExistsAlready;
                foreach (DatenbankManager dbMana in ViewerManager.Manager.DatenbankListe)
                {
                    if ((!dbMana.Dateiname.Equals(ViewerManager.Manager.AktuelleDatenbank.Dateiname)) &&
                        (dbMana.CurrentMode.Programmname.Equals(ViewerManager.Manager.AktuelleDatenbank.CurrentMode.Programmname)))
                    {
                        dbExistsAlready = false;
                        foreach (DatenbankManager item in cbDatenbankliste.Items)
                        {
                            if (item.Dateiname.Equals(dbMana.Dateiname))
                            {
                                dbExistsAlready = true;
                                break;
                            }
                        }
                        if (!dbExistsAlready)
                        {
                            cbDatenbankliste.Items.Add(dbMana);
                        }
                    }
                }

                if (cbDatenbankliste.Items.Count > 0)
                {
                    cbDatenbankliste.SelectedIndex = 0;
                    // The items are database manager objects, and the combo displays their
                    // Basename property.
                    cbDatenbankliste.DisplayMember = "Basename";
                }
            }
        }

        /// <summary>
        /// Setting cbVergleich here fires cbVergleich_CheckedChanged, so collapsing the panel also
        /// turns the comparison off and btnShow_Click builds a plain report. When open, the
        /// comparison box grows by 40 pixels and gbOptionen moves down by 40 from its recorded
        /// position.
        /// </summary>
        private void btnVergleichsbericht_Click(object sender, EventArgs e)
        {
            _isVergleichsberOn = (!_isVergleichsberOn);
            cbVergleich.Checked = _isVergleichsberOn;

            Assembly asm = Assembly.GetExecutingAssembly();
            System.IO.Stream iconStream = null;
            if (_isVergleichsberOn)
            {
                iconStream = asm.GetManifestResourceStream("Evdania.Viewer.Icons.Collapse_large.bmp");
            }
            else
            {
                iconStream = asm.GetManifestResourceStream("Evdania.Viewer.Icons.Expand_large.bmp");
            }
            if (iconStream != null)
            {
                btnVergleichsbericht.Image = System.Drawing.Image.FromStream(iconStream);
            }

            cbVergleich.Visible = _isVergleichsberOn;
            lbVergleich.Visible = _isVergleichsberOn;
            lbDiffAnzeigeModus.Visible = _isVergleichsberOn;
            cbDatenbankliste.Visible = _isVergleichsberOn;
            cboxVerglArt.Visible = _isVergleichsberOn;

            if (_isVergleichsberOn)
            {
                gboxVergleich.Size = new System.Drawing.Size(gboxVergleich.Width, _heightGBoxVerglBerichtCollapsed + _deltaHeightGBoxVerglBericht);
                gbOptionen.Location = new System.Drawing.Point(gbOptionen.Location.X, _locationYGBoxWeitereOpts + _deltaHeightGBoxVerglBericht);
            }
            else
            {
                gboxVergleich.Size = new System.Drawing.Size(gboxVergleich.Width, _heightGBoxVerglBerichtCollapsed);
                gbOptionen.Location = new System.Drawing.Point(gbOptionen.Location.X, _locationYGBoxWeitereOpts);
            }
            Size = new System.Drawing.Size(Width, GetCurrentHeightForm());
        }

        /// <summary>
        /// The tooltip shows the full file name, since the combo displays only the base name.
        /// </summary>
        private void cbDatenbankliste_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((cbDatenbankliste.SelectedItem != null) && (cbDatenbankliste.SelectedItem is DatenbankManager))
            {
                toolTip1.SetToolTip(cbDatenbankliste, ((DatenbankManager)cbDatenbankliste.SelectedItem).Dateiname);
            }
            else
            {
                toolTip1.SetToolTip(cbDatenbankliste, "");
            }
        }

        /// <summary>
        /// Setting Checked to false inside the handler raises the event again with Checked false,
        /// which this condition ignores, so the revert does not loop.
        /// </summary>
        private void lstThemen_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if ((e.Item.Checked) && (e.Item.Tag != null) && (e.Item.Tag is BerichtAbschnitt) && (!((BerichtAbschnitt)e.Item.Tag).BedingungShowAbschnittResult))   // falls schon gecheckt beim OPEN Reportmanager
            {
                e.Item.Checked = false;
            }
        }
        #endregion

        #region abgeleitete Werte und berechnete Zustände

        private int GetAdditionalHeightVerglBericht()
        {
            int additionalHeightVerglBericht = 0;
            if (_isVergleichsberOn)
            {
                additionalHeightVerglBericht = _deltaHeightGBoxVerglBericht;
            }
            return additionalHeightVerglBericht;
        }

        private int GetAdditionalHeightGBoxWeitereOpts()
        {
            int additionalHeightGBoxWeitereOpts = 0;
            if (_isWeitereOptOn)
            {
                additionalHeightGBoxWeitereOpts = _deltaHeightWeitereOpts;
            }
            return additionalHeightGBoxWeitereOpts;
        }

        /// <summary>
        /// Collapsed form height plus the delta of each open panel: 0, 40, 118 or 158 pixels above
        /// the baseline.
        /// </summary>
        private int GetCurrentHeightForm()
        {
            return _heightFrmCollapsed + GetAdditionalHeightVerglBericht() + GetAdditionalHeightGBoxWeitereOpts();
        }

        #endregion

        #region Bedingungen für die Abschnitten

        /// <summary>
        /// False only when the section names an InvisibleKlasse that the current mode reports as
        /// invisible; otherwise true.
        /// </summary>
        private bool GetAbschnittBedingungShowResult(BerichtAbschnitt abschnitt)
        {
            bool showResult = true;

            if (!String.IsNullOrEmpty(abschnitt.InvisibleKlasse))
            {
                 if (ViewerManager.Manager.AktuelleDatenbank.CurrentMode.IsInVisible(abschnitt.InvisibleKlasse))
                    return false;
            }

            return showResult;
        }

        /// <summary>
        /// Curve sections have data when the predefined variable table has rows or, with the own
        /// list in use, when an own curve matches. Table sections have data when their cached
        /// record count is above zero. All other sections count as having data.
        /// </summary>
        private bool GetAbschnittHatDaten(BerichtAbschnitt abschnitt)
        {
            bool datenVorhanden = false;
            if (abschnitt.Item is TypGanglinie)
            {
                bool typGanglinieMitDaten = false;
                if (!_bericht.MitEigenerGanglinienliste)
                {
                    TypGanglinie tgl = (TypGanglinie)abschnitt.Item;
                    DataTable dtVordefVars = Bericht.GetVordefinierteVariablen(tgl, ViewerManager.Manager.AktuelleDatenbank.DB);
                    typGanglinieMitDaten = ((dtVordefVars != null) && (dtVordefVars.Rows.Count > 0));
                }
                else if (_bericht.ListeEigeneGanglinien != null)
                {
                    typGanglinieMitDaten = GetAbschnittHatNachtraeglichDefGLs(abschnitt);
                }
                datenVorhanden = typGanglinieMitDaten;
            }
            else if (abschnitt.RelevanteTabelle != null)
            {
                // A missing table is counted once and added to the shared overview, so later calls
                // and the sum in btnShow_Click read the cached count.
                if (!ViewerManager.Manager.AktuelleDatenbank.Uebersicht.ContainsKey(abschnitt.RelevanteTabelle))
                {
                    Evdania.HE_Viewer.Controls.TableInfo table = new Evdania.HE_Viewer.Controls.TableInfo();
                    table.Name = abschnitt.RelevanteTabelle;
                    table.Anzahl = ViewerManager.Manager.AktuelleDatenbank.DB.RowCountTable(abschnitt.RelevanteTabelle);
                    table.Dialog = null;

                    ViewerManager.Manager.AktuelleDatenbank.Uebersicht.Add(abschnitt.RelevanteTabelle, table);
                }

                int anzRecords = ViewerManager.Manager.AktuelleDatenbank.Uebersicht[abschnitt.RelevanteTabelle].Anzahl;
                datenVorhanden = anzRecords > 0;
            }
            else
            {
                datenVorhanden = true;
            }

            return datenVorhanden;
        }

        /// <summary>
        /// True when any own curve's Abschnittsname equals the section's Name exactly; the scan
        /// stops at the first match, and a null list gives false.
        /// </summary>
        private bool GetAbschnittHatNachtraeglichDefGLs(BerichtAbschnitt abschnitt)
        {
            bool hatNachtrglGLs = false;
            if (_bericht.ListeEigeneGanglinien != null)
            {
                foreach (TypDiagrammausgabe ganglinie in _bericht.ListeEigeneGanglinien)
                {
                    if (ganglinie.Abschnittsname.Equals(abschnitt.Name))
                    {
                        hatNachtrglGLs = true;
                        break;
                    }
                }
            }
            return hatNachtrglGLs;
        }

        #endregion
    }
}
