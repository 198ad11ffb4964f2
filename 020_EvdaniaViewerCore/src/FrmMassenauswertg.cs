/*
 * Finds every database file below a chosen directory whose program information matches a chosen
 * configuration type, and builds one result table from all of them, shown in FrmShowTable. The
 * Load handler reads the view config XML files into dicMassAuswDefInConfigFiles. Choosing a type
 * fills the checkbox list of output columns and starts the recursive file search into listDBFiles.
 * The OK handler merges the config's columns with the extra element values from
 * FrmMassenauswertgErw and takes their visibility from the check boxes. It then queries each file
 * through the single shared DirectDatabase instance and rewrites the config XML so the result form
 * receives column order and visibility.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data.Odbc;
using System.Data;
using System.Xml;
using System.Windows.Forms;
using Evdania.Gui.Forms;
using Evdania.Gui.Controls;
using Evdania.Viewer.Core.Viewer;
using Evdania.Extran.Database;
using C1.Win.C1List;
using System.Resources;
using Evdania.Viewer.Core.Properties;
using System.Linq;

namespace Evdania.Viewer.Core
{
    public partial class FrmMassenauswertg : FrmStandardFensterBasis
    {
        #region Membervariable

        /// <summary>
        /// Names of the fixed columns that AddConfigFileToDict adds to every config. btnOk_Click
        /// matches these names to fill cells from file metadata instead of SQL, and the Information
        /// column receives the error text of a database whose query failed.
        /// </summary>
        internal const string StrDateiname              = "Dateiname";
        internal const string StrRelDateipfad           = "RelDateipfad";
        private const string StrErstelldatum            = "Erstelldatum";
        private const string StrInformation             = "Information";
        /// <summary>Anzahl der Tabellenspalten ab der gewarnt wird.</summary>
        internal const int AnzahlTabellenspaltenWarnung = 100; 
        /// <summary>Maximale Anzahl der Tabellenspalten, die maximal angezeigt werden können.</summary>
        internal const int AnzahlTabellenspaltenMax     = 500;


        /// <summary>
        /// Result table built anew in each btnOk_Click run, with one column per entry of the merged
        /// column list and one row per found file that still exists.
        /// </summary>
        private DataTable tableMassenauswertg;
        /// <summary>
        /// Column definition of the selected config, set by cbDBTyp_SelectedIndexChanged and again
        /// by the TryGetValue in btnOk_Click. Its Massenauswertung list holds the same column
        /// objects that btnOk_Click and SetInfoSpalteVisibility change, so visibility edits persist
        /// in the dictionary entry.
        /// </summary>
        private Viewdefinition currentViewDef;
        
        /// <summary> Enthält die Spalten, die bei der Suche zusätzlich zu denen in der currentViewDefinition ausgegeben werden sollen </summary>  
        private List<ViewdefinitionSpalte> listElementwerte;
        /// <summary>
        /// Backing table of the grid listing the extra element values. It is refilled from
        /// listElementwerte after the extended dialog closes, and its row count decides whether the
        /// grid is shown.
        /// </summary>
        private DataTable tableElemwerte;

        /// <summary>
        /// Config file that matches the selected combo box entry; always used as a key into
        /// dicMassAuswDefInConfigFiles.
        /// </summary>
        private FileInfo currentConfigFile;
        /// <summary>
        /// Holds one entry per config file that has at least one Massenauswertung/Spalte node,
        /// filled in the Load handler.
        /// </summary>
        private Dictionary<FileInfo, Viewdefinition> dicMassAuswDefInConfigFiles;
        /// <summary>
        /// Upper-cased extension without dots that was last used for the search; for example the
        /// input "*.mdb" becomes "MDB". tbDateiExtension_Leave compares against it so an unchanged
        /// extension causes no rescan.
        /// </summary>
        private string dateiExtension;
        /// <summary>Alle Dateien des momentanen Such-Verzeichnisses</summary>
        private List<FileInfo> listDBFiles;
        
        /// <summary>
        /// One connection object reused for every file. Each use opens a single file and closes it
        /// in a finally block, which leaves it closed for the next use.
        /// </summary>
        private DirectDatabase directDB;
        /// <summary>Datenbanken die Probleme verursachen. Sie kommen in die Liste listDBFiles, werden aber in der Anzeige gekennzeichnet, und 
        /// sind soweit möglich aber nicht sichtbar. </summary>
        private List<int> idxDBsProbl;

        /// <summary>
        /// Form height right after InitializeComponent. SetGridSelektierteElemWerteVisible adds 106
        /// pixels to it when the element grid is shown.
        /// </summary>
        private int formHeightStandard;
        /// <summary>
        /// Project directory from the settings as it stood before RememberLetztesVerzeichnis wrote
        /// the current directory there; it is the target of btnVorherigesVerz.
        /// </summary>
        private string vorherigesVerzeichnis;
        /// <summary>
        /// True only while btnErweitert_Click refills tableElemwerte, so that grid_BeforeDelete
        /// ignores deletes during that call.
        /// </summary>
        private bool isFill;

        #endregion

        #region Konstruktoren

        public FrmMassenauswertg()
            : base()
        {
            InitializeComponent();
            if (ViewerManager.Manager != null && ViewerManager.Manager.Icon != null)
            {
                this.Icon = ViewerManager.Manager.Icon;
            }
            // Must be read here, before SetGridSelektierteElemWerteVisible can enlarge the form;
            // otherwise the base height would already include the 106-pixel grid area.
            formHeightStandard = this.Height;
            btnDelViews.Visible = HelperClassGeneral.HE7intern();
        }

        #endregion

        #region Ereignisse

        private void FrmMassenauswertg_Load(object sender, System.EventArgs e)
        {
            // These objects must exist before cbDBTyp.SelectedIndex is set further down. That
            // assignment raises cbDBTyp_SelectedIndexChanged, which reads the dictionary and runs
            // the file search through directDB.
            directDB                     = new DirectDatabase();
            dicMassAuswDefInConfigFiles  = new Dictionary<FileInfo, Viewdefinition>();
            listElementwerte             = new List<ViewdefinitionSpalte>();
            tableElemwerte               = new DataTable();
            // Hands the still empty element table and the grid to FrmMassenauswertgErw for setup
            // before any rows exist.
            FrmMassenauswertgErw.InitGridSelektierteElemWerte(tableElemwerte, grid);
            ViewerManager.Manager.Cursor = Cursors.WaitCursor;

            try
            {
                // Alle Configdateien der Parameterdatenbank durchsuchen und ein kleine Datenstruktur in dictionary eintragen
                DirectoryInfo className = new DirectoryInfo(DatenbankManager.PathConfigfiles);
                // Only files matching *view.config.xml are read. Names containing "Default" are
                // skipped, and each remaining file enters the dictionary only if
                // AddConfigFileToDict finds Massenauswertung columns in it.
                FileInfo[] infoArr      = className.GetFiles("*view.config.xml");

                for (int i = 0; i < infoArr.Length; i++)
                {
                    if (!infoArr[i].Name.Contains("Default"))
                    {
                        AddConfigFileToDict(infoArr[i]);
                    }
                }

                // Dropdown-Box mit den Configdateien füllen
                if (dicMassAuswDefInConfigFiles.Count > 0)
                {
                    foreach (FileInfo info in dicMassAuswDefInConfigFiles.Keys)
                    {
                        // The combo text is the part of the file name before the first dot, so
                        // "Alpha.view.config.xml" gives "Alpha". cbDBTyp_SelectedIndexChanged maps
                        // the text back to a config file by prefix match, and
                        // FillListDBFilesFromFolder compares it with each database's program name.
                        string[] configDateiNameSplit = info.Name.Split('.');
                        if (configDateiNameSplit != null && configDateiNameSplit.Length > 0)
                        {
                            cbDBTyp.Items.Add(configDateiNameSplit[0]);
                        }
                    }
                }

                if (cbDBTyp.Items.Count > 0)
                {
                    // Setting the index raises cbDBTyp_SelectedIndexChanged, which fills the
                    // output column list and starts the first file search. When no config is
                    // usable, the type and directory inputs stay disabled.
                    cbDBTyp.SelectedIndex = 0;
                    cbDBTyp.Enabled       = true;
                    tbDirectory.Enabled   = true;
                }
                else
                {
                    cbDBTyp.Enabled       = false;
                    tbDirectory.Enabled   = false;
                }
            }
            catch (Exception exc)
            {
                // A failure, for example a missing config directory, is only logged. The steps
                // below still run with whatever entries were added before it.
                Evdania.IO.Logger.Log.Message(exc);
            }

            // Runs after the initial search so that vorherigesVerzeichnis holds the saved settings
            // path and the button tooltip shows it.
            RememberLetztesVerzeichnis();
            UpdateButtonLetztesVerzeichnis();
            ViewerManager.Manager.Cursor = Cursors.Default;
            SetGridSelektierteElemWerteVisible();
        }

        /// <summary>
        /// Zeigt das Grid der zusätzlich selektierten Elementwerte nur an, wenn Elementwerte vorhanden sind, und passt die Fensterhöhe an.
        /// </summary>
        private void SetGridSelektierteElemWerteVisible()
        {
            bool hatElemwerte           = tableElemwerte.Rows.Count > 0;
            lbZusaetzlElemWerte.Visible = hatElemwerte;
            grid.Visible                = hatElemwerte;
            if (hatElemwerte)
            {
                // The 106 pixels are added to formHeightStandard rather than to the current
                // height, so repeated calls never accumulate.
                this.Height = formHeightStandard + 106;
            }
            else
            {
                this.Height = formHeightStandard;
            }
        }

        /// <summary>
        /// Ausgabe der gefundenen Datensätze
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        { 
            // There is nothing to evaluate until a search has found at least one file; listDBFiles
            // is null before the first search.
            if (listDBFiles == null || listDBFiles.Count < 1)
            {
                return;
            }
            
            // Die Spalten aus ViewDef (listElementwerte) und selektierte Elementwerte (Abstände, Höhen, GIS-Koordinaten) 
            // die in eine Tabelle zusammengefasst werden sollen
            List<ViewdefinitionSpalte> listMassenauswertg = new List<ViewdefinitionSpalte>();
            // The merged list holds references to the same column objects as currentViewDef and
            // listElementwerte, so the Visible changes below also alter those sources. The fixed
            // file columns come first, then the config's SQL columns, then the extra element
            // values; this order becomes the column order of the result.
            listMassenauswertg.AddRange(currentViewDef.Massenauswertung);
            listMassenauswertg.AddRange(listElementwerte);

            // Example: 120 checked entries plus 400 element values give 520 columns. That is above
            // the limit of 500, so the evaluation stops with a message before any database is
            // opened.
            int anzahlErgebnisspalten = GetAnzahlErgebnisSpalten();
            if (anzahlErgebnisspalten > AnzahlTabellenspaltenMax)
            {
                MessageBox.Show(Resources.Massendaten_AbbruchZuVieleErgspalten + "\n"
                                + string.Format(Resources.ResultTabWouldContainXColumns, anzahlErgebnisspalten.ToString("N00")) + "\n\n"
                                + Resources.Massendaten_EmpfehlungVergleichstabelle,
                                Resources.Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            
            // Maximum is the file count plus 2. The value starts at 1 and gains one after the
            // column setup, one per file and one before the result form opens, and every step is
            // capped at Maximum. With 3 files the maximum is 5, and the value reaches 5 at the
            // third file.
            progressBar1.Minimum = 0;
            progressBar1.Maximum = listDBFiles.Count + 2;
            progressBar1.Visible = true;
            progressBar1.Value   = 1;
            
            // Views are created in each database only if at least one extra element value depends
            // on them.
            bool hasViewSpalten = false;
            foreach (ViewdefinitionSpalte elem in listElementwerte)
            {
                if (elem.IsViewSpalte == true)
                {
                    hasViewSpalten = true;
                    break;
                }
            }
            
            Viewdefinition returnViewDef = null;
            ResourceManager rm;
            string strXml;
            // The config is read again, its display texts replaced through ConfigRessources, and
            // then deserialized. View and index creation need the Index and Ansicht lists of a
            // full Viewdefinition, and AddConfigFileToDict does not set those.
            using (StreamReader sr = new StreamReader(currentConfigFile.FullName))
            {
                    rm       = Evdania.Viewer.Core.Properties.ConfigRessources.ResourceManager;
                    strXml   = HelperClassGeneral.ReplaceDisplayTexts(sr.ReadToEnd(), rm);
            }

            Exception error;
            // The error output is not inspected; the view steps below run only when returnViewDef
            // is not null.
            Viewdefinition.Deserialize(strXml, out returnViewDef, out error);

            try
            {
                /* Erstelle eines Datatable mit allen DB-Versionen*/ 
                tableMassenauswertg           = new DataTable();
                tableMassenauswertg.TableName = Evdania.Viewer.Core.Properties.Resources.Massenauswertung;
                
                // Columns are created only when the config file still exists and is in the
                // dictionary; the TryGetValue also refreshes currentViewDef. Every column accepts
                // DBNull, so a file that yields no value for a column leaves that cell empty.
                if (currentConfigFile       != null           && File.Exists(currentConfigFile.FullName) 
                 && dicMassAuswDefInConfigFiles.TryGetValue(currentConfigFile, out currentViewDef))
                {
                    // Spaltenstruktur zur Anzeige der selektierten Auswertungswerte erstellen
                    foreach (ViewdefinitionSpalte spalte in listMassenauswertg)
                    {
                        DataColumn dc     = new DataColumn();
                        dc.AllowDBNull    = true;
                        dc.ColumnName     = spalte.Name;
                        tableMassenauswertg.Columns.Add(dc);
                    }
                }

                if (progressBar1.Value < progressBar1.Maximum)
                {
                    progressBar1.Value += 1;
                }

                // Im Massenauswertungsfenster sollen nur die selektierten Spalten angezeigt werden
                foreach (ListViewItem item in listViewAusgabewerte.Items)
                {
                    foreach (ViewdefinitionSpalte spalte in listMassenauswertg)
                    {
                        if (spalte.DisplayName.Equals(item.Text))
                        {
                            spalte.Visible = item.Checked;
                            break;
                        }
                    }
                }

                // The Information column starts hidden in each run and is shown only if a database
                // query below fails.
                SetInfoSpalteVisibility(false);

                // Counts attempts to read column types. The type probe runs only while this
                // counter is below 2 and the table has no rows yet; a failed probe decrements the
                // counter.
                int zugriffZaehler        = 1;
                
                // Für alle gefundenen Datenbanken mittels der ermittelten Ergebnis-Spalten-Strukturen Auswertungsdaten ermitteln
                foreach(FileInfo infoFile in listDBFiles)
                {
                    if (progressBar1.Value < progressBar1.Maximum)
                    {
                        progressBar1.Value += 1;
                    }

                    // A file that was deleted after the search gets no row at all.
                    if (infoFile.Exists == false)
                    {
                        continue;
                    }

                    /* Versuche auf eine DB zuzugreifen (ist DB-Typ gleich ViewDef (aKlasse), Alias Version)*/
                    if (zugriffZaehler++ < 2 && tableMassenauswertg.Rows.Count == 0)
                    {
                        try
                        {
                            // Opens the first reachable database to copy each SQL column's result
                            // type into the matching DataTable column, reading all rows and
                            // keeping the type of the last one. This has to happen before the
                            // first row is added, because ADO.NET refuses to change DataType once
                            // a column holds data.
                            directDB.Open(infoFile.FullName);
                            // Datatabellen-Spaltendatentypen durch die von den DB-Tabellen ersetzen
                            foreach (ViewdefinitionSpalte spalte in listMassenauswertg)
                            {
                                if (!spalte.Visible || spalte.SQL == null || spalte.SQL.Length < 1)
                                {
                                    continue;
                                }

                                // For a column based on a view, the views and indexes are created
                                // first so that its SQL can resolve them.
                                if (spalte.IsViewSpalte && returnViewDef != null)
                                {
                                    Create_ViewsAndIndicies(directDB, returnViewDef);
                                }

                                System.Data.Common.DbDataReader reader = directDB.ReadSelect(spalte.SQL);
                                while (reader.Read())
                                {
                                    tableMassenauswertg.Columns[spalte.Name].DataType = reader.GetFieldType(0);
                                }
                            }
                        }
                        catch (Exception exception)
                        {
                            Evdania.IO.Logger.Log.Message(exception);
                            zugriffZaehler--;
                        }
                        finally
                        {
                            directDB.Close();
                        }
                    }

                    /* Erstelle eine Zeile anhand der auszulesenden Felder/Tabellen-Kombi*/
                    DataRow tabRow = tableMassenauswertg.NewRow();

                    #region suche nach Datei(Relativpfad); Dateiname; Erstellungsdatum

                    foreach (ViewdefinitionSpalte spalte in listMassenauswertg)
                    {
                        // Only visible columns without SQL are filled from file data. By operator
                        // precedence the condition reads !Visible || (SQL != null && SQL.Length !=
                        // 0).
                        if (!spalte.Visible || spalte.SQL != null && spalte.SQL.Length != 0)
                        {
                            continue;
                        }

                        // Any name other than the three handled here, such as Information, stays
                        // empty at this stage.
                        switch (spalte.Name)
                        {
                            case StrDateiname:
                                tabRow[spalte.Name] = infoFile.Name;
                                break;

                            case StrRelDateipfad:
                                string str = string.Empty;
                                // The relative path is the part of the file's directory that
                                // follows the search directory text. For example, search directory
                                // D:\X and file directory D:\X\A\B give \A\B, and a file directly
                                // in the search directory gets an empty string.
                                if (infoFile.DirectoryName.Length > tbDirectory.Text.Length)
                                {
                                    int len = infoFile.DirectoryName.Length - tbDirectory.Text.Length;
                                    str = infoFile.DirectoryName.Substring(tbDirectory.Text.Length, len);
                                }
                                tabRow[spalte.Name] = str;
                                break;

                            case StrErstelldatum:       
                                 tabRow[spalte.Name] = infoFile.CreationTime;
                                 break;
                        }
                    }
                    #endregion

                    /* Frage nach den auszugebenden Ergebnissen */
                    try
                    {
                        // A second, independent open of the same file reads the actual values. Any
                        // exception here fills the Information cell of this row instead of
                        // stopping the loop.
                        directDB.Open(infoFile.FullName);
                        // Pruefen, ob Elementswerte enthalten sind, die auf Views zurückgreifen und diese ggf. vorher erstellen
                        if (hasViewSpalten && returnViewDef != null)
                        {
                            Create_ViewsAndIndicies(directDB, returnViewDef);
                        }
                        foreach (ViewdefinitionSpalte spalte in listMassenauswertg)
                        {
                            if (spalte.Visible && spalte.SQL != null && spalte.SQL.Length > 0)
                            {
                                // Each SQL column is a separate query that reads only the first
                                // field. When several rows come back, the last row's value wins,
                                // and a null, DBNull or empty-text result leaves the cell empty.
                                System.Data.Common.DbDataReader rdo = directDB.ReadSelect(spalte.SQL);
                                if (rdo != null)
                                {
                                    object tmpVal = null;
                                    while (rdo.Read())
                                    {
                                        tmpVal = rdo.GetValue(0);
                                    }
                                    if (tmpVal != null && tmpVal.ToString().Length > 0)
                                    {
                                        tabRow[spalte.Name] = tmpVal;
                                    }
                                }
                            }
                        }
                    }

                    catch (Exception exc1)
                    {
                        Evdania.IO.Logger.Log.Message(exc1);
                        string fehlerMeldung = exc1.Message;
                        // Zeilenumbrüche entfernen, da der aktuelle Text in FrmShowTable nicht in eine Zelle gesetzt wirt, 
                        // sondern in der Titelzeile angezeigt wird. Dieser würde bei Zeilenumbrüchen nicht korrekt angezeigt werden
                        if (fehlerMeldung.Contains("\r\n"))
                        {
                            fehlerMeldung = fehlerMeldung.Replace("\r\n", " ");
                        }
                        // After a single failure the Information column becomes visible and stays
                        // visible for the rest of this run.
                        tabRow[StrInformation] = fehlerMeldung;
                        SetInfoSpalteVisibility(true);
                    }
                    finally
                    {
                        directDB.Close();
                    }

                    // The row is added even when the query failed, so every existing file gets
                    // exactly one row.
                    tableMassenauswertg.Rows.Add(tabRow);
                }
                /* Ergebniszeilen nach FrmShowTable */
                XmlDocument newViewDef_xml = new XmlDocument();

                string strXml2;
                XmlReader reader1 = null;
                // The config is read a third time, into an XmlDocument that is edited and handed
                // to FrmShowTable. The XmlReader reads from an in-memory string, so it stays
                // usable after the StreamReader is closed.
                using (StreamReader sr = new StreamReader(currentConfigFile.FullName))
                {

                    rm       = Evdania.Viewer.Core.Properties.ConfigRessources.ResourceManager;
                    strXml2 = HelperClassGeneral.ReplaceDisplayTexts(sr.ReadToEnd(), rm);

                    XmlReaderSettings settings = new XmlReaderSettings();
                    settings.ConformanceLevel  = ConformanceLevel.Auto;
                    settings.IgnoreWhitespace  = true;
                    settings.IgnoreComments    = true;
                    reader1 = XmlReader.Create(new StringReader(strXml2), settings);
                }

                XmlNode viewMassenauswertNode = null;
                if (reader1 != null)
                {
                    newViewDef_xml.Load(reader1);

                    #region Ergebnsßproperties auf die vorher editierte Version übertragen (selektierte Anzeigereihenfolge); Ausgabe des Ergebnisses

                    XmlNode defNode = newViewDef_xml.SelectSingleNode("/Viewdefinition");

                    // Alle zusätzliche Definitionen für z.B. Booleans etc. einfügen, die nicht in der Massenauswertung auftauchen und demnach noch nicht 
                    // in der configDatei angelegt sind.
                    foreach (XmlNode node in newViewDef_xml.SelectNodes("/Viewdefinition/Include"))
                    {
                        bool embedded = true;
                        // An Include without an Embedded attribute, or with Embedded="true", is
                        // opened with embedded set to true; any other value passes false to
                        // DatenbankManager.OpenXML.
                        if (node.Attributes["Embedded"] != null && node.Attributes["Embedded"].Value != "true")
                        {
                            embedded = false;
                        }

                        XmlDocument nodeDoc = DatenbankManager.OpenXML(node.InnerText, embedded);
                        foreach (XmlNode child in nodeDoc.DocumentElement.ChildNodes)
                        {
                            // ImportNode is needed because a node from another XmlDocument can't
                            // be appended directly. The deep import copies each child of the
                            // included root to the end of /Viewdefinition.
                            XmlNode impChild = newViewDef_xml.ImportNode(child, true);
                            defNode.AppendChild(impChild);
                        }
                    }
                    viewMassenauswertNode = newViewDef_xml.SelectSingleNode("/Viewdefinition/Massenauswertung");


                    // afterNode is captured once, before any insertion. Every added column
                    // therefore goes in front of the original first child, and the added columns
                    // keep the order of listMassenauswertg: inserting A and then B gives A, B,
                    // original first.
                    XmlNode afterNode = viewMassenauswertNode.FirstChild;

                    foreach (ViewdefinitionSpalte spalte in listMassenauswertg)
                    {
                        bool spalteVorhanden = false;

                        foreach (XmlNode node in viewMassenauswertNode.ChildNodes)
                        {
                            if (node.Attributes["Name"].Value.Equals(spalte.Name))
                            {
                                // A matching node gets its Visible attribute created if it is
                                // missing, then set to "True" or "False" as bool.ToString produces
                                // them.
                                if (node.Attributes["Visible"] == null)
                                {
                                    XmlAttribute visibleAttr  = newViewDef_xml.CreateAttribute("Visible");
                                    node.Attributes.Append(visibleAttr);
                                }

                                node.Attributes["Visible"].Value = spalte.Visible.ToString();
                                spalteVorhanden                  = true;
                                break;
                            }
                        }

                        // A column without a node of the same Name, for example one of the fixed
                        // file columns from AddConfigFileToDict, becomes a new node. The first
                        // existing child is cloned as a template because the serialized element is
                        // named ViewdefinitionSpalte, while the config's nodes are Spalte nodes.
                        if (!spalteVorhanden)
                        {
                            // Erstelle "spaltenNode" mit allen Spalteneigenschaften und angehängten Liste (List<String>) 
                            // mit allen Attributnamen (True Or False-Values)
                            // Ergebnis = Extra angehängte Spalte, die nicht in der Massenauswg-Datei vorhanden ist
                            string spalteStrXml    = spalte.Serialize();
                            XmlDocument xmlSpalte  = new XmlDocument();
                            xmlSpalte.LoadXml(spalteStrXml);

                            XmlNode spaltenNode = xmlSpalte.SelectSingleNode("ViewdefinitionSpalte");
                            if (spaltenNode != null)
                            {
                                XmlNode insertNode  = viewMassenauswertNode.FirstChild.Clone();

                                // Liste von Strings (= SpaltenAttribute )
                                List<string> attrNameList = new List<string>();
                                foreach (XmlAttribute attr in spaltenNode.Attributes)
                                {
                                    attrNameList.Add(attr.Name);

                                    // Im Kopierten Knoten den Attr-Inhalt der spaltenNode anhängen. Falls Attr (Column im Knoten 'insertNode') noch nicht
                                    // vorhanden, neue Attr (in 'append'-Form) erstellen 
                                    if (insertNode.Attributes[attr.Name] != null)
                                    {
                                        insertNode.Attributes[attr.Name].Value = attr.Value;
                                    }
                                    else if (!attr.Name.StartsWith("xmlns:"))
                                    {
                                        XmlAttribute newAttr = newViewDef_xml.CreateAttribute(attr.Name);
                                        newAttr.Value        = attr.Value;
                                        insertNode.Attributes.Append(newAttr);
                                    }
                                }

                                // Kopierten Knoten bereinigen (Überflüssige Attribute löschen):
                                // Suche im Kopierten Knoten alle Attribute - mit StrList.Includes (xmlNameList) nur die dort gelisteten ('InList') 
                                // Attribute behalten, alle anderen löschen. 
                                int i = 0;
                                // Removes template attributes that the serialized column lacks.
                                // After a removal the index steps back, so the attribute that
                                // moved into that slot is checked next. Example: with attributes
                                // A, X, B and the list A, B, X at index 1 is removed, i returns to
                                // 1, and B is checked.
                                do
                                {
                                    XmlAttribute attr = insertNode.Attributes[i++];
                                    if (!attrNameList.Contains(attr.Name))
                                    {
                                        insertNode.Attributes.Remove(attr);
                                        i--;
                                    }
                                }
                                while (i < insertNode.Attributes.Count);
                                viewMassenauswertNode.InsertBefore(insertNode, afterNode);
                            }
                        }
                    }
                    #endregion

                    // Ergebnis in Form-ShowTable anzeigen
                }
                
                if(progressBar1.Value < progressBar1.Maximum)
                {
                    progressBar1.Value += 1;
                }
                string zusaetzlicheHilfeInfo = EvdaniaHelpTopicId_HEViewer.MassenauswertungErgebnis;
                // Show returns immediately, so this handler ends while the result window stays
                // open on its own.
                FrmShowTable frmMassenauswert = new FrmShowTable(tableMassenauswertg, Evdania.Viewer.Core.Properties.Resources.Massenauswertung, 
                                                      Evdania.Viewer.Core.Properties.Resources.Massenauswertung, newViewDef_xml, viewMassenauswertNode, 
                                                      false, zusaetzlicheHilfeInfo, tbDirectory.Text);
                progressBar1.Visible = false;
                frmMassenauswert.Show();
            }
            catch (Exception exception)
            {
                // A failure before Show is only logged and no result window appears; the finally
                // block hides the progress bar in every case.
                Evdania.IO.Logger.Log.Message(exception);
            }
            finally
            {
                progressBar1.Visible = false;
            }

        }

        /// <summary>
        /// Anzahl der Ergebnisspalten fuer die Ausgabe: ViewdefSpalte + Elementwerte
        /// </summary>
        /// <returns>Anzahl der Ergebnisspalten</returns>
        private int GetAnzahlErgebnisSpalten()
        {
            // Counts the checked list entries plus every element value, whatever that element's
            // Visible flag is.
            int anzahlErgebnisspalten = 0;
            foreach(ListViewItem item in listViewAusgabewerte.Items)
            {
                if (item.Checked)
                {
                    anzahlErgebnisspalten++;
                }
            }
            anzahlErgebnisspalten += listElementwerte.Count;
            return anzahlErgebnisspalten;
        }

        /// <summary>
        /// Bildet die aus den Projekt-Konfigurationsdateien (= *.view.config.xml) ermittelten Attribute (ViewDefinition) in einer Klasse ab. 
        /// </summary>
        /// <param name="configFile">gefundene Projekt-Konfigurationsdatei</param>
        private void AddConfigFileToDict(FileInfo configFile)
        {
            // Die Spalten die in der ausgewählten .config.xml gelistet sind 
            // ( + die zusätzliche wählbaren Spalten Dateiname, Erstelldatum, Info ).
            if (!dicMassAuswDefInConfigFiles.ContainsKey(configFile))
            {
                // Liste aller Spaltendefinitionen erstellen, die vom Typ ‚ViewdefinitionSpalte‘ sind.
                Viewdefinition viewDef  = new Viewdefinition();
                // The four fixed columns come first in every entry. Only Information starts
                // hidden, and btnOk_Click shows it when a database fails.
                viewDef.Massenauswertung = new List<ViewdefinitionSpalte>();

                ViewdefinitionSpalte neueSpalte = new ViewdefinitionSpalte();

                // Massenauswertung soll immer DateiName, Erstelldatum und RelativDateiPfad als Felder enthalten.
                neueSpalte.Name                 = StrDateiname;
                neueSpalte.DisplayName          = Evdania.Viewer.Core.Properties.Resources.Dateiname;
                neueSpalte.SQL                  = string.Empty;
                neueSpalte.Visible              = true;
                viewDef.Massenauswertung.Add(neueSpalte);

                neueSpalte                      = new ViewdefinitionSpalte();
                neueSpalte.Name                 = StrRelDateipfad;
                neueSpalte.DisplayName          = Evdania.Viewer.Core.Properties.Resources.RelativerDateipfad;
                neueSpalte.SQL                  = string.Empty;
                neueSpalte.Visible              = true;
                viewDef.Massenauswertung.Add(neueSpalte);

                neueSpalte                      = new ViewdefinitionSpalte();
                neueSpalte.Name                 = StrErstelldatum;
                neueSpalte.DisplayName          = Evdania.Viewer.Core.Properties.Resources.Erstelldatum;
                neueSpalte.SQL                  = string.Empty;
                neueSpalte.Visible              = true;
                viewDef.Massenauswertung.Add(neueSpalte);

                neueSpalte                      = new ViewdefinitionSpalte();
                neueSpalte.Name                 = StrInformation;
                neueSpalte.DisplayName          = Evdania.Viewer.Core.Properties.Resources.Information;
                neueSpalte.SQL                  = string.Empty;
                neueSpalte.Visible              = false;
                viewDef.Massenauswertung.Add(neueSpalte);

                // Set only when the XML has at least one Massenauswertung/Spalte node. Without
                // one, the file is left out of the dictionary even though the fixed columns exist.
                bool massenauswertungAttrVorhanden  = false;
                
                XmlReader reader     = null;
                XmlDocument xmlDoc = new XmlDocument();
                try
                {
                    if (File.Exists(configFile.FullName))
                    {
                        // Anzuwendende Einstellung der xml-Reader/Loader (für die zu inkludierenden xml-Dateien)
                        using (StreamReader sr = new StreamReader(configFile.FullName))
                        {
                            ResourceManager rm  = Evdania.Viewer.Core.Properties.ConfigRessources.ResourceManager;
                            string strXml = HelperClassGeneral.ReplaceDisplayTexts(sr.ReadToEnd(), rm);
                            XmlReaderSettings settings = new XmlReaderSettings();
                            settings.ConformanceLevel = ConformanceLevel.Auto;
                            settings.IgnoreWhitespace = true;
                            settings.IgnoreComments = true;
                            reader = XmlReader.Create(new StringReader(strXml), settings);
                        }
                    }

                    if (reader != null)
                    {
                        // Attributenamen/DisplayText und Visible-Werte der Massenauswert-Spalten in einer Liste speichern
                        xmlDoc.Load(reader);
                        XmlNodeList spaltenListe = xmlDoc.SelectNodes("/Viewdefinition/Massenauswertung/Spalte");
                        if (spaltenListe != null && spaltenListe.Count > 0)
                        {
                            massenauswertungAttrVorhanden = true;
                            foreach (XmlNode xmlNode in spaltenListe)
                            {
                                ViewdefinitionSpalte neuerViewDef = new ViewdefinitionSpalte();
                                // Name, DisplayName and SQL must be present. A missing one throws,
                                // the empty catch below swallows the exception, and the whole file
                                // is left out of the dictionary.
                                neuerViewDef.Name                 = xmlNode.Attributes["Name"].Value;
                                neuerViewDef.DisplayName          = xmlNode.Attributes["DisplayName"].Value;
                                neuerViewDef.SQL                  = xmlNode.Attributes["SQL"].Value;
                                // Visible is applied only when the attribute is present and parses
                                // as a boolean; otherwise the column keeps the default of a new
                                // ViewdefinitionSpalte.
                                if (xmlNode.Attributes["Visible"] != null)
                                {
                                    bool visible = true;
                                    if (bool.TryParse(xmlNode.Attributes["Visible"].Value, out visible))
                                    {
                                        neuerViewDef.Visible  = visible;
                                    }
                                }
                                viewDef.Massenauswertung.Add(neuerViewDef);
                            }
                        }

                        // The count is at least four from the fixed columns, so
                        // massenauswertungAttrVorhanden alone decides whether the file is added.
                        if (viewDef.Massenauswertung.Count > 0)
                        {
                            if (massenauswertungAttrVorhanden)
                            {
                                dicMassAuswDefInConfigFiles.Add(configFile, viewDef);
                            }
                        }
                    }
                }

                catch (Exception)
                {
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }
            }
        }



        
        private void btnAbort_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }


        private void btnHelp_Click(object sender, EventArgs e)
        {  
            Help.ShowHelp(EvdaniaHelp.SecretHelpParentWindow, EvdaniaHelp.HelpFile, HelpNavigator.TopicId, EvdaniaHelpTopicId_HEViewer.MassenauswertungVorgaben);
        }


        private void btnSelectDirectory_Click(object sender, EventArgs e)
        {
            // The folder dialog starts at the typed directory when it exists. A path chosen in the
            // dialog replaces the text and starts a new search.
            if (Directory.Exists(tbDirectory.Text.Trim()))
            {
                folderBrowserDialog1.SelectedPath = tbDirectory.Text.Trim();
            }

            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                tbDirectory.Text = folderBrowserDialog1.SelectedPath;
                FillListDBFiles();
            }
        }
        /// <summary>
        /// Sucht ausgehend von der Verzeichnisangabe in tbDirectory alle dataBase.Files des ausgewählten  
        /// DBType (zB .MDB) - Files und füllt den UI-Container(lboxFoundDbs)
        /// </summary>
        private void FillListDBFiles()
        {
            // Resets the found-file list, the problem indices and the display before anything
            // else. An empty or missing directory then leaves an empty result, and btnOk_Click
            // finds nothing to do.
            lbAnzFoundDBs.Text           = string.Empty;
            lbRemark.Visible             = false;
            lboxFoundDbs.Items.Clear();
            listDBFiles                  = new List<FileInfo>();
            idxDBsProbl                  = new List<int>();

            string directoryPath         = tbDirectory.Text.Trim();

            if (directoryPath.Length < 1)
            {
                return;
            }

            if (Directory.Exists(directoryPath) == false)
            {
                MessageBox.Show(
                    string.Format(Evdania.Viewer.Core.Properties.Resources.VerzeichnisNichtGefunden, directoryPath));
                return;
            }


            DirectoryInfo dirInf  = new DirectoryInfo(directoryPath);
            // Normalised as in tbDateiExtension_Leave: the text is upper-cased and cut to the part
            // after the last dot, so "*.mdb" gives "MDB" and "a.b.c" gives "C". The file pattern
            // is "*" plus that part, so an empty field matches every file.
            dateiExtension        = tbDateiExtension.Text.ToUpper();

            if (dateiExtension.Contains('.'))
            {
                string[] dateiExtensions = dateiExtension.Split(new char[] { '.' });
                if (dateiExtensions != null && dateiExtensions.Length > 0)
                {
                    dateiExtension       = dateiExtensions[dateiExtensions.Length - 1];
                }
            }

            progressBar1.Minimum = 0;

            // Counts the matching files in the whole tree only to size the progress bar. If the
            // recursive listing fails, the error is shown and the bar keeps the partial count;
            // FillListDBFilesFromFolder never pushes the value past Maximum.
            int maxValConst      = dirInf.GetFiles("*" + dateiExtension).Count();
            try
            {
                DirectoryInfo[] subDir = dirInf.GetDirectories("*", SearchOption.AllDirectories);
                for (int i = 0; i < subDir.Count(); i++)
                {
                    maxValConst     += subDir[i].GetFiles("*" + dateiExtension).Count();
                }
            }
            catch (Exception exc1)
            { 
                MessageBox.Show(exc1.Message);
            }

            progressBar1.Maximum = maxValConst + 1;
            progressBar1.Visible = true;
            progressBar1.Value = 1;

            try
            {
                // Aufruf der eigentlichen Datenbank-Such-Funktion
                FillListDBFilesFromFolder(dirInf);

                if (listDBFiles.Count == 1)
                {
                    // The singular or plural message is chosen by count, and both show the
                    // selected type name.
                    lbAnzFoundDBs.Text = string.Format(Evdania.Viewer.Core.Properties.Resources.Massenauswertg_eineDBGefunden, cbDBTyp.SelectedItem);
                }
                else
                {
                    lbAnzFoundDBs.Text = string.Format(Evdania.Viewer.Core.Properties.Resources.Massenauswertg_nDBsGefunden,
                                             listDBFiles.Count.ToString(), cbDBTyp.SelectedItem);
                }
                // i runs in step with listDBFiles, so it equals the indices recorded in
                // idxDBsProbl for files that failed to open. Those entries get the " (*)" mark,
                // and the remark label is shown.
                int i = 0;

                // Eventuell als problematisch eingestufte Datenbanken markieren
                int pfadLen;
                int subPfadLen;
                foreach (FileInfo infoFi in listDBFiles) 
                {
                    // Each entry shows "..." followed by the path below the search directory;
                    // btnDelViews_Click strips those three characters to rebuild the path.
                    // Example: directory D:\X and file D:\X\A\f.mdb appear as ...\A\f.mdb.
                    pfadLen    = directoryPath.Length;
                    subPfadLen = infoFi.FullName.Length - directoryPath.Length;
                    if (subPfadLen < 0)
                    {
                        subPfadLen = 0;
                        
                    }
                    if (idxDBsProbl.Contains(i++))
                    {
                        lboxFoundDbs.Items.Add("..." + infoFi.FullName.Substring(pfadLen, subPfadLen) + " (*)");
                        lbRemark.Visible = true;
                    }
                    else
                    {
                        lboxFoundDbs.Items.Add("..." + infoFi.FullName.Substring(pfadLen, subPfadLen));
                    }
                }
                
            }
            catch (Exception exc)
            {
                Evdania.IO.Logger.Log.Message(exc);
            }

            progressBar1.Visible = false;
            // The follow-up actions are enabled only when at least one file was found, problem
            // files included.
            btnErweitert.Enabled = listDBFiles.Count > 0;
            btnOk.Enabled        = listDBFiles.Count > 0;
            btnDelViews.Enabled  = listDBFiles.Count > 0;
            RememberLetztesVerzeichnis();
            UpdateButtonLetztesVerzeichnis();
        }

        /// <summary>
        /// Walks the directory tree depth-first: the files of this directory first, then each
        /// subdirectory recursively. A file is kept when any of its program info entries has a
        /// Programm equal to the selected combo text. A file that can't be opened or read is still
        /// kept, and its index is recorded before it is added, so the index equals its position in
        /// listDBFiles.
        /// </summary>
        private void FillListDBFilesFromFolder(DirectoryInfo directory)
        {
            int fileCount = directory.GetFiles("*" + dateiExtension).Count();
            
            // The bar advances by this folder's file count only if that stays within Maximum, so a
            // difference from the pre-count can't push it over the limit.
            if (fileCount > 0 && progressBar1.Value + fileCount <= progressBar1.Maximum)
            {
                progressBar1.Value += fileCount;
            }

            FileInfo[] infoFile  = directory.GetFiles("*" + dateiExtension);
            
            for (int i = 0; i < infoFile.Length; i++)
            {
                try
                {
                    directDB.Open(infoFile[i].FullName);
                    List<EvdaniaProgInfo> evdaniaProgInfoliste = directDB.GetProgInfos();

                    foreach (EvdaniaProgInfo evdaniaProgInfo in evdaniaProgInfoliste)
                    {
                        if (evdaniaProgInfo.Programm.Equals(cbDBTyp.SelectedItem))
                        {
                            listDBFiles.Add(infoFile[i]);
                            break;
                        }
                    }
                }
                catch (Exception)
                {
                    idxDBsProbl.Add(listDBFiles.Count);
                    listDBFiles.Add(new FileInfo(infoFile[i].FullName));
                }
                finally
                {
                    // Closing in finally leaves the shared directDB closed for the next file,
                    // whether or not the read succeeded.
                    directDB.Close();
                }

            }
            DirectoryInfo[] subDirectory = null;
            
            try
            {
                // Exceptions here, including those raised while a subdirectory's own files are
                // listed, are swallowed. The loop over this level's remaining subdirectories then
                // stops, and the search keeps what it has found.
                subDirectory = directory.GetDirectories();

            if (subDirectory != null && subDirectory.Length > 0)
            {
                for (int i = 0; i < subDirectory.Length; i++)
                {
                    FillListDBFilesFromFolder(subDirectory[i]);
                }
            }
            }
            catch(Exception)
            {
            }
        }

        private void cbDBTyp_SelectedIndexChanged(object sender, EventArgs e)
        {

            // Takes the first dictionary key whose file name starts with the combo text, rebuilds
            // the output column list from its definition and searches again. If currentConfigFile
            // is already set and the combo text starts with its full file name, nothing happens.
            if (currentConfigFile == null || !cbDBTyp.SelectedItem.ToString().StartsWith(currentConfigFile.Name))
            {
                foreach (FileInfo configFile in dicMassAuswDefInConfigFiles.Keys)
                {
                    if (configFile.Name.StartsWith(cbDBTyp.SelectedItem.ToString()))
                    {
                        currentConfigFile = configFile;
                        break;
                    }
                }

                listViewAusgabewerte.Items.Clear();

                ListViewItem newItem;
                if (dicMassAuswDefInConfigFiles.TryGetValue(currentConfigFile, out currentViewDef))
                {
                    foreach (ViewdefinitionSpalte spalte in currentViewDef.Massenauswertung)
                    {
                        if (!spalte.Name.Equals(StrInformation))
                        {
                            // The Information column is never offered here; only
                            // SetInfoSpalteVisibility controls it. Each change of Checked raises
                            // ItemChecked and thereby ValidateSpaltenanzahl.
                            newItem         = listViewAusgabewerte.Items.Add(spalte.DisplayName);
                            newItem.Checked = spalte.Visible;
                        }
                    }
                }

                FillListDBFiles();
            }
        }

        private void tbDateiExtension_Leave(object sender, EventArgs e)
        {
            string newExtension = tbDateiExtension.Text.ToUpper();
            if (newExtension.Contains('.'))
            {
                string[] dateiExtensions = newExtension.Split(new char[] { '.' });
                if (dateiExtensions != null && dateiExtensions.Length > 0)
                {
                    newExtension       = dateiExtensions[dateiExtensions.Length - 1];
                }
            }
            // The search reruns only when the normalised extension differs from the last one
            // searched, ignoring case, or when no search has run yet.
            if (dateiExtension == null || !newExtension.ToUpper().Equals(dateiExtension.ToUpper()))
            {
                FillListDBFiles();
            }
        }

        /// <summary>
        /// Zeigt die Spalte geben die Datenbanken, die in der Massenauswertung nicht ausgewertet werden konnten.
        /// </summary>
        /// <param name="isVisible">Sichtbarkeitsstatus der Spalte</param>
        private void SetInfoSpalteVisibility(bool isVisible)
        {
            // Changes the column object in currentViewDef's list. btnOk_Click's merged list holds
            // the same object, so the change reaches both the result table and the Visible
            // attribute written into the XML later.
            foreach (ViewdefinitionSpalte spalte in currentViewDef.Massenauswertung)
            {
                if (spalte.Name.Equals(StrInformation))
                {
                    spalte.Visible = isVisible;
                    break;
                }
            }
        }
        #region Button auswählen-Events
        private void btnAllesAuswaehlen_Click(object sender, EventArgs e)
        {
            // Each change of Checked raises ItemChecked, so the column count is revalidated once
            // per item.
            foreach (ListViewItem item in listViewAusgabewerte.Items)
            {
                item.Checked = true;
            }
        }
        private void btnAuswahlInvertieren_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listViewAusgabewerte.Items)
            {
                item.Checked = !item.Checked;
            }
        }
        private void btnKeineAuswahl_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listViewAusgabewerte.Items)
            {
                item.Checked = false;
            }
        }
        #endregion

        #region Letztes Verzeichnis

        private void FrmMassenauswertg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stores the current directory in the settings when the form closes; the Load handler
            // of the next instance offers that directory as the previous one.
            RememberLetztesVerzeichnis();
        }

        #endregion

        private void btnErweitert_Click(object sender, EventArgs e)
        {
            // Passes the displayed entries of the found-file list, "..." prefix included, together
            // with listElementwerte to the extended dialog, which opens modally. After the dialog
            // closes, the element grid is refilled with isFill set, shown or hidden, and its
            // columns are sized to content; then the view hint is updated and the column count
            // checked.
            List<string> listFoundDBFiles = new List<string>();
            foreach (object foundDbFile in lboxFoundDbs.Items)
            {
                listFoundDBFiles.Add(foundDbFile as string);
            }
            FrmMassenauswertgErw frmMassenauswertgExt = new FrmMassenauswertgErw(currentConfigFile, listElementwerte, tbDirectory.Text, listFoundDBFiles);

            // Neue Liste für die Eingabemaske vorbereiten 
            frmMassenauswertgExt.ShowDialog();

            isFill = true;

            FrmMassenauswertgErw.FillGridSelektierteElemWerte(tableElemwerte, listElementwerte);
            
            isFill = false;

            SetGridSelektierteElemWerteVisible();
            
            // Grid so breit machen wie möglich.
            if (tableElemwerte.Rows.Count > 0)
            {
                foreach (C1.Win.C1TrueDBGrid.C1DisplayColumn dCol in grid.Splits[0].DisplayColumns)
                {
                    dCol.AutoSize();
                }
            }

            // Labelinfo pro Hinweis
            List<ViewdefinitionSpalte> result = listElementwerte.FindAll(v => v.IsViewSpalte == true);
            // The hint appears whenever any extra element value is based on a view.
            lbHinweis.Visible = result.Count > 0;
            ValidateSpaltenanzahl();
        }

        /// <summary>
        /// Validierung der Anzahl der Ergebnisspalten.
        /// </summary>
        private void ValidateSpaltenanzahl()
        {
            // Both icons are cleared first, then at most one is set. 101 to 500 columns show the
            // warning; more than 500 show the error, which matches the abort limit in btnOk_Click.
            int anzahlErgebnisspalten = GetAnzahlErgebnisSpalten();
            
            // Fehler-/Warn-Icons loeschen
            errorProvider1.SetError(grid, "");
            warningProvider.SetError(grid, "");
            
            if (anzahlErgebnisspalten > AnzahlTabellenspaltenMax)
            {
                errorProvider1.SetError(grid, Resources.Massendaten_AbbruchZuVieleErgspalten);
            }
            else if (anzahlErgebnisspalten > AnzahlTabellenspaltenWarnung)
            {
                warningProvider.SetError(grid, Resources.Massendaten_WarnungVieleErgSpalten);
            }
        }

        private void grid_ColResize(object sender, C1.Win.C1TrueDBGrid.ColResizeEventArgs e)
        {
            // A column that a resize leaves invisible is made visible again.
            if (e.Column.Visible == false)
            {
                e.Column.Visible = true;
            }
        }

        /// <summary>
        /// Sucht aufgrund der im Textfeld für das Massenverzeichnis enthaltenen Verzeichnisangabe die Datenbanken
        /// </summary>
        private void tbDirectory_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Each validation of the text box reruns the full search, even when the text is
            // unchanged.
            FillListDBFiles();
        }


        /// <summary>Merken des letzten Verzeichnisses</summary>
        private void RememberLetztesVerzeichnis()
        {
            // vorherigesVerzeichnis takes the settings path before the current directory is
            // written, so it keeps the earlier directory; on the first call from Load that is the
            // saved path.
            if (ViewerManager.Settings.Projektverzeichnis != null && 
                ViewerManager.Settings.Projektverzeichnis.Pfad != null)
            {
                vorherigesVerzeichnis = ViewerManager.Settings.Projektverzeichnis.Pfad;
            }

            try
            {
                EinstellungenProjektverzeichnis projVerz = ViewerManager.Settings.Projektverzeichnis;
                if (projVerz == null)
                {
                    projVerz = new EinstellungenProjektverzeichnis();

                    projVerz.Pfad = System.Windows.Forms.Application.UserAppDataPath;
                }

                // Only a directory typed in tbDirectory that exists replaces the stored path; any
                // exception is logged.
                if (tbDirectory.Text.Length > 0 && Directory.Exists(tbDirectory.Text.Trim()))
                {
                    projVerz.Pfad = tbDirectory.Text.Trim();
                }
            }
            catch (Exception exc_momentanVerz)
            {
                Evdania.IO.Logger.Log.Message(exc_momentanVerz);
            }
        }

        private void UpdateButtonLetztesVerzeichnis()
        {
            // The tooltip is cleared first so that a disabled button shows none. When a previous
            // directory is known, the tooltip shows the label text followed by that path.
            toolTip1.SetToolTip(this.btnVorherigesVerz, string.Empty);
            btnVorherigesVerz.Enabled = !string.IsNullOrEmpty(vorherigesVerzeichnis);
            if (btnVorherigesVerz.Enabled)
            {
                toolTip1.SetToolTip(this.btnVorherigesVerz, Resources.Massenauswertg_LetzesVerz + "\n" + vorherigesVerzeichnis);
            }
        }

        private void btnVorherigesVerz_Click(object sender, EventArgs e)
        {
            // A previous directory that no longer exists is ignored.
            if (Directory.Exists(vorherigesVerzeichnis))
            {
                tbDirectory.Text = vorherigesVerzeichnis;
                folderBrowserDialog1.SelectedPath = vorherigesVerzeichnis;
                FillListDBFiles();
            }
        }
        
        

        private void btnDelViews_Click(object sender, EventArgs e)
        {
            // For each listed file, rebuilds the full path by removing the three-character "..."
            // prefix and prepending the directory text, then deletes all views in that database. A
            // file is touched only when it and the current config file both exist. directDB is
            // replaced by a fresh instance per file, and each failure is logged while the loop
            // goes on.
            this.Cursor = Cursors.WaitCursor;

            foreach (object foundDbFile in lboxFoundDbs.Items)
            {
                directDB                = new DirectDatabase();
                String tmpFoundDbFileName = (foundDbFile as string).Remove(0, 3);
                try
                {
                    FileInfo fileInfo = new FileInfo(tbDirectory.Text + tmpFoundDbFileName);
                    if (File.Exists(fileInfo.FullName) && File.Exists(currentConfigFile.FullName))
                    {
                        try
                        {
                            directDB.Open(fileInfo.FullName);
                            directDB.DeleteAllViews();
                        }
                        catch (Exception exc)
                        {
                            Evdania.IO.Logger.Log.Message(exc);
                        }
                        finally
                        {
                            directDB.Close();
                        }
                    }
                }
                catch (ArgumentException exc_path)
                {
                   // FileInfo throws ArgumentException for an invalid path. It is logged, wrapped
                   // in a new exception whose message is the combined path.
                   ArgumentException argException = new ArgumentException(tbDirectory.Text + tmpFoundDbFileName, exc_path);
                   Evdania.IO.Logger.Log.Message(argException);
                }
            }

            this.Cursor = Cursors.Default;
        }


        /// <summary>
        /// Creates every index of the definition, then every view, in the open database, with names
        /// upper-cased. Each failed index or view shows a message box titled with its name, and the
        /// remaining ones are still tried. Because btnOk_Click calls this once per file, the same
        /// failure can appear once per file. Nothing happens when the database isn't open.
        /// </summary>
        internal static void Create_ViewsAndIndicies(DirectDatabase db, Viewdefinition viewDef)
        {
            if (db == null || db.IsOpen == false || viewDef == null)
            {
                return;
            }
            List<ViewdefinitionIndex> indices = viewDef.Index;
            if (indices != null && indices.Count > 0)
            {
                foreach (ViewdefinitionIndex index in indices)
                {
                    string indexName     = index.Name.ToUpper();
                    string tableName     = index.Tabelle.ToUpper();
                    string indexSpalten  = index.Spalten.ToUpper();

                    try
                    {
                        db.CreateIndex(indexName, tableName, indexSpalten, index.IsPrimaryKey);
                    }
                    catch (Exception exc)
                    {
                        System.Windows.Forms.MessageBox.Show(exc.Message, index.Name);
                    }
                }
            }

            // ggf benötigte Views erstellen. 
            List<TypAnsicht> ansichtenListe = viewDef.Ansicht;
            foreach (TypAnsicht elem in ansichtenListe)
            {
                String sql = elem.SQL;
                try
                {
                   db.CreateView(elem.Name.ToUpper(), sql);
                   db.RowCountTable(elem.Name.ToUpper());
                }
                catch (Exception exc)
                {
                    System.Windows.Forms.MessageBox.Show(exc.Message, elem.Name);
                }
            }
        }

        private void listViewAusgabewerte_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Rechecks the column limit on every check change, including those made by the
            // selection buttons and by cbDBTyp_SelectedIndexChanged.
            ValidateSpaltenanzahl();
        }
        /// <summary>
        /// Beim Löschen in Grid muss das zu löschende Element auch aus der Auswertungsliste entfernt werden.
        /// </summary>
        private void grid_BeforeDelete(object sender, C1.Win.C1TrueDBGrid.CancelEventArgs e)
        {
            if (isFill)
            {
                return;
            }
            // The row is matched to an element value by the table display name in column 0 and by
            // columns 1 and 2 joined with ", " against DisplayName. For example, values T, A, B
            // match an element with TabellenDisplayName T and DisplayName "A, B". Only the first
            // match is removed.
            DataRow selectedRow               = ((DataRowView) grid[grid.Row]).Row;
            ViewdefinitionSpalte toDeleteElem = null;
            foreach (ViewdefinitionSpalte elem in listElementwerte)
            {
                string tableName  = selectedRow[0].ToString();
                string elemNames  = selectedRow[1].ToString() + ", " + selectedRow[2].ToString();
                if (tableName.Equals(elem.TabellenDisplayName) && elemNames.Equals(elem.DisplayName))
                {
                    toDeleteElem  = elem;
                    break;
                }
            }
            if (toDeleteElem != null)
            {
                listElementwerte.Remove(toDeleteElem);
            }
        }
        #endregion
    }
}
