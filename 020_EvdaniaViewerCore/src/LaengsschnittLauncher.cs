/*
 * Builds the data for a longitudinal section chart along a fixed chain of edges and nodes, then
 * feeds water levels into it from an animation and from other loaded databases. The constructor
 * takes the section definition and the Laengsschnitt config node of the current database. ReadData
 * turns every edge and node into rows of a DataSet, with X as the running distance along the chain
 * in the point tables. GetLaengsschnittData and the Y range properties load that DataSet lazily.
 * SetzeAktuellerWasserstand overwrites the water level series, and ReadInsertSameData adds one
 * series per other database. Every query text comes from the config, with the element id quoted
 * into its @1 placeholder.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using Evdania.Gui.Controls;
using System.Data;
using System.Xml;

namespace Evdania.Viewer.Core
{
    public class LaengsschnittLauncher : IEvdaniaLaengssschnittLauncher
    {
        /// <summary>
        /// Section definition. The order of Kantenliste and Knotenliste decides how edges and nodes
        /// are read, placed along X and matched by position.
        /// </summary>
        private TypLaengsschnitt lsDefinition;
        /// <summary>
        /// Config node of the current database's active mode. It supplies the SQLKante and
        /// SQLKnoten queries and the axis and display name attributes. The constructor throws
        /// without it, so it is non-null afterwards.
        /// </summary>
        private XmlNode nodeLaengsschnitt = null;
        /// <summary>
        /// Null until the first ReadData. Each ReadData replaces it with a new DataSet.
        /// </summary>
        private DataSet dataset;
        /// <summary>
        /// Name of this database's water level table: the prefix plus the internal table name of
        /// the database base name. ReadInsertSameData builds names for other databases the same
        /// way, so each database gets its own table in one DataSet.
        /// </summary>
        private string Wasserstand;

        /// <summary>
        /// Sentinel values: MaxValue and MinValue mean no node row has been read yet. YMinValue and
        /// YMaxValue use this to trigger a load.
        /// </summary>
        private double yMin = double.MaxValue;
        private double yMax = double.MinValue;


        /// <summary>
        /// Shared start of every water level table name. FlagWasserstandPrefix exposes it.
        /// </summary>
        private string WasserstandPrefix = "Wasserstand_";


        public LaengsschnittLauncher(TypLaengsschnitt laengsschnittDef)
        {
            // Only the current database's active mode is consulted. The same node is later reused
            // for queries against other databases in ReadInsertSameData and
            // ValidateLaengsschnittDef.
            nodeLaengsschnitt = ViewerManager.Manager.AktuelleDatenbank.CurrentMode.Config.SelectSingleNode("/Viewdefinition/Netzansicht/Laengsschnitt");

            if (nodeLaengsschnitt == null)
            {
                throw new InvalidOperationException();
            }

            lsDefinition = laengsschnittDef;
            this.Wasserstand = WasserstandPrefix + HelperClassLaengsschnitt.GetTableNameIntern(ViewerManager.Manager.AktuelleDatenbank.Basename);
        }

        public void SetzeAktuellerWasserstand(Animation animation)
        {
            // Each entry covers two consecutive rows of the water level table. Entry k writes oben
            // to row 2k and unten to row 2k+1, which match the start and end points ReadData wrote
            // for the k-th edge.
            List<AnimationLaengsschnitt> werte = animation.GetLaengsschnittData(lsDefinition.Kantenliste);

            int position = 0;

            // The data must be loaded first: dataset stays null until GetLaengsschnittData or a Y
            // range property has run ReadData.
            DataTable table = this.dataset.Tables[Wasserstand];

            foreach (AnimationLaengsschnitt item in werte)
            {
                // A value without HasValue leaves that row's previous level in place. The position
                // still advances, so the pairing stays aligned: entry 0 sets rows 0 and 1, and
                // entry 1 sets rows 2 and 3.
                if (item.oben.HasValue)
                {
                    table.Rows[position][1] = item.oben.Value;
                }
                position++;

                if (item.unten.HasValue)
                {
                    table.Rows[position][1] = item.unten.Value;
                }
                position++;
            }
        }

        /// <summary>
        /// Rebuilds the whole DataSet from the current database. Edges are read first because their
        /// lengths give the distances at which nodes are placed; nodes follow. The Y range fields
        /// are only widened here and never reset, so after a reload they still include extremes of
        /// earlier loads.
        /// </summary>
        private void ReadData()
        {
            // Both child elements are required in the config for a load.
            string sqlQueryKanten = nodeLaengsschnitt.SelectSingleNode("SQLKante").InnerText;
            string sqlQueryKnoten = nodeLaengsschnitt.SelectSingleNode("SQLKnoten").InnerText;

            dataset = new DataSet();

            DataTable datatable = new DataTable("Sohle");

            datatable.Columns.Add("X", typeof(double));
            datatable.Columns.Add("Y", typeof(double));
            
            this.dataset.Tables.Add(datatable);

            datatable = new DataTable("Profil");
            datatable.Columns.Add("X", typeof(double));
            datatable.Columns.Add("Y", typeof(double));
            this.dataset.Tables.Add(datatable);

            datatable = new DataTable("Gelaende");
            datatable.Columns.Add("X", typeof(double));
            datatable.Columns.Add("Y", typeof(double));
            this.dataset.Tables.Add(datatable);

            datatable = new DataTable(Wasserstand);
            datatable.Columns.Add("X", typeof(double));
            datatable.Columns.Add("Y", typeof(double));
            this.dataset.Tables.Add(datatable);


            datatable = new DataTable("Schacht");
            datatable.Columns.Add("X", typeof(double));
            datatable.Columns.Add("Y", typeof(double));
            datatable.Columns.Add("Y1", typeof(double));
            this.dataset.Tables.Add(datatable);


            // One row per found edge with its raw length, bottom heights and profile height,
            // independent of X.
            datatable = new DataTable("Transportelement");
            datatable.Columns.Add("Laenge", typeof(double));
            datatable.Columns.Add("SohleOben", typeof(double));
            datatable.Columns.Add("SohleUnten", typeof(double));
            datatable.Columns.Add("Profilhoehe", typeof(double));
            this.dataset.Tables.Add(datatable);


            double posX = 0;

            // One start station per edge, plus the final end. Edges of 10, 20 and 30
            // give 0, 10, 30, 60. Node i is drawn at entry i, so Knotenliste is expected to hold
            // one more entry than Kantenliste.
            List<double> entfernungList = new List<double>();

            // Read lines
            foreach (string element in lsDefinition.Kantenliste)
            {
                // Single quotes are doubled so the id cannot end a quoted SQL literal in the
                // configured query.
                string sqlQuery = sqlQueryKanten.Replace("@1", element.Replace("'","''"));

                Extran.Database.DB db = ViewerManager.Manager.AktuelleDatenbank.DB;
                System.Data.Common.DbDataReader reader = db.ReadSelect(sqlQuery);

                // The entry is added before Read, so an edge with no row still yields an entry and
                // node indexes stay aligned. Such an edge counts as length zero.
                entfernungList.Add(posX);
                if (reader.Read())
                {

                    // The SQLKante result has a fixed column order: 3 is length, 4 is profile
                    // height, 5 and 6 are the stored start and end bottoms, and 7 and 8 are the
                    // water levels at the same ends.
                    double laenge = reader.GetDouble(3);

                    double profilHoehe = reader.GetDouble(4);

                    double von_Y;
                    double von_YDelta;
                    double bis_Y;
                    double bis_YDelta;

                    //!!!Die Sohlhoehen Knoten-Kante kann mit "Umgekehrte Fliessrichtung" vertauscht sein!!! 
                    //Bestimmung der Knoten-Kante
                    if (HelperClassLaengsschnitt.TryGetIsKanteMitFliessrichtung(element, lsDefinition.Knotenliste, lsDefinition.Kantenliste, ViewerManager.Manager.Netzansicht))
                    {
                        //Kante ist mit Fliessrichtung
                        von_Y = reader.GetDouble(5);
                        bis_Y = reader.GetDouble(6);
                        // A NULL water level falls back to the bottom height at that end, so the
                        // line sits on the bottom there.
                        if (reader.IsDBNull(7))
                        {
                            von_YDelta = von_Y;
                        }
                        else
                        {
                            von_YDelta = reader.GetDouble(7);
                        }
                        if (reader.IsDBNull(8))
                        {
                            bis_YDelta = bis_Y;
                        }
                        else
                        {
                            bis_YDelta = reader.GetDouble(8);
                        }
                    }
                    else
                    {
                        //Kante ist gegens Fliesrichtung, Sohlhoehen stehen verdreht in der DB
                        von_Y = reader.GetDouble(6);
                        // Swapping 5 with 6 and 7 with 8 keeps von at the end where the section
                        // enters the edge. X then grows along the node order.
                        bis_Y = reader.GetDouble(5);
                        if (reader.IsDBNull(8))
                        {
                            von_YDelta = von_Y;
                        }
                        else
                        {
                            von_YDelta = reader.GetDouble(8);
                        }
                        if (reader.IsDBNull(7))
                        {
                            bis_YDelta = bis_Y;
                        }
                        else
                        {
                            bis_YDelta = reader.GetDouble(7);
                        }
                    }
                    

                    // Each edge adds two points to Sohle, Profil and the water level table, at
                    // posX and posX + laenge. Example: posX 120, length 50, bottoms 100.0 and
                    // 99.5, profile 1.0 give Sohle (120, 100.0), (170, 99.5) and Profil (120,
                    // 101.0), (170, 100.5). Adjacent edges share the X where they meet.
                    DataRow row = this.dataset.Tables["Sohle"].NewRow();
                    row[0] = posX;
                    row[1] = von_Y; 
                    this.dataset.Tables["Sohle"].Rows.Add(row);

                    row = this.dataset.Tables["Sohle"].NewRow();
                    row[0] = posX + laenge;
                    row[1] = bis_Y;
                    dataset.Tables["Sohle"].Rows.Add(row);


                    row = this.dataset.Tables["Profil"].NewRow();
                    row[0] = posX;
                    row[1] = von_Y + profilHoehe;
                    this.dataset.Tables["Profil"].Rows.Add(row);

                    row = this.dataset.Tables["Profil"].NewRow();
                    row[0] = posX + laenge;
                    row[1] = bis_Y + profilHoehe;
                    this.dataset.Tables["Profil"].Rows.Add(row);

                    //hier wird Datenbankfeld "Wasserstand" versorgt
                    row = this.dataset.Tables[this.Wasserstand].NewRow();
                    row[0] = posX;
                    row[1] = von_YDelta;
                    this.dataset.Tables[this.Wasserstand].Rows.Add(row);
                    
                    row = this.dataset.Tables[this.Wasserstand].NewRow();
                    row[0] = posX + laenge;
                    row[1] = bis_YDelta;
                    this.dataset.Tables[this.Wasserstand].Rows.Add(row);

                    row = dataset.Tables["Transportelement"].NewRow();
                    row["Laenge"] = laenge;
                    row["SohleOben"] = von_Y;
                    row["SohleUnten"] = bis_Y;
                    row["Profilhoehe"] = profilHoehe;
                    this.dataset.Tables["Transportelement"].Rows.Add(row);

                    // Only edges that returned a row advance the distance.
                    posX += laenge;
                }

                reader.Close();
            }

            // Total length of the chain, which is the X of the last node.
            entfernungList.Add(posX);

            // Index into entfernungList. It advances for every node, found or not.
            int i = 0;

            // Read nodes
            foreach (string element in this.lsDefinition.Knotenliste)
            {
                string sqlQuery = sqlQueryKnoten.Replace("@1", element.Replace("'", "''"));

                Extran.Database.DB db = ViewerManager.Manager.AktuelleDatenbank.DB;
                System.Data.Common.DbDataReader reader = db.ReadSelect(sqlQuery);

                if (reader.Read())
                {
                    // The SQLKnoten result has column 1 as shaft bottom and column 2 as terrain
                    // height.
                    double sohle = reader.GetDouble(1);
                    double gelaende = reader.GetDouble(2);

                    // Schacht stores terrain as Y and bottom as Y1, one row per found node at its
                    // distance.
                    DataRow row = this.dataset.Tables["Schacht"].NewRow();
                    row[0] = entfernungList[i];
                    row[1] = gelaende;
                    row[2] = sohle;
                    this.dataset.Tables["Schacht"].Rows.Add(row);

                    // The Y range spans from the lowest node bottom to the highest terrain. Edge
                    // bottoms, profile tops and water levels do not enter it.
                    this.yMin = Math.Min(sohle, this.yMin);
                    this.yMax = Math.Max(gelaende, this.yMax);

                    row = this.dataset.Tables["Gelaende"].NewRow();
                    row[0] = entfernungList[i];
                    row[1] = gelaende;
                    this.dataset.Tables["Gelaende"].Rows.Add(row);
                }

                reader.Close();
                ++i;
            }
        }

        /// <summary>
        /// Without a name, the title is the config DisplayName followed by the first and last node,
        /// e.g. nodes A and Z give "&lt;DisplayName&gt;: A - Z". First and Last need a non-empty
        /// Knotenliste.
        /// </summary>
        public string GetLaengsschnittTitle()
        {
            if (String.IsNullOrEmpty(lsDefinition.Name))
            {
                return nodeLaengsschnitt.SelectSingleNode("@DisplayName").Value + ": " + this.lsDefinition.Knotenliste.First() + " - " + this.lsDefinition.Knotenliste.Last();
            }
            else
            {
                return lsDefinition.Name;
            }
        }

        public List<string> ListeNodes
        {
            get { return lsDefinition.Knotenliste; }
        }
        public List<string> ListeLinks
        {
            get { return lsDefinition.Kantenliste; }
        }

        /// <summary>
        /// Loads on first use and then returns the same DataSet. A forced reload replaces it with a
        /// new DataSet that holds only the six base tables.
        /// </summary>
        public DataSet GetLaengsschnittData(bool forceReload)
        {
            if (this.dataset == null || forceReload)
            {
                this.ReadData();
            }
            return this.dataset;
        }

        public string GetNameWasserstandsTabelle()
        {
            return this.Wasserstand;
        }

        public string FlagWasserstandPrefix
        {
            get { return this.WasserstandPrefix; }
        }
        
        /// <summary>
        /// Abbildung Arbeitswerte: X Achse
        /// </summary>
        public string TextXAchse
        {
            get
            {
                if (nodeLaengsschnitt != null)
                {
                    return nodeLaengsschnitt.SelectSingleNode("@XAchse").Value;
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Abbildung Arbeitswerte: Y Achse
        /// </summary>
        public string TextYAchse
        {
            get
            {
                if (nodeLaengsschnitt != null)
                {
                    return nodeLaengsschnitt.SelectSingleNode("@YAchse").Value;
                }
                else
                {
                    return "";
                }
            }
        }

        public double YMinValue
        {
            get 
            {
                // A sentinel still in place means no node row was read, so a load is tried. If no
                // node is found, the load repeats on every access and the sentinel is returned.
                if (this.yMin == double.MaxValue)
                {
                    this.ReadData();
                }
                return this.yMin; 
            }
        }

        public double YMaxValue
        {
            get 
            {
                if (this.yMax == double.MinValue)
                {
                    this.ReadData();
                }
                return this.yMax; 
            }
        }

        /// <summary>
        /// Liefert die Anzahl der Datenbanken, die sich aktuell in der Liste befinden. 
        /// Kann genutzt werden, um die Anzahl der Datenbankelemente in DatenbankListe zu prüfen.
        /// </summary>
        /// <returns></returns>
        public int GetDatenbankListeCount()
        {
            return ViewerManager.Manager.DatenbankListe.Count;
        }
        
        /// <summary>
        /// DataTableCollection.Remove throws for an unknown table name, and the call also fails
        /// while dataset is null. Both cases are logged and reported as false.
        /// </summary>
        public bool TryRemoveDatenreihe(string dataSerieName)
        {
            bool bRemoved = true;
            try
            {
                this.dataset.Tables.Remove(dataSerieName);
            }
            catch (Exception e)
            {
                bRemoved = false;
                Evdania.IO.Logger.Log.Message(e);
            }
            return bRemoved;
        }        

        /// <summary>
        /// Funktion: Datenreihen gleichen Typs immer anzeigen.
        /// Funktion ist im shared Launcher verfuegbar.
        /// </summary>
        /// <returns>true</returns>
        public bool IsFunctionInsertSameAvailable
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Funktion: alle anzeigen kann nur im AgentLaengsschnitt ausgefuehrt werden.
        /// </summary>
        /// <returns>false</returns>
        public bool IsFunctionRefreshAvailable
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Funktion: visuell sichtbare Auswahl loeschen.
        /// </summary>
        /// <returns>true</returns>
        public bool IsFunctionDeleteAvailable
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Liest die Wasserstaende zum Laengsschnitt aus den weiteren geladenen Datenbanken und versorgt die Datentabellen im DataSet.
        /// </summary>
        /// <param name="laengsschnittData">Datenquelle; wird ueber Referenz alimentiert</param>
        /// <param name="databasePath">standard Parameter Funktion Refresh/Update</param>
        /// <param name="programName">standard Parameter Funktion Refresh/Update</param>
        /// <returns>gibt die Anzahl der hinzugefuegten Datentabellen im DataSet zurueck</returns>
        public int ReadInsertSameData(ref DataSet laengsschnittData, string databasePath, string programName)
        {
            int nAddNewDataTables = 0;
            // The cursor is reset only on the normal path after the loop.
            ViewerManager.Manager.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            StringBuilder messages = new StringBuilder();

            // Each other loaded database gets at most one water level table. The database whose
            // file name equals databasePath is skipped.
            foreach (DatenbankManager manager in ViewerManager.Manager.DatenbankListe)
            {
                if (!manager.Dateiname.Equals(databasePath))
                {

                    System.Xml.XmlDocument xmlDocDb = null;

                    // The active mode is preferred; otherwise the first view mode with the same
                    // program name supplies the config. With no match xmlDocDb stays null and the
                    // database is skipped.
                    if (manager.CurrentMode.Programmname.Equals(programName))
                    {
                        xmlDocDb = manager.CurrentMode.Config;
                    }
                    else
                    {
                        foreach (ViewModus viewMode in manager.ViewModi)
                        {
                            if (viewMode.Programmname.Equals(programName))
                            {
                                xmlDocDb = viewMode.Config;
                                break;
                            }
                        }
                    }


                    if (xmlDocDb != null &&
                        xmlDocDb.SelectSingleNode("/Viewdefinition/Netzansicht/Laengsschnitt") != null)
                    {
                        // Name der Datentabelle im Datenset zusammensetzen
                        string flagTableName = WasserstandPrefix + HelperClassLaengsschnitt.GetTableNameIntern(manager.Basename);

                        // An existing table of that name means the series is already present. It
                        // is then neither checked nor counted again.
                        if (!laengsschnittData.Tables.Contains(flagTableName))
                        {
                            // Pruefung der Laengsschnittdefinition auf die neue Datenbank
                            String defMessage = ValidateLaengsschnittDef(manager);
                            // A database that lacks any element of the section is skipped and its
                            // message collected. Messages are separated by a blank line and shown
                            // together after the loop.
                            if (!String.IsNullOrEmpty(defMessage))
                            {
                                if (messages.Length > 0)
                                {
                                    messages.Append("\n\n");
                                }
                                messages.Append(defMessage);
                                continue;
                            }

                            // Neue Datentabelle mit Schema im Datenset anlegen
                            DataTable datatable = new DataTable(flagTableName);
                            datatable.Columns.Add("X", typeof(double));
                            datatable.Columns.Add("Y", typeof(double));
                            laengsschnittData.Tables.Add(datatable);

                            // Distances restart at zero and are built from that database's own
                            // edge lengths, so they can differ from the X values of the base
                            // tables.
                            double posX = 0;

                            #region Laenge, Wasserstaende - Daten aus der DB ermitteln und ablegen

                            // The query text comes from this launcher's config, not from the other
                            // database's, but runs on the other database's connection.
                            String sqlQueryKanten = this.nodeLaengsschnitt.SelectSingleNode("SQLKante").InnerText;
                            foreach (string element in this.lsDefinition.Kantenliste)
                            {
                                string sqlQuery = sqlQueryKanten.Replace("@1", element.Replace("'", "''"));
                                System.Data.Common.DbDataReader reader = manager.DB.ReadSelect(sqlQuery);
                                if (reader.Read())
                                {
                                    // Only length and water level are stored here; bottom heights
                                    // serve only as fallback for NULL water levels. The flow
                                    // direction test uses the viewer's current network view, not
                                    // one from that database.
                                    double laenge = reader.GetDouble(3);
                                    double von_Y;
                                    double von_YDelta;
                                    double bis_Y;
                                    double bis_YDelta;

                                    //!!!Die Sohlhoehen Knoten-Kante kann mit "Umgekehrte Fliessrichtung" vertauscht sein!!! 
                                    //Bestimmung der Knoten-Kante
                                    if (HelperClassLaengsschnitt.TryGetIsKanteMitFliessrichtung(element, lsDefinition.Knotenliste, lsDefinition.Kantenliste, ViewerManager.Manager.Netzansicht))
                                    {
                                        //Kante ist mit Fliessrichtung
                                        von_Y = reader.GetDouble(5);
                                        bis_Y = reader.GetDouble(6);
                                        von_YDelta = reader.IsDBNull(7) ? von_Y : reader.GetDouble(7);
                                        bis_YDelta = reader.IsDBNull(8) ? bis_Y : reader.GetDouble(8);
                                    }
                                    else
                                    {
                                        //Kante ist gegen Fliessrichtung, Werte stehen umgekehrt in der DB
                                        von_Y = reader.GetDouble(6);
                                        bis_Y = reader.GetDouble(5);
                                        von_YDelta = reader.IsDBNull(8) ? von_Y : reader.GetDouble(8);
                                        bis_YDelta = reader.IsDBNull(7) ? bis_Y : reader.GetDouble(7);
                                    }

                                    DataRow row = laengsschnittData.Tables[flagTableName].NewRow();
                                    row[0] = posX;
                                    row[1] = von_YDelta;
                                    laengsschnittData.Tables[flagTableName].Rows.Add(row);

                                    row = laengsschnittData.Tables[flagTableName].NewRow();
                                    row[0] = posX + laenge;
                                    row[1] = bis_YDelta;
                                    laengsschnittData.Tables[flagTableName].Rows.Add(row);

                                    posX += laenge;
                                }
                                reader.Close();
                            }

                            #endregion

                            // Counted once the table is added, even if no edge produced a row.
                            nAddNewDataTables++;
                        }
                    }
                }
            }

            ViewerManager.Manager.Cursor = System.Windows.Forms.Cursors.Default;

            if (messages.Length > 0)
            {
                // All validation messages appear in one warning box.
                System.Windows.Forms.MessageBox.Show(messages.ToString(), Evdania.Viewer.Core.Properties.Resources.Warnung, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }

            return nAddNewDataTables;
        }

        /// <summary>
        /// Prüft, ob die aktuelle Laengsschnittdefinition im Netzmodell der ggf. im Hintergrund geladenen Datenbank enthalten ist 
        /// </summary>
        /// <param name="db">Datenbankobjekt, auf welches die Laengsschnittdefinition geprüft werden soll</param>
        /// <returns>Leerstring falls Laengsschnittdefinition in der übergebenen Datenbank enthalten ist;
        /// sonst wird eine Meldung mit Informationen zurückgegeben, welche Inhalte aus der Laengsschnittdefinition 
        /// nicht im Datenmodell der übergebenen Datenbank gefunden wurden.</returns>
        private String ValidateLaengsschnittDef(DatenbankManager db)
        {
            // An element counts as missing when its query returns no row. Example: for edges K1
            // and K2 where only K2 returns nothing, K2 goes into listKantenMissing and the message
            // gets the database base name on top.
            String message = "";
            List<String> listKnotenMissing = new List<string>();
            List<String> listKantenMissing = new List<string>();

            if (this.lsDefinition != null)
            {

                // check if all kanten elements of the DS exist in the background db
                foreach (string element in this.lsDefinition.Kantenliste)
                {
                    // Without this query in the config, no element of this kind can be reported as
                    // missing.
                    XmlNode nodeFlagKante = this.nodeLaengsschnitt.SelectSingleNode("SQLKante");
                    if (nodeFlagKante != null)
                    {
                        String sqlQuery = nodeFlagKante.InnerText.Replace("@1", element.Replace("'", "''"));
                        System.Data.Common.DbDataReader reader = db.DB.ReadSelect(sqlQuery);
                        if (!reader.Read())
                        {
                            listKantenMissing.Add(element);
                        }
                        reader.Close();
                    }
                }

                // check if all knoten elements of the DS exist in the background db
                foreach (string element in this.lsDefinition.Knotenliste)
                {
                    XmlNode nodeFlagKnoten = this.nodeLaengsschnitt.SelectSingleNode("SQLKnoten");
                    if (nodeFlagKnoten != null)
                    {
                        String sqlQuery = nodeFlagKnoten.InnerText.Replace("@1", element.Replace("'", "''"));
                        System.Data.Common.DbDataReader reader = db.DB.ReadSelect(sqlQuery);
                        if (!reader.Read())
                        {
                            listKnotenMissing.Add(element);
                        }
                        reader.Close();
                    }
                }
            }

            // An empty result from the helper means nothing was missing. Only a non-empty message
            // gets the base name line prepended.
            message = HelperClassLaengsschnitt.CreateMessage_InvalidLaengsschnittDef(listKnotenMissing, listKantenMissing, Evdania.Viewer.Core.Properties.Resources.LS_NetzelementeNichtGefundenInDB);
            if (!String.IsNullOrEmpty(message))
            {
                message = db.Basename + "\n " + message;
            }

            return message;
        }

        /// <summary>
        /// Liefert das Laengsschnittobjekt der Netzansicht
        /// </summary>
        /// <returns></returns>
        public IEvdaniaLaengsschnittNetzansicht GetLaengsschnittNetzansichtObj()
        {
            return ViewerManager.Manager.Netzansicht;
        }
    }
}
