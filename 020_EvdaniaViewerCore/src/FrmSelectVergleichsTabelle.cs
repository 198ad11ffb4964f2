using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;
using System.Xml;
using Evdania.Gui.Controls;

namespace Evdania.Viewer.Core
{

    /// <summary>
    /// Formular zur Auswahl der Datenbank zu Vergleichszwecken
    /// </summary>
    public partial class FrmSelectVergleichsTabelle : FrmStandardFensterBasis
    {
        #region private Membervariablen

        /// <summary>
        /// Im Fenster zu verwendende Tabelle
        /// </summary>
        string tableName = "";

        /// <summary>
        /// Der Titel des anzuzeigenden Fensters
        /// </summary>
string fensterTitel = "";

/// <summary>
/// Der anzuzeigende ViewModus
/// </summary>
ViewModus viewmode;

    /// <summary>
    /// Die Art des Fensters
    /// </summary>
string art = "";

/// <summary>
/// Der Dateiname der Haupt-Datenbank
/// </summary>
string dateiname = "";

        /// <summary>
    /// Der anzuzeigende Filter
    /// </summary>
string filter;

/// <summary>
/// Auswahlzustand der anzuzeigenden Grid-Spalten
/// </summary>
System.Collections.Generic.Dictionary<string, bool> colsVisibility;

/// <summary>
/// Index der anzuzeigenden Spalten-Namen
/// </summary>
System.Collections.Generic.Dictionary<string, int> colsIndex;
    
        /// <summary>
    /// Datenbank
    /// </summary>
private DatenbankManager dbManager = null;

#endregion

#region Konstruktor / Destruktor
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="tabellenname">darzustellende Tabelle</param>
        /// <param name="fenstertitel">Fenstertitel</param>
        /// <param name="viewModus">Darstellungsmodus</param>
        /// <param name="art">Art der Komponente</param>
        /// <param name="dateiname">
        /// Name der Datenbank für den Fenstertitel.
        /// </param>
        /// <param name="gridFilter">
        /// Der anzugebende Filter-Wert
        /// </param>
        /// <param name="columnsVisibility">
        /// Beschreibt, ob im zuletzt gelisteten Grid zuvor angezeigte
        /// Spalten jetzt versteckt sein sollen (false) oder nicht (true)
        /// </param>
        /// <param name="columnsIndex">
        /// Index der verwendeten Grid-Spaltennamen
        /// </param>
        /// <param name="database">
        /// Die zu verwendende Datenbank
        /// </param>                
        public 
        FrmSelectVergleichsTabelle(string tabellenname, string fenstertitel, ViewModus viewModus, string art,
                                  string dateiname, string gridFilter, 
                                  Dictionary<string, bool> columnsVisibility,
                                  Dictionary<string, int> colsIndex,DatenbankManager database = null)
        {
            InitializeComponent();
            // The application icon is used only if the viewer manager and its icon exist.
            if (ViewerManager.Manager != null && ViewerManager.Manager.Icon != null)
            {
                this.Icon = ViewerManager.Manager.Icon;
            }
            this.tableName           = tabellenname;
            this.fensterTitel        = fenstertitel;
            this.viewmode            = viewModus;
            this.art                 = art;
            this.dateiname           = dateiname;
            this.filter              = gridFilter;
            this.colsVisibility      = columnsVisibility;
            this.colsIndex           = colsIndex;

            // Without an explicit database, the dialog compares against the database that is
            // current in the viewer at construction time.
            if (database == null)
            {
                this.dbManager = ViewerManager.Manager.AktuelleDatenbank;
            }
            else
            {
                this.dbManager = database;
            }
        }
#endregion 

#region Ereignisse
        /// <summary>
        /// Load-Ereignis: Auszuwaehlende Vergleichsdatenbank bestimmen;
        /// Auswahl der Vergleichsart festlegen  
        /// </summary>
        /// <param name="sender">Wird von der Basisklasse übergeben</param>
        /// <param name="e">Wird von der Basisklasse übergeben</param>
        private void 
        FrmSelectVergleichsTabelle_Load(object sender, EventArgs e)
        {
            foreach (DatenbankManager database in ViewerManager.Manager.DatenbankListe)
            {
                // Der verglichene Programm-Name muss identisch sein
                if (!(database.Dateiname.Equals(this.dbManager.Dateiname)) &&
                    database.CurrentMode.Programmname.Equals(this.dbManager.CurrentMode.Programmname))
                {
                    bool istEnthalten = false;
                    // The same database can appear more than once in DatenbankListe. An entry is
                    // added only if no item with the same file name is already in the list.
                    foreach (DatenbankManager itemDb in this.cbDatenbankliste.Items)
                    {
                        if (itemDb.Dateiname.Equals(database.Dateiname))
                        {
                            istEnthalten = true;
                        }
                    }
                    if (istEnthalten.Equals(false))
                    {
                        this.cbDatenbankliste.Items.Add(database);
                    }
                }
            }
            
            // With no matching database, the list stays empty and nothing is selected, so the Show
            // button does nothing.
            if (this.cbDatenbankliste.Items.Count > 0) 
            { 
                this.cbDatenbankliste.SelectedIndex = 0; 
                // Items are DatenbankManager objects, so the list shows Basename while the tooltip
                // shows the full file name.
                this.cbDatenbankliste.DisplayMember = "Basename";
            }

            this.cboxVerglArt.Items.Clear();

            string [] enummer = Enum.GetNames(typeof(EReportDiffAnzeigeModus));
            // The names are walked from last to first, so the last-declared display mode comes
            // first in the list and becomes the default selection through SelectedIndex 0 below.
            for (int i = enummer.Length - 1; i >= 0; i--)
            {
                EReportDiffAnzeigeModus enummode = (EReportDiffAnzeigeModus)Enum.Parse(typeof(EReportDiffAnzeigeModus), enummer[i]);
                
                ReportDiffAnzeigeModus anzeigeModus = new ReportDiffAnzeigeModus(enummode);
             
                this.cboxVerglArt.Items.Add(anzeigeModus);
            }

            if (this.cboxVerglArt.Items.Count > 0)
            {
                this.cboxVerglArt.SelectedIndex = 0;
            } 
            // Applying the filter makes sense only if a non-empty filter was handed in. Otherwise
            // the checkbox is locked.
            cboxFilter.Enabled = this.filter != null && this.filter.Length > 0;
                
        }

        private void 
        btnAbort_Click(object sender, EventArgs e)
        {
            // The dialog reports Cancel to a caller that opened it with ShowDialog.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void 
        btnShow_Click(object sender, EventArgs e)
        {
            // Nothing is opened unless a database is selected.
            if (this.cbDatenbankliste.SelectedItem is DatenbankManager)
            { 
                DatenbankManager database = (DatenbankManager)cbDatenbankliste.SelectedItem;
                ReportDiffAnzeigeModus anzeigeModus = (ReportDiffAnzeigeModus)this.cboxVerglArt.SelectedItem;
                // With no display mode selected, all differences are shown.
                if (anzeigeModus == null)
                {
                  anzeigeModus = new ReportDiffAnzeigeModus(EReportDiffAnzeigeModus.Alles);
                }
                TableVergleichWrapper wrapper =
                    new TableVergleichWrapper(database, anzeigeModus,
                                              this.filter, this.cboxFilter.Checked,
                                              this.colsVisibility, this.colsIndex,
                                              this.cboxVerglArt.Text);
                // The view definition is searched for a MasterDetail entry whose InternerName
                // matches the table name. Every table that does not take the merged path below
                // takes the plain path after it.
                string path = string.Format("/Viewdefinition/MasterDetail[@InternerName=\"{0}\"]", tableName);
                XmlNode awb = this.viewmode.Config.SelectSingleNode(path);
                if (awb != null)
                {
                    XmlNode master = awb.SelectSingleNode("Master");
                    XmlNode detail = awb.SelectSingleNode("Detail");
                    XmlNode mergeBy = detail.SelectSingleNode("@MergeBy");
                    // The merged path runs only when the Detail node carries a non-empty MergeBy
                    // attribute. Master and detail data are joined and merged in the current
                    // database before the comparison window opens.
                    if (mergeBy != null && !string.IsNullOrEmpty(mergeBy.Value))
                    {
                        //Die Daten werden geladen und mit dem gemergten Ergebnis weitergegeben,
                        //eine neue leere Datenbank für MasterDetail ist überflüssig
                        DataTable data = dbManager.DB.GetMasterDetailTable(master.SelectSingleNode("@Tabelle").Value, master.SelectSingleNode("@JoinBy").Value,
                            detail.SelectSingleNode("@Tabelle").Value, detail.SelectSingleNode("@JoinBy").Value, detail.SelectSingleNode("@MergeBy").Value,
                            detail.SelectSingleNode("@MergeView").Value, detail.SelectSingleNode("@MergeKey").Value);
                        // The comparison window gets a reader over the already merged table
                        // instead of loading the table by name.
                        DbDataReader myDataReader = data.CreateDataReader();
                        // The current database (dbManager) is passed here, and the selected
                        // comparison database reaches the window only through the wrapper.
                        FrmShowTableVergleich frm = new FrmShowTableVergleich(dbManager, wrapper, myDataReader, tableName, fensterTitel, viewmode, art, dateiname);
                        frm.Show();
                        // Return here so the merged view is the only window opened.
                        return;
                    }
                }
                {
                FrmShowTableVergleich frm =
                    new FrmShowTableVergleich(this.dbManager, wrapper, 
                                              this.tableName, this.fensterTitel,
                                              this.viewmode, 
                                              this.art, this.dateiname);
                frm.Show();
                }
            }
        }

        private void 
        btnHelp_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(EvdaniaHelp.SecretHelpParentWindow,
                          EvdaniaHelp.HelpFile,
                          HelpNavigator.TopicId,
                          EvdaniaHelpTopicId_HEViewer.Vergleichstabelle);
        }

        private void 
        cbDatenbankliste_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.cbDatenbankliste.SelectedItem != null && this.cbDatenbankliste.SelectedItem is DatenbankManager)
            {
                // The combo box shows only the base name, so the tooltip gives the full file name
                // of the selected database to tell apart files with the same base name.
                this.toolTip1.SetToolTip(this.cbDatenbankliste, ((DatenbankManager)this.cbDatenbankliste.SelectedItem).Dateiname);
            }
            else 
            {
                // The tooltip is cleared when nothing is selected so it does not keep showing a
                // stale file name.
                this.toolTip1.SetToolTip(this.cbDatenbankliste, "");
            }
        }
#endregion

    }
}
