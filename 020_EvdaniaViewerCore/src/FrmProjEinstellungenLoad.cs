/*
 * Restores saved project settings into the running viewer through a read-only variant of the
 * project settings dialog. The constructor receives the parsed project file, the XML definitions
 * of predefined Ganglinie types and the shared report settings, and takes the current database and
 * product name from ViewerManager.Manager. On confirm, btnGo_Click goes through each product entry
 * that matches the current product. It reopens Ganglinie diagrams by filling SQL templates and
 * querying the database, reopens Längsschnitt and table windows, and merges report Ganglinien into
 * the ReportEinstellung object. Items that cannot be restored are collected and shown together in
 * one information message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using Evdania.Gui.Controls;
using Evdania.IO;
using Evdania.Viewer.Core.Properties;

using Northwoods.Go;

using Evdania.Extran.Database;

namespace Evdania.Viewer.Core
{
	/// <summary>
	/// Dialog zum Laden von Projekteinstellungen
	/// </summary>
	public partial class FrmProjEinstellungenLoad : FrmProjekteinstellungen
	{
		/// <summary>
		/// Taken from ViewerManager.Manager in the constructor; its DB runs the Ganglinie queries,
		/// its Dateiname feeds the Längsschnitt windows and its ShowTable reopens tables.
		/// </summary>
		DatenbankManager db;
		/// <summary>
		/// Predefined Ganglinie types, matched by their DisplayName attribute; each node carries an
		/// SQL template and may carry an SQL2 template. If this is null, no Ganglinie of the
		/// product is restored and a single error text is reported.
		/// </summary>
		XmlNodeList ganglinienDef;
		/// <summary>
		/// Passed in by the caller and changed in place by btnGo_Click, so Ganglinien added for the
		/// report remain visible to the caller after the dialog closes.
		/// </summary>
		ReportEinstellung reportEinst;

		/// <summary>
		/// Initiiert den Dialog.
		/// </summary>
		public FrmProjEinstellungenLoad()
		{
			// Only builds the controls; the data fields stay unset, so loading needs the
			// three-argument constructor.
			InitializeComponent();
		}

		/// <summary>
		/// Initiiert den Dialog.
		/// <param name="projEinstellung">Repräsentation der Projektdatei (xml)</param>
		/// <param name="xmlGanglinienDefinition">Definitionen von vordefinierten Ganglinien</param>
		/// <param name="reportEinstellungen">Einstellungen für den Berichtsgenerator, ggf. nachträglich erstellte Ganglinien</param>
		/// </summary>
		public FrmProjEinstellungenLoad(Projekteinstellung projEinstellung, XmlNodeList xmlGanglinienDefinition, ReportEinstellung reportEinstellungen)
		{
			InitializeComponent();

			// The manager icon replaces the designer icon only when one is available.
			if (ViewerManager.Manager != null && ViewerManager.Manager.Icon != null)
			{
				this.Icon = ViewerManager.Manager.Icon;
			}

			this.projekteinstellung = projEinstellung;
			this.db = ViewerManager.Manager.AktuelleDatenbank;
			// btnGo_Click restores only the product settings whose Produkt equals this program
			// name of the current database mode.
			this.aktuellesProdukt = ViewerManager.Manager.AktuelleDatenbank.CurrentMode.Programmname;
			this.ganglinienDef = xmlGanglinienDefinition;
			this.reportEinst = reportEinstellungen;

			// The dialog only displays what the loaded file contains: the text fields are
			// read-only, the file picker is hidden and the option controls are disabled, so none
			// of these values can be edited here.
			tbDateiname.ReadOnly = true;
			tbProjBezeichnung.ReadOnly = true;
			tbKommentar.ReadOnly = true;
			btnSelect.Visible = false;
			tbDateiname.Width = tbProjBezeichnung.Width;
			cbIgnoreKoordinate0.Enabled = false;
			rbtnNachtraeglDefinierteGLs.Enabled = false;
			rbtnVordefinierteGLs.Enabled = false;
		}

        /// <summary>
        /// Verdoppelt Hochkommas, damit ein Name als SQL-Literal eingesetzt werden kann.
        /// </summary>
        static string SqlWert(string wert)
        {
            // Doubles each single quote so that a name can sit inside a quoted SQL literal, for
            // example K'1 becomes K''1.
            return wert.Replace("'", "''");
        }

        /// <summary>
        /// Handler für OK-Button. Ausgewählte Einstellungen werden geladen.
        /// </summary>
        protected override void btnGo_Click(object sender, EventArgs e)
        {
            // The wait cursor is reset in the catch block and again after it, so it does not stay
            // active after an error.
            ViewerManager.Manager.Cursor = Cursors.WaitCursor;

            // Collects one text per item that could not be restored; they are shown together at
            // the end.
            List<string> notLoaded = new List<string>();

            try
            {
                {
                    // The saved IgnoreKoordinate0 flag is applied only when a net view exists and
                    // its current state differs from the saved one.
                    if (ViewerManager.Manager.Netzansicht != null && projekteinstellung.IgnoreKoordinate0 != ViewerManager.Manager.Netzansicht.Koordinaten0Ignoriert)
                    {
                        ViewerManager.Manager.Toggle0KoordsIgnoreChecked(projekteinstellung.IgnoreKoordinate0);
                    }


                    foreach (ProjekteinstellungProduktbezogeneEinstellungen einstProdukt in projekteinstellung.ProduktbezogeneEinstellungen)
                    {
                        // Entries for other products are skipped; if several entries match, each
                        // of them is restored in turn.
                        if (einstProdukt.Produkt.Equals(aktuellesProdukt))
                        {
                            ///ganglinien
                            if (ganglinienDef == null)
                            {
                                notLoaded.Add(Resources.ProjDateiFehlerGanglinie);
                            }
                            else
                            {
                                foreach (TypDiagramm ganglinie in einstProdukt.GanglinienFenster)
                                {
                                    XmlNode nodeDef = null;
                                    // The first definition whose DisplayName equals the saved
                                    // Ganglinientyp is used; if none matches, the Ganglinie is
                                    // skipped without a notLoaded entry.
                                    foreach (XmlNode xmlNodeGangl in ganglinienDef)
                                    {
                                        if (xmlNodeGangl.Attributes["DisplayName"].Value.Equals(ganglinie.Ganglinientyp))
                                        {
                                            nodeDef = xmlNodeGangl;
                                            break;
                                        }
                                    }

                                    if (nodeDef != null)
                                    {
                                        string sqlCompleteStr = nodeDef.SelectSingleNode("SQL").InnerText;
                                        string knotenkante = ganglinie.Name;
                                        string knotenkanteB = null;

                                        // A hyphen marks a pair of names. For "K1 - K2", @1
                                        // becomes K1 and knotenkante becomes K1; if the template
                                        // has @2, it becomes K2 and knotenkanteB becomes K2. With
                                        // more hyphens only the first two parts are used. Without
                                        // a hyphen, the whole name fills @1.
                                        if (ganglinie.Name.Contains("-"))
                                        {
                                            string[] nameParts = ganglinie.Name.Split('-');

                                            if (nameParts != null && nameParts.Length >= 2)
                                            {
                                                knotenkante = nameParts[0].TrimEnd();
                                                sqlCompleteStr = sqlCompleteStr.Replace("@1", SqlWert(nameParts[0].Trim()));

                                                if (sqlCompleteStr.Contains("@2"))
                                                {
                                                    sqlCompleteStr = sqlCompleteStr.Replace("@2", SqlWert(nameParts[1].TrimStart()));
                                                    knotenkanteB = nameParts[1].TrimStart();
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (sqlCompleteStr.Contains("@1"))
                                            {
                                                sqlCompleteStr = sqlCompleteStr.Replace("@1", SqlWert(knotenkante));
                                            }
                                        }

                                        // The main query result always goes first in liste, even
                                        // when it is empty.
                                        DataTable dt = new DataTable();
                                        dt.Load(db.DB.ReadSelect(sqlCompleteStr));

                                        List<DataTable> liste = new List<DataTable>();
                                        liste.Add(dt);

                                        // The optional SQL2 template is filled in the same way,
                                        // and its result is added only if it has rows, so liste
                                        // holds one or two tables.
                                        XmlNode xnListe2 = nodeDef.SelectSingleNode("SQL2");

                                        if (xnListe2 != null)
                                        {
                                            string sqlCompleteStr2 = xnListe2.InnerText;

                                            if (ganglinie.Name.Contains("-"))
                                            {
                                                string[] nameParts = ganglinie.Name.Split('-');

                                                if (nameParts != null && nameParts.Length >= 2)
                                                {
                                                    sqlCompleteStr2 = sqlCompleteStr2.Replace("@1", SqlWert(nameParts[0].Trim()));

                                                    if (sqlCompleteStr2.Contains("@2"))
                                                    {
                                                        sqlCompleteStr2 = sqlCompleteStr2.Replace("@2", SqlWert(nameParts[1].TrimStart()));
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (sqlCompleteStr2.Contains("@1"))
                                                {
                                                    sqlCompleteStr2 = sqlCompleteStr2.Replace("@1", SqlWert(knotenkante));
                                                }
                                            }

                                            DataTable dt2 = new DataTable();
                                            dt2.Load(db.DB.ReadSelect(sqlCompleteStr2));
                                            if (dt2 != null && dt2.Rows.Count > 0)
                                            {
                                                liste.Add(dt2);
                                            }
                                        }

                                        // The diagram opens only when the main query returned
                                        // rows; rows from SQL2 alone are not enough, and the
                                        // Ganglinie is reported instead.
                                        if (dt.Rows.Count > 0)
                                        {
                                            int iElementtypNummer = -1;
                                            // The bool result of the lookup is not checked;
                                            // whatever number the helper writes to the out
                                            // parameter is passed to the diagram.
                                            HelperClass.TryGetElementtypNummer(knotenkante, aktuellesProdukt, nodeDef, out iElementtypNummer);

                                            UcShowGraph diagramm = new UcShowGraph(liste, knotenkante, knotenkanteB, db.Basename, ViewerManager.Manager.IsGLmitKonstanten, nodeDef, iElementtypNummer, null);
                                            diagramm.PlaceUserControl();
                                        }
                                        else
                                        {
                                            notLoaded.Add(Resources.Ganglinie + ": " + ganglinie.ToString());
                                        }
                                    }

                                }
                            }

                            ///längsschnitte
                            foreach (TypLaengsschnitt schnitt in einstProdukt.LaengsschnittFenster)
                            {

                                // An invalid section is reported by name and the loop goes on. An
                                // exception reports one generic error, and break skips the
                                // remaining sections of this product.
                                try
                                {
                                    if (IsLaengsschnittValid(schnitt.Knotenliste, schnitt.Kantenliste))
                                    {
                                        LaengsschnittLauncher launcher = new LaengsschnittLauncher(schnitt);
                                        UcShowLaengsschnitt uc3 = new UcShowLaengsschnitt(ViewerManager.Manager.MainForm, launcher, new System.IO.FileInfo(db.Dateiname), db.CurrentMode.Programmname);
                                        uc3.PlaceUserControl();
                                    }
                                    else
                                    {
                                        notLoaded.Add(schnitt.Name);
                                    }
                                }
                                catch (Exception)
                                {
                                    notLoaded.Add(Resources.ProjDateiFehlerLaengsschnitt);
                                    break;
                                }
                            }

                            ///Tabellen
                            SelectionTabelleNetz selNetz = new SelectionTabelleNetz(netzansicht);

                            // One SelectionTabelleNetz on netzansicht is shared by all tables
                            // reopened for this product.
                            foreach (TypTabelle tabelle in einstProdukt.TabellenFenster)
                            {
                                try
                                {
                                    // A null result places nothing and reports nothing; only an
                                    // exception marks the table as not loaded.
                                    UcShowTable uc = db.ShowTable(tabelle.Name, tabelle.Tabellentitel, tabelle.Art, selNetz);
                                    if (uc != null)
                                    {
                                        uc.PlaceUserControl();
                                    }
                                }
                                catch
                                {
                                    notLoaded.Add(Resources.Tabelle + ": " + tabelle.ToString());
                                }
                            }

                            ///Berichtseinstellungen
                            if (einstProdukt.Berichtseinstellungen != null)
                            {
                                // Each matching product entry overwrites this flag, so the last
                                // one wins.
                                reportEinst.mitEigenerGLDef = einstProdukt.Berichtseinstellungen.mitNachtraeglichDefiniertenGLs;

                                foreach (TypDiagramm gl in einstProdukt.Berichtseinstellungen.GanglinienBericht)
                                {
                                    // A report Ganglinie is kept only if its name still exists as
                                    // a node or link in the current net document.
                                    if (DiagramNode.FindNode(gl.Name, netzansicht.Document) != null || DiagramLink.FindLink(gl.Name, netzansicht.Document) != null)
                                    {
                                        Report.TypDiagrammausgabe neuGl = new Report.TypDiagrammausgabe();
                                        neuGl.Ganglinientyp = gl.Ganglinientyp;
                                        neuGl.Name = gl.Name;
                                        neuGl.Abschnittsname = gl.Abschnittsname;

                                        bool schonVorhanden = false;
                                        // Duplicates are detected by Name plus Abschnittsname, and
                                        // Ganglinientyp is not compared. An existing entry for K1
                                        // in section A therefore blocks a new K1/A entry of
                                        // another type.
                                        foreach (Report.TypDiagrammausgabe glOhneZeit in reportEinst.listNachtrSelectedGLs)
                                        {
                                            if (glOhneZeit.Name.Equals(neuGl.Name) && glOhneZeit.Abschnittsname.Equals(neuGl.Abschnittsname))
                                            {
                                                schonVorhanden = true;
                                                break;
                                            }
                                        }
                                        if (!schonVorhanden)
                                        {
                                            reportEinst.listNachtrSelectedGLs.Add(neuGl);
                                        }
                                    }
                                    else
                                    {
                                        notLoaded.Add(Resources.GanglinieBericht + ": " + gl.ToString());
                                    }
                                }
                            }
                        }
                    }

                    // The message shows the resource text, a blank line, and then one line per
                    // item.
                    if (notLoaded.Count > 0)
                    {
                        string err = "\n";

                        foreach (string val in notLoaded)
                        {
                            err += "\n" + val;
                        }

                        MessageBox.Show(Resources.ProjDateiLoadInfo + err, Resources.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                }
            }
            catch (Exception ex)
            {
                // Any exception stops the rest of the restore; windows placed before it stay open,
                // and the error is logged and shown.
                Evdania.IO.Logger.Log.Message(ex);
                ViewerManager.Manager.Cursor = Cursors.Default;
                MessageBox.Show(ex.Message);
            }

            ViewerManager.Manager.Cursor = Cursors.Default;

            // Set on every path, including after an error, so the dialog always closes as
            // confirmed.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Handler für Hilfe-Button
        /// </summary>
        protected override void btnHelp_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(EvdaniaHelp.SecretHelpParentWindow, EvdaniaHelp.HelpFile, HelpNavigator.TopicId, EvdaniaHelpTopicId_HEViewer.ProjEinstellLaden);
        }

        /// <summary>
        /// Laden- und Ladenbuttons werden gesetzt; ansonsten erbt dieser Dialog vom Eltern FrmProjekteinstellungen
        /// </summary>
        void FrmProjEinstellungenLoad_Load(object sender, EventArgs e)
        {
           // The caption is set before the inherited load logic runs.
           this.btnGo.Text = Resources.EinstellungenLaden;

           FrmProjEinstellungen_Load(sender, e);
        }
	}
}
