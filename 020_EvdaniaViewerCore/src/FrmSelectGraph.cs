/*
 * Lets the user pick one curve definition from an XML node list, narrow down the element list it
 * offers, and open the resulting graph as a user control. The constructor fills the type box with
 * the definitions that pass a version check and fills the group box from the database. Choosing a
 * type stores the matching node in `ganglinie` and rebuilds the element-type filter, whose change
 * handler refills the variable lists through `Variablenauswahl`. That method runs the node's
 * Select query, caches the result table by SQL text, and binds either the cached table or a
 * filtered copy. `DoShowGanglinie` puts the chosen values into the node's SQL and SQL2, reads the
 * tables and builds a `UcShowGraph`.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Xml;

using Evdania.Viewer.Core.Properties;
using Evdania.Viewer.Core.Viewer;

using Evdania.Extran.Database;
using Evdania.Gui.Controls;
using Evdania.IO;

namespace Evdania.Viewer.Core
{
    /// <summary>
    /// WinForms User-Control, um Ganglinien für Linkelemente auszuwählen und anzuzeigen.
    /// </summary>
    public partial class FrmSelectGraph : FrmStandardFensterBasis
    {
        #region Felder

        /// <summary>
        /// Definition nodes given to the constructor. The code reads their DisplayName and
        /// AbVersion attributes and their Variable, SQL, SQL2, FilterElementtyp and Konstante
        /// children.
        /// </summary>
        private XmlNodeList definitionen;
        /// <summary>
        /// The selected definition node, or null until a type whose display name matches is chosen.
        /// `Variablenauswahl` and `DoShowGanglinie` return at once while it is null.
        /// </summary>
        private XmlNode ganglinie;
        /// <summary>
        /// Konstante nodes of the selected definition. Here they only decide whether the constants
        /// checkbox is shown.
        /// </summary>
        private XmlNodeList listeKonstanten;
        /// <summary>
        /// Result tables keyed by the final SQL text, including any inserted join. Each distinct
        /// query reaches the database once for the life of the form. Filters work on copies, so the
        /// cached tables stay complete.
        /// </summary>
        private Dictionary<string, DataTable> auswahlisten;
        /// <summary>
        /// Display text of the selected group entry. Index 0 holds the "(Alle)" text, which
        /// `Variablenauswahl` ignores because it also checks the index.
        /// </summary>
        private string currentGroup = string.Empty;
        /// <summary>
        /// Supplies the manager that hosts the graph control. It may be null, and then the graph
        /// gets no manager.
        /// </summary>
        private HEManagerInterface.GetUcManager ucManagerDelegate;
        /// <summary>
        /// Set only at the end of the constructor. The handlers that fire while the constructor
        /// runs return before they reach it.
        /// </summary>
        private DatenbankManager datenbank;
        
        #endregion
        #region Konstruktoren

        /// <summary>
        /// Initialisiert eine neue Instanz der Klasse FrmSelectGraph.
        /// </summary>
        /// <param name="xmlGanglinien"></param>
        /// <param name="ucManagerDelegate"></param>
        public FrmSelectGraph(XmlNodeList xmlGanglinien, HEManagerInterface.GetUcManager ucManagerDelegate)
        {
            // Must run first because every later step fills or changes the controls created here.
            this.InitializeComponent();

            if (ViewerManager.Manager != null && ViewerManager.Manager.Icon != null)
            {
                // If no manager icon is available, the form keeps its default icon.
                Icon = ViewerManager.Manager.Icon; // application icon
            }

            definitionen = xmlGanglinien;
            this.ucManagerDelegate = ucManagerDelegate;

            #region Gangliniendefinitionen anhand der Versionsprüfung prüfen
            XmlNode xmlAbVersion;
            foreach (XmlNode node in definitionen)
            {
                // A definition without an AbVersion attribute is always offered. One with the
                // attribute is offered only when the current program version compares equal to or
                // greater than the attribute text.
                xmlAbVersion = node.SelectSingleNode("@AbVersion");
                if (xmlAbVersion == null || 
                    ViewerManager.Manager.AktuelleDatenbank.CurrentMode.Programmversion.CompareTo(xmlAbVersion.Value) >= 0)
                {
                    //übernehmen in ComboBox
                    cbTyp.Items.Add(node.Attributes["DisplayName"].Value);
                }

            }
            #endregion

            // Shows the current database's base name in the status strip.
            lblDateiname.Text = ViewerManager.Manager.AktuelleDatenbank.Basename; // aktuellen Dateinamen anzeigen

            auswahlisten = new Dictionary<string, DataTable>();

            // Gruppen anzeigen
            cbGruppe.Items.Add(String.Format("({0})", Resources.Alle));

            // The database groups follow the "(Alle)" entry, so the group at list position i ends
            // up at combo index i+1.
            List<string> groups = ViewerManager.Manager.AktuelleDatenbank.DB.Gruppen.GetList();
            foreach (string group in groups)
            {
                cbGruppe.Items.Add(group);
            }
            // Setting the index raises `cbGruppe_SelectedIndexChanged`, which sets `currentGroup`
            // and calls `Variablenauswahl`. That call returns at once because `ganglinie` is still
            // null.
            cbGruppe.SelectedIndex = 0;
            // With no groups the combo stays disabled, and `cbTyp_SelectedValueChanged` then
            // leaves its selection alone.
            if (groups.Count == 0)
            {
                cbGruppe.Enabled = false;
            }
            // The filter text is empty at this point, so the remove-filter button starts disabled.
            this.SetBtnFilterEntfernenEnable();

            datenbank = ViewerManager.Manager.AktuelleDatenbank;
        }

        #endregion
        #region Methoden

        /// <summary>
        /// Hides the form instead of closing it, so the selections and the cached lists stay for
        /// the next showing.
        /// </summary>
        private void btnAbort_Click(object sender, EventArgs e)
        {
            Hide();
        }



        /// <summary>
        /// Variablenauswahlcomboboxen (Label, ComboBox) mit den Einträgen aus einer Ganglinienauswahlstandardabfrage (Select-Statement).
        /// </summary>
        /// <param name="nr"></param>
        /// <param name="lbl"></param>
        /// <param name="cb"></param>
        /// <param name="filterElemTyp"></param>
        /// <param name="filterElemName"></param>
        /// <param name="gruppeName"></param>
        private void Variablenauswahl(int nr, Label lbl, ListControl cb, TypFilterElementtyp filterElemTyp, string filterElemName, string gruppeName)
        {
            // Fills the label and list control for variable number `nr` of the selected
            // definition. It can narrow the rows with an element-type join, a name substring and a
            // group.
            if (ganglinie == null)
            {
                return;
            }

            //nach Selectstatement für Comboboxinhalt suchen, return, wenn keins gefunden
            XmlNode varNode = ganglinie.SelectSingleNode(String.Format("Variable[@Nummer=\"{0}\"]", nr));
            // If the definition has no Variable node with this number, the label and control are
            // hidden and nothing is queried.
            if (varNode != null)
            {
                //Label und Combobox einblenden
                lbl.Visible = true;
                cb.Visible = true;
                lbl.Text = varNode.Attributes["DisplayName"].Value;
                // Each Variable node must have a Select child; its text is the base query.
                string sql = varNode.SelectSingleNode("Select").InnerText;
                if (filterElemTyp != null) //Elementauswahlliste erweitern um INNER JOIN
                {
                    // The join is inserted only if the query, split at single spaces, has more
                    // than four tokens and begins with the exact tokens SELECT, a column, FROM and
                    // a table. Example: "SELECT Name FROM Tab ORDER BY Name" with filter table J
                    // and column M becomes "SELECT Name FROM Tab INNER JOIN J ON Tab.Name=J.M
                    // ORDER BY Name".
                    string[] pieces = sql.Split(' ');
                    string sqlTabelle = "";
                    string sqlMatchspalte = "";
                    if (pieces.Length > 4 && pieces[0].Equals("SELECT") && pieces[2].Equals("FROM"))
                    {
                        sqlTabelle = pieces[3];
                        sqlMatchspalte = pieces[1];
                    }
                    // If the query does not fit that pattern, it stays unchanged and the
                    // element-type filter has no effect.
                    if (sqlTabelle.Length > 0 && sqlMatchspalte.Length > 0)
                    {
                        string innerJoin = String.Format("INNER JOIN {0} ON {2}.{3}={0}.{1}",
                            filterElemTyp.Elementtyptabelle, filterElemTyp.MatchColumn, sqlTabelle, sqlMatchspalte);
                        // diesen Inner-Join-Part zur Abfrage wieder hinzufügen
                        System.Text.StringBuilder sbuilder = new System.Text.StringBuilder();
                        if (pieces.Length >= 4)
                        {
                            sbuilder.Append(String.Format("{0} {1} {2} {3}", pieces[0], pieces[1],
                               pieces[2], pieces[3]));
                            sbuilder.Append(String.Format(" {0} ", innerJoin));
                            for (int i = 4; i < pieces.Length; i++)
                            {

                                sbuilder.Append(" " + pieces[i]);
                            }

                        }
                        sql = sbuilder.ToString();
                    }
                }
                // Query errors are shown in a message box and logged. The control then keeps
                // whatever data source it had before.
                try
                {
                    DataTable TabelleVariable;
                    // Only the first request for a given SQL text goes to the database. Later
                    // calls, such as each keystroke in the filter box, reuse the cached table.
                    if (! auswahlisten.ContainsKey(sql))
                    {
                        TabelleVariable = new DataTable();
                        TabelleVariable.Load(datenbank.DB.ReadSelect(sql));
                        auswahlisten.Add(sql, TabelleVariable);
                    }
                    else
                    {
                        TabelleVariable = auswahlisten[sql];
                    }

                    // An empty result unbinds and disables the control.
                    if (TabelleVariable.Rows.Count > 0)
                    {
                        // The first column supplies both the display member and the element name
                        // that the name filter and the group filter are matched against.
                        string name = TabelleVariable.Columns[0].ColumnName;

                        // Filter anwenden
                        bool FilterByElementName = ! String.IsNullOrEmpty(filterElemName);
                        // Group filtering needs a group text and also a selected index other than
                        // 0, so "(Alle)" never filters.
                        bool FilterByGruppe = ! String.IsNullOrEmpty(gruppeName) && cbGruppe.SelectedIndex != 0;


                        if (FilterByElementName || FilterByGruppe)
                        {
                            // neue Tabelle erzeugen, nur mit Inhalten, die passen

                            DataTable tabVarNeu = TabelleVariable.Clone();

                            Dictionary<string, List<Gruppenzuordnung>> gruppenMitgliedern = null;
                            List<Gruppenzuordnung> gruppenzuordnungList;
                            List<Gruppenzuordnung> gruppenzuordnung;
                            if (FilterByGruppe)
                            {
                                gruppenzuordnungList = datenbank.DB.Gruppen.GetGruppe(gruppeName);
                                // A group with no members turns the group filter off, so only the
                                // name filter, if any, still applies.
                                if (gruppenzuordnungList.Count == 0)
                                {
                                    FilterByGruppe = false;
                                }
                                else
                                {   // Die Gruppenelement "dictionarisieren", um schneller eine Suche per name durchführen zu können (die Form mit gewählter Gruppe kann immer zu einem Datenbankhang führen) 
                                    gruppenMitgliedern = new Dictionary<string, List<Gruppenzuordnung>>();
                                    foreach (Gruppenzuordnung gz in gruppenzuordnungList)
                                    {
                                        if (!gruppenMitgliedern.TryGetValue(gz.ElementName, out gruppenzuordnung))
                                        {
                                            gruppenzuordnung = new List<Gruppenzuordnung>();
                                            gruppenMitgliedern.Add(gz.ElementName, gruppenzuordnung);
                                        }
                                        gruppenzuordnung.Add(gz);
                                    }
                                }
                            }

                            // Each row is kept only if it passes both active filters.
                            foreach (DataRow dr in TabelleVariable.Rows)
                            {
                                {
                                    bool shouldbeadded = true;
                                    if (FilterByElementName)
                                    {
                                        // This is a case-sensitive substring test. Example: the
                                        // filter "K1" keeps "K10" and "AK1" but drops "k1".
                                        if (dr[name].ToString().Contains(filterElemName))
                                        {
                                            shouldbeadded = true;    
                                        }
                                        else
                                        {
                                            shouldbeadded = false;
                                        }
                                    }
                                    if (shouldbeadded)
                                    {
                                        if (FilterByGruppe)
                                        {
                                            // Group membership requires an exact element-name
                                            // match with a member of the chosen group.
                                            if (!gruppenMitgliedern.TryGetValue(dr[name].ToString(), out gruppenzuordnungList))
                                            {
                                                shouldbeadded = false;
                                            }
                                        }
                                    }
                                    
                                    if (shouldbeadded)
                                    {
                                        //Wert in neue Tabelle übernehmen, wenn der Name nicht gefiltert wird
                                        // (oder doch, muss aber gehen, da sonst SelectedItem bei jedesmaliger Änderung
                                        //  einen DatamRow - Wert statt eines Strings zurückgiebt)
                                        DataRow nrowObj = tabVarNeu.NewRow();
                                        // Copies the row's values into the cloned table, so the
                                        // list binds to a new table and the cached table remains
                                        // unfiltered.
                                        nrowObj.ItemArray = dr.ItemArray;
                                        tabVarNeu.Rows.Add(nrowObj);
                                    }
                                }
                            }
                            // If no row passes the filters, the control is unbound and disabled
                            // rather than left bound to an empty table.
                            if (tabVarNeu.Rows.Count > 0)
                            {
                                cb.DataSource = tabVarNeu;
                                cb.DisplayMember = name;
                                cb.Enabled = true;
                            }
                            else
                            {
                                cb.DataSource = null;
                                cb.Enabled = false;
                            }
                        }
                        else
                        {
                            // Without filters, the cached table itself is bound.
                            cb.DataSource = TabelleVariable;
                            cb.DisplayMember = name;
                            cb.Enabled = true;
                        }
                    }
                    else
                    {
                        cb.DataSource = null;
                        cb.Enabled = false;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(Resources.FehlerAufgetreten + "\n" + ex.Message);
                    Logger.Log.Message(ex);
                }
            }
            else
            {
                lbl.Visible = false;
                cb.Visible = false;
            }
        }

        /// <summary>
        /// Finds the definition whose display name equals the selected text; with duplicate names
        /// the first match wins. It then rebuilds the element-type box with the "Alles" entry
        /// followed by one `TypFilterElementtyp` per FilterElementtyp node. Each of those nodes
        /// needs DisplayName, Elementtyptabelle and MatchColumn attributes.
        /// </summary>
        private void cbTyp_SelectedValueChanged(object sender, EventArgs e)
        {
            // Ganglinie ermitteln, statt Combobox Elementtyp auswählen
            ganglinie = null;
            foreach (XmlNode node in definitionen)
            {
                if (node.Attributes["DisplayName"].Value == cbTyp.SelectedItem.ToString())
                {
                    ganglinie = node;
                    break;
                }
            }
            if (ganglinie == null)
            {
                return;
            }

            // die angezeigten Filter-Elementtypen anpassen:
            // Tabellenzuordnung ist redundant zu den "Variable"-Abschnitten im xml.
            cbElementTyp.Items.Clear();
            cbElementTyp.Items.Add(Resources.Alles);
            XmlNodeList filterElemTypen = ganglinie.SelectNodes("FilterElementtyp");
            if (filterElemTypen != null)
            {
                if (filterElemTypen.Count > 0)
                {
                    TypFilterElementtyp cbobj = null;
                    for (int i = 0; i < filterElemTypen.Count; i++)
                    {
                        XmlNode filterNode = filterElemTypen.Item(i);
                        cbobj = new TypFilterElementtyp();
                        cbobj.DisplayName = filterNode.Attributes["DisplayName"].Value;
                        cbobj.Elementtyptabelle = filterNode.Attributes["Elementtyptabelle"].Value;
                        cbobj.MatchColumn = filterNode.Attributes["MatchColumn"].Value;
                        cbElementTyp.Items.Add(cbobj);
                    }
                }
            }

            // A change of index here raises `cboxElemTyp_SelectedIndexChanged`, which refills both
            // variable lists for the new definition.
            cbElementTyp.SelectedIndex = 0;
            if (cbGruppe.Enabled)
            {
                // Puts the group back to "(Alle)". If the index changes, its handler refills list
                // 1 without a group filter.
                cbGruppe.SelectedIndex = 0;
            }
        }


        /// <summary>
        /// Methode zur Bestimmung des ausgewählten Filter-Elementtyps (kann auch Null sein)
        /// </summary>
        private TypFilterElementtyp GetCurrentFilterElementTyp()
        {
            // Returns null when nothing is selected or when "Alles" is selected. Otherwise it
            // returns the selected filter object.
            TypFilterElementtyp ret = null;
            if (cbElementTyp.SelectedIndex != -1 && !cbElementTyp
                .SelectedItem.Equals(Resources.Alles))
            {
                ret = cbElementTyp.SelectedItem as TypFilterElementtyp;
            }
            return ret;
        }

        /// <summary>
        /// Methode zum lesen der Ganglinientabellen.
        /// </summary>
        /// <param name="ganglinie"></param>
        /// <param name="element"></param>
        /// <param name="variable2"></param>
        /// <returns></returns>
        public static List<DataTable> ReadGanglinienTables(XmlNode ganglinie, string element, string variable2)
        {
            // Static counterpart of the reading part of `DoShowGanglinie`. It uses the manager's
            // current database and returns zero, one or two tables. With an empty element neither
            // query runs, so the list stays empty.
            List<DataTable> list = new List<DataTable>();

            string sql = ganglinie.SelectSingleNode("SQL").InnerText;
            DataTable tableGanglinie;
            if (!String.IsNullOrEmpty(element))
            {
                // Single quotes are doubled before substitution, so "O'Neil" is written as
                // 'O''Neil' inside a quoted literal. @2 is replaced only when variable2 is not
                // empty; otherwise the text "@2" stays in the SQL.
                sql = sql.Replace("@1", element.Replace("'", "''"));
                if (!String.IsNullOrEmpty(variable2))
                {
                    sql = sql.Replace("@2", variable2.Replace("'", "''"));
                }
                tableGanglinie = new DataTable();
                tableGanglinie.Load(ViewerManager.Manager.AktuelleDatenbank.DB.ReadSelect(sql));

                list.Add(tableGanglinie);
            }

            // SQL2 is optional and, when present, yields the second table.
            XmlNode sql2 = ganglinie.SelectSingleNode("SQL2");
            if (sql2 != null)
            {
                sql = ganglinie.SelectSingleNode("SQL2").InnerText;
                if (!String.IsNullOrEmpty(element))
                {
                    sql = sql.Replace("@1", element.Replace("'", "''"));
                    if (!String.IsNullOrEmpty(variable2))
                    {
                        sql = sql.Replace("@2", variable2.Replace("'", "''"));
                    }
                    DataTable tableGanglinie2 = new DataTable();
                    tableGanglinie2.Load(ViewerManager.Manager.AktuelleDatenbank.DB.ReadSelect(sql));
                    list.Add(tableGanglinie2);
                }
            }
            return list;
        }

        private void btnShow_Click(object sender, EventArgs e)
        {
            DoShowGanglinie();
        }

        private void DoShowGanglinie()
        {
            // anzuzeigende Ganglinie mit ausgewählter Variable lesen
            if (ganglinie == null)
            {
                return;
            }

            Cursor = System.Windows.Forms.Cursors.WaitCursor;
            string sql = ganglinie.SelectSingleNode("SQL").InnerText;

            string variable1 = "";
            if (listbVariable1.Visible)
            {
                variable1 = listbVariable1.Text;
                sql = sql.Replace("@1", variable1.Replace("'", "''"));
            }
            if (cbVariable2.Visible)
            {
                sql = sql.Replace("@2", cbVariable2.Text.Replace("'", "''"));
            }


            DataTable tableGanglinie = new DataTable();
            tableGanglinie.Load(datenbank.DB.ReadSelect(sql));

            List<DataTable> list = new List<DataTable>();
            list.Add(tableGanglinie);

            try
            {
                // Errors from the second query are ignored, and its table is added only when it
                // has rows, so the graph can still open with one table.
                if (ganglinie.SelectSingleNode("SQL2") != null)
                {
                    string sql2 = ganglinie.SelectSingleNode("SQL2").InnerText;
                    if (listbVariable1.Visible)
                    {
                        sql2 = sql2.Replace("@1", variable1.Replace("'", "''"));
                    }
                    if (cbVariable2.Visible)
                    {
                        sql2 = sql2.Replace("@2", cbVariable2.Text.Replace("'", "''"));
                    }

                    DataTable tableGanglinie2 = new DataTable();
                    tableGanglinie2.Load(datenbank.DB.ReadSelect(sql2));
                    if (tableGanglinie2 != null && tableGanglinie2.Rows.Count > 0)
                    {
                        list.Add(tableGanglinie2);
                    }
                }
            }
            catch { }

            // The graph opens only when the main table has at least two rows. With zero rows or
            // one row, the message that no curve exists for variable1 is shown instead.
            if (tableGanglinie.Rows.Count > 1)
            {
                int typ = -1;
                HelperClass.TryGetElementtypNummer(variable1, datenbank.ActiveResultType, ganglinie, out typ);

                UcShowGraph showGraph = new UcShowGraph(list, variable1, cbVariable2.Text, datenbank.Basename
                    , chkKonstanten.Checked, ganglinie, typ, null);
                // Without a delegate the graph gets no manager and no caption update, but it is
                // still placed.
                if (ucManagerDelegate != null)
                {
                    HEManagerInterface.IUcManager ucManager = ucManagerDelegate();
                    showGraph.UcManager = ucManager;
                    ucManager.SetCaption();
                }
                showGraph.PlaceUserControl();
                Cursor = System.Windows.Forms.Cursors.Default;
                return;
            }
            Cursor = System.Windows.Forms.Cursors.Default;
            MessageBox.Show(String.Format(Resources.KeineGanglinie, variable1));
        }

        private void FrmSelectGraph_FormClosing(object sender, FormClosingEventArgs e)
        {
            Hide();
            // Cancelling the close keeps this instance alive, so showing it again restores the
            // earlier state and cache.
            e.Cancel = true;    // Fenster verstecken, nicht schließen
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Opens the help topic for defining curves in the application help file.
            Help.ShowHelp(EvdaniaHelp.SecretHelpParentWindow, EvdaniaHelp.HelpFile, HelpNavigator.TopicId
                , EvdaniaHelpTopicId_HEViewer.GanglinienDefinieren);
        }

        private void cbTyp_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool visible = true;
            // With no type selected, the element-type box and the filter controls are hidden.
            if (cbTyp.SelectedIndex == -1)
            {
                visible = false;
            }
            lbElemTyp.Visible = visible;
            cbElementTyp.Visible = visible;

            //41877 : Die Filter sind ja dynamisch neu aufgebaut worden. Neues Element wurde noch nicht ausgewählt.
            txtbFilterSuche.Visible = visible;
            btnFilter.Visible = visible;

            // While the show button is hidden, the form works in immediate mode: each change of
            // type redraws right away.
            if (!this.btnShow.Visible)
            {
                //Ganglinie anzeigen
                this.DoShowGanglinie();
            }
        }
        #endregion //Methoden

        #region Events

        private void cboxElemTyp_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the filter text raises `txtbFilterSuche_TextChanged` if the text was not
            // empty. That handler already refills list 1, and the call below then refills it again
            // without a name filter.
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            txtbFilterSuche.Text = "";

            // alle Comboboxen neu befüllen (wegen Filter),
            // Variablenauswahl Auswahllisten befüllen, anhand Gangliniennode
            TypFilterElementtyp unten = GetCurrentFilterElementTyp();
            this.Variablenauswahl(1, this.lblVariable1, this.listbVariable1, unten, null, this.currentGroup);
            // Variable 2 is never narrowed by element type, name or group.
            this.Variablenauswahl(2, this.lblVariable2, this.cbVariable2, null, null, null);

            // hier werden die Konstanten gesetzt
            listeKonstanten = ganglinie.SelectNodes("Konstante");
            // When the definition has constants, the checkbox is shown and ticked, so constants
            // are drawn unless the user unticks them.
            if (listeKonstanten != null && listeKonstanten.Count > 0)
            {
                chkKonstanten.Visible = true;
                chkKonstanten.Checked = true;
            }
            else
            {
                chkKonstanten.Visible = false;
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        private void btnFilterEntf_Click(object sender, EventArgs e)
        {
            // Setting the text raises TextChanged, which also disables this button through
            // `SetBtnFilterEntfernenEnable`.
            txtbFilterSuche.Text = "";

            TypFilterElementtyp unten = GetCurrentFilterElementTyp();
            Variablenauswahl(1, lblVariable1, listbVariable1, unten, txtbFilterSuche.Text.Trim(), currentGroup);
        }

        private void txtbFilterSuche_TextChanged(object sender, EventArgs e)
        {
            TypFilterElementtyp unten = GetCurrentFilterElementTyp();
            // Each edit refills list 1. The result comes from the cache unless the SQL text is
            // new, so typing adds no database queries.
            Variablenauswahl(1, lblVariable1, listbVariable1, unten, txtbFilterSuche.Text.Trim(), currentGroup);
            this.SetBtnFilterEntfernenEnable();
        }

        private void SetBtnFilterEntfernenEnable()
        {
            // The button is enabled only while the filter box holds text.
            btnFilterEntf.Enabled = txtbFilterSuche.Text.Length > 0;
        }

        private void listbVariable1_SelectedValueChanged(object sender, EventArgs e)
        {
            // Die Liste ist leer und hat deshalb das SelectedItem falsch belegt.
            if (listbVariable1.Text.Equals("System.Data.DataRowView"))
            {
                return;
            }
            // In immediate mode (show button hidden), picking an element draws its curve straight
            // away.
            if (!this.btnShow.Visible)
            {
                //Ganglinie anzeigen
                this.DoShowGanglinie();
            }
        }

        /// <summary>
        /// The selected text is kept even for "(Alle)". `Variablenauswahl` skips group filtering
        /// for index 0 itself.
        /// </summary>
        private void cbGruppe_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbGruppe.SelectedIndex != -1)
            {
                currentGroup = this.cbGruppe.SelectedItem.ToString();
            }
            else
            {
                currentGroup = String.Empty;
            }
            // untere Auswahlliste neu bestimmen
            TypFilterElementtyp unten = GetCurrentFilterElementTyp();
            // The current name filter and element type are kept while the group changes.
            Variablenauswahl(1, lblVariable1, listbVariable1, unten, txtbFilterSuche.Text.Trim(), currentGroup);
        }

        private void cbGruppe_DropDown(object sender, EventArgs e)
        {
            // Elemente neu einlesen
            cbGruppe.Items.Clear();
            // Eintrag "(Alle)" hinzufügen
            cbGruppe.Items.Add(String.Format("({0})", Resources.Alle));

            // Elemente aus der Datenbank auslesen:

            List<string> groups = datenbank.DB.Gruppen.GetList();
            // Groups are read again each time the list opens, so groups added since the
            // constructor ran also appear here.
            foreach (string group in groups)
            {
                cbGruppe.Items.Add(group);
            }
        }
        #endregion //Events
    }
}
