/*
 * Binds a table view's DataTable, or a master-detail DataSet, to a C1TrueDBGrid and keeps the grid
 * in step with an XML view definition and with the user's actions. Display builds the DataTable's
 * columns from a DbDataReader schema and has the control fill the rows. It then reads the matching
 * Tabelle, Ansicht or MasterDetail node into xmlTabelle and applies captions, units, formats, enum
 * translations, scaling factors, aggregates, visibility and column order from that node's Spalte
 * children. The Get...FromConfig methods all read the shared xmlTabelle, so they return their
 * defaults until Display or SetConfigData has set it. The other methods react to the grid: they
 * build and apply row filters from the filter bar, the group combo box or a selection, recompute
 * footer aggregates and labels, export rows to CSV or the clipboard, build the right-click menu
 * and create groups from the filtered rows.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using C1.Win.C1Command;
using C1.Win.C1TrueDBGrid;
using System.Xml;
using System.Text;
using System.Globalization;

using Evdania.Viewer.Core.Properties;

using Evdania.Extran.Data.DataObjects;
using Evdania.Extran.Database;

using Evdania.Gui.Controls;
using Evdania.Gui.Forms;

using Evdania.IO;

namespace Evdania.Viewer.Core
{
    /// <summary>
    /// Verantwortlich für alle Management-Tätigkeiten des EvdaniaTableControl
    /// </summary>
    public class EvdaniaTableManager
    {
        /// <summary>
        /// The control whose Table, Grid, group combo box, buttons and footer labels the methods
        /// here read and write; the manager keeps no separate copy of the data.
        /// </summary>
        private IEvdaniaTableControl tableControl;
        /// <summary>
        /// Reader whose schema Display turns into table columns and whose rows
        /// FillDataTableAllgemein copies; it is null for the master-detail constructor, and then
        /// Display adds no columns.
        /// </summary>
        private DbDataReader dataReader;
        /// <summary>
        /// Supplies the Config document, Programmversion and IsInVisible for the lookups; some
        /// lookups check it for null, while GetTabelleAnsicht, GetMasterDetailXML and the
        /// tolerance-group lookup require it to be set.
        /// </summary>
        private ViewModus viewMode;

        private XmlDocument xmlConfigDoc;
        /// <summary>
        /// The Tabelle, Ansicht or extended master-detail layout node whose Spalte children
        /// describe the columns; while it is null the config getters return defaults: visible,
        /// factor 1, tolerance 0, empty format, not an enum.
        /// </summary>
        private XmlNode xmlTabelle;
        private XmlNode xmlDetailTabelle;
        /// <summary>
        /// Set to true only by Display, when the MasterDetail node carries Refresh="true"; it is
        /// read through RefreshTable.
        /// </summary>
        private bool refreshTable;

        /// <summary>
        /// Cache for the Objekttyp property; it is filled only when an Objekttyp attribute is
        /// found, so a table without one repeats the XML lookup on every access.
        /// </summary>
        private String objekttyp;

        /// <summary>
        /// Column that holds element names, chosen by Display from KNOTEN, KANTE or NAME in that
        /// order; CreateGroupFilter writes it into the filter expression and ExecuteNewGroup reads
        /// member names from it.
        /// </summary>
        private String nameColumn;

        /// <summary>
        /// May be null; then RefreshGruppen loads no groups, Display skips the statistic marking,
        /// and the compare-table and network-filter buttons stay disabled.
        /// </summary>
        private DatenbankManager datenBank = null;
        /// <summary>
        /// Shown unchanged as the database label by SetTabellenfussInfosAllgemein.
        /// </summary>
        private string datenbankName = null;

        /// <summary>
        /// DoGridMouseDoubleClick uses it as the base directory and appends RelDateipfad and
        /// Dateiname to it.
        /// </summary>
        private string fenstertitel;

        /// <summary>
        /// Group names for the combo box: index 0 is the "(Alle)" entry, which means no group
        /// filter, and the database's groups follow; the list is empty when there is no database.
        /// </summary>
        List<string> gruppen;

        /// <summary>
        /// Rebuilt by DoGridMouseDown on every right click in the data area.
        /// </summary>
        TableMenuHandler cmenuHdl = null;

        /// <summary>
        /// Column that ExecuteAufAuswahlSelektieren filters on; DefineFilterSpalte sets it to
        /// "Name", to "ZEITPUNKT" or to an empty string.
        /// </summary>
        private string filterSpalte;

        public ViewModus ViewMode
        {
            get { return viewMode; }
        }

        /// <summary>
        /// Lets a caller supply the layout node directly; the config getters use it at once, and
        /// Display replaces it when it has a reader and a view configuration and can look the node
        /// up itself.
        /// </summary>
        public void SetConfigData(XmlDocument xmlConfigDocument, XmlNode xmlConfigTabelle)
        {
            this.xmlConfigDoc = xmlConfigDocument;
            this.xmlTabelle = xmlConfigTabelle;
        }

        public bool RefreshTable
        {
            get { return refreshTable; }
        }

        public String Objekttyp
        {
            get
            {
                if (this.objekttyp == null)
                {
                    // Searches the element named by art together with the table name, e.g. art
                    // "Ansicht" and table "T" give /Viewdefinition/Ansicht[@Name="T"]. If nothing
                    // is found, a MasterDetail entry whose InternerName equals the table name is
                    // resolved to its master table's Tabelle or Ansicht node. The Objekttyp
                    // attribute of whichever node was found is then used.
                    string query = String.Format("/Viewdefinition/{0}[@Name=\"{1}\"]", this.art, this.tableControl.Table.TableName);
                    if (this.viewMode != null && this.viewMode.Config != null)
                    {
                        XmlNode xmlNodeTabelle = this.viewMode.Config.SelectSingleNode(query);
                        if (xmlNodeTabelle == null)
                        {
                            query = String.Format("/Viewdefinition/MasterDetail[@InternerName=\"{0}\"]", this.tableControl.Table.TableName);
                            XmlNode xmlMasterDetail = this.viewMode.Config.SelectSingleNode(query);
                            if (xmlMasterDetail != null)
                            {
                                // Expects the MasterDetail node to have a Master child with a
                                // Tabelle attribute; without them Value is read from null and the
                                // getter throws.
                                string tabelle = xmlMasterDetail.SelectSingleNode("Master/@Tabelle").Value;
                                xmlNodeTabelle = GetTabelleAnsicht(tabelle);
                            }
                        }
                        if (xmlNodeTabelle != null)
                        {
                            XmlNode xmlNodeObjekttyp = xmlNodeTabelle.SelectSingleNode("@Objekttyp");
                            if (xmlNodeObjekttyp != null)
                            {
                                this.objekttyp = xmlNodeObjekttyp.Value;
                            }
                        }
                    }
                }
                return this.objekttyp;
            }
        }

        public XmlNode XmlTabelle
        {
            get { return this.xmlTabelle; }
        }

        public string Art
        {
            get { return this.art; }
        }

        public string Fenstertitel
        {
            get { return this.fenstertitel; }
            set { this.fenstertitel = value; }
        }

        #region Konstruktoren und Destruktoren

        /// <summary>
        /// Chains with a null reader and art "MasterDetail", so Display adds no schema columns. The
        /// DataSet is stored only after the chained constructor returns, so RefreshGruppen runs
        /// while masterDetailDataset is still null.
        /// </summary>
        public EvdaniaTableManager(IEvdaniaTableControl tableControl, DataSet dataset, ViewModus viewMode, DatenbankManager datenbank, string dateiname)
            : this(tableControl, (DbDataReader)null, viewMode, "MasterDetail", datenbank, dateiname)
        {
            this.masterDetailDataset = dataset;
        }

        /// <summary>
        /// Name of the view-definition element used in the XPath lookups, e.g. "Ansicht" or
        /// "MasterDetail"; the initializer runs before either constructor body.
        /// </summary>
        private string art = "";

        /// <summary>
        /// Loads the group list right away, so when a database is passed, the control's
        /// ComboBoxGruppen must already exist.
        /// </summary>
        public EvdaniaTableManager(IEvdaniaTableControl tableControl, DbDataReader dataReader, ViewModus viewMode, string art, DatenbankManager datenbank, string dateiname)
        {
            this.tableControl = tableControl;
            this.dataReader = dataReader;
            this.viewMode = viewMode;
            this.art = art;
            this.datenBank = datenbank;
            this.datenbankName = dateiname;

            RefreshGruppen();
        }

        /// <summary>
        /// Replaces the group list instead of appending to it. The combo box is refilled only when
        /// a database is present, so without one the box keeps its old items while the list becomes
        /// empty.
        /// </summary>
        public void RefreshGruppen()
        {
            this.gruppen = new List<string>();
            if (datenBank != null)
            {
                this.gruppen.Add("(" + Evdania.Viewer.Core.Properties.Resources.Alle + ")");
                this.gruppen.AddRange(this.datenBank.DB.Gruppen.GetList());

                tableControl.ComboBoxGruppen.Items.Clear();
                tableControl.ComboBoxGruppen.Items.AddRange(this.gruppen.ToArray());
            }
        }

        // Refresh Gruppenzuordnung an Comboboxinhalt
        public void RefreshGruppenCB()
        {
            // With only "(Alle)", or nothing, in the list there is no group to filter by, so the
            // box is disabled.
            if (this.gruppen.Count <= 1)
            {
                this.tableControl.ComboBoxGruppen.Enabled = false;
            }
            else
            {
                this.tableControl.ComboBoxGruppen.Enabled = true;
            }
            // Without knowing whether the rows are nodes or edges, CreateGroupFilter cannot pick
            // member types, so the box is disabled; CreateGroupFilter returns early for a disabled
            // box before it reads IsKnotenTabelle.Value.
            if (this.tableControl.IsKnotenTabelle == null)
            {
                this.tableControl.ComboBoxGruppen.Enabled = false;
            }
            if (this.gruppen.Count > 0)
            {
                // Selects "(Alle)", which CreateGroupFilter treats as no group filter.
                this.tableControl.ComboBoxGruppen.SelectedIndex = 0;
            }

            // Group members are matched by element name, so a table without any of the name
            // columns cannot be filtered by group.
            if (!this.tableControl.Table.Columns.Contains("KNOTEN")
                && !this.tableControl.Table.Columns.Contains("KANTE")
                && !this.tableControl.Table.Columns.Contains("NAME"))
            {
                this.tableControl.ComboBoxGruppen.Enabled = false;
            }
        }

        /// <summary>
        /// Releases the reader and the master-detail DataSet if CloseReader has not done so
        /// already; CloseReader nulls both fields, so a second call does nothing.
        /// </summary>
        ~EvdaniaTableManager()
        {
            CloseReader();


        }

        /// <summary>
        /// Switches between Form and Normal grid view according to IsFormularOn and leaves GroupBy
        /// and Hierarchical views unchanged. In form view the unit part of a caption moves onto the
        /// same line, e.g. "Druck\n[bar]" becomes "Druck [bar]"; Normal view turns " [" back into
        /// "\n[".
        /// </summary>
        public void ChangeGridView()
        {
            if (this.tableControl.Grid.DataView == DataViewEnum.GroupBy || this.tableControl.Grid.DataView == DataViewEnum.Hierarchical)
            {
                return;
            }
            if (this.tableControl.IsFormularOn)
            {
                tableControl.Grid.DataView = DataViewEnum.Form;
                tableControl.Grid.EvenRowStyle.BackColor = Color.White;
                tableControl.Grid.Splits[0].HeadingStyle.BackColor = Color.LightGray;
                tableControl.Grid.Splits[0].HeadingStyle.ForeColor = Color.Black;
                tableControl.Grid.Splits[0].RecordSelectors = false;

                //Die Spaltenköpfe um die Zeileneinheiten kürzen
                foreach (C1DataColumn column in tableControl.Grid.Columns)
                {
                    column.Caption = column.Caption.Replace("\n", " ");
                }

                //Ausrichtung der Spalten linksbündig, zuletzt autosize aufrufen
                foreach (C1DisplayColumn column in tableControl.Grid.Splits[0].DisplayColumns)
                {
                    column.Style.HorizontalAlignment = AlignHorzEnum.Near;
                    column.AutoSize();
                }
            }
            else
            {
                tableControl.Grid.DataView = DataViewEnum.Normal;
                tableControl.Grid.EvenRowStyle.BackColor = Color.LightGray;
                tableControl.Grid.Splits[0].RecordSelectors = true;

                //Spaltenköpfe um Zeileneinheiten ergänzen
                foreach (C1DataColumn column in tableControl.Grid.Columns)
                {
                    // This round trip restores Display's "\n[" layout only when " [" appears
                    // nowhere else in a caption.
                    column.Caption = column.Caption.Replace(" [", "\n[");
                }

                //Standardausrichtung setzen, AutoSize zuletzt aufrufen
                foreach (C1DisplayColumn column in tableControl.Grid.Splits[0].DisplayColumns)
                {
                    column.Style.HorizontalAlignment = AlignHorzEnum.General;
                    column.AutoSize();
                }
            }
        }

        /// <summary>
        /// Closes the reader and disposes the master-detail DataSet, then nulls each field so a
        /// later call or the finalizer skips them.
        /// </summary>
        internal void CloseReader()
        {
            if (this.dataReader != null)
            {
                this.dataReader.Close();
                this.dataReader = null;
            }
            if (this.masterDetailDataset != null)
            {
                this.masterDetailDataset.Dispose();
                this.masterDetailDataset = null;
            }
        }

        #endregion

        #region Kopieren/Exportieren

        /// <summary>
        /// Exports every row using the layout stored under UniqueFenstername while keeping the
        /// user's view. The current layout is saved under the table name plus "2" and the filter is
        /// cleared. The stored layout is loaded and the rows are written. Then the saved layout is
        /// reloaded and deleted, and the filter is put back.
        /// </summary>
        internal void CSVExportKomplett(CSVWriter writer, bool immerMitDezimalpunkt)
        {
            // Ursprüngliche Ansicht zwischenspeichern
            string tmpName = tableControl.Table.TableName + "2";
            // Gridlayout aktuell im Profil speichern
            HelperClassGeneral.SaveFileGridLayout(tableControl.Grid, tmpName);
            // Aktuellen Filter speichern
            string tmpFilter = tableControl.Table.DefaultView.RowFilter;

            // Filter löschen
            tableControl.Table.DefaultView.RowFilter = null;
            // Gridlayout kurzzeitig ändern (Nicht angezeigte Parameter zugänglich machen)
            HelperClassGeneral.LoadFileGridLayout(tableControl.Grid, tableControl.UniqueFenstername);
            // Komplette Parameterliste exportieren
            SchreibeCSVZeilen(writer, immerMitDezimalpunkt);

            // Gridlayout zurücklesen aus Profil
            HelperClassGeneral.LoadFileGridLayout(tableControl.Grid, tmpName);
            // Sicherung wieder löschen
            HelperClassGeneral.DeleteFileGridLayout(tmpName);

            // Filter zurücksetzen
            tableControl.Table.DefaultView.RowFilter = tmpFilter;
        }

        /// <summary>
        /// Writes exactly the rows and visible columns the grid shows now, with the active filter
        /// and layout.
        /// </summary>
        internal void CSVExportWieAnsicht(CSVWriter writer, bool immerMitDezimalpunkt)
        {
            SchreibeCSVZeilen(writer, immerMitDezimalpunkt);
        }

        /// <summary>
        /// Writes the selected cells; SchreibeCSVAusMarkierteZellen decides between rows, columns
        /// and the current cell.
        /// </summary>
        internal void CSVExportMarkierteZellen(CSVWriter writer, bool immerMitDezimalpunkt)
        {
            SchreibeCSVAusMarkierteZellen(writer, immerMitDezimalpunkt);
        }

        /// <summary>
        /// Builds the text in memory and passes false for immerMitDezimalpunkt, so copied numbers
        /// keep the culture's decimal separator; an unknown kind falls back to copying the whole
        /// table.
        /// </summary>
        public void CopyIntoClipboard(Evdania.Viewer.Core.MyCopyTableKind wasKopieren)
        {
            //CSV Datei in den stream schreiben
            MemoryStream stream = new MemoryStream();
            CSVWriter writer = new CSVWriter(stream);
            //Trennzeichen auf Tabulator setzen, damit das Kopieren in Excel funktioniert
            writer.Separator = CSVWriter.SeparatorType.Tabulator;

            switch (wasKopieren)
            {
                case MyCopyTableKind.All:
                    CSVExportKomplett(writer, false);
                    break;
                case MyCopyTableKind.AsSeen:
                    CSVExportWieAnsicht(writer, false);
                    break;
                case MyCopyTableKind.SelectedCells:
                    CSVExportMarkierteZellen(writer, false);
                    break;
                default:
                    CSVExportKomplett(writer, false);
                    break;
            }

            //stream flushen
            stream.Flush();
            //stream lesen
            StreamReader streamReader = new StreamReader(stream);
            // The writer leaves the stream positioned at its end, so the stream is rewound before
            // reading; otherwise ReadToEnd would return an empty string.
            streamReader.BaseStream.Seek(0, SeekOrigin.Begin);
            String strClipboard = streamReader.ReadToEnd();
            //wenn clipboard nicht leer ist kopiere tabelle
            if (!string.IsNullOrEmpty(strClipboard))
            {
                // Clipboard.SetText rejects an empty string, hence the check.
                Clipboard.SetText(strClipboard, TextDataFormat.Text);
            }
        }

        /// <summary>
        /// Schreibt die Daten aus dem Table-Manager in den diesmal aufnehmenden Puffer für die CSV-Datei
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="immerMitDezimalpunkt"></param>
        public void SchreibeCSVZeilen(CSVWriter writer, bool immerMitDezimalpunkt)
        {
            //Schreibt den Titel des Protokolls
            writer.Write(tableControl.Tabellentitel);

            //Spaltenbeschriftung
            String heading;
            // Header line: the table title is the first field, followed by each visible column's
            // caption in display order. "\n" is removed without a space, so "Druck\n[bar]" is
            // written as "Druck[bar]"; "\r" becomes a space.
            foreach (C1DisplayColumn column in tableControl.Grid.Splits[0].DisplayColumns)
            {
                if (column.Visible)
                {
                    heading = column.DataColumn.Caption;
                    heading = heading.Replace("\n", "");  //Zeilen- und Zeilenendezeichen aus der Überschrift entfernen
                    heading = heading.Replace("\r", " "); //Zeilen- und Zeilenendezeichen aus der Überschrift entfernen
                    writer.Write(heading);
                }
            }
            writer.NextLine();

            // ggf. Dezimalpunkt statt Komma, falls nicht im amerikanischen Zahlenformat
            bool doDecimalpoint = (System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator == ",")
                ? immerMitDezimalpunkt
                : false;

            // Datenzeilen werden geschrieben
            String s;
            // doDecimalpoint is true only when the culture's decimal separator is a comma and the
            // caller asked for points, e.g. under de-DE with immerMitDezimalpunkt true a float
            // cell "3,5" is written as "3.5", while other types keep their text. Each data row
            // repeats the title as its first field and takes the formatted cell text by grid row
            // index, so the grid's filter and order apply.
            for (int i = 0; i < tableControl.Grid.Splits[0].Rows.Count; i++)
            {
                writer.Write(tableControl.Tabellentitel);
                foreach (C1DisplayColumn column in tableControl.Grid.Splits[0].DisplayColumns)
                {
                    if (column.Visible)  //nur sichtbare Spalten
                    {
                        //zu schreibenden Text ermitteln
                        s = column.DataColumn.CellText(i);
                        if (doDecimalpoint)
                        {
                            if (column.DataColumn.DataType == typeof(float) || column.DataColumn.DataType == typeof(double))
                            {
                                s = s.Replace(",", ".");
                            }
                        }
                        writer.Write(s);
                    }
                }
                writer.NextLine();
            }
            // Flushes buffered output so that a caller reading the underlying stream, as
            // CopyIntoClipboard does, sees every line.
            writer.Flush();
        }

        /// <summary>
        /// Unlike SchreibeCSVZeilen this writes no header line. The case follows the selection.
        /// Selected rows and columns give their intersection. Only columns give those columns for
        /// every grid row. Only rows give all visible columns of those rows. No selection gives the
        /// current cell. Each line starts with the table title, and hidden columns are skipped in
        /// every case except the current cell.
        /// </summary>
        private void SchreibeCSVAusMarkierteZellen(CSVWriter writer, bool immerMitDezimalpunkt)
        {
            // ggf. Dezimalpunkt statt Komma, falls nicht im amerikanischen Zahlenformat
            bool doDecimalpoint = (System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator == ",")
                ? immerMitDezimalpunkt
                : false;

            // Intersection case: columns are written in SelectedCols order, and visibility is
            // looked up in the first split by DataField.
            if (this.tableControl.Grid.SelectedRows.Count > 0 && this.tableControl.Grid.SelectedCols.Count > 0)
            {
                // ganze Zeilen
                foreach (int zeile in this.tableControl.Grid.SelectedRows)
                {
                    //Schreibt den Titel des Protokolls
                    writer.Write(tableControl.Tabellentitel);

                    // Datenzeile
                    foreach (C1DataColumn col in this.tableControl.Grid.SelectedCols)
                    {
                        // nur sichtbare Spalten komplett
                        if (this.tableControl.Grid.Splits[0].DisplayColumns[col.DataField].Visible)
                        {
                            //zu schreibenden Text ermitteln
                            String s = col.CellText(zeile);
                            if (doDecimalpoint)
                            {
                                if (col.DataType == typeof(float) || col.DataType == typeof(double))
                                {
                                    s = s.Replace(",", ".");
                                }
                            }
                            writer.Write(s);
                        }
                    }
                    writer.NextLine();
                }
            }
            else if (this.tableControl.Grid.SelectedCols.Count > 0)
            {
                //Datenzeilen werden geschrieben
                String s;

                // Column-only case: one line for each row the grid shows, so filtered-out rows are
                // excluded, holding just the selected visible columns.
                for (int i = 0; i < this.tableControl.Grid.Splits[0].Rows.Count; i++)
                {
                    writer.Write(tableControl.Tabellentitel);

                    // ganze Spalten
                    foreach (C1DataColumn col in this.tableControl.Grid.SelectedCols)
                    {
                        // nur sichtbare Spalten
                        if (this.tableControl.Grid.Splits[0].DisplayColumns[col.DataField].Visible)
                        {
                            s = col.CellText(i);
                            if (doDecimalpoint)
                            {
                                if (col.DataType == typeof(float) || col.DataType == typeof(double))
                                {
                                    s = s.Replace(",", ".");
                                }
                            }
                            writer.Write(s);
                        }
                    }
                    writer.NextLine();
                }
            }
            else if (this.tableControl.Grid.SelectedRows.Count > 0)
            {
                // ganze Zeilen
                foreach (int zeile in this.tableControl.Grid.SelectedRows)
                {
                    //Schreibt den Titel des Protokolls
                    writer.Write(tableControl.Tabellentitel);

                    // Datenzeile
                    foreach (C1DisplayColumn col in this.tableControl.Grid.Splits[0].DisplayColumns)
                    {
                        // nur sichtbare Spalten
                        if (col.Visible)
                        {
                            //zu schreibenden Text ermitteln
                            string s = col.DataColumn.CellText(zeile);
                            // Row-only case: every visible display column of each selected row is
                            // written in display order, with the same comma-to-point swap for
                            // float and double columns.
                            if (doDecimalpoint)
                            {
                                if (col.DataColumn.DataType == typeof(float) || col.DataColumn.DataType == typeof(double))
                                {
                                    s = s.Replace(",", ".");
                                }
                            }
                            writer.Write(s);
                        }
                    }
                    writer.NextLine();
                }
            }
            else
            {
                //Schreibt den Titel des Protokolls
                writer.Write(tableControl.Tabellentitel);

                // No selection: Grid.Col indexes the first split's display columns, so the
                // exported cell is the one with the focus, written after the title on a single
                // line.
                int aktRow = this.tableControl.Grid.Row;
                int aktCol = this.tableControl.Grid.Col;

                C1DisplayColumn col = this.tableControl.Grid.Splits[0].DisplayColumns[aktCol];

                //zu schreibenden Text ermitteln
                string s = col.DataColumn.CellText(aktRow);
                if (doDecimalpoint)
                {
                    if (col.DataColumn.DataType == typeof(float) || col.DataColumn.DataType == typeof(double))
                    {
                        s = s.Replace(",", ".");
                    }
                }
                writer.Write(s);

                writer.NextLine();
            }
            writer.Flush();
        }

        #endregion

        #region Ansicht laden

        /// <summary>
        /// Set only by the master-detail constructor. When it is present, Display binds the grid
        /// hierarchically and DoGridFilterChanged filters the DataSet's first two view settings.
        /// The row count in the footer comes from its first table, the compare-table button stays
        /// disabled, and CloseReader disposes it.
        /// </summary>
        private DataSet masterDetailDataset = null;

        // Lade EvdaniaTable-spezifisches Layout aus dem Profil
        private XmlNode GetTabelleAnsicht(string name)
        {
            // Looks for a Tabelle element of that name first and falls back to an Ansicht element;
            // returns null when neither exists.
            string query = string.Format("/Viewdefinition/Tabelle[@Name=\"{0}\"]", name);
            XmlNode xmlNodeTabelle = this.viewMode.Config.SelectSingleNode(query);
            if (xmlNodeTabelle == null)
            {
                query = string.Format("/Viewdefinition/Ansicht[@Name=\"{0}\"]", name);
                xmlNodeTabelle = this.viewMode.Config.SelectSingleNode(query);
            }
            return xmlNodeTabelle;
        }

        // Analyse einer Master-Detail-Beziehung
        private XmlNode GetMasterDetailXML(string mdName)
        {
            // Builds a flat layout for a view that merges detail values into master rows. It takes
            // the master's layout node and, for each key value read from MergeView, appends a
            // clone of every detail Spalte except the JoinBy and MergeBy columns. The result is
            // the master node as held in viewMode.Config, not a copy, so the added Spalte children
            // and the appended MasterDetail clone become part of that document.
            XmlNode xmlResult = null;
            string query = string.Format("/Viewdefinition/MasterDetail[@InternerName=\"{0}\"]", mdName);
            XmlNode xmlMasterDetail = this.viewMode.Config.SelectSingleNode(query);
            if (xmlMasterDetail != null)
            {
                XmlNode xmlMaster = xmlMasterDetail.SelectSingleNode("Master");
                XmlNode xmlDetail = xmlMasterDetail.SelectSingleNode("Detail");
                string master = xmlMaster.SelectSingleNode("@Tabelle").Value;
                string detail = xmlDetail.SelectSingleNode("@Tabelle").Value;
                string join = xmlDetail.SelectSingleNode("@JoinBy").Value;
                string merge = xmlDetail.SelectSingleNode("@MergeBy").Value;
                string view  = xmlDetail.SelectSingleNode("@MergeView").Value;
                string key   = xmlDetail.SelectSingleNode("@MergeKey").Value;
                xmlResult = GetTabelleAnsicht(master);

                XmlNode xmlDetailNode = GetTabelleAnsicht(detail);

                // One query per call, sorted by the key. Each returned row yields its own set of
                // columns, and the key is read with GetString, so the MergeKey column must hold
                // strings.
                query = string.Format("SELECT {0} FROM {1} ORDER BY {0}", key, view);
                DbDataReader reader = this.datenBank.DB.ReadSelect(query);
                List<string> values = new List<string>();
                while (reader.Read())
                {
                    values.Add(reader.GetString(0));
                }

                foreach (XmlNode column in xmlDetailNode.SelectNodes("Spalte"))
                {
                    string colName = column.SelectSingleNode("@Name").Value;
                    if (colName != join && colName != merge)
                    {
                        string colDisplay = column.SelectSingleNode("@DisplayName").Value;
                        foreach (string val in values)
                        {
                            // Example: key values "A" and "B" and a detail column "P" shown as
                            // "Druck" give columns "A_P" shown as "A Druck" and "B_P" shown as "B
                            // Druck".
                            string newName = string.Format("{0}_{1}", val, colName);
                            XmlNode xmlNode = column.Clone();
                            xmlNode.SelectSingleNode("@Name").Value = newName;
                            xmlNode.SelectSingleNode("@DisplayName").Value = string.Format("{0} {1}", val, colDisplay);
                            xmlResult.AppendChild(xmlNode);
                        }
                    }
                }
                // The MasterDetail definition is kept as a child of the result, after the
                // generated Spalte nodes.
                xmlResult.AppendChild(xmlMasterDetail.Clone());
            }
            return xmlResult;
        }

        // Verarbeitung aller Informationen und Darstellung der Tabelle
        public void Display()
        {
            // Struktur des Tables aus DbDataReader nachbilden
            if (this.dataReader != null)
            {
                // Each schema row describes one reader field by its ColumnName and DataType; these
                // become the table's columns before any data is loaded.
                DataTable dataTable = this.dataReader.GetSchemaTable();
                if (this.viewMode != null && this.viewMode.Config != null)
                {
                    // The element is looked up under art with the table name; only when art is
                    // "Ansicht" and no direct match exists is a MasterDetail entry with the same
                    // InternerName tried, which produces the merged layout.
                    string query = string.Format("/Viewdefinition/{0}[@Name=\"{1}\"]", this.art, this.tableControl.Table.TableName);
                    this.xmlTabelle = this.viewMode.Config.SelectSingleNode(query);
                    if (this.xmlTabelle == null)
                    {
                        if (this.art == "Ansicht")
                        {
                            this.xmlTabelle = GetMasterDetailXML(this.tableControl.Table.TableName);
                        }
                    }
                }
                // byte[] fields get no column. A name that is already present is renamed by
                // appending the current column count, e.g. a second "KNOTEN_NR" added while the
                // table holds 5 columns becomes "KNOTEN_NR5", and its Caption stays "KNOTEN_NR".
                // GetReaderOrdinal depends on that caption to map the column back to the right
                // reader field.
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    Type type = (Type)dataRow["DataType"];
                    if (type != typeof(byte[]))
                    {
                        string columnName = dataRow["ColumnName"].ToString();
                        string columnName1 = columnName;
                        if (this.tableControl.Table.Columns.Contains(columnName1))
                        {
                            //Doppelte Spaltennamen vermeiden, wie bei eine Fremdschlüsselabfrage z.B. Knoten_Nr
                            columnName1 = columnName1 + this.tableControl.Table.Columns.Count.ToString();
                        }
                        this.tableControl.Table.Columns.Add(columnName1, type);
                        this.tableControl.Table.Columns[columnName1].Caption = columnName;
                        this.tableControl.Table.Columns[columnName1].AllowDBNull = true;
                    }
                }
            }

            // Sollte tables leer sein, dann Methode FillDataTable aufrufen, die die Daten in den table füllt
            if (this.tableControl.Table == null || this.tableControl.Table.Rows.Count == 0)
            {
                // The control's FillDataTable loads the rows only when the table has no rows yet.
                this.tableControl.FillDataTable();
            }

            if (this.masterDetailDataset != null)
            {
                // The hierarchical view shows master rows with their detail rows; AllowFilter
                // enables the filter bar that DoGridFilterChanged reads.
                this.tableControl.Grid.DataSource = this.masterDetailDataset;
                this.tableControl.Grid.DataView = DataViewEnum.Hierarchical;
                this.tableControl.Grid.AllowFilter = true;

                if (this.viewMode != null && this.viewMode.Config != null && this.xmlTabelle == null)
                {
                    if (art == "MasterDetail")
                    {
                        // For a MasterDetail view the definition is found by the DataSet's name,
                        // and the grid's DataMember is set to the master table so the hierarchy
                        // starts there.
                        string query = string.Format("/Viewdefinition/MasterDetail[@InternerName=\"{0}\"]", this.masterDetailDataset.DataSetName);
                        this.xmlTabelle = this.viewMode.Config.SelectSingleNode(query);
                        if (this.xmlTabelle != null)
                        {
                            // Master-Detail Verbindung auswerten
                            XmlNode xmlControlTableMaster = this.xmlTabelle.SelectSingleNode("Master");
                            XmlNode xmlControlTableDetail = this.xmlTabelle.SelectSingleNode("Detail");

                            string masterTabelle = xmlControlTableMaster.SelectSingleNode("@Tabelle").Value;
                            this.tableControl.Grid.DataMember = masterTabelle;

                            string detailTabelle = xmlControlTableDetail.SelectSingleNode("@Tabelle").Value;
                            string joinSpalte = xmlControlTableDetail.SelectSingleNode("@JoinBy").Value;

                            // Refresh-Button vorhanden?
                            XmlNode xmlAttribute = this.xmlTabelle.SelectSingleNode("@Refresh");
                            if (xmlAttribute != null && xmlAttribute.Value == "true")
                            {
                                this.refreshTable = true;
                            }

                            // Layout der Master-Tabelle aus dem Profil holen
                            this.xmlTabelle = this.viewMode.Config.SelectSingleNode(string.Format("/Viewdefinition/Tabelle[@Name=\"{0}\"]", masterTabelle));
                            if (this.xmlTabelle == null)
                            {
                                this.xmlTabelle = this.viewMode.Config.SelectSingleNode(string.Format("/Viewdefinition/Ansicht[@Name=\"{0}\"]", masterTabelle));
                            }
                            // Kopie, damit die gemeinsame Masterdefinition unverändert bleibt
                            this.xmlTabelle = this.xmlTabelle.Clone();

                            // Letzte Spalte im Masterlayout ermitteln
                            XmlNode xmlLastMaster = null;
                            // Finds the last Spalte in the leading run of Spalte children; the
                            // loop stops at the first other element, so detail columns land right
                            // after those master columns. If the first child is not a Spalte,
                            // xmlLastMaster stays null, and InsertAfter with a null reference node
                            // inserts at the start.
                            foreach (XmlNode nd in this.xmlTabelle.ChildNodes)
                            {
                                if (nd.Name != "Spalte")
                                {
                                    break;
                                }
                                xmlLastMaster = nd;
                            }

                            // Layout der Detail-Tabelle ergänzen und in die Masterdefinition einfügen
                            XmlNode xmlDetailTabelle = this.viewMode.Config.SelectSingleNode(string.Format("/Viewdefinition/Tabelle[@Name=\"{0}\"]", detailTabelle));
                            if (xmlDetailTabelle == null)
                            {
                                xmlDetailTabelle = this.viewMode.Config.SelectSingleNode(string.Format("/Viewdefinition/Ansicht[@Name=\"{0}\"]", detailTabelle));
                            }
                            // Works on a clone of the detail layout, so the Level and Visible
                            // changes do not reach the shared detail definition; the clone and the
                            // master copy both belong to the config document, so the nodes can be
                            // inserted without importing.
                            List<XmlNode> lDetail = new List<XmlNode>();
                            foreach (XmlNode nd in xmlDetailTabelle.Clone().ChildNodes)
                            {
                                if (nd.Name == "Spalte")
                                {
                                    // Der Detail-Spalte ein DataLevel anhängen (0 für Master, 1 für Detail)
                                    lDetail.Add(nd);
                                    // Level "1" lets the Spalte lookups in Display, in the
                                    // visibility getters and in
                                    // SetWeitereGridDisplayColumnsEigenschaftenAllgemein tell a
                                    // detail column apart from a master column of the same name.
                                    XmlAttribute xmlAttr = this.xmlTabelle.OwnerDocument.CreateAttribute("Level");
                                    xmlAttr.Value = "1";
                                    nd.Attributes.Append(xmlAttr);

                                    // Join-Spalten in der Detail-Tabelle unsichtbar machen
                                    if (nd.Attributes["Name"].Value == joinSpalte)
                                    {
                                        // The JoinBy column is hidden whether or not the detail
                                        // layout declared Visible for it.
                                        XmlNode xmlNodeVisible = nd.SelectSingleNode("@Visible");
                                        // ist Attribut noch nicht vorhanden, Attribut mit "false" anlegen
                                        if (xmlNodeVisible == null)
                                        {
                                            xmlAttr = this.xmlTabelle.OwnerDocument.CreateAttribute("Visible");
                                            xmlAttr.Value = "false";
                                            nd.Attributes.Append(xmlAttr);
                                        }
                                        // Wert des vorhandenen Attributes auf "false" setzen
                                        else
                                        {
                                            nd.Attributes["Visible"].Value = "false";
                                        }
                                    }
                                }
                            }
                            // Detail-Spalten jetzt in die Master-Tabelle eintragen
                            // Dazu kommt für jede Spalte ein Attribut "Level" hinzu
                            // Level "0" ist Masterdaten, Level "1" ist für Detaildaten

                            foreach (XmlNode nd in lDetail)
                            {
                                // This moves copies of the detail nodes into the copy of the
                                // master definition; the shared config document stays unchanged.
                                xmlLastMaster = this.xmlTabelle.InsertAfter(nd, xmlLastMaster);
                            }
                        }
                    }
                }
            }
            else
            {
                // Without a master-detail DataSet the grid binds straight to the control's Table,
                // so filters and counts go through Table.DefaultView.
                this.tableControl.Grid.DataSource = this.tableControl.Table;
            }

            // Darstellungsoptionen des Grids setzen
            bool hasAggregat = false;
            string t = null;
            if (this.datenBank != null)
            {
                // A non-empty ResultFunction of the database turns on statistic marking: further
                // down, captions of columns with KannStatistik="true" get a "** " prefix.
                t = this.datenBank.ResultFunction;
            }
            bool doStatistik = false;
            if (!string.IsNullOrEmpty(t))
            {
                doStatistik = true;
            }

            // Double and DateTime columns first get the default formats from the settings; a
            // Spalte @Format found later overrides them.
            foreach (C1DataColumn column in tableControl.Grid.Columns)
            {
                if (column.DataType.Name == "Double")
                {
                    column.NumberFormat = Evdania.Viewer.Core.Properties.Settings.Default.NumberFormat;
                }
                if (column.DataType.Name == "DateTime")
                {
                    column.NumberFormat = Evdania.Viewer.Core.Properties.Settings.Default.DateFormat;
                }

                if (this.xmlTabelle != null)
                {
                    XmlNode xmlNodeSpalteDesign = null;
                    if (column.Level == 0)
                    {
                        // Master-level columns match the first Spalte with that name. In a merged
                        // master-detail layout that is the master's Spalte, because detail columns
                        // carry Level "1" and are inserted after the master's. Deeper levels also
                        // need a matching Level attribute.
                        xmlNodeSpalteDesign = this.xmlTabelle.SelectSingleNode(String.Format("Spalte[@Name=\"{0}\"]", column.DataField));
                    }
                    else
                    {
                        xmlNodeSpalteDesign = this.xmlTabelle.SelectSingleNode(String.Format("Spalte[@Name=\"{0}\" and @Level=\"{1}\"]", column.DataField, column.Level));
                    }
                    if (xmlNodeSpalteDesign != null)
                    {
                        XmlNode xmlNodeAttribute = xmlNodeSpalteDesign.SelectSingleNode("@DisplayName");
                        if (xmlNodeAttribute != null)
                        {
                            column.Caption = xmlNodeAttribute.Value;
                        }
                        xmlNodeAttribute = xmlNodeSpalteDesign.SelectSingleNode("@Unit");
                        if (xmlNodeAttribute != null)
                        {
                            // The unit goes on its own line in brackets, e.g. DisplayName "Druck"
                            // with Unit "bar" gives "Druck\n[bar]"; ChangeGridView and the CSV
                            // header rely on this "\n[" form.
                            column.Caption = column.Caption + "\n[" + xmlNodeAttribute.Value + "]";
                        }
                        xmlNodeAttribute = xmlNodeSpalteDesign.SelectSingleNode("@Format");
                        if (xmlNodeAttribute != null)
                        {
                            column.NumberFormat = xmlNodeAttribute.Value;
                        }
                        xmlNodeAttribute = xmlNodeSpalteDesign.SelectSingleNode("@Enum");
                        if (xmlNodeAttribute != null)
                        {
                            // Enum columns get value items from the matching Enum definition's
                            // Wertepaar entries, so stored Wert values display as their
                            // DisplayName, and a filter dropdown with an "(Alle)" text is offered;
                            // without a view configuration the definition is taken from the
                            // document that owns xmlTabelle.
                            XmlNodeList xmlNodeList = null;

                            if (this.viewMode != null && this.viewMode.Config != null)
                            {
                                xmlNodeList = this.viewMode.Config.SelectNodes(String.Format("/Viewdefinition/Enum[@Name=\"{0}\"]/Wertepaar", xmlNodeAttribute.Value));
                            }
                            else
                            {
                                xmlNodeList = this.xmlTabelle.OwnerDocument.SelectNodes(String.Format("/Viewdefinition/Enum[@Name=\"{0}\"]/Wertepaar", xmlNodeAttribute.Value));
                            }
                            if (xmlNodeList != null)
                            {
                                foreach (XmlNode xmlNodeWertepaar in xmlNodeList)
                                {
                                    ValueItem valueItem = new ValueItem(xmlNodeWertepaar.Attributes["Wert"].Value, xmlNodeWertepaar.Attributes["DisplayName"].Value);
                                    column.ValueItems.Values.Add(valueItem);
                                }
                                column.ValueItems.Translate = true;
                                column.FilterDropdown = true;
                                column.FilterDropdownText = "(" + Evdania.Viewer.Core.Properties.Resources.Alle + ")";
                            }
                        }

                        // A factor other than 1 is only recorded here; DoUmrechnenBeiColsMitFaktor
                        // applies it to the table data after all columns are processed. The factor
                        // lookup ignores Level, so it uses the first Spalte with the field name.
                        double faktor = GetColumnFaktorFromConfig(column.DataField);
                        if (faktor != 1)
                        {
                            this.tableControl.ColumnsMitFaktor.Add(column.DataField, faktor);
                        }

                        // Aggregates from the layout are applied only while the control's
                        // DoSetColPropFromEinstellungen is set. Any Aggregat attribute then sets
                        // hasAggregat, even one whose value names no known aggregate, and that
                        // turns the footers on.
                        xmlNodeAttribute = xmlNodeSpalteDesign.SelectSingleNode("@Aggregat");
                        if (xmlNodeAttribute != null && this.tableControl.DoSetColPropFromEinstellungen)
                        {
                            if (xmlNodeAttribute.Value.Equals(Viewer.TypAggregat.Durchschnitt.ToString()))
                            {
                                column.Aggregate = AggregateEnum.Average;
                            }
                            else if (xmlNodeAttribute.Value.Equals(Viewer.TypAggregat.Maximum.ToString()))
                            {
                                column.Aggregate = AggregateEnum.Max;
                            }
                            else if (xmlNodeAttribute.Value.Equals(Viewer.TypAggregat.Minimum.ToString()))
                            {
                                column.Aggregate = AggregateEnum.Min;
                            }
                            else if (xmlNodeAttribute.Value.Equals(Viewer.TypAggregat.Summe.ToString()))
                            {
                                column.Aggregate = AggregateEnum.Sum;
                            }
                            else if (xmlNodeAttribute.Value.Equals(Viewer.TypAggregat.Anzahl.ToString()))
                            {
                                column.Aggregate = AggregateEnum.Count;
                            }
                            hasAggregat = true;
                        }

                        xmlNodeAttribute = xmlNodeSpalteDesign.SelectSingleNode("@IsColor");
                        if (xmlNodeAttribute != null && xmlNodeAttribute.Value.ToLower() == "true")
                        {
                            // The "IsColor" tag is checked again further down to switch FetchStyle
                            // on for this column.
                            column.Tag = "IsColor";
                        }
                        else
                        {
                            column.Tag = null;
                        }

                        if (doStatistik)
                        {
                            xmlNodeAttribute = xmlNodeSpalteDesign.SelectSingleNode("@KannStatistik");
                            if (xmlNodeAttribute != null)
                            {
                                if (xmlNodeAttribute.Value.ToLower() == "true")
                                {
                                    column.Caption = "** " + column.Caption;
                                }
                            }
                        }
                    }
                }
                else
                {
                    try
                    {
                        // Without a layout, the grid caption is used as the DataTable column name
                        // in order to copy that column's Caption. For a missing column the indexer
                        // returns null, and the resulting exception is swallowed, so the caption
                        // stays as it is.
                        DataColumn dataColumn = this.tableControl.Table.Columns[column.Caption];
                        if (!string.IsNullOrEmpty(dataColumn.Caption))
                        {
                            column.Caption = dataColumn.Caption;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            // Footers appear only when at least one aggregate was set and the control wants
            // aggregate values shown.
            tableControl.Grid.ColumnFooters = hasAggregat && this.tableControl.ShowAggregateValues;
            tableControl.Grid.FooterStyle.BackColor = Color.LightYellow;

            if (xmlTabelle != null)
            {
                // falls im Layout noch Definitionen zu Objekttypen, Gruppierungen vorhanden sind
                // für Gruppen-Zuordnung

                // Objekttyp
                XmlNode xmlNodeObjekttyp = xmlTabelle.SelectSingleNode("@Objekttyp");
                if (xmlNodeObjekttyp != null)
                {
                    // Objekttyp "Kante" marks an edge table and "Knoten" a node table; any other
                    // value leaves IsKnotenTabelle as it was, which affects group filtering and
                    // the context menu.
                    if (xmlNodeObjekttyp.Value == "Kante")
                    {
                        this.tableControl.IsKnotenTabelle = false;
                    }
                    if (xmlNodeObjekttyp.Value == "Knoten")
                    {
                        this.tableControl.IsKnotenTabelle = true;
                    }
                }

                // GroupBy
                XmlNode xmlNodeGroupBy = xmlTabelle.SelectSingleNode("@GroupBy");
                // GroupBy holds comma-separated DataField names that are matched exactly, without
                // trimming: "A,B" groups by both, but "A, B" finds only A. Names without a
                // matching column are ignored.
                if (xmlNodeGroupBy != null)
                {
                    tableControl.Grid.DataView = DataViewEnum.GroupBy;
                    string[] groupBys = xmlNodeGroupBy.Value.Split(',');
                    foreach (string groupBy in groupBys)
                    {
                        foreach (C1DataColumn column in tableControl.Grid.Columns)
                        {
                            if (column.DataField == groupBy)
                            {
                                tableControl.Grid.GroupedColumns.Add(column);
                                break;
                            }
                        }
                    }
                }
            }

            //Da in der Methode SpaltenformatAendern einige Anpassungen der Ansicht vorgenommen wurden , 
            //müssen diese an den Tableadapter-Tbale weitergegeben werden , da Aggregate-Values, Header-Text 
            //ansonsten nicht im Excel-Ausdruck auftauchen
            DoUmrechnenBeiColsMitFaktor();
            // Order matters: the factors scale the loaded values first, the footers are then
            // computed from the scaled values, and AcceptChanges makes the scaled rows the
            // unchanged state.
            RecalculateAggregateValues();
            tableControl.Table.AcceptChanges();

            // Für jede Spalte die zum Profil zugehörige Sichtbarkeit holen
            foreach (C1DisplayColumn column in tableControl.Grid.Splits[0].DisplayColumns)
            {
                // Visibility is read per DataField and Level. A Spalte whose InvisibleKlasse is
                // not hidden clears the control's DoSetColPropFromEinstellungen as a side effect,
                // and Display's Aggregat handling reads that flag on later calls.
                column.Visible = GetIsColumnVisibleFromConfig(column.DataColumn.DataField, column.DataColumn.Level);

                // Spaltenbreiten automatisch an ihren Inhalt anpassen
                column.AutoSize();
                if (column.DataColumn.Tag != null && column.DataColumn.Tag.ToString() == "IsColor")
                {
                    column.FetchStyle = true;
                }
                else
                {
                    column.FetchStyle = false;
                }
            }

            // Einstellungen für die C1-Grids Tabellen laden
            this.tableControl.SetWeitereGridDisplayColumnsEigenschaften();

            // Hat nur eine Zeile, also am besten Formular anzeigen
            if (this.tableControl.Table.Rows.Count == 1 &&
                this.tableControl.Grid.DataView != DataViewEnum.GroupBy &&
                this.tableControl.Grid.DataView != DataViewEnum.Hierarchical)
            {
                // A table with exactly one row is shown as a form, unless a grouped or
                // hierarchical view was already chosen, which ChangeGridView would not change
                // anyway.
                this.tableControl.IsFormularOn = true;
                ChangeGridView();
            }
            //Ansicht als Formular?
            else if (this.xmlTabelle != null)
            {
                // Otherwise the layout can request form view with Standardansicht="Formular".
                XmlNode xmlNodeStandard = this.xmlTabelle.SelectSingleNode("@Standardansicht");
                if (xmlNodeStandard != null && xmlNodeStandard.Value == "Formular")
                {
                    this.tableControl.IsFormularOn = true;
                    ChangeGridView();
                }
            }

            // Runs after IsKnotenTabelle has been set from the layout's Objekttyp, so the combo
            // box state reflects it.
            RefreshGruppenCB();

            // Bestimme Namensspalte
            if (tableControl.Table.Columns.Contains("KNOTEN"))
            {
                // Checked in the order KNOTEN, KANTE, NAME; when none of them exists, nameColumn
                // keeps its earlier value, which is null on a new manager.
                this.nameColumn = "KNOTEN";
            }
            else if (tableControl.Table.Columns.Contains("KANTE"))
            {
                this.nameColumn = "KANTE";
            }
            else if (tableControl.Table.Columns.Contains("NAME"))
            {
                this.nameColumn = "Name";
            }

            if (this.tableControl.ButtonNewGroup != null)
            {
                // The new-group button depends on the lazily resolved Objekttyp, which
                // ExecuteNewGroup needs to choose between node and edge groups.
                this.tableControl.ButtonNewGroup.Enabled = !string.IsNullOrEmpty(this.Objekttyp);
            }

            this.tableControl.SetTabellenfussInfos();
        }

        #endregion

        #region Aggregate
        /// <summary>
        /// Copies every reader row into the table in one bulk load. BeginLoadData turns off
        /// notifications, index maintenance and constraints until EndLoadData, and each column's
        /// reader ordinal is computed once before the loop rather than per row. The reader is
        /// closed at the end, so its rows can be read only once.
        /// </summary>
        public void FillDataTableAllgemein()
        {
            if (this.dataReader != null)
            {
                tableControl.Table.BeginLoadData();
                Dictionary<DataColumn, int> ordinals = new Dictionary<DataColumn, int>();
                foreach (DataColumn dataColumn in tableControl.Table.Columns)
                {
                    ordinals[dataColumn] = GetReaderOrdinal(dataColumn);
                }
                while (this.dataReader.Read())
                {
                    //Neue Datenzeile anlegen
                    DataRow dataRow = null;
                    dataRow = this.tableControl.Table.NewRow();
                    foreach (DataColumn dataColumn in tableControl.Table.Columns)
                    {
                        int columnOrdinal = ordinals[dataColumn];
                        if (this.dataReader.IsDBNull(columnOrdinal))
                        {
                            dataRow[dataColumn] = DBNull.Value;
                        }
                        else
                        {
                            object o = this.dataReader.GetValue(columnOrdinal);
                            bool b = true;
                            if (o is double)
                            {
                                double dVal = (double)o;
                                // A double equal to double.MaxValue is stored as DBNull and shows
                                // as an empty cell; any other value, NaN included, is stored as
                                // read.
                                if (dVal == double.MaxValue)
                                {
                                    dataRow[dataColumn] = DBNull.Value;
                                    b = false;
                                }
                            }
                            // wenn double mit MaxWert, dann gar nicht erst einfügen
                            if (b)
                            {
                                dataRow[dataColumn] = o;
                            }
                        }
                    }
                    tableControl.Table.Rows.Add(dataRow);
                }
                tableControl.Table.EndLoadData();
                this.dataReader.Close();
            }
        }

        // Ordinal des Readerfelds zur Spalte, bei gleichen Namen nach Vorkommen
        private int GetReaderOrdinal(DataColumn dataColumn)
        {
            // Counts how many earlier table columns share this column's caption, then returns the
            // reader field with that name at the same occurrence. Example: columns "KNOTEN_NR" and
            // "KNOTEN_NR5", both captioned "KNOTEN_NR", map to the first and the second reader
            // field named "KNOTEN_NR". When there are fewer matches, GetOrdinal on the caption
            // decides, and it throws if no field has that name.
            int vorkommen = 0;
            foreach (DataColumn c in dataColumn.Table.Columns)
            {
                if (c == dataColumn)
                {
                    break;
                }
                if (c.Caption == dataColumn.Caption)
                {
                    vorkommen++;
                }
            }
            for (int i = 0; i < this.dataReader.FieldCount; i++)
            {
                if (this.dataReader.GetName(i) == dataColumn.Caption)
                {
                    if (vorkommen == 0)
                    {
                        return i;
                    }
                    vorkommen--;
                }
            }
            return this.dataReader.GetOrdinal(dataColumn.Caption);
        }

        // Um Spalten mit entsprechendem Faktor umzurechnen
        public void DoUmrechnenBeiColsMitFaktor()
        {
            // Multiplies every non-null value of each factor column in place, e.g. factor 0.001
            // turns 2500 into 2.5; the cast expects the column to hold doubles. A second call
            // scales the values again, so Display calls it once after loading.
            if (tableControl.ColumnsMitFaktor.Count > 0)
            {
                foreach (KeyValuePair<string, double> keyValuePair in tableControl.ColumnsMitFaktor)
                {
                    foreach (DataRow dataRow in tableControl.Table.Rows)
                    {
                        if (dataRow[tableControl.Table.Columns[keyValuePair.Key]] != System.DBNull.Value)
                        {
                            double tmpVal = (double)dataRow[tableControl.Table.Columns[keyValuePair.Key]];
                            dataRow[tableControl.Table.Columns[keyValuePair.Key]] = tmpVal * keyValuePair.Value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Computes the footer texts itself from the rows currently shown. Each aggregate reads the
        /// grid's cell values for rows 0 to DefaultView.Count minus one and parses them as float in
        /// the current culture. Example: shown values 2, 4 and 9 give average 5, maximum 9, minimum
        /// 2 and sum 15. With no rows shown, every numeric aggregate stays 0. A value that does not
        /// parse, such as an empty cell, throws; the exception is logged and the columns after it
        /// keep their previous footers.
        /// </summary>
        public void RecalculateAggregateValues()
        {
            if (!tableControl.ShowAggregateValues)
            {
                return;
            }
            // Zähle die aktuell im Anzeigegrid angezeigten Datenzeilen
            int displayedRows = tableControl.Table.DefaultView.Count;
            int alleZeilen = tableControl.Table.Rows.Count;
            try
            {

                foreach (C1DataColumn column in tableControl.Grid.Columns)
                {
                    if (column.Aggregate == AggregateEnum.Average) // Average
                    {
                        float average = 0;
                        for (int displayedRow = 0; displayedRow < displayedRows; displayedRow++)
                        {
                            // Grid[row, index] reads the displayed row, so the active filter and
                            // order apply.
                            float rowValue = float.Parse(tableControl.Grid[displayedRow, tableControl.Grid.Columns.IndexOf(column)].ToString());

                            average = average + rowValue;
                        }

                        if (displayedRows > 0)
                        {
                            average = average / displayedRows;
                        }

                        // Formatted with the column's NumberFormat and the current UI culture, so
                        // the footer matches the cells.
                        string s = average.ToString(column.NumberFormat, CultureInfo.CurrentUICulture);
                        column.FooterText = Evdania.Viewer.Core.Properties.Resources.AggregatDurchschnitt + ":\n" + s; // Durchschnitt
                    }
                    else if (column.Aggregate == AggregateEnum.Max) // Max
                    {
                        float maximum = 0;
                        for (int displayedRow = 0; displayedRow < displayedRows; displayedRow++)
                        {
                            float rowValue = float.Parse(tableControl.Grid[displayedRow, tableControl.Grid.Columns.IndexOf(column)].ToString());
                            if (displayedRow == 0)
                            {
                                maximum = rowValue;
                            }
                            else if (rowValue > maximum)
                            {
                                maximum = rowValue;
                            }
                        }
                        string s = maximum.ToString(column.NumberFormat, CultureInfo.CurrentUICulture);
                        column.FooterText = Evdania.Viewer.Core.Properties.Resources.AggregatMaximum + ":\n" + s; // Maximum
                    }
                    else if (column.Aggregate == AggregateEnum.Min) // Min
                    {
                        float minimum = 0;
                        for (int displayedRow = 0; displayedRow < displayedRows; displayedRow++)
                        {
                            float rowValue = float.Parse(tableControl.Grid[displayedRow, tableControl.Grid.Columns.IndexOf(column)].ToString());
                            if (displayedRow == 0)
                            {
                                minimum = rowValue;
                            }
                            else if (rowValue < minimum)
                            {
                                minimum = rowValue;
                            }
                        }
                        string s = minimum.ToString(column.NumberFormat, CultureInfo.CurrentUICulture);
                        column.FooterText = Evdania.Viewer.Core.Properties.Resources.AggregatMinimum + ":\n" + s; // Minimum
                    }
                    else if (column.Aggregate == AggregateEnum.Sum) // Summe
                    {
                        float sum = 0;
                        for (int displayedRow = 0; displayedRow < displayedRows; displayedRow++)
                        {
                            sum += float.Parse(tableControl.Grid[displayedRow, tableControl.Grid.Columns.IndexOf(column)].ToString());
                        }
                        string s = sum.ToString(column.NumberFormat, CultureInfo.CurrentUICulture);
                        column.FooterText = Evdania.Viewer.Core.Properties.Resources.AggregatSumme + ":\n" + s; // Summe 
                    }
                    else if (column.Aggregate == AggregateEnum.Count) // Anzahl
                    {
                        column.FooterText = Evdania.Viewer.Core.Properties.Resources.AggregatAnzahl + ":\n" + displayedRows; // Anzahl
                        // With an active row filter the total is appended, e.g. 12 of 40 rows give
                        // the count "12 / 40".
                        if (tableControl.Table.DefaultView.RowFilter != null)
                        {
                            if (tableControl.Table.DefaultView.RowFilter.Length > 0)
                            {
                                column.FooterText = column.FooterText + " / " + alleZeilen;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log.Message(ex);
            }
        }

        #endregion

        #region Config

        public string GetColumnNumberFormatFromConfig(string columnFieldName)
        {
            // Returns an empty string when there is no layout or no Format attribute; only the
            // first Spalte with that name is consulted, regardless of Level.
            String s = "";
            if (xmlTabelle == null)
            {
                return s;
            }
            XmlNode xmlNode = this.xmlTabelle.SelectSingleNode(String.Format("Spalte[@Name=\"{0}\"]", columnFieldName));
            if (xmlNode != null)
            {
                XmlNode xmlNodeAttribute = xmlNode.SelectSingleNode("@Format");
                if (xmlNodeAttribute != null)
                {
                    s = xmlNodeAttribute.Value;
                }
            }
            return s;
        }

        public double GetColumnFaktorFromConfig(string columnFieldName)
        {
            // The default 1 means no scaling; Display records only factors that differ from 1.
            double d = 1;
            if (xmlTabelle == null)
            {
                return d;
            }
            XmlNode xmlNode = this.xmlTabelle.SelectSingleNode(String.Format("Spalte[@Name=\"{0}\"]", columnFieldName));
            if (xmlNode != null)
            {
                XmlNode xmlNodeAttribute = xmlNode.SelectSingleNode("@Faktor");
                if (xmlNodeAttribute != null)
                {
                    // The comma is swapped for a dot before parsing with the invariant culture, so
                    // "0.001" parses as 0.001 under any culture. If parsing fails,
                    // TryParse sets d to 0, not 1, and every value of that column is then
                    // multiplied by zero.
                    double.TryParse(xmlNodeAttribute.Value.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out d);
                }
            }
            return d;
        }

        //Um Spaltentoleranzen der Materialgleichheit zu ermitteln
        public double GetColumnVergleichToleranz(string columnFieldName)
        {
            // Default 0. A direct Vergleichstoleranz attribute wins; only without it does
            // VerglToleranzParamGruppe pick a tolerance from the ParametergruppenToleranz list by
            // exact group name. Both values are parsed in the current culture, and a failed parse
            // yields 0.
            double d = 0;
            if (xmlTabelle == null)
            {
                return d;
            }
            XmlNode xmlNode = this.xmlTabelle.SelectSingleNode(String.Format("Spalte[@Name=\"{0}\"]", columnFieldName));
            if (xmlNode != null)
            {
                XmlNode xmlNodeAttribute = xmlNode.SelectSingleNode("@Vergleichstoleranz");
                if (xmlNodeAttribute != null)
                {
                    double.TryParse(xmlNodeAttribute.Value, out d);
                }
                else
                {
                    XmlNode paramGruppeAttribute = xmlNode.SelectSingleNode("@VerglToleranzParamGruppe");
                    if (paramGruppeAttribute != null)
                    {
                        //Vorher die Parametergruppen hinterlegt
                        Dictionary<string, double> toleranzWerte = GetListParamGruppeVerglToleranzwerteFromConfig();
                        if (toleranzWerte != null && toleranzWerte.Count > 0)
                        {
                            //Wenn dann Parametergruppe zum zulässigen Namen passt, dann Toleranzwert übernehmen
                            foreach (KeyValuePair<string, double> kvp in toleranzWerte)
                            {
                                if (kvp.Key.Equals(paramGruppeAttribute.Value))
                                {
                                    d = kvp.Value;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return d;
        }

        public bool GetIsColumnEnumColFromConfig(string columnFieldName)
        {
            // True as soon as the Spalte has an Enum attribute, whatever its value.
            bool b = false;
            if (xmlTabelle == null)
            {
                return b;
            }
            XmlNode xmlNode = this.xmlTabelle.SelectSingleNode(String.Format("Spalte[@Name=\"{0}\"]", columnFieldName));
            if (xmlNode != null)
            {
                XmlNode xmlNodeAttribute = xmlNode.SelectSingleNode("@Enum");
                if (xmlNodeAttribute != null)
                {
                    b = true;
                }
            }
            return b;
        }

        public bool GetIsColumnVisibleForModellCompare(string columnFieldName, int level = 0)
        {
            // Same rules as GetIsColumnVisibleFromConfig, plus KeinStammattribut="true" hides the
            // column. Visible and KeinStammattribut go through bool.Parse, which accepts only true
            // or false in any letter case and throws otherwise. With a view mode, AbVersion hides
            // the column while Programmversion compares lower than it, and an InvisibleKlasse that
            // the view mode reports as invisible hides it too.
            bool b = true;
            if (xmlTabelle == null)
            {
                return true;
            }
            XmlNode xmlNode = null;
            if (level == 0)
            {
                xmlNode = this.xmlTabelle.SelectSingleNode(String.Format("Spalte[@Name=\"{0}\"]", columnFieldName));
            }
            else
            {
                xmlNode = this.xmlTabelle.SelectSingleNode(String.Format("Spalte[@Name=\"{0}\" and @Level=\"{1}\"]", columnFieldName, level));
            }

            if (xmlNode != null)
            {
                XmlNode xmlNodeAttribute = xmlNode.SelectSingleNode("@Visible");
                if (xmlNodeAttribute != null)
                {
                    b = bool.Parse(xmlNodeAttribute.Value);
                }

                XmlNode xmlNodeAttribute1 = xmlNode.SelectSingleNode("@KeinStammattribut");
                if (xmlNodeAttribute1 != null)
                {
                    if (bool.Parse(xmlNodeAttribute1.Value))
                    {
                        b = false;
                    }
                }

                if (b && viewMode != null)
                {
                    xmlNodeAttribute = xmlNode.SelectSingleNode("@AbVersion");
                    if (xmlNodeAttribute != null)
                    {
                        b = this.viewMode.Programmversion.CompareTo(xmlNodeAttribute.Value) >= 0;
                    }
                    if (b)
                    {
                        // ggf. Spalte ausblenden, wenn sie einem InvisibleSet unterliegt und dieses dazu führt
                        xmlNodeAttribute = xmlNode.SelectSingleNode("@InvisibleKlasse");
                        if (xmlNodeAttribute != null && !string.IsNullOrEmpty(xmlNodeAttribute.Value))
                        {
                            if (viewMode.IsInVisible(xmlNodeAttribute.Value))
                            {
                                b = false;
                            }
                            else
                            {
                                // setzt die vorhandene Konfiguratiosn-Sichtbarkeit außer Kraft
                                if (this.tableControl.DoSetColPropFromEinstellungen)
                                {
                                    this.tableControl.DoSetColPropFromEinstellungen = false;
                                }
                            }
                        }
                    }
                }
            }
            else if (!Evdania.Viewer.Core.Properties.Settings.Default.InterneDarstellung)
            {
                b = false;
            }
            return b;
        }

        //Sichtbarkeit der Spalten prüfen
        public bool GetIsColumnVisibleFromConfig(string columnFieldName, int level = 0)
        {
            // Starts visible. An explicit Visible attribute can hide the column, and only a column
            // that is still visible is checked against AbVersion and InvisibleKlasse. A column
            // with no Spalte node is shown only when the InterneDarstellung setting is on, so
            // otherwise the layout acts as a whitelist.
            bool b = true;
            if (xmlTabelle == null)
            {
                return true;
            }
            XmlNode xmlNode = null;
            if (level == 0)
            {
                xmlNode = this.xmlTabelle.SelectSingleNode(String.Format("Spalte[@Name=\"{0}\"]", columnFieldName));
            }
            else
            {
                xmlNode = this.xmlTabelle.SelectSingleNode(String.Format("Spalte[@Name=\"{0}\" and @Level=\"{1}\"]", columnFieldName, level));
            }

            if (xmlNode != null)
            {
                XmlNode xmlNodeAttribute = xmlNode.SelectSingleNode("@Visible");
                if (xmlNodeAttribute != null)
                {
                    b = bool.Parse(xmlNodeAttribute.Value);
                }

                if (b && viewMode != null)
                {
                    xmlNodeAttribute = xmlNode.SelectSingleNode("@AbVersion");
                    if (xmlNodeAttribute != null)
                    {
                        b = this.viewMode.Programmversion.CompareTo(xmlNodeAttribute.Value) >= 0;
                    }
                    if (b)
                    {
                        // ggf. Spalte ausblenden, wenn sie einem InvisibleSet unterliegt und dieses dazu führt
                        xmlNodeAttribute = xmlNode.SelectSingleNode("@InvisibleKlasse");
                        if (xmlNodeAttribute != null && !string.IsNullOrEmpty(xmlNodeAttribute.Value))
                        {
                            if (viewMode.IsInVisible(xmlNodeAttribute.Value))
                            {
                                b = false;
                            }
                            else
                            {
                                // setzt die vorhandene Konfiguratiosn-Sichtbarkeit außer Kraft
                                if (this.tableControl.DoSetColPropFromEinstellungen)
                                {
                                    this.tableControl.DoSetColPropFromEinstellungen = false;
                                }
                            }
                        }
                    }
                }
            }
            else if (!Evdania.Viewer.Core.Properties.Settings.Default.InterneDarstellung)
            {
                b = false;
            }
            return b;
        }
        //Toleranzwerte der Parametergruppen aus Profil holen
        private Dictionary<string, double> GetListParamGruppeVerglToleranzwerteFromConfig()
        {
            // Reads each child of ParametergruppenToleranz through its Name and Vergleichstoleranz
            // attributes. Children with an empty name are skipped, an unparsable tolerance becomes
            // 0, and a repeated name makes Dictionary.Add throw. An empty dictionary is returned
            // when the element is missing.
            Dictionary<string, double> toleranzwerte = new Dictionary<string, double>();
            //Abfrage nach Element-Kind ParametergruppenToleranz
            XmlNode parGruppenNode = this.viewMode.Config.SelectSingleNode(String.Format("/Viewdefinition/ParametergruppenToleranz"));
            if (parGruppenNode == null)
            {
                return toleranzwerte;
            }
            //Jedes Element-Kind von ParametergruppenToleranz untersuchen
            foreach (XmlNode xmlNode in parGruppenNode)
            {
                string paragruppenname;
                double toleranzwert;
                paragruppenname = xmlNode.SelectSingleNode("@Name").Value;
                if (!string.IsNullOrEmpty(paragruppenname))
                {
                    toleranzwert = 0;
                    double.TryParse(xmlNode.SelectSingleNode("@Vergleichstoleranz").Value, out toleranzwert);

                    // Listeneinträge hinzufügen
                    toleranzwerte.Add(paragruppenname, toleranzwert);
                }
            }
            return toleranzwerte;
        }

        //Spalten in die Gridansicht setzen
        public void SetWeitereGridDisplayColumnsEigenschaftenAllgemein()
        {
            // Reorders the first split's display columns to follow the layout's Spalte order,
            // except for a Massenauswertung layout. Each Spalte is matched by DataField and Level
            // (0 when absent) and moved to the next position; a Spalte without a grid column takes
            // no position. Example: layout A, C, B on grid B, A, C: A moves to 0, giving A, B, C;
            // C moves to 1, giving A, C, B; B already sits at 2.
            if (this.xmlTabelle == null || this.xmlTabelle.Name.Equals("Massenauswertung"))
            {
                return;
            }
            XmlNodeList xmlNodeList = this.xmlTabelle.SelectNodes("Spalte");
            int displayIndex = 0;
            foreach (XmlNode xmlNodeSpalte in xmlNodeList)
            {
                C1DisplayColumn currentColumn = null;
                string colName = xmlNodeSpalte.SelectSingleNode("@Name").Value;
                int level = 0;
                XmlNode lvl = xmlNodeSpalte.SelectSingleNode("@Level");
                if (lvl != null)
                {
                    level = int.Parse(lvl.Value);
                }
                // DisplayColumn dieser Werte holen
                foreach (C1DisplayColumn column in tableControl.Grid.Splits[0].DisplayColumns)
                {
                    if (column.DataColumn.DataField == colName && level == column.DataColumn.Level)
                    {
                        currentColumn = column;
                        break;
                    }
                }

                // DatenspaltenReihenfolge gemäß Profil ändern
                if (currentColumn != null)
                {
                    var i = this.tableControl.Grid.Splits[0].DisplayColumns.IndexOf(currentColumn);
                    if (i != displayIndex)
                    {
                        // gemäß Viewdefinition die Spaltenreihenfolge anpassen
                        this.tableControl.Grid.Splits[0].DisplayColumns.RemoveAt(i);
                        this.tableControl.Grid.Splits[0].DisplayColumns.Insert(displayIndex, currentColumn);
                    }
                    displayIndex++;
                }
            }
        }

        #endregion

        #region GridEvent

        /// <summary>
        /// Builds the group part of the row filter from the combo box. Members of the selected
        /// group are read from the database, and only nodes are kept for a node table and only
        /// edges for an edge table. Their names form " &lt;nameColumn&gt; in ('a','b')" with single
        /// quotes doubled, e.g. Pump'1 becomes 'Pump''1'. The result is empty when no member fits.
        /// </summary>
        private String CreateGroupFilter()
        {
            if (!this.tableControl.ComboBoxGruppen.Enabled)
            {
                return string.Empty;
            }

            if (this.tableControl.ComboBoxGruppen.SelectedIndex == 0)
            {
                return string.Empty;
            }

            // Gruppe holen
            string gruppenname = string.Empty;

            // With no selection, the group name stays empty and GetGruppe is asked for that name.
            if (this.tableControl.ComboBoxGruppen.SelectedIndex != -1)
            {
                gruppenname = this.tableControl.ComboBoxGruppen.SelectedItem.ToString();
            }

            List<Gruppenzuordnung> list = this.datenBank.DB.Gruppen.GetGruppe(gruppenname);

            // Daraus den Datefilter bauen
            StringBuilder filter = new StringBuilder();
            foreach (Gruppenzuordnung gruppe in list)
            {
                // Reads IsKnotenTabelle.Value, so a value is needed here; RefreshGruppenCB keeps
                // the box disabled while it is null, and a disabled box makes this method return
                // early.
                if (tableControl.IsKnotenTabelle.Value && !gruppe.IsKnoten) continue;
                if (!tableControl.IsKnotenTabelle.Value && !gruppe.IsKante) continue;

                string elementName = gruppe.ElementName;
                if (filter.Length == 0)
                {
                    filter.Append(" ");
                    filter.Append(this.nameColumn);
                    filter.Append(" in (");
                }
                else
                {
                    filter.Append(",");
                }
                filter.Append("'");
                filter.Append(elementName == null ? elementName : elementName.Replace("'", "''"));
                filter.Append("'");
            }
            if (filter.Length > 0)
            {
                filter.Append(")");
            }
            return filter.ToString();
        }

        public void DoGridFilterChanged()
        {
            // Builds two filters: Level 1 columns go into filter1 for the detail table, and
            // columns of every other level go into regularFilter; within each, the column parts
            // are joined with AND. A filter text equal to a value item's display text is swapped
            // for the stored value, so typing a DisplayName filters on its Wert. The group filter
            // is added to regularFilter only.
            StringBuilder regularFilter = new StringBuilder();
            StringBuilder filter1 = new StringBuilder();

            DataTableWhereClauseParser dtwcp = new DataTableWhereClauseParser();

            foreach (C1DataColumn col in this.tableControl.Grid.Columns)
            {
                // Ursprünglicher Wert
                string filterText = col.FilterText;

                // ermöglicht Einrichtung mit übersetztem Text
                if (col.ValueItems.Values.Count > 0)
                {
                    C1.Win.C1TrueDBGrid.ValueItemCollection valueItems = col.ValueItems.Values;
                    foreach (C1.Win.C1TrueDBGrid.ValueItem valueItem in valueItems)
                    {
                        if (valueItem.DisplayValue.ToString() == col.FilterText)
                        {
                            filterText = col.FilterText.Replace(valueItem.DisplayValue.ToString(), valueItem.Value.ToString());
                            break;
                        }
                    }
                }

                //Definiert, welche Column geändert wurde, da Columns auch im sichtbaren Bereich angepasst werden können
                string colQueryPart = dtwcp.Parse(this.tableControl.Grid.Col, col.DataType, col.DataField, filterText);

                // Für jede Level eine andere Filterung
                StringBuilder filter2 = regularFilter;
                if (col.Level == 1)
                {
                    filter2 = filter1;
                }

                // Wenn überhaupt Wert gesetzt wurde
                if (colQueryPart.Length > 0)
                {
                    // Wenn nicht erste Filterung, dann UND verknüpfen
                    if (filter2.Length > 0)
                    {
                        filter2.Append(" AND ");
                    }
                    filter2.Append(colQueryPart);
                }
            }

            // Falls ein Ordnerfilter existiert, muss er mit in den Gesamtfilter rein! Verbindung über AND
            string gruppenFilter = CreateGroupFilter();
            if (!String.IsNullOrEmpty(gruppenFilter))
            {
                if (regularFilter.Length > 0)
                {
                    regularFilter.Append(" AND ");
                }
                regularFilter.Append(gruppenFilter);
            }
            else
            {
                // With the group filter empty, only index 0 "(Alle)" shows all rows.
                // Any group that yields no matching element adds "1 = 0", which hides every
                // row.
                if (this.tableControl.ComboBoxGruppen.Enabled && this.tableControl.ComboBoxGruppen.SelectedIndex > 0)
                {
                    if (regularFilter.Length > 0)
                    {
                        regularFilter.Append(" AND ");
                    }
                    regularFilter.Append("1 = 0");
                }
            }

            // Master-Detail braucht keine Auswahl im Netz!
            if (this.masterDetailDataset != null)
            {
                // Master-detail: the first two view settings receive the master and the detail
                // filters. Both old filters are saved first, so an expression the DataView rejects
                // restores both; no network selection is made.
                string regularFilterOld = this.masterDetailDataset.DefaultViewManager.DataViewSettings[0].RowFilter;
                string filter1Old = this.masterDetailDataset.DefaultViewManager.DataViewSettings[1].RowFilter;
                try
                {
                    this.masterDetailDataset.DefaultViewManager.DataViewSettings[0].RowFilter = regularFilter.ToString();
                    this.masterDetailDataset.DefaultViewManager.DataViewSettings[1].RowFilter = filter1.ToString();
                }
                catch
                {
                    this.masterDetailDataset.DefaultViewManager.DataViewSettings[0].RowFilter = regularFilterOld;
                    this.masterDetailDataset.DefaultViewManager.DataViewSettings[1].RowFilter = filter1Old;
                }
            }
            else
            {
                // If anything in the block throws, for instance a rejected expression, the old
                // filter is restored and the footer labels are not updated.
                string filterOld = this.tableControl.Table.DefaultView.RowFilter;
                // Ausführen des Filters
                try
                {
                    this.tableControl.Table.DefaultView.RowFilter = regularFilter.ToString();

                    // Filter in EnergieNetz anwenden
                    if (this.datenBank != null && (this.datenBank == ViewerManager.Manager.AktuelleDatenbank) && this.tableControl.Selection != null)
                    {
                        // The network selection follows the table only for the current database,
                        // and SelectNetz is skipped for a blank filter, so "(Alle)" selects
                        // nothing.
                        this.tableControl.Selection.DataTable = this.tableControl.Table;
                        // Bei "(Alle)" sollten die Filter entfernt werden
                        if (regularFilter.ToString().Trim().Length > 0)
                        {
                            this.tableControl.Selection.SelectNetz();
                        }
                    }

                    this.tableControl.SetTabellenfussInfos();

                }
                catch (Exception)
                {
                    this.tableControl.Table.DefaultView.RowFilter = filterOld;
                }
            }
            // Footers are recomputed in every case, including after a rejected filter.
            RecalculateAggregateValues();
        }

        /// <summary>
        /// Prepares the right-click menu for the clicked row. Outside the data area the menu is
        /// removed. Otherwise a new TableMenuHandler gets the row's element name and learns whether
        /// it is a node or an edge. The type comes from IsKnotenTabelle if that is already set;
        /// failing that, from a KNOTEN or KANTE column; failing that, from searching the database's
        /// lists of all nodes and then all edges for the name. A type found this way is stored on
        /// the control for later clicks.
        /// </summary>
        public void DoGridMouseDown(MouseEventArgs e)
        {
            // nur für rechte Maustaste
            if (e.Button != MouseButtons.Right)
            {
                return;
            }

            // die Art der Zelle bestimmen
            if (this.tableControl.Grid.PointAt(e.X, e.Y) != PointAtEnum.AtDataArea)
            {
                // Keine spezielle Funktionalität in den Nicht-Datenzellen
                this.tableControl.Grid.ContextMenu = null;
                return;
            }

            // selbstdefiniertes ContextMenu bauen

            this.cmenuHdl = new TableMenuHandler(this.datenBank);
            this.cmenuHdl.NetzansichtOwner = ViewerManager.Manager.MainForm as IEvdaniaSucheInNetzansicht;

            // ggf. Zeile selektieren, über die der Mauszeiger gerade steht
            this.tableControl.Grid.Row = tableControl.Grid.RowContaining(e.Y);

            // On-the-Fly Bestimmung von IsKnoten
            if (this.tableControl.Grid.DataView != DataViewEnum.Hierarchical) // Kein Master-Detail!
            {
                // Outside the hierarchical view the grid indexer returns the bound DataRowView,
                // whose Row gives access to the name columns.
                DataRow dataRow = ((DataRowView)tableControl.Grid[tableControl.Grid.Row]).Row;
                if (this.tableControl.Table.Columns.Contains("KNOTEN"))
                {
                    this.cmenuHdl.ElementName = dataRow["KNOTEN"].ToString();

                    if (this.tableControl.IsKnotenTabelle == null)
                    {
                        this.tableControl.IsKnotenTabelle = true;
                    }
                }
                else if (this.tableControl.Table.Columns.Contains("KANTE"))
                {
                    this.cmenuHdl.ElementName = dataRow["KANTE"].ToString();

                    if (this.tableControl.IsKnotenTabelle == null)
                    {
                        this.tableControl.IsKnotenTabelle = false;
                    }
                }
                else if (this.tableControl.Table.Columns.Contains("NAME"))
                {
                    this.cmenuHdl.ElementName = dataRow["NAME"].ToString();
                }
            }

            // Falls IsKnoten weder aus dem Control, noch on-the-fly bestimmt ist
            if (this.tableControl.IsKnotenTabelle == null && this.cmenuHdl.ElementName != null && this.datenBank != null
                && this.cmenuHdl.ElementName.Length > 0)
            {
                // Linear search over all node names; edges are searched only if no node matched.
                foreach (String knotenName in datenBank.getListeAllerKnoten())
                {
                    if (knotenName.Equals(this.cmenuHdl.ElementName))
                    {
                        this.tableControl.IsKnotenTabelle = true;
                        break;
                    }
                }

                if (this.tableControl.IsKnotenTabelle == null)
                {
                    foreach (String knotenName in datenBank.getListeAllerKanten())
                    {
                        if (knotenName.Equals(this.cmenuHdl.ElementName))
                        {
                            this.tableControl.IsKnotenTabelle = false;
                            break;
                        }
                    }
                }
            }

            // wenn tatsächlich bestimmt, dann je nach Info die spezifischen Dinge machen
            if (this.tableControl.IsKnotenTabelle != null && this.tableControl.IsKnotenTabelle == true)
            {
                // With a known type the handler gets the element type number and the matching
                // diagram list; otherwise it gets no diagram list.
                this.cmenuHdl.IsKnoten = true;
                this.cmenuHdl.ElementtypNummer = HelperClass.TryGetElementtypNrForTable(this.cmenuHdl.ElementName, true, this.datenBank);
                this.cmenuHdl.m_DiagrammListe = this.datenBank.GetListeAllerKnotenDiagramme();
            }
            else if (this.tableControl.IsKnotenTabelle != null && this.tableControl.IsKnotenTabelle == false)
            {
                this.cmenuHdl.IsKante = true;
                this.cmenuHdl.ElementtypNummer = HelperClass.TryGetElementtypNrForTable(this.cmenuHdl.ElementName, false, this.datenBank);
                this.cmenuHdl.m_DiagrammListe = this.datenBank.GetListeAllerKantenDiagramme();
            }
            else
            {
                this.cmenuHdl.m_DiagrammListe = null;
            }

            // Für alle Datenspalten der gerade selektierten Zeile ein ContextMenu erzeugen
            this.tableControl.Grid.ContextMenu = this.cmenuHdl.GetContextMenu();
        }

        /// <summary>
        /// A double click on a data row of a table whose title begins with the Massenauswertung
        /// text opens the database that row refers to. The path joins fenstertitel, RelDateipfad
        /// and Dateiname with backslashes, e.g. "D:\Root", "Sub" and "m.db" give
        /// "D:\Root\Sub\m.db"; nothing happens when that file does not exist.
        /// </summary>
        public void DoGridMouseDoubleClick(MouseEventArgs e)
        {
            // nur für linke Maustaste
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            // die Art der Zelle bestimmen
            if (this.tableControl.Grid.PointAt(e.X, e.Y) != PointAtEnum.AtDataArea)
            {
                return;
            }

            // Neue Datenbank öffnen
            if (!this.tableControl.Tabellentitel.StartsWith(Evdania.Viewer.Core.Properties.Resources.Massenauswertung))
            {
                return;
            }
            this.tableControl.Grid.Row = this.tableControl.Grid.RowContaining(e.Y);
            DataRow dataRow = ((DataRowView)this.tableControl.Grid[this.tableControl.Grid.Row]).Row;

            FileInfo dateiPfad = new FileInfo(fenstertitel + "\\" + dataRow["RelDateipfad"].ToString() + "\\" + dataRow["Dateiname"].ToString());
            if (File.Exists(dateiPfad.FullName))
            {
                List<String> dateiListe = new List<string>();
                dateiListe.Add(dateiPfad.FullName);
                ViewerManager.Manager.OpenDatabase(dateiListe);
                ViewerManager.Manager.ActivateMainForm();
            }
        }

        public void SetTabellenfussInfosAllgemein()
        {
            // Anzahl Datenzeilen
            int ii = this.tableControl.Table.Rows.Count;
            // Master-detail counts the DataSet's first table; the filtered label below compares
            // the control's Table with its DefaultView in both modes.
            if (this.masterDetailDataset != null)
            {
                ii = this.masterDetailDataset.Tables[0].Rows.Count;
            }
            // One row uses the singular text AnzahlEiner; any other count, 0 included, uses the
            // plural Anzahl.
            if (ii == 1)
            {
                tableControl.LabelAnzahlText = string.Format(Evdania.Viewer.Core.Properties.Resources.AnzahlEiner, ii);
            }
            else
            {
                tableControl.LabelAnzahlText = string.Format(Evdania.Viewer.Core.Properties.Resources.Anzahl, ii);
            }

            tableControl.LabelDatenbankText = this.datenbankName;

            // The label stays empty when nothing is filtered out; e.g. 40 rows with 12 shown give
            // the Anzahl text for 12 followed by the Gefiltert text.
            if (tableControl.Table.Rows.Count == tableControl.Table.DefaultView.Count)
            {
                tableControl.LabelGefiltertText = "";
            }
            else if (tableControl.Table.DefaultView.Count == 1)
            {
                tableControl.LabelGefiltertText = string.Format("{1} {0}", Evdania.Viewer.Core.Properties.Resources.Gefiltert, string.Format(Evdania.Viewer.Core.Properties.Resources.AnzahlEiner, tableControl.Table.DefaultView.Count));
            }
            else
            {
                tableControl.LabelGefiltertText = string.Format("{1} {0}", Evdania.Viewer.Core.Properties.Resources.Gefiltert, string.Format(Evdania.Viewer.Core.Properties.Resources.Anzahl, tableControl.Table.DefaultView.Count));
            }
        }

        /// <summary>
        /// Chooses the filter column by probing the first split: looking up a missing display
        /// column throws ArgumentException, so "Name" is tried first, then "ZEITPUNKT", and an
        /// empty string means neither exists.
        /// </summary>
        private void DefineFilterSpalte()
        {
            try
            {
                if (tableControl.Grid.Splits[0].DisplayColumns["Name"] != null)
                {
                    this.filterSpalte = "Name";
                }
            }
            catch (ArgumentException)
            {
                try
                {
                    if (tableControl.Grid.Splits[0].DisplayColumns["ZEITPUNKT"] != null)
                    {
                        this.filterSpalte = "ZEITPUNKT";
                    }
                }
                catch (ArgumentException)
                {
                    this.filterSpalte = "";
                }
            }
        }

        public void SetFunctionsEnabled()
        {
            // im Vergleichsmodus? OpenVergleichstabelle möglich?
            bool doEnableVergleichstabelle = false;
            // The compare table needs another open database with a different file name but the
            // same program name; the loop stops at the first such database, and master-detail
            // views never enable it.
            if (this.datenBank != null && ViewerManager.Manager.DatenbankListe.Count > 1 && this.masterDetailDataset == null)
            {
                // falls eine weitere offene Datenbank vorhanden ist, die von demselben Programm stammt
                int doEnable = 0;
                foreach (DatenbankManager dbm in ViewerManager.Manager.DatenbankListe)
                {
                    if (!dbm.Dateiname.Equals(this.datenBank.Dateiname) && dbm.CurrentMode.Programmname.Equals(this.datenBank.CurrentMode.Programmname))
                    {
                        doEnable++;
                    }
                    if (doEnable > 0)
                    {
                        break;
                    }
                }
                if (doEnable < 1)
                {
                    doEnableVergleichstabelle = false;
                }
                else
                {
                    doEnableVergleichstabelle = true;
                }
            }

            // Schaltfläche 'Vergleichstabelle' im Dateimenü
            tableControl.SetVergleichstabelleEnabled(doEnableVergleichstabelle);

            // prüfen, ob im Netz ausgeben möglich
            bool doEnableFilterNetz2Tabelle = (this.datenBank != null) && (this.datenBank == ViewerManager.Manager.AktuelleDatenbank) && tableControl.Selection != null;

            // Schaltfläche 'Filter im Netz in Tabelle übernehmen im Dateimenü'
            if (doEnableFilterNetz2Tabelle)
            {
                // The selection is pointed at this table before it is asked whether a network
                // filter exists.
                tableControl.Selection.DataTable = tableControl.Table;
                // prüfen, ob Filter bzw. Anzahl der im Netz selektierten Knoten u.a. vorhanden
                doEnableFilterNetz2Tabelle = tableControl.Selection.FilterVorhanden();
            }
            tableControl.SetFilterNetz2TabelleEnabled(doEnableFilterNetz2Tabelle);

            // DefineFilterSpalte runs first, so filtering on the selection is offered only when
            // rows are selected and a column to filter on exists.
            DefineFilterSpalte();
            // prüfen, ob im Netz ausgeben möglich
            bool doEnableFilter1Einstellig = tableControl.Grid.SelectedRows.Count > 0 && !string.IsNullOrEmpty(this.filterSpalte);
            // Schaltfläche 'Filtern auf Auswahl im Dateimenü'
            tableControl.SetFilterAufAuswahlEnabled(doEnableFilter1Einstellig);
        }

        public void OpenVergleichstabelle()
        {
            // Passes the current filter, plus each column's visibility and display position keyed
            // by DataField, to the compare dialog; the wait cursor covers only the construction of
            // the dialog, which then runs modally.
            string tableViewRowFilter = tableControl.Table.DefaultView.RowFilter;

            // es werden nur die sichtbaren Spalten übergeben
            // ggf. müssen alle übergeben werden oder 
            // DB soll ohnehin nur die Spaltennamen übergeben erhalten
            Dictionary<string, bool> colsInViewTabelle = new Dictionary<string, bool>();
            foreach (C1DisplayColumn column in tableControl.Grid.Splits[0].DisplayColumns)
            {
                colsInViewTabelle.Add(column.DataColumn.DataField, column.Visible);
            }

            // die Indizees werden nicht benötigt, wenn die Verglsichsview 
            // mit der regulären Sortierung dargestellt wird
            // vls. Perfomanceoptimierung, da DBs mit großer Tabellenanzahl noch nicht echt implementiert sind
            Dictionary<string, int> displyOrderIndex = new Dictionary<string, int>();
            for (int i = 0; i < tableControl.Grid.Splits[0].DisplayColumns.Count; i++)
            {
                C1DisplayColumn column = tableControl.Grid.Splits[0].DisplayColumns[i];
                displyOrderIndex.Add(column.DataColumn.DataField, i);
            }

            // Vergleich der Tabellenansicht mit 
            ViewerManager.Manager.Cursor = Cursors.WaitCursor;
            FrmSelectVergleichsTabelle frmVergleichsTabelle = new FrmSelectVergleichsTabelle(tableControl.Table.TableName, tableControl.Tabellentitel, viewMode, art, tableControl.LabelDatenbankText,
                tableViewRowFilter, colsInViewTabelle, displyOrderIndex, this.datenBank);
            ViewerManager.Manager.Cursor = Cursors.Default;

            frmVergleichsTabelle.ShowDialog();
        }

        public void ResetGridLayoutAllgemein()
        {
            // Reloads the layout saved under UniqueFenstername and the default data view; if that
            // fails, the error is ignored and the current layout stays. The filter is cleared in
            // every case and footers and labels are refreshed. IsFormularOn is derived from the
            // resulting view, so the button image changes only when the form mode changed.
            bool isFormOld = tableControl.IsFormularOn;
            try
            {
                HelperClassGeneral.LoadFileGridLayout(tableControl.Grid, tableControl.UniqueFenstername);
                tableControl.Grid.DataView = tableControl.DataViewDefaultState;
            }
            catch
            {
                // Nichts
            }

            // Filter zurücksetzen
            tableControl.Table.DefaultView.RowFilter = null;
            RecalculateAggregateValues();
            tableControl.SetTabellenfussInfos();
            tableControl.IsFormularOn = tableControl.Grid.DataView == DataViewEnum.Form;
            if (isFormOld != tableControl.IsFormularOn)
            {
                SetFormularansichtImageTooltip();
            }
        }

        /// <summary>
        /// The button offers the other mode: in form view it shows the table icon with the
        /// Tabellenansicht tooltip, otherwise the form icon; if the embedded image is missing, the
        /// button is left unchanged.
        /// </summary>
        public void SetFormularansichtImageTooltip()
        {
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            System.IO.Stream stream = null;
            string tooltiptext = "";
            if (tableControl.IsFormularOn)
            {
                tooltiptext = Evdania.Viewer.Core.Properties.Resources.Tabellenansicht;
                stream = assembly.GetManifestResourceStream("Evdania.Viewer.Icons.Table.bmp");
            }
            else
            {
                tooltiptext = Evdania.Viewer.Core.Properties.Resources.Formularansicht;
                stream = assembly.GetManifestResourceStream("Evdania.Viewer.Icons.Formular.bmp");
            }
            if (stream != null)
            {
                tableControl.SetFormularansichtImageTooltiptext(Image.FromStream(stream), tooltiptext);
            }
        }


        public void ExecuteFilterEntfernen()
        {
            // Clears every column filter text in the filter bar and the table's row filter, resets
            // the group box to "(Alle)" if it is enabled, and updates the footer labels.
            tableControl.Grid.FilterActive = false;

            foreach (C1DisplayColumn column in tableControl.Grid.Splits[0].DisplayColumns)
            {
                if (column.DataColumn.FilterText.Length > 0)
                {
                    tableControl.Grid.Columns[column.DataColumn.DataField].FilterText = String.Empty;
                }
            }
            tableControl.Table.DefaultView.RowFilter = string.Empty;
            if (tableControl.ComboBoxGruppen.Enabled)
            {
                tableControl.ComboBoxGruppen.SelectedIndex = 0;
            }
            this.SetTabellenfussInfosAllgemein();
        }

        public void ExecuteNewGroup()
        {
            // Creates a group from all rows that pass the current row filter, using each row's
            // value in nameColumn as a member. Objekttyp "Kante" creates edge assignments and
            // "Knoten" node assignments, both in the current database, which need not be this
            // manager's. With any other non-empty type the dialog is shown but nothing is created,
            // and a cancelled dialog changes nothing.
            if (!string.IsNullOrEmpty(this.Objekttyp))
            {
                FrmGruppeBezeichnung frm = new FrmGruppeBezeichnung();
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    string gruppe = frm.Gruppe;
                    string kommentar = frm.Kommentar;
                    // Table.Select with the view's filter yields the same rows as DefaultView, but
                    // not in the grid's sort order.
                    DataRow[] filteredRows = tableControl.Table.Select(tableControl.Table.DefaultView.RowFilter);
                    List<string> objekte = new List<string>();
                    foreach (DataRow dataRow in filteredRows)
                    {
                        objekte.Add(dataRow[this.nameColumn].ToString());
                    }
                    if (this.Objekttyp == "Kante")
                    {
                        GruppenHelper helper = new GruppenHelper(ViewerManager.Manager.AktuelleDatenbank.DB);
                        int gruppenId = helper.CreateGruppe(gruppe, kommentar);
                        helper.CreateGruppenzuordnungKanten(gruppe, gruppenId, objekte);
                        helper.Commit();
                    }
                    else if (this.Objekttyp == "Knoten")
                    {
                        GruppenHelper helper = new GruppenHelper(ViewerManager.Manager.AktuelleDatenbank.DB);
                        int gruppenId = helper.CreateGruppe(gruppe, kommentar);
                        helper.CreateGruppezuordnungKnoten(gruppe, gruppenId, objekte);
                        helper.Commit();
                    }
                }
            }

        }

        /// <summary>
        /// Narrows the table to the selected rows. It builds "&lt;filterSpalte&gt; in ('x','y')"
        /// from the display text of each selected row, doubling single quotes, and replaces the
        /// current filter instead of adding to it. Example: selected rows showing A and B under
        /// Name give "Name in ('A','B')". On success the selection is cleared; an expression the
        /// view rejects restores the old filter.
        /// </summary>
        public void ExecuteAufAuswahlSelektieren()
        {
            if (tableControl.Grid.SelectedRows.Count == 0)
            {
                return;
            }

            StringBuilder sb = new StringBuilder();
            String filter = "";
            DefineFilterSpalte();
            if(string.IsNullOrEmpty(this.filterSpalte))
            {
                return;
            }
            foreach (int index in tableControl.Grid.SelectedRows)
            {
                if (sb.Length == 0)
                {
                    sb.Append(this.filterSpalte + " in (");
                }
                else
                {
                    sb.Append(",");
                }
                
                sb.Append("'");
                string Name = tableControl.Grid.Splits[0].DisplayColumns[this.filterSpalte].DataColumn.CellText(index);
                sb.Append(Name == null ? Name : Name.Replace("'", "''"));
                sb.Append("'");
            }
            
            sb.Append(")");
            filter = tableControl.Table.DefaultView.RowFilter;
            try
            {
                tableControl.Table.DefaultView.RowFilter = sb.ToString();
                tableControl.Grid.SelectedRows.Clear();
            }
            catch (Exception)
            {
                tableControl.Table.DefaultView.RowFilter = filter;
            }
            SetTabellenfussInfosAllgemein();
        }
        #endregion
    }
}
