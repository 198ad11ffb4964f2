/*
 * Manages one opened result database for the viewer. Open releases any earlier state, opens the
 * file through DirectDatabase and builds one ViewModus per row from GetProgInfos. It loads each
 * mode's XML view definition through ReadConfig, then lets CreateViews add indexes and views from
 * that definition. The current mode is the EXTRAN entry when present, otherwise the first mode
 * whose configuration loaded, and it drives every later lookup: table descriptions, info dialogs,
 * the menus built from AddOn nodes, and the diagram and info lists for the network view. Table
 * windows are kept in uebersicht, and Close closes them and releases the database; Dispose just
 * calls Close.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Evdania.Viewer.Core.Viewer;
using Evdania.Extran.Database;
using Evdania.Gui.Controls;
using Evdania.HE_Viewer.Controls;
using Evdania.Viewer.Core.Properties;
using Evdania.IO;
using Evdania.Viewer.Core.Report;
using Evdania.Viewer.ManagerInterface;
using Evdania.HEManagerInterface;
using Viewdefinition = Evdania.Viewer.Core.Viewer.Viewdefinition;

namespace Evdania.Viewer.Core
{
    /// <summary>
    /// Works in two modes set by the constructor. Without a tree view, noGUI is true and every
    /// dialog, menu and status form is skipped. With a tree view, the GUI members are used and a
    /// GoDocument is created for the network view.
    /// </summary>
    public class DatenbankManager : IDisposable, IDatenbankManager, IViewerDatenbankManager
    {
        #region Member

        /// <summary>
        /// Replaced by a new DirectDatabase at the start of each Open and set to null by Close, so
        /// members that use it only work between a successful Open and the next Close.
        /// </summary>
        private DirectDatabase datenbank;
        /// <summary>
        /// Stays null until the first Open; each Open creates a fresh list, filled with one mode
        /// per product row or with a single Default mode when no product could be read.
        /// </summary>
        private List<ViewModus> modi;
        private Dictionary<string, Color> m_DictKantenFarbe;
        private Dictionary<string, Color> m_DictKnotenFarbe;
        private bool tablesAlreadyOpen;
        /// <summary>
        /// Cached result of ErmittleFehlerstatus. Its default value is Unbekannt, the first enum
        /// member, which the Fehlerstatus getter reads as "not yet determined".
        /// </summary>
        private EnumFehlerstatus m_Fehlerstatus;
        private FrmSelectGraph graphDialog;
        private FrmSelectGraphsForReport graphsForReport;
        private FrmSQL sqlDialog;
        private Projekteinstellung projEinst;
        private Projekteinstellung projEinstLaengsschnitt;
        private string relPathLaengsschnittdatei;
        private ReportEinstellung reportEinst;
        /// <summary>
        /// Network drawing document. Only the GUI constructor creates it, so it is null in headless
        /// mode; Close clears it and sets it to null.
        /// </summary>
        private Northwoods.Go.GoDocument darstellung;
        /// <summary>
        /// Passed by ref to ShowNetzansicht, which can update it; AktualisiereNetzdarstellung
        /// resets it to false when a redraw is forced, so the network is read again.
        /// </summary>
        private bool isNetzGelesen;
        private ToolStripMenuItem mnuExtras;
        private ToolStripMenuItem mnuTools;
        private ToolStripComboBox cbProduktAuswahl;
        private ToolStripMenuItem mnuArchivInput;
        private ToolStripMenuItem mnuArchivOutput;
        private ToolStripMenuItem mnuArchivAll;
        private ToolStripMenuItem mnuImport;
        private ToolStripMenuItem mnuExport;
        private ToolStripButton btnReport;
        private UcTreeView ucTreeView1;
        /// <summary>
        /// Progress form that exists only while Open runs in GUI mode. CreateViews writes progress
        /// into it, and the finally block in Open closes it and sets it back to null.
        /// </summary>
        private FrmStatus status;
        /// <summary>
        /// The start, end and report step are filled in Open from SQL statements in the view
        /// definition. When a node is missing they keep their earlier value, which is the type
        /// default in a new instance.
        /// </summary>
        private DateTime simulationsbeginn;
        private DateTime simulationsende;
        private TimeSpan berichtszeitschritt;
        private List<DiagramBild> listeHintergrundbild;
        private bool hintergrundbildVisible;
        private List<DiagramBild> listeRegenrasterbild;
        private bool regenrasterbildVisible;
        private List<DiagramEel> listeEel;
        private bool einzeleinleiterVisible;
        private bool knotenlabelsVisible;
        private bool kantenlabelsVisible;
        private bool koordinaten0Ignoriert;
        /// <summary>
        /// True only after the parameterless constructor. Most GUI members test it first and return
        /// early, or return null, false or DialogResult.None.
        /// </summary>
        private bool noGUI;
        /// <summary>
        /// Mode whose configuration answers all lookups. ReadConfig, Open and SetProdukt set it;
        /// many members read currentMode.Config without a null check and so need an opened
        /// database.
        /// </summary>
        private ViewModus currentMode;
        /// <summary>
        /// Set right after datenbank.Open succeeds. Close does its teardown only while this is
        /// true, so a Close from a licence rejection or an exception releases the file that was
        /// already opened.
        /// </summary>
        private bool isOpen;
        /// <summary>
        /// Set by SetSettingsChanged and used up by the next AktualisiereNetzdarstellung call,
        /// which resets it and forces a redraw.
        /// </summary>
        private bool changedSettings;
        /// <summary>
        /// Holds the saved zoom scale, document position and the isViewSaved flag. SaveView fills
        /// it, and AktualisiereNetzdarstellung hands it to ShowNetzansicht.
        /// </summary>
        private DarstellungEinstellungen darstellungEinst;
        private bool noSaveView;
        /// <summary>
        /// Maps a table or view name to its TableInfo and open dialog. ucTreeView1.DisplayTables
        /// fills it by ref and ShowSqlResult adds to it; ShowTable reuses dialogs stored here, and
        /// Close closes them and clears the dictionary.
        /// </summary>
        private Dictionary<string, TableInfo> uebersicht = new Dictionary<string, TableInfo>();

        #endregion Member

        #region Konstruktor

        /// <summary>
        /// Headless constructor: sets noGUI, creates the colour dictionaries and leaves the tree
        /// view and the GoDocument null.
        /// </summary>
        public DatenbankManager()
        {
            noGUI = true;
            m_DictKantenFarbe = new Dictionary<string, Color>();
            m_DictKnotenFarbe = new Dictionary<string, Color>();
        }

        /// <remarks>Statt using(GUI!) bei T150</remarks>
        public DatenbankManager(UcTreeView treeViewControl)
        {        	
            // GUI constructor: noGUI keeps its default false, so dialogs, the status form and tree
            // view updates are used.
            ucTreeView1 = treeViewControl;
            darstellung = new Northwoods.Go.GoDocument();
            m_DictKantenFarbe = new Dictionary<string, Color>();
            m_DictKnotenFarbe = new Dictionary<string, Color>();
        }

        #endregion Konstruktor

        #region Eigenschaften

        #region Konfigurationsverzeichnis
        /// <summary>
        /// Returns the Full Configfiles path consisting 
        /// of the base path and a language depended Subdirectory
        /// </summary>
        public static string PathConfigfiles
        {
            // A value set through the setter wins when it is non-empty; otherwise the path is
            // worked out on each read by GetLangSpecificConfigPath.
            get
            {
                if (!String.IsNullOrEmpty(sPathConfigfiles))
                    return sPathConfigfiles;
                else
                    return GetLangSpecificConfigPath();
            }
            // Setting null or an empty string brings back the default path next to the assembly.
            set
            {
                sPathConfigfiles = value;
            }
        }
        /// <summary>
        /// Static, so the override is shared by every DatenbankManager and by the static OpenXML
        /// methods.
        /// </summary>
        private static string sPathConfigfiles = String.Empty;
        #endregion

        #region ViewModi
        /// <summary>
        /// Returns all viewModi
        /// </summary>
        public List<ViewModus> ViewModi
        {
            // Returns the live list, so callers see the modes of the latest Open and any changes
            // they make to it.
            get { return modi; }
        }
        #endregion

        /// <summary>
        /// Dictionary, welche ProduktName auf die Color legt, die für das jeweilige Produkt verwendet wird
        /// </summary>
        #region DictKantenFarbe

        public Dictionary<string, Color> DictKantenFarbe
        {
            // Created empty in each constructor and handed out as the live dictionary, so entries
            // added through the getter stay with this manager.
            get { return m_DictKantenFarbe; }
        }
        #endregion

        /// <summary>
        /// Dictionary, welche ProduktName auf die Color legt, die für das jeweilige Produkt verwendet wird
        /// </summary>
        #region DictKnotenFarbe

        public Dictionary<string, Color> DictKnotenFarbe
        {
            get { return m_DictKnotenFarbe; }
        }
        #endregion

        #region TablesAlreadyOpen
        public bool TablesAlreadyOpen
        {
            get
            {
                return tablesAlreadyOpen;
            }
            set
            {
                this.tablesAlreadyOpen = value;
            }
        }
        #endregion TablesAlreadyOpen

        #region ListProduktnamen

        /// <summary>
        /// Gives one entry per mode in list order and, unlike ResultTypeList, also keeps null
        /// names. For example, the Default mode from ReadConfig(viewModus, "Default") has no
        /// Programmname and adds a null entry.
        /// </summary>
        public List<string> ListProduktnamen
        {
            get
            {
                var retList = new List<string>();

                foreach (var viewModus in modi)
                {
                    retList.Add(viewModus.Programmname);
                }
                return retList;
            }
        }

        #endregion ListProduktnamen

        #region Fehlerstatus

        /// <summary>
        /// Sets the status in steps. A closed or missing database gives Unbekannt, so the getter
        /// will try again later. A failing row count keeps -1 and gives Ohne. Zero messages give
        /// OK. Otherwise, rows with TYP above 1 decide between Fehler and Warnung: with messages of
        /// TYP 1, 1 and 2, one row counts and the result is Fehler; with TYP 1, 1 it is Warnung.
        /// </summary>
        private void ErmittleFehlerstatus()
        {
            if (this.DB == null || !this.DB.IsOpen)
            {
                m_Fehlerstatus = EnumFehlerstatus.Unbekannt;
                return;
            }

            int anzahlmeldungen = -1;

            try
            {
                anzahlmeldungen = this.DB.RowCountTable("MELDUNGEN");
            }
            catch
            {
                // vermutlich keine Meldungen-Tabelle vorhanden, ggf. alte Hisys-Datenbank geoeffnet
            }

            if (anzahlmeldungen == -1)
            {
                m_Fehlerstatus = EnumFehlerstatus.Ohne;
                return;
            }
            if (anzahlmeldungen == 0)
            {
                m_Fehlerstatus = EnumFehlerstatus.OK;
                return;
            }

            try
            {
                // The unboxing cast needs ReadSingleValue to return a boxed int; any other type
                // makes the cast throw, and the catch then records Ohne.
                int errors = (int)this.DB.ReadSingleValue("SELECT COUNT(*) FROM MELDUNGEN WHERE TYP > 1");
                if (errors > 0)
                {
                    m_Fehlerstatus = EnumFehlerstatus.Fehler;
                }
                else
                {
                    m_Fehlerstatus = EnumFehlerstatus.Warnung;
                }
            }
            catch
            {
                m_Fehlerstatus = EnumFehlerstatus.Ohne;
            }
        }

        /// <summary>
        /// Unbekannt must stay the first member, because the uninitialised field value 0 has to
        /// mean "not yet determined".
        /// </summary>
        public enum EnumFehlerstatus
        {
            Unbekannt,
            Ohne,
            OK,
            Warnung,
            Fehler
        }

        /// <summary>
        /// Computes the status lazily. Once any value other than Unbekannt is stored, later reads
        /// return it without querying again.
        /// </summary>
        public EnumFehlerstatus Fehlerstatus
        {
            get
            {
                if (m_Fehlerstatus == EnumFehlerstatus.Unbekannt)
                {
                    this.ErmittleFehlerstatus();
                }
                return m_Fehlerstatus;
            }
        }
        #endregion Fehlerstatus

        /// <summary>
        /// Sowie die Projekt spezifische Einstellungen
        /// </summary>
        #region Projekteinstellungen

        public Projekteinstellung Projekteinstellungen
        {
            get
            {
                return this.projEinst;
            }
            set
            {
                this.projEinst = value;
            }
        }

        #endregion Projekteinstellungen

        #region ProjekteinstellungenLaengsschnitt

        public Projekteinstellung ProjEinstLaengsschnitt
        {
            get
            {
                return this.projEinstLaengsschnitt;
            }
            set
            {
                this.projEinstLaengsschnitt = value;
            }
        }

        #endregion ProjekteinstellungenLaengsschnitt

        public string RelPathLaengsschnittdatei
        {
            get
            {
                return this.relPathLaengsschnittdatei;
            }
            set
            {
                this.relPathLaengsschnittdatei = value;
            }
        }

        /// <summary>
        /// Sowie die aktuellen/ letzten Reporteinstellungen
        /// </summary>
        #region Reporteinstellungen

        public ReportEinstellung Reporteinstellungen
        {
            get
            {
                return this.reportEinst;
            }
            set
            {
                this.reportEinst = value;
            }
        }

        #endregion  Reporteinstellungen

        /// <summary>
        /// Informationen zur Netzansicht
        /// </summary>
        #region Netz - Darstellung
        public Northwoods.Go.GoDocument NetzDarstellung
        {
            get
            {
                return darstellung;
            }
        } 
        #endregion 

        #region Simulationsbeginn
        public DateTime Simulationsbeginn
        {
            get
            {
                return this.simulationsbeginn;
            }
        }
        #endregion

        #region Simulationsende
        public DateTime Simulationsende
        {
            get
            {
                return this.simulationsende;
            }
        }
        #endregion

        #region Berichtszeitschritt
        public TimeSpan Berichtszeitschritt
        {
            get
            {
                return this.berichtszeitschritt;
            }
        }
        #endregion

        /// <summary>
        /// Informationen zum Hintergrundbild des Netzes
        /// </summary>
        #region Hintergrundbild
        public List<DiagramBild> ListeHintergrundbild
        {
            get
            {
                return listeHintergrundbild;
            }
            set
            {
                listeHintergrundbild = value;
            }
        }

        /// <summary>
        /// True only for a non-null list with at least one image.
        /// </summary>
        public bool HatHintergrundbilder
        {
            get
            {
                return (listeHintergrundbild != null && listeHintergrundbild.Count > 0);
            }
        }

        /// <summary>
        /// The stored flag is combined with HatHintergrundbilder: with the flag set to true and an
        /// empty list, the getter still returns false.
        /// </summary>
        public bool HintergrundbildVisible
        {
            get
            {
                return (HatHintergrundbilder && hintergrundbildVisible);
            }
            set
            {
                hintergrundbildVisible = value;
            }
        }
        #endregion Hintergrundbild

        #region Regenrasterbild
        public List<DiagramBild> ListeRegenrasterbild
        {
            get
            {
                return listeRegenrasterbild;
            }
            set
            {
                listeRegenrasterbild = value;
            }
        }
        /// <summary>
        /// The rain raster images and the single inflows below follow the same rule as the
        /// background images: the Hat property needs a non-null, non-empty list, and the Visible
        /// getter is true only when that holds and the stored flag is set.
        /// </summary>
        public bool HatRegenrasterbilder
        {
            get
            {
                return (listeRegenrasterbild != null && listeRegenrasterbild.Count > 0);
            }
        }
        public bool RegenrasterbildVisible
        {
            get
            {
                return (HatRegenrasterbilder && regenrasterbildVisible);
            }
            set
            {
                regenrasterbildVisible = value;
            }
        }
        #endregion

        #region EinzeleinleiterVisible
        public List<DiagramEel> ListeEinzeleinleiter
        {
            get
            {
                return listeEel;
            }
            set
            {
                listeEel = value;
            }
        }
        public bool HatEinzeleinleiter
        {
            get
            {
                return (listeEel != null && listeEel.Count > 0);
            }
        }
        public bool EinzeleinleiterVisible
        {
            get
            {
                return (HatEinzeleinleiter && einzeleinleiterVisible);
            }
            set
            {
                einzeleinleiterVisible = value;
            }
        }
        #endregion

        #region KnotenLabelsVisible

        /// <summary>
        /// The comparison only skips writing the same value; no other action is tied to a change.
        /// </summary>
        public bool KnotenLabelsVisible
        {
            get
            {
                return knotenlabelsVisible;
            }
            set
            {
                if (knotenlabelsVisible != value)
                {
                    knotenlabelsVisible = value;
                }
            }
        }

        #endregion

        #region KantenLabelsVisible

        public bool KantenLabelsVisible
        {
            get
            {
                return kantenlabelsVisible;
            }
            set
            {
                if (kantenlabelsVisible != value)
                {
                    kantenlabelsVisible = value;
                }
            }
        }

        #endregion

        #region Koordinaten0Ignoriert

        public bool Koordinaten0Ignoriert
        {
            get
            {
                return koordinaten0Ignoriert;
            }
            set
            {
                if (koordinaten0Ignoriert != value)
                {
                    koordinaten0Ignoriert = value;
                }
            }
        }

        #endregion

        /// <summary>
        /// Public list of open child windows. CloseAllWindows closes them from a copy, so changes
        /// to this list during a Close call do not break that loop.
        /// </summary>
        public List<IUcManager> fensterListe = new List<IUcManager>();
        /// <summary>
        /// Product name that Open prefers as the current mode when the database contains it.
        /// </summary>
        private string favordViewModus = "EXTRAN";
        #endregion Eigenschaften

        #region Methoden

        #region Felder

        /// <summary>
        /// The label and name fields are set by Open: lblDateityp holds the product names joined
        /// with " / ", lblDateidatum the formatted last write time, basename the file name without
        /// folder, and dateiname the path exactly as passed in.
        /// </summary>
        private string lblDateityp = "";
        private string lblDateidatum = "";
        private string basename = "";
        private string dateiname = "";
        #endregion

        #region IDatenbankManager

        public ViewModus CurrentMode
        {
            get { return currentMode; }
        }

        public DirectDatabase DB
        {
            get { return (datenbank); }
        }

        /// <summary>
        /// Gives the same DirectDatabase instance as DB, typed as the interface.
        /// </summary>
        public IDirectDatabase IDB
        {
            get { return (datenbank); }
        }

        public String LblDateityp
        {
            get { return lblDateityp; }
        }

        public String LblDateidatum
        {
            get { return lblDateidatum; }
        }

        /// <summary>
        /// XmlGanglinien is set only in SetProdukt and is null when the mode has no Ganglinie
        /// nodes, so this stays false until a product has been selected that defines graphs.
        /// </summary>
        public Boolean HatGanglinien
        {
            get { return (currentMode != null && currentMode.XmlGanglinien != null); }
        }

        /// <summary>
        /// Only the presence of the Laengsschnitt node is checked; its content is not looked at.
        /// </summary>
        public bool HatLaengsschnitt
        {
            get
            {
                // Prüfen, ob eine XML im Viewdefinition/Netzansicht:Laengsschnitt:Netzelement gefunden wird.
                if (currentMode == null || currentMode.Config == null)
                    return false;

                XmlNode xml = currentMode.Config.SelectSingleNode("/Viewdefinition/Netzansicht/Laengsschnitt");

                if (xml == null)
                    return false;
                else
                    return true;

            }
        }

        /// <summary>
        /// Returns informations about this db.
        /// </summary>
        /// <returns></returns>
      public string GetDBKurzinfo()
      {

        //<DBKurzinfo SQL-Abfrage="SELECT NAME FROM NETZ" />
        if (currentMode == null || currentMode.Config == null)
          return null;

        // Runs the SQL from the DBKurzinfo node's SQL-Abfrage attribute and returns the first
        // value as text. If the node has an Enum attribute, that value is looked up among the
        // Wertepaar nodes of the named Enum. For example, a result "2" with Wertepaar Wert="2"
        // DisplayName="X" returns "X". Without a matching pair, or with an empty DisplayName, the
        // raw text is returned. Without a DBKurzinfo node the result is null.
        XmlNode kurzinfo = currentMode.Config.SelectSingleNode("/Viewdefinition/DBKurzinfo");
        string result = null;

        if (kurzinfo != null)
        {
          var sql = kurzinfo.Attributes["SQL-Abfrage"].Value;
          try
          {
            // If ReadSingleValue yields null, ToString throws; the catch logs the SQL and the
            // method returns null.
            var r1 = datenbank.ReadSingleValue(sql).ToString();

            if (kurzinfo.Attributes["Enum"] != null)
            {
              string search = String.Format("/Viewdefinition/Enum[@Name=\"{0}\"]/Wertepaar", kurzinfo.Attributes["Enum"].Value);
              XmlNodeList nodes = null;
              if (currentMode != null && currentMode.Config != null)
                nodes = currentMode.Config.SelectNodes(search);
              if (nodes != null)
              {
                foreach (XmlNode n in nodes)
                {
                  // Compares strings, so the Wert attribute must match the text form of the query
                  // result exactly, including case.
                  if (n.Attributes["Wert"].Value.Equals(r1))
                  {
                    result = n.Attributes["DisplayName"].Value;
                    break;
                  }
                }
              }
            }
            if (String.IsNullOrEmpty(result))
              result = r1;
          }
          catch (Exception e)
          {
            Logger.Log.Message("SQL expression: " + sql + "  -  " + e);
          }
        }
        return result;
      }


        public string Basename
        {
            get { return basename; }
        }

        public string Dateiname
        {
            get { return dateiname; }
        }

        public Dictionary<string, TableInfo> Uebersicht
        {
            get { return this.uebersicht; }
        }

        #endregion

        #region IViewerDatenbankManager

        /// <summary>
        /// Alle Produkte in dieser DB.
        /// </summary>
        public List<string> ResultTypeList
        {
            // Returns null before the first Open, to tell that apart from an empty list; modes
            // without a Programmname are skipped.
            get
            {
                List<string> list = null;
                if (modi != null)
                {
                    list = new List<string>();
                    foreach (ViewModus mode in modi)
                    {
                        if (mode.Programmname != null)
                            list.Add(mode.Programmname);
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// Exact, case-sensitive comparison with each mode's Programmname; with no modes read yet
        /// the result is false.
        /// </summary>
        public bool HasResultType(string testType)
        {
            if (modi != null)
            {
                foreach (ViewModus mode in modi)
                {
                    if (mode.Programmname == testType)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Aggregatfunktion in dieser DB.
        /// </summary>
        public String ResultFunction
        {
            get
            {
                if (datenbank != null)
                    return datenbank.GetFunction();
                else
                    return null;
            }
        }

        /// <summary>
        /// Das aktuelle Produkt in dieser DB.
        /// </summary>
        public String ActiveResultType
        {
            // Reads currentMode without a null check, so it needs a current mode.
            get { return currentMode.Programmname; }
        }

        #endregion IViewerDatenbankManager

        /// <summary>
        /// Liste mit der Konfiguration der Archivierung der Dateien
        /// </summary>
        #region ArchivierungList

        /// <summary>
        /// Setzt diverse Menüs die zur Datei gehören
        /// </summary>
        public void SetFileSubmenus(ToolStripMenuItem mnuFileImport, ToolStripMenuItem mnuFileExport, ToolStripMenuItem mnuInput, ToolStripMenuItem mnuOutput, ToolStripMenuItem mnuAll)
        {
            // Stores the five menu references so SetProdukt can later rebuild the same menus
            // through the parameterless overload whenever the product changes.
            mnuArchivAll = mnuAll;
            mnuArchivInput = mnuInput;
            mnuArchivOutput = mnuOutput;
            mnuImport = mnuFileImport;
            mnuExport = mnuFileExport;

            SetFileSubmenus();
        }

        /// <summary>
        /// Aktualisiert die bereits gesetzten Datei-Untermenüs anhand des aktuellen Modus.
        /// </summary>
        private void SetFileSubmenus()
        {
            // Does nothing until all five menus have been handed over by the public overload.
            if (mnuArchivAll == null || mnuArchivInput == null || mnuArchivOutput == null || mnuImport == null || mnuExport == null)
                return;

            // The dropdowns are emptied first, because this runs again on every product switch and
            // would otherwise add duplicate items.
            mnuImport.DropDownItems.Clear();
            mnuExport.DropDownItems.Clear();

            if (currentMode != null)
            {
                if (currentMode.ArchivInput.Count > 0)
                    mnuArchivInput.Enabled = true;
                if (currentMode.ArchivOutput.Count > 0)
                    mnuArchivOutput.Enabled = true;

                // Archive All is offered only when both the input and the output archive item are
                // enabled.
                mnuArchivAll.Enabled = (mnuArchivInput.Enabled && mnuArchivOutput.Enabled);

                // Menü-Import
                if (currentMode.Config != null)
                {
                    // Adds one item per Import AddOn. An item is skipped when its InvisibleKlasse
                    // is non-empty and currentMode.IsInVisible reports it, or when ExtraFabrik
                    // finds no assembly of that name. The item keeps only DisplayName as its text:
                    // item_ClickImport finds the AddOn node again by that text with the first
                    // match in document order, so DisplayName values should differ between AddOn
                    // nodes.
                    foreach (XmlNode n in currentMode.Config.SelectNodes("/Viewdefinition/AddOn[@Art=\"Import\"]"))
                    {
                        XmlNode InvisibleKlasse = n.SelectSingleNode("@InvisibleKlasse");

                        if (InvisibleKlasse == null || String.IsNullOrEmpty(InvisibleKlasse.Value) || !currentMode.IsInVisible(InvisibleKlasse.Value))
                            if (ExtraFabrik.ExistAssembly((n.SelectSingleNode("@Assembly").Value)))
                            {
                                var impItem = new ToolStripMenuItem(n.SelectSingleNode("@DisplayName").Value);
                                impItem.Click += item_ClickImport;
                                mnuImport.DropDownItems.Add(impItem);
                            }
                    }

                    // Menü-Export
                    foreach (XmlNode n in currentMode.Config.SelectNodes("/Viewdefinition/AddOn[@Art=\"Export\"]"))
                    {
                        XmlNode InvisibleKlasse = n.SelectSingleNode("@InvisibleKlasse");

                        if (InvisibleKlasse == null || String.IsNullOrEmpty(InvisibleKlasse.Value) || !currentMode.IsInVisible(InvisibleKlasse.Value))
                            if (ExtraFabrik.ExistAssembly((n.SelectSingleNode("@Assembly").Value)))
                            {
                                var impItem = new ToolStripMenuItem(n.SelectSingleNode("@DisplayName").Value);
                                impItem.Click += item_ClickExport;
                                mnuExport.DropDownItems.Add(impItem);
                            }
                    }
                }
            }
            else
            {
                // With no current mode every archive item is switched off.
                mnuArchivAll.Enabled = false;
                mnuArchivInput.Enabled = false;
                mnuArchivOutput.Enabled = false;
            }
            // Import and Export stay enabled only when at least one AddOn survived the filters.
            mnuImport.Enabled = (mnuImport.DropDownItems.Count > 0);
            mnuExport.Enabled = (mnuExport.DropDownItems.Count > 0);
        }

        public enum ArchiveEnum { Input, Output, All };

        /// <summary>
        /// Erstellt eine komprimierte Input und/oder Outputdatei
        /// </summary>
        public void DoArchive(ArchiveEnum was)
        {
            // Builds the file list from the current mode's archive lists. For All,
            // Enumerable.Union drops duplicates: input {a, b} and output {b, c} give a, b, c.
            IEnumerable<string> files = null;
            switch (was)
            {
                case ArchiveEnum.Input:
                    files = new List<string>(currentMode.ArchivInput);
                    break;
                case ArchiveEnum.Output:
                    files = new List<string>(currentMode.ArchivOutput);
                    break;
                case ArchiveEnum.All:
                    files = new List<string>(currentMode.ArchivInput);
                    files = files.Union<string>(currentMode.ArchivOutput);
                    break;
            }

            try
            {
                // The proposed archive name is the lower-cased database file name plus ".zip",
                // with every ".idbf" removed. For example, "Netz.IDBF" becomes "netz.idbf.zip" and
                // then "netz.zip", placed in the database folder.
                var fi = new FileInfo(dateiname);

                var initialdirectory = fi.DirectoryName + @"\";
                var filename = fi.Name.ToLower() + ".zip";
                filename = filename.Replace(".idbf", String.Empty);

                var sfd = new SaveFileDialog();
                sfd.Title = Resources.Archivierung;
                sfd.Filter = "ZIP|*.zip";
                sfd.InitialDirectory = initialdirectory;
                sfd.FileName = filename;
                sfd.OverwritePrompt = true;
                DialogResult r = sfd.ShowDialog();
                // Cancelling the dialog returns before any zip file is created.
                if (r != DialogResult.OK)
                    return;
                filename = sfd.FileName;

                // Entries are added between OpenBatch and CloseBatch; the finally block makes sure
                // CloseBatch runs even when adding an entry throws.
                var zip = new C1.C1Zip.C1ZipFile();
                zip.Create(filename);

                zip.OpenBatch();

                // The process working directory is switched to the database folder so that
                // relative entries resolve there; the finally block restores the earlier
                // directory.
                string workingDirectory = Environment.CurrentDirectory;

                try
                {
                    Environment.CurrentDirectory = initialdirectory;

                    // Zusätzliche erweiterte Verzeichnisse aus Idbf einlesen:
                    var datendir1 = (string)datenbank.ReadSingleValue("SELECT INHALT FROM EVDANIA$VARIABLEN WHERE NAME = 'DatenDir1'");
                    var datendir2 = (string)datenbank.ReadSingleValue("SELECT INHALT FROM EVDANIA$VARIABLEN WHERE NAME = 'DatenDir2'");

                    foreach (String filename1 in files)
                    {
                        // Empty file names from the archive queries are skipped.
                        if (filename1.Length == 0)
                            continue;

                        var file = filename1;
                        // Removes the database folder prefix so the path becomes relative to the
                        // working directory. For example, with folder "C:\p\" the entry
                        // "C:\p\in\a.dat" becomes "in\a.dat". Lookup order: that relative path,
                        // then the bare name "a.dat" in the database folder, then DatenDir1\a.dat,
                        // then DatenDir2\a.dat. After the bare-name step the extra folders are
                        // combined with the bare name.
                        file = file.Replace(initialdirectory, String.Empty);

                        var fi1 = new FileInfo(file);
                        if (!fi1.Exists)
                        {
                            file = fi1.Name;
                            fi1 = new FileInfo(file);
                        }

                        if (!fi1.Exists && datendir1 != null)
                            fi1 = new FileInfo(datendir1 + @"\" + file);
                        if (!fi1.Exists && datendir2 != null)
                            fi1 = new FileInfo(datendir2 + @"\" + file);

                        // Files not found in any of the four places are left out without notice.
                        if (fi1.Exists)
                        {
                            // Counts the backslashes in the full path, for example 3 for
                            // "C:\p\in\a.dat", and passes that count to Entries.Add together with
                            // the file.
                            int level = fi1.FullName.Length - fi1.FullName.Replace(@"\", string.Empty).Length;
                            zip.Entries.Add(fi1.FullName, level);
                        }
                    } // foreach

                    // Die IDB muss ergänzend archiviert werden weil schon im Viewer geöffnet und während
                    // des Archivierens geschlossen die Erstellung misslingen würde
                    if (was != ArchiveEnum.Input)
                    {
                        // Only Output and All archives include the database file; an Input archive
                        // never contains it.
                        datenbank.Close(); // schliessen um Konflikte zu verhindern
                        zip.Entries.Add(dateiname);
                        datenbank.Open(dateiname); //wieder öffen...
                    }
                }
                finally
                {
                    zip.CloseBatch();
                    Environment.CurrentDirectory = workingDirectory;
                }

                // The success message appears only after the batch has been closed and the working
                // directory restored.
                MessageBox.Show(string.Format(Resources.ArchivAngelegt, filename), Resources.Archivierung);

            }
            catch (Exception err)
            {
                // Any failure from the dialog, the zip calls or the database reads is logged and
                // its message is shown; nothing is thrown on.
                Logger.Log.Message(err);
                MessageBox.Show(err.Message);
            }
        }

        #endregion ArchivierungList
        #region OpenXML
        /// <summary>
        /// Gibt den Pfad zurück, in dem die Konfigurationsaten liegen. 
        /// Der Pfad entspricht dem Config-Verzeichnis im Installationsverzeichnis.
        /// </summary>
        static private string GetLangSpecificConfigPath()
        {
            // The result depends only on where this assembly's file lies: a file in "C:\App" gives
            // "C:\App\config".
            Assembly assembly = Assembly.GetAssembly(typeof(DatenbankManager));
            String currentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture.ToString();

            string cnfPath = Path.Combine(Path.GetDirectoryName(assembly.Location), "config");

            return cnfPath;
        }
        /// <summary>
        /// Öffnet eine XML-Datei aus dem Konfigurationsverzeichnis und fügt die darin
        /// per Include angegebenen Dateien (eingebettet oder aus dem Konfigurationsverzeichnis) ein.
        /// </summary>
        /// <param name="dateiname">Der Name der zu öffnenden Datei</param>
        /// <remarks>Sinnvollerweise müssen die Dateien in Unterstruktur von ../config liegen</remarks>
        /// <returns>Die Datei als XMLDocument oder null im Fehlerfall</returns>
        public static XmlDocument OpenXMLWithInclude(string dateiname)
        {
            // The main file is always read from the configuration directory, not from resources.
            // Its Include nodes are then handled one after another.
            var doc = OpenXML(dateiname, false);
            if (doc != null)
            {
                // Included content is appended under the root Viewdefinition element of the main
                // document.
                XmlNode parent = doc.SelectSingleNode("/Viewdefinition");
                foreach (XmlNode inc in doc.SelectNodes("/Viewdefinition/Include"))
                {
                    bool embedded = true;

                    // Hat der Node embedded gesetzt?
                    if (inc.Attributes["Embedded"] != null && inc.Attributes["Embedded"].Value != "true")
                        embedded = false;

                    // The inner text of the Include node is the file or resource name passed to
                    // OpenXML.
                    XmlDocument incDoc = OpenXML(inc.InnerText, embedded);

                    // füge die Kinder auch oberste Ebene ein
                    foreach (XmlNode node in incDoc.DocumentElement.ChildNodes)
                    {
                        // importiere den Node in das aktuelle Dokument
                        XmlNode importNode = doc.ImportNode(node, true);
                        // Imported nodes go after the existing children, so a SelectSingleNode on
                        // the merged document finds a node from the main file before an included
                        // node on the same path.
                        parent.AppendChild(importNode);
                    }
                }
            }
            return doc;
        }

        /// <summary>
        /// Öffnet eine XML-Datei, entweder als eingebettete Ressource der Assembly oder aus dem
        /// Konfigurationsverzeichnis. Die Anzeigetexte werden dabei ersetzt.
        /// </summary>
        /// <param name="dateiname">Der Name der zu öffnenden Datei</param>
        /// <param name="embedded">Ist die Datei eingebettet, bzw. soll das eingebettete Dokument gelesen werden</param>
        /// <returns>Die Datei als XMLDocument oder null, wenn die eingebettete Datei fehlt</returns>
        public static XmlDocument OpenXML(string dateiname, bool embedded)
        {
            // Both branches read the full text, replace display texts through ConfigRessources,
            // and parse the result with whitespace and comments ignored. An embedded file is
            // looked up as "Evdania.Viewer.Core.config." plus the name; for example
            // "Default.view.config.xml" becomes
            // "Evdania.Viewer.Core.config.Default.view.config.xml". A missing resource returns
            // null, while a missing disk file throws FileNotFoundException.
            XmlReader reader = null;

            if (embedded)
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                // das lokale _HE7.view.config.xml wird eingelesen
                Stream stream = assembly.GetManifestResourceStream("Evdania.Viewer.Core.config." + dateiname);
                if (stream != null)
                {
                    // Disposing the StreamReader also closes the resource stream; the XmlReader is
                    // built on a StringReader over the already read text, so it can still be used
                    // after this block.
                    using (StreamReader sr = new StreamReader(stream))
                    {
                        ResourceManager rm = ConfigRessources.ResourceManager;
                        string result = HelperClassGeneral.ReplaceDisplayTexts(sr.ReadToEnd(), rm);
                        XmlReaderSettings settings = new XmlReaderSettings
                        {
                            ConformanceLevel = ConformanceLevel.Auto,
                            IgnoreWhitespace = true,
                            IgnoreComments = true
                        };

                        reader = XmlReader.Create(new StringReader(result), settings);
                    }
                }
                else
                {
                    return null;
                }
            } // end embedded
            else
            {
                string file = Path.Combine(PathConfigfiles, dateiname);
                if (File.Exists(file))
                {
                    // Files from disk are decoded as UTF-8 before display texts are replaced.
                    using (StreamReader sr = new StreamReader(file, Encoding.UTF8))
                    {
                        ResourceManager rm = ConfigRessources.ResourceManager;
                        string result = HelperClassGeneral.ReplaceDisplayTexts(sr.ReadToEnd(), rm);
                        XmlReaderSettings settings = new XmlReaderSettings
                        {
                            ConformanceLevel = ConformanceLevel.Auto,
                            IgnoreWhitespace = true,
                            IgnoreComments = true
                        };

                        reader = XmlReader.Create(new StringReader(result), settings);
                    }
                }
                else
                {
                    throw new FileNotFoundException("The file could not be found.", file);
                }
            }
            {
                // Load reads the prepared XmlReader to the end.
                XmlDocument doc = new XmlDocument();
                doc.Load(reader);
                return doc;
            }
        }
        #endregion

        #region ReadConfigViewdefinition
        /// <summary>
        /// Liest die Konfiguration zu Produkt
        /// </summary>
        public void ReadConfig(ViewModus modus, String progname)
        {
            try
            {
                // The file name is built from the product, for example "EXTRAN.view.config.xml". A
                // missing file or any later error is logged by the catch; when the file itself
                // could not be read, modus.Config stays null and CreateViews skips that mode.
                var config = DatenbankManager.OpenXMLWithInclude(string.Format("{0}.view.config.xml", progname));
                if (config != null)
                {
                    modus.Config = config;

                    // The first mode whose configuration loads becomes current; Open may replace
                    // it afterwards with the preferred product.
                    if (currentMode == null)
                        currentMode = modus;

                    var db = datenbank;
                    if (db != null)
                    {
                        XmlNode node = config.SelectSingleNode("/Viewdefinition/Archiv/Input");
                        if (node != null)
                        {
                            // The Archiv Input and Output nodes hold SQL statements; column 0 of
                            // each row is read as a string path and added to ArchivInput or
                            // ArchivOutput, which SetFileSubmenus and DoArchive use.
                            using (DbDataReader r = db.ReadSelect(node.InnerText))
                            {
                                while (r.Read())
                                    modus.ArchivInput.Add(r.GetString(0));
                                r.Close();
                            }
                        }

                        node = config.SelectSingleNode("/Viewdefinition/Archiv/Output");
                        if (node != null)
                        {
                            using (DbDataReader r = db.ReadSelect(node.InnerText))
                            {
                                while (r.Read())
                                    modus.ArchivOutput.Add(r.GetString(0));
                                r.Close();
                            }
                        }

                        //<InvisibleKlasse>SELECT WERT from EVDANIA$VARIABLEN where NAME = 'Kostenart'</InvisibleKlasse>
                        foreach (XmlNode node10 in config.SelectNodes("/Viewdefinition/InvisibleKlasse"))
                        {
                            string klass = null;
                            try
                            {
                                klass = db.ReadSingleValue(node10.InnerText).ToString();
                            }
                            catch
                            {
                            }

                            if (!String.IsNullOrEmpty(klass))
                                modus.InvisibleKlassen.Add(klass);
                        }
                    } // if db not null
                }
            }
            catch (Exception e)
            {
                Logger.Log.Message(e);
            }

        }
        #endregion ReadConfigViewdefinition
        /// <summary>
        /// Öffnet die Idbf und liest die Produkte aus EVDANIA$PROGINFO
        /// </summary>
        public void Open(String db)
        {
            // The inner catch handles every error while opening; the outer finally always closes
            // the status form and resets the cursor, even when that handling throws.
            try
            {
                try
                {
                    // Any database opened earlier by this manager is closed first, together with
                    // its windows, before a new DirectDatabase and a fresh mode list are created.
                    Close();
                    datenbank = new DirectDatabase();
                    if (!noGUI)
                        sqlDialog = new FrmSQL();
                    modi = new List<ViewModus>();

                    if (db != null)
                    {
                        ViewerManager.Manager.Cursor = Cursors.WaitCursor;
                        if (!noGUI)
                        {
                            status = new FrmStatus();
                            if (ViewerManager.Manager != null)
                                if (ViewerManager.Manager.Icon != null)
                                    status.Icon = ViewerManager.Manager.Icon;
                            status.MitFortschrittsanzeige = false;
                            status.Ueberschrift = Resources.StatusUeberschrift;
                            status.Show();
                            status.Abschnitt = Resources.StatusDatenbankOeffnen;
                        }

                        datenbank.AllowNew = false;
                        datenbank.Open(db);

                        // isOpen is set as soon as the file is open, so each later Close in this
                        // method, whether from a licence check or the catch, actually releases it.
                        isOpen = true;
                        dateiname = db;

                        var fi1 = new FileInfo(db);
                        basename = fi1.Name;

                        currentMode = null;
                        List<EvdaniaProgInfo> test = datenbank.GetProgInfos();
                        // A file with no EVDANIA$PROGINFO rows is not a result database. The
                        // exception goes to the outer catch, which closes the file and shows the
                        // message without logging it.
                        if (test.Count == 0)
                            throw new EvdaniaDatabaseException(string.Format(Resources.KeineProginfosInIdbf, datenbank.DatabaseName));

                        // Es wird geprüft, ob die IDBF eine HP-Ergebnisdatenbank ist, und die Lizenzprobleme verursacht.
                        bool isLZDb = test.First().Programm.StartsWith("LZ-");

                        if (isLZDb && !LizenzManager.Instance.IsLangzeit)
                        {
                            var lzWerbung = new FrmLangzeitWerbung(true);
                            lzWerbung.ShowDialog();

                            // Ausgabe eines Hinweises, dass die Datenbank nicht ausgewertet werden kann, 
                            // da es sich bei der Datenbank um eine Hydrograph-Ergebnisdatenbank handelt.
                            Close();
                            lblDateityp = "";
                            db = null;
                        }

                        if (db != null)
                        {
                            // Builds the product label: rows EXTRAN and MESSDATEN give "EXTRAN /
                            // MESSDATEN".
                            string prodkonkat = "";
                            foreach (EvdaniaProgInfo info in test)
                            {
                                var viewModus = new ViewModus();
                                viewModus.Programmname = info.Programm;
                                viewModus.Programmversion = info.Version;
                                modi.Add(viewModus);

                                if (prodkonkat.Length > 0)
                                    prodkonkat += " / ";
                                ReadConfig(viewModus, info.Programm);

                                // The preferred product overrides the mode ReadConfig may have
                                // chosen; without it, currentMode stays the first mode with a
                                // loaded configuration.
                                if (viewModus.Programmname == favordViewModus)
                                    currentMode = viewModus;

                                prodkonkat += info.Programm;

                                // The check comes after the mode has been added and configured;
                                // the exception ends Open through the catch, which closes the
                                // database again.
                                if (info.DBVersion == 1) // Die Datenbank ist zu alt
                                    throw new EvdaniaDatabaseException(Resources.Datenbank6_7);
                            }

                            // The tree node is added only after every product row has been read.
                            if (!noGUI)
                                ucTreeView1.AddDBNodeToTreeView(this);

                            // Aktualisiert die Datenbank, falls geforderte Version höher ist, als Version in der IDBF.
                            bool gotUpdated = false;
                            if (currentMode != null && currentMode.Config != null)
                            {
                                // Only the first Update AddOn is used: the loop ends after it
                                // whether or not ExtraFabrik returns an instance, and gotUpdated
                                // is true only when Update reports it.
                                foreach (XmlNode n in currentMode.Config.SelectNodes("/Viewdefinition/AddOn[@Art=\"Update\"]"))
                                {
                                    String assemblyName =
                                      n.SelectSingleNode("@Assembly").Value;
                                    String className =
                                      n.SelectSingleNode("@Klasse").Value;

                                    IUpdateDB update = ExtraFabrik.GetInterface<IUpdateDB>(assemblyName, className);
                                    if (update == null)
                                        break;
                                    gotUpdated = update.Update(datenbank);
                                    break;
                                }
                            }

                            if (gotUpdated)
                            {
                                #region Versionsbefehle des Updatemenüs können die Version in EVDANIA$PROGINFO verändern

                                // The update can change versions in EVDANIA$PROGINFO, so they are
                                // read again. Only versions of products already known are copied;
                                // new product rows are ignored.
                                test = datenbank.GetProgInfos();
                                foreach (EvdaniaProgInfo info in test)
                                {
                                    ViewModus viewModus =
                                      modi.Find(delegate(ViewModus e) { return e.Programmname.Equals(info.Programm); });

                                    if (viewModus != null)
                                        viewModus.Programmversion = info.Version;
                                }
                                #endregion
                            }

                            lblDateityp = prodkonkat;

                            #region Erstellen der TreeView und des Menüs
                            // Indexes and views are created before the licence checks below, so
                            // they are also created for files that are then closed.
                            CreateViews();
                            ViewerManager.Manager.Cursor = Cursors.Default;
                            #endregion

                            LizenzManager l = LizenzManager.Instance;
                            if (l.IsDemo)
                            {
                                // In demo mode the row counts of ROHR and SCHACHT are read first.
                                // An expired demo closes the file with one message; otherwise
                                // either count over the demo limit closes it with the DemoVersion
                                // message.
                                int zeilenROHR = datenbank.GetRowCountFromSelectCount("ROHR");
                                int zeilenSCH = datenbank.GetRowCountFromSelectCount("SCHACHT");

                                if (l.IsDemoExpired)
                                {
                                    Close();
                                    lblDateityp = "";
                                    MessageBox.Show(Resources.DemoAbgelaufen);
                                    db = null;
                                }
                                else if (l.IsDemoLimitExceeded(zeilenROHR) || l.IsDemoLimitExceeded(zeilenSCH))
                                {
                                    Close();
                                    lblDateityp = "";
                                    MessageBox.Show(string.Format(Resources.DemoVersion, 80));
                                    db = null;
                                }
                            }

                            // A calculation licence closes the file in every case, after showing
                            // the licence's own text.
                            if (l.IsBerechnungsLizenz)
                            {
                                Close();
                                MessageBox.Show(l.BerechnungsLizenzMeldungText);
                                db = null;
                            }
                        } // db!= null
                    } // db != null

                    #region Falls es gar kein geeignetes ViewModi gibt, so stellt man mal ein Default-Modus zur Verfügung.

                    // Reached with an empty mode list when db was null from the start or after the
                    // LZ rejection; the Default configuration then gives a mode to work with.
                    if (modi.Count == 0)
                    {
                        var viewModus = new ViewModus();
                        modi.Add(viewModus);
                        ReadConfig(viewModus, "Default");
                    }

                    // Wenn hier noch kein ViewModus verfügbar ist, so ist die Produktkennung unbekannt
                    if (currentMode == null && modi.Count > 0)
                        MessageBox.Show(String.Format(Resources.UnbekanntesDateiformat, modi[0].Programmname));
                    #endregion

                    // The rest runs only for a database that is still accepted after the licence
                    // checks.
                    if (db != null)
                    {
                        ViewerManager.Manager.Cursor = Cursors.WaitCursor;
                        if (!noGUI)
                            status.Abschnitt = Resources.StatusTreeAnlegen;

                        FileInfo fi = new FileInfo(db);

                        lblDateidatum = string.Format(Resources.Dateidatum, fi.LastWriteTime.ToString());

                        // Most-recently-used list: a new path goes to the front, and when the
                        // count goes above MaxMRU the entry at index MaxMRU is removed. With
                        // MaxMRU 5 and five entries, the new path makes six and the oldest is
                        // dropped. A path already in the list is moved to the front.
                        if (Settings.Default.MRU == null)
                            Settings.Default.MRU = new StringCollection();

                        if (db.Length > 0)
                        {
                            if (!Settings.Default.MRU.Contains(db))
                            {
                                Settings.Default.MRU.Insert(0, db);
                                if (Settings.Default.MRU.Count > Settings.Default.MaxMRU)
                                    Settings.Default.MRU.RemoveAt(Settings.Default.MaxMRU);
                            }
                            else
                            {
                                Settings.Default.MRU.Remove(db);
                                Settings.Default.MRU.Insert(0, db);
                            }

                            ViewerManager.Manager.SetLastFiles();
                        }

                        if (currentMode != null)
                        {
                            XmlNode xmlSimulationsbeginn = currentMode.Config.SelectSingleNode("/Viewdefinition/Simulationsbeginn/SQL");
                            if (xmlSimulationsbeginn != null)
                            {
                                // When the query returns several rows, the last row's string is
                                // used; text that DateTime.TryParse rejects becomes
                                // default(DateTime).
                                String beginnString = "";
                                using (DbDataReader r = datenbank.ReadSelect(xmlSimulationsbeginn.InnerText))
                                {
                                    while (r.Read())
                                        beginnString = r.GetString(0);
                                }
                                if (beginnString != null && beginnString.Length > 0)
                                {
                                    if (!DateTime.TryParse(beginnString, out simulationsbeginn))
                                        simulationsbeginn = new DateTime();
                                }
                            }

                            XmlNode xmlSimulationsende = currentMode.Config.SelectSingleNode("/Viewdefinition/Simulationsende/SQL");
                            if (xmlSimulationsende != null)
                            {
                                String endeString = "";
                                using (DbDataReader r = datenbank.ReadSelect(xmlSimulationsende.InnerText))
                                {
                                    if (r != null)
                                    {
                                        while (r.Read())
                                            endeString = r.GetString(0);
                                        r.Close();
                                    }
                                }
                                if (endeString != null && endeString.Length > 0)
                                {
                                    if (!DateTime.TryParse(endeString, out simulationsende))
                                        simulationsende = new DateTime();
                                }
                            }

                            XmlNode xmlBerichtszeitschritt = currentMode.Config.SelectSingleNode("/Viewdefinition/Berichtszeitschritt/SQL");
                            if (xmlBerichtszeitschritt != null)
                            {
                                // The report step is read in minutes and defaults to 1.0 when the
                                // query returns no row; the last row wins, so 5.0 gives a TimeSpan
                                // of five minutes.
                                double berichtszeitschrittMinuten = 1.0;
                                using (DbDataReader r = datenbank.ReadSelect(xmlBerichtszeitschritt.InnerText))
                                {
                                    if (r != null)
                                    {
                                        while (r.Read())
                                            berichtszeitschrittMinuten = r.GetDouble(0);
                                        r.Close();
                                    }
                                }
                                berichtszeitschritt = TimeSpan.FromMinutes(berichtszeitschrittMinuten);
                            }

                            // Ignorieren von Knoten mit Koordinaten @ 0:0
                            // Wenn vorhanden, Werte für 0koordinate überschreiben.
                            var knotenignoreObj = datenbank.ReadSingleValue("SELECT INHALT FROM EVDANIA$VARIABLEN WHERE NAME = '0Koordinate'");
                            if (knotenignoreObj != null && ViewerManager.Manager.Netzansicht != null)
                                ViewerManager.Manager.Netzansicht.Koordinaten0Ignoriert = bool.Parse((string)knotenignoreObj);
                        }

                    } // db != null
                }
                catch (Exception e)
                {
                    #region Ein schwerer Fehler wegen einer unzugänglichen IDBF
                    // Every failure closes the database and shows its message. Only exceptions
                    // other than EvdaniaDatabaseException are logged, which keeps the expected
                    // format and version errors out of the log.
                    Close();
                    db = null;
                    if (!(e is EvdaniaDatabaseException))  // e.Message in dieser, die Datenbank-Version betreffende Exception
                                                        // ergibt keinen Sinn und überlastet den Anwender nur.
                        Logger.Log.Message(e);
                    //Fokus zum Viewer, weil Öffnen auch von der Exception Datenbankquelltabelle gefehlt ausgelöst wird.
                    ViewerManager.Manager.ActivateMainForm();

                    MessageBox.Show(e.Message);
                    #endregion
                }
            }
            finally
            {
                // Runs on success and on failure, so the progress form never stays open after Open
                // returns.
                if (status != null)
                {
                    status.Close();
                    status = null;
                }
                ViewerManager.Manager.Cursor = Cursors.Default;
            }
        }

        private void CreateViews()
        {
            // Nothing is created without a current mode. Otherwise every mode that has a
            // configuration is processed, not only the current one.
            if (currentMode == null) return;

            foreach (ViewModus viewModus in modi)
            {
                if (!noGUI)
                {
                    status.MitFortschrittsanzeige = true;
                    status.Abschnitt = Resources.StatusIndexAnlegen;
                }

                if (viewModus.Config == null)
                    continue;

                // The relative path starts at the document node, so it selects the same Index
                // elements as "/Viewdefinition/Index".
                XmlNodeList nodes = viewModus.Config.SelectNodes("Viewdefinition/Index");

                if (nodes != null && nodes.Count > 0)
                {
                    int total = nodes.Count;
                    int i = 0;

                    foreach (XmlNode xmlIndex in nodes)
                    {
                        // Post-increment reports steps 0 to total-1 of total.
                        if (!noGUI) status.SetFortschritt(i++, total);

                        XmlNode nameNode = xmlIndex.SelectSingleNode("@Name");
                        // Name, Tabelle and Spalten are required attributes and are passed
                        // upper-cased; IsPrimaryKey and DoIndexReset are optional, must be text
                        // bool.Parse accepts when present, and count as false when absent.
                        string name = nameNode.Value.ToUpper();
                        string tabelle = xmlIndex.SelectSingleNode("@Tabelle").Value.ToUpper();
                        string spalten = xmlIndex.SelectSingleNode("@Spalten").Value.ToUpper();

                        XmlNode isPrimaryKeyNode = xmlIndex.SelectSingleNode("@IsPrimaryKey");
                        bool isPrimaryKey = (isPrimaryKeyNode != null) && bool.Parse(isPrimaryKeyNode.Value);

                        XmlNode doResetNode = xmlIndex.SelectSingleNode("@DoIndexReset");
                        bool doReset = (doResetNode != null) && bool.Parse(doResetNode.Value);

                        // With DoIndexReset the index is deleted first and then created again; a
                        // failure in either step shows a message captioned with the index name,
                        // and the loop goes on.
                        if (doReset)
                        {
                            try
                            {
                                datenbank.DeleteIndex(name, tabelle, spalten, isPrimaryKey);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message, nameNode.Value);
                            }
                        }

                        try
                        {
                            datenbank.CreateIndex(name, tabelle, spalten, isPrimaryKey);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, nameNode.Value);
                        }
                    }

                    if (!noGUI)
                        status.Abschnitt = Resources.StatusViewsAnlegen;

                    // Each Ansicht node becomes a database view under its upper-cased name, with
                    // the text of its SQL child as the query.
                    nodes = viewModus.Config.SelectNodes("/Viewdefinition/Ansicht");
                    total = nodes.Count;
                    i = 0;
                    foreach (XmlNode xmlView in nodes)
                    {
                        if (!noGUI) status.SetFortschritt(i++, total);

                        XmlNode nameNode = xmlView.SelectSingleNode("@Name");
                        string sqlAbfrage = xmlView.SelectSingleNode("SQL").InnerText;

                        try
                        {
                            datenbank.CreateView(nameNode.Value.ToUpper(), sqlAbfrage);
                            // The row count result is not used; any exception it raises is shown
                            // by the same catch as a creation failure, captioned with the view
                            // name.
                            datenbank.RowCountTable(nameNode.Value.ToUpper());
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, nameNode.Value);
                        }
                    }
                }

            }
        }

        public Boolean IsOpen
        {
            get { return (isOpen); }
        }

        /// <summary>
        /// Liefert eine Beschreibung einer Tabelle oder Ansicht zurück.
        /// </summary>
        public string GetTableDescription(string tabelle)
        {
            // Returns "" without a configuration. Otherwise it returns the name, a line of "=" and
            // a blank line, followed by the Beschreibung of the Tabelle node or, failing that, of
            // the Ansicht node with that name. When neither exists, only the header comes back.
            if (currentMode == null || currentMode.Config == null)
                return "";
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(tabelle);
            sb.AppendLine("===============");
			sb.AppendLine();
            string search = String.Format("/Viewdefinition/Tabelle[@Name=\"{0}\"]/Beschreibung", tabelle);
            XmlNode xml = currentMode.Config.SelectSingleNode(search);
            if (xml == null)
            {
                search = String.Format("/Viewdefinition/Ansicht[@Name=\"{0}\"]/Beschreibung", tabelle);
                xml = currentMode.Config.SelectSingleNode(search);
                if (xml == null)
                    return sb.ToString();
            }
            sb.AppendLine(xml.InnerText);
            return sb.ToString();
        }


        /// <summary>
        /// Zeigt den Ganglinienauswahldialog.
        /// </summary>
        public Boolean ShowGanglinien(GetUcManager ucManagerDelegate)
        {
            // The dialog is created once, with the graph list of the mode that is current at that
            // moment, and reused later; a minimized dialog is restored and brought to the front.
            // The result is false in headless mode or when the current mode has no graphs.
            if (noGUI) return false;
            if (currentMode.XmlGanglinien == null)
                return false;

            if (graphDialog == null)
                graphDialog = new FrmSelectGraph(currentMode.XmlGanglinien, ucManagerDelegate);

            graphDialog.Show();
            if (graphDialog.WindowState == System.Windows.Forms.FormWindowState.Minimized)
                graphDialog.WindowState = System.Windows.Forms.FormWindowState.Normal;

            graphDialog.Activate();

            return true;
        }
              
        /// <summary>
        /// Zeigt den Ganglinienauswahldialog für den Report an.
        /// </summary>
        /// <param name="bericht"></param>
        /// <param name="docConfigFile"></param>
        /// <returns></returns>
        public DialogResult ShowGanglinienForReport(Bericht bericht, XmlDocument docConfigFile)
        {
            // Unlike the graph dialog, a new modal dialog is created for each report request.
            if (noGUI)
                return DialogResult.None;

            graphsForReport = new FrmSelectGraphsForReport(bericht, docConfigFile);
            return this.graphsForReport.ShowDialog();
        }

        /// <summary>
        /// Ermittelt alle Datensätze, welche mit den angegebenen Werten korrespondieren und zeigt falls
        /// vorhanden die entsprechende Ansicht mit den gewünschten Attributen an.
        /// </summary>
        /// <param name="elementName">Wert der Tabelle/Ansicht, welche im Viewdefinition mit dem Attribut Name spezifiziert ist.</param>
        /// <param name="xmlInfoNode">Dieser XmlNode enthält einen Wert Ansicht. Darüber ist gezielt die gewünschte Ansicht bekannt, welche im Viewdefinition
        /// mit dem Attribut Name spezifiziert ist.</param>
        public void ShowInfoDialog(string elementName, XmlNode xmlInfoNode)
        {
            #region Finde View-Spalten aus Viewdefinition und erzeuge SQL-String
            // Builds a query for one network element. The Viewdefinition is loaded from the
            // location in the info node's BaseURI, and the Ansicht named by the node's Name
            // attribute is taken. Its columns are listed, leaving out those whose InvisibleKlasse
            // the current mode reports as invisible. If loading fails, SELECT * is used instead.
            string viewSql;

            var viewName = xmlInfoNode.SelectSingleNode("@Name").Value;
            var selcommand = new StringBuilder();
            Viewdefinition viewdef;
            Exception err1;

            viewdef = null;
            err1 = null;

            // Wähle aus dem Viewdefinition die gewünschte Ansicht Name = viewName aus. 
            if (Viewdefinition.LoadFromFile(xmlInfoNode.BaseURI.Replace(@"file:///", ""), out viewdef, out err1))
            {
                var ansichtList = viewdef.Ansicht.Where<TypAnsicht>(e => e.Name.Equals(viewName));
                var ansicht = ansichtList.First<TypAnsicht>();
                bool first = true;

                selcommand.Append("SELECT ");
                foreach (TypSpalte spalte in ansicht.Spalte)
                {
                    if (this.CurrentMode.IsInVisible(spalte.InvisibleKlasse)) continue;
                    if (!first)
                    {
                        selcommand.Append(", ");
                    }
                    else
                    {
                        first = false;
                    }
                    selcommand.Append(spalte.Name);
                }
                // Single quotes in the element name are doubled for the SQL literal: O'Neil
                // becomes 'O''Neil'.
                selcommand.Append(" FROM " + viewName + " WHERE NAME = '" + elementName.Replace("'", "''") + "'");
                viewSql = selcommand.ToString();
            }
            else
            {
                viewSql = "SELECT * FROM " + viewName + " WHERE NAME = '" + elementName.Replace("'", "''") + "'";
            }
            #endregion
            // The window title is the node's DisplayName followed by " - " and the element name.
            string titel = xmlInfoNode.SelectSingleNode("@DisplayName").Value + " - " + elementName;

            try
            {
                var dr = DB.ReadSelect(viewSql);

                var ucShowTable = new UcShowTable(dr, viewName, titel, this.CurrentMode, "Ansicht", Basename);

                ucShowTable.PlaceUserControl();
            }
            catch (Exception e)
            {
                // Only exceptions whose message contains both "View" and "deleted" lead to a
                // notice and a log entry; other exceptions end here without either.
                if (e.Message.Contains("View") && e.Message.Contains("deleted"))
                {
                    MessageBox.Show(String.Format(Resources.ViewDeleted, xmlInfoNode.SelectSingleNode("@DisplayName").Value), Resources.Information);
                    Logger.Log.Message(e);
                }
            }

        }

              
        ///<remarks> UcShowtable besteht am Ende in reader aus dem Inhalt einer einzigen Tabelle mit dem Namen
        ///<param name = "name">Tabellenname</param>
        /// </remarks>
        public UcShowTable ShowTable(String name, String titel, String was, SelectionTabelleNetz selection)
        {
            #region abbruch
            // Returns null in headless mode, and also when the name is not yet in uebersicht, so
            // the table must have been listed by the tree view or a SQL result first.
            if (noGUI)
                return null;

            if (!uebersicht.ContainsKey(name))
                return null;
            #endregion

            TableInfo info = uebersicht[name];

            UcShowTable dialog = info.Dialog as UcShowTable;

            // The selection is filled before the dialog lookup, so a reused dialog and a new one
            // both receive the current mode, table name and kind.
            if (selection != null)
            {
                selection.ViewModus = currentMode;
                selection.Tabelle = name;
                selection.TabelleAnsicht = was;
            }

            if (dialog != null)
            {
                // A stored dialog is reused unless it is in the einsatzLDD role or flagged
                // RefreshTable; in those cases it is closed and rebuilt.
                if (dialog.UcUse == eUcUse.einsatzLDD || dialog.RefreshTable == true)// Information zu Ganglinien überlisten
                {
                    dialog.Close();
                    dialog = null;
                }
            }

            if (dialog == null)
            {
                bool newDialogCreated = false;
                // Looks up the definition by kind and name: was "Tabelle" and name "ROHR" give
                // /Viewdefinition/Tabelle[@Name="ROHR"]. Only an Ansicht that has no such node
                // falls back to a MasterDetail node with that InternerName.
                String searchString = String.Format("/Viewdefinition/{0}[@Name=\"{1}\"]", was, name);
                if (currentMode != null && currentMode.Config != null)
                {
                    XmlNode xmlInfo = currentMode.Config.SelectSingleNode(searchString);
                    if (xmlInfo == null)
                    {
                        // Get Master/Detail
                        if (was == "Ansicht")
                        {
                            searchString = String.Format("/Viewdefinition/MasterDetail[@InternerName=\"{0}\"]", name);
                            xmlInfo = currentMode.Config.SelectSingleNode(searchString);
                            if (xmlInfo != null)
                            {
                                XmlNode xmlMaster = xmlInfo.SelectSingleNode("Master");
                                XmlNode xmlDetail = xmlInfo.SelectSingleNode("Detail");

                                // Sollen mehrere Zeilen im Detail zu einer im Master zusammengefasst werden
                                try
                                {
                                    XmlNode mergeBy = xmlDetail.SelectSingleNode("@MergeBy");
                                    // With a non-empty MergeBy on the Detail node, several detail
                                    // rows are combined into one master row through
                                    // GetMasterDetailTable. Otherwise master and detail tables are
                                    // joined into a hierarchical DataSet named after the view.
                                    if (mergeBy != null && !string.IsNullOrEmpty(mergeBy.Value))
                                    {
                                        DataTable dataTable = DB.GetMasterDetailTable(xmlMaster.SelectSingleNode("@Tabelle").Value, xmlMaster.SelectSingleNode("@JoinBy").Value,
                                          xmlDetail.SelectSingleNode("@Tabelle").Value, xmlDetail.SelectSingleNode("@JoinBy").Value, xmlDetail.SelectSingleNode("@MergeBy").Value, xmlDetail.SelectSingleNode("@MergeView").Value, 
                                          xmlDetail.SelectSingleNode("@MergeKey").Value);

                                        DbDataReader reader = dataTable.CreateDataReader();

                                        dialog = new UcShowTable(this, reader, name, titel, currentMode, was, basename);
                                        newDialogCreated = true;
                                    }
                                    else
                                    {
                                        DataSet dataSet = DB.GetHierarchieDataset(xmlMaster.SelectSingleNode("@Tabelle").Value, xmlMaster.SelectSingleNode("@JoinBy").Value,
                                          xmlDetail.SelectSingleNode("@Tabelle").Value, xmlDetail.SelectSingleNode("@JoinBy").Value);

                                        dataSet.DataSetName = name;
                                        dialog = new UcShowTable(basename, dataSet, currentMode, this, titel);
                                        dialog.TableText = name;
                                        dialog.Table.TableName = name;
                                        newDialogCreated = true;
                                    }
                                }
                                catch (Exception err)
                                {
                                    // A failure while building master/detail data shows the error
                                    // and returns null, and the stored dialog in info is left as
                                    // it was.
                                    MessageBox.Show(err.Message, titel);
                                    return null;
                                }
                            }
                        }
                    }
                }
                if (!newDialogCreated)
                    dialog = new UcShowTable(this, name, titel, currentMode, was, basename);

                dialog.Selection = selection;
                // Storing the dialog in TableInfo lets the next call reuse it, and lets Close
                // close it.
                info.Dialog = dialog;
                dialog.PlaceUserControl();
            }
            else
            {
                try
                {
                    dialog.PlaceUserControl();
                }
                catch (Exception)
                {
                    // If showing the stored dialog throws, a new plain table dialog replaces it in
                    // TableInfo and is shown instead.
                    dialog = new UcShowTable(this, name, titel, currentMode, was, basename);
                    dialog.Selection = selection;
                    info.Dialog = dialog;
                    dialog.PlaceUserControl();
                }
            }

            return dialog;
        }

        public void ShowSqlDialog()
        {
            if (noGUI) return;
            // The SQL dialog is created in Open, so this needs a database to have been opened.
            sqlDialog.Show();
        }

        public void ShowSqlResult(DbDataReader reader)
        {
            if (noGUI) return;

            // The result dialog is registered under its TableText. If that name is already in
            // uebersicht, the new dialog is still shown but the earlier entry stays, and Close
            // reaches only that earlier dialog.
            var dialog = new UcShowTable(reader, basename);
            var info = new TableInfo();

            info.Name = dialog.TableText;
            info.Anzahl = 0;
            info.Dialog = dialog;
            if (!uebersicht.ContainsKey(info.Name))
                uebersicht.Add(info.Name, info);

            dialog.PlaceUserControl();
        }


        /// <summary>
        /// Schließt alle Dialogfenster, die an diesem DatenbankManager hängen.
        /// </summary>
        public void CloseAllWindows()
        {
            if (noGUI) return;
            // Null entries are skipped, and the loop runs over a copy of fensterListe.
            List<IUcManager> list = new List<IUcManager>(fensterListe);

            var halbFilterteListe = list.Where<IUcManager>(p => !(p == null));
            foreach (IUcManager it in halbFilterteListe)
            {
                it.Close();
            }
        }


        /// <summary>
        /// Schließt die Datenbank und die Dialogfenster, die an dieser Datenbank hängen.
        /// </summary>
        public void Close()
        {
            // Teardown order: tree node, table dialogs, uebersicht, database, graph dialog, SQL
            // dialog, then the network document. isOpen is false afterwards in every case, so
            // calling Close twice is harmless.
            if (isOpen)
            {
                if (!noGUI)
                {
                    ucTreeView1.RemoveDBNodeFromTreeView(this);
                }

                foreach (KeyValuePair<string, TableInfo> kvp in uebersicht)
                {
                    var ucShowTable = kvp.Value.Dialog as UcShowTable;
                    if (ucShowTable != null)
                    {
                        ucShowTable.Close();
                    }
                }

                uebersicht.Clear();
                datenbank.Close();
                datenbank = null;

                if (graphDialog != null)
                {
                    graphDialog.Close();
                    graphDialog = null;
                }

                // The SQL dialog exists only in GUI mode, so it is closed only there, but the
                // reference is cleared in both modes.
                if (!noGUI)
                    sqlDialog.Close();

                sqlDialog = null;

                if (darstellung != null)
                {
                    darstellung.Clear();
                    darstellung = null;
                }

            }
            isOpen = false;
        }

        /// <summary>
        /// Füllt das Extras-Menü mit den Erweiterungen des aktuellen Modus und
        /// aktiviert den Berichte-Button, falls Berichte konfiguriert sind.
        /// </summary>
        public void SetExtrasMenu(ToolStripMenuItem menu, ToolStripButton btnReports)
        {
            if (noGUI) return;

            // The non-short-circuit "|" evaluates both null checks; either null ends the call
            // before anything is stored.
            if (menu == null | btnReports == null) return;

            // The references are kept so SetProdukt can rebuild this menu for the new mode.
            mnuExtras = menu;
            btnReport = btnReports;

            // The report button starts disabled and is enabled only when the current configuration
            // has at least one Bericht node.
            btnReports.Enabled = false;
            menu.DropDownItems.Clear();

            if (currentMode != null && currentMode.Config != null)
            {
                // Extras items are filtered in the same way as import and export AddOns; a click
                // runs item_Click, which finds the node again by the displayed text.
                foreach (XmlNode n in currentMode.Config.SelectNodes("/Viewdefinition/AddOn[@Art=\"Extras\"]"))
                {
                    {
                        XmlNode InvisibleKlasse = n.SelectSingleNode("@InvisibleKlasse");

                        if (InvisibleKlasse == null || String.IsNullOrEmpty(InvisibleKlasse.Value) || !currentMode.IsInVisible(InvisibleKlasse.Value))
                            if (ExtraFabrik.ExistAssembly((n.SelectSingleNode("@Assembly").Value)))
                            {
                                var impItem = new ToolStripMenuItem(n.SelectSingleNode("@DisplayName").Value);
                                impItem.Click += item_Click;
                                menu.DropDownItems.Add(impItem);
                            }
                    }
                }

                btnReports.Enabled = (currentMode.Config.SelectNodes("/Viewdefinition/Bericht").Count > 0);
            }
            // An empty Extras menu is disabled instead of being shown with no items.
            if (menu.DropDownItems.Count > 0)
            {
                menu.Enabled = true;
                return;
            }
            menu.Enabled = false;
        }

        public void SetToolsMenu(ToolStripMenuItem menu)
        {
            if (noGUI) return;
            if (menu == null) return;
            mnuTools = menu;

            menu.DropDownItems.Clear();

            if (currentMode != null && currentMode.Config != null)
            {
                //<AddOn Art="Tools" DisplayName="SQL Query..." Assembly="NetzFenster.dll" Klasse="Evdania.Extran.NetzFenster.ShowDatenbankAbfrageDlg" />
                foreach (XmlNode n in currentMode.Config.SelectNodes("/Viewdefinition/AddOn[@Art=\"Tools\"]"))
                {
                    {
                        // Tools whose class name contains ShowMessdatenImportParameter are listed
                        // only when HelperClassGeneral.HE7intern() returns true.
                        if (n.SelectSingleNode("@Klasse").Value.Contains("ShowMessdatenImportParameter")
                          && !(HelperClassGeneral.HE7intern()))
                            continue;

                        XmlNode InvisibleKlasse = n.SelectSingleNode("@InvisibleKlasse");

                        if (InvisibleKlasse == null || String.IsNullOrEmpty(InvisibleKlasse.Value) || !currentMode.IsInVisible(InvisibleKlasse.Value))
                            if (ExtraFabrik.ExistAssembly((n.SelectSingleNode("@Assembly").Value)))
                            {
                                var toolsItem = new ToolStripMenuItem(n.SelectSingleNode("@DisplayName").Value);
                                toolsItem.Click += itemTools_Click;
                                menu.DropDownItems.Add(toolsItem);
                            }
                    }
                }
            }
            if (menu.DropDownItems.Count > 0)
            {
                menu.Enabled = true;
                return;
            }
            menu.Enabled = false;
        }

        /// <summary>
        /// First removes one of the four-character suffixes -MAX, -MIN or -SUM, then a
        /// five-character -DIFF. For example, "EXTRAN-MAX" and "EXTRAN-DIFF" both give "EXTRAN",
        /// and "A-DIFF-SUM" gives "A-DIFF" and then "A".
        /// </summary>
        private string StripProduktExtension(string produkt)
        {
            if (produkt.EndsWith("-MAX") || produkt.EndsWith("-MIN") ||
                produkt.EndsWith("-SUM"))
            {
                produkt = produkt.Substring(0, produkt.Length - 4);
            }

            if (produkt.EndsWith("-DIFF"))
            {
                produkt = produkt.Substring(0, produkt.Length - 5);
            }
            return produkt;
        }

        /// <summary>  
        /// Füllt die Produktauswahl mit den Produkten der Datenbank, ergänzt um die Aggregatfunktion.
        /// </summary>
        public void SetProduktAuswahl(ToolStripComboBox cb)
        {
            if (noGUI) return;
            cbProduktAuswahl = cb;
            // Every product name gets the suffix that matches the database's Function variable:
            // Maximum gives -MAX, Minimum -MIN, Summe -SUM and Differenz -DIFF. With Summe,
            // products EXTRAN and MESSDATEN appear as "EXTRAN-SUM" and "MESSDATEN-SUM"; with no
            // Function value they appear unchanged.
            cb.Items.Clear();

            if (modi != null)
            {
                string nachsilbe = string.Empty;

                if (datenbank != null && datenbank.IsOpen)
                {
                    var funct = datenbank.ReadSingleValue("SELECT INHALT FROM EVDANIA$VARIABLEN WHERE NAME = 'Function'");
                    if (funct != null)
                    {
                        if (funct.ToString() == "Maximum") nachsilbe = "-MAX";
                        if (funct.ToString() == "Minimum") nachsilbe = "-MIN";
                        if (funct.ToString() == "Summe") nachsilbe = "-SUM";
                        if (funct.ToString() == "Differenz") nachsilbe = "-DIFF";
                    }
                }
                foreach (ViewModus mode in modi)
                {
                    if (mode.Programmname != null)
                    {
                        var cbItem = mode.Programmname + nachsilbe;
                        cb.Items.Add(cbItem);
                    }
                }

                // The selector can only be used when there is more than one product to choose
                // from.
                cb.Enabled = cb.Items.Count > 1;

                if (cb.Items.Count > 0)
                {
                    // The Contains check compares the unsuffixed current name with the items.
                    // Without a suffix, "EXTRAN" is found and passed to SetProduktSelected. With
                    // -MAX, the item "EXTRAN-MAX" does not match "EXTRAN", so the else branch
                    // selects index 0 instead.
                    if (currentMode != null && currentMode.Programmname != null
                      && cb.Items.Contains(currentMode.Programmname))
                    {
                        foreach (string n in cb.Items)
                        {
                            if (StripProduktExtension(n).Equals(currentMode.Programmname))
                            {
                                ViewerManager.Manager.SetProduktSelected(n);
                                break;
                            }
                        }
                    }
                    else
                    {
                        cb.SelectedIndex = 0;
                        return;
                    }
                }
            }
            else
                cb.Enabled = false;
        }

        #region IDatenbankManager und IViewerDatenbankManager
        public void SetProdukt(String produkt)
        {
            // Strips the aggregate suffix and looks for an exact name match; an unknown product
            // changes nothing. On a match, the Extras, Tools and file menus are rebuilt, the tree
            // view lists the mode's tables into uebersicht, and the graph list is refreshed.
            produkt = StripProduktExtension(produkt);
            foreach (ViewModus mode in modi)
            {
                if (mode.Programmname != null && mode.Programmname == produkt)
                {
                    ViewerManager.Manager.Cursor = Cursors.WaitCursor;
                    currentMode = mode;
                    SetExtrasMenu(mnuExtras, btnReport);
                    SetToolsMenu(mnuTools);
                    SetFileSubmenus();
                    // uebersicht is passed by ref, so DisplayTables can replace the dictionary
                    // instance this manager keeps.
                    ucTreeView1.DisplayTables(this, currentMode, ref uebersicht);

                    if (currentMode.Config != null)
                    {
                        currentMode.XmlGanglinien = currentMode.Config.SelectNodes("/Viewdefinition/Ganglinie");
                        // An empty node list is stored as null, which HatGanglinien and
                        // ShowGanglinien read as "no graphs".
                        if (currentMode.XmlGanglinien.Count == 0)
                            currentMode.XmlGanglinien = null;
                    }
                    ViewerManager.Manager.Cursor = Cursors.Default;
                    break;
                }
            }
        }
        #endregion

#region Importdefinition import(Import)

        public void Import(Importdefinition import)
        {
            // Only the first Import AddOn of the current mode is used, with the given import
            // definition.
            XmlNodeList nodes = currentMode.Config.SelectNodes("/Viewdefinition/AddOn[@Art=\"Import\"]");

            if (nodes != null && nodes.Count > 0)
            {
                XmlNode n = nodes[0];

                String assemblyName = n.SelectSingleNode("@Assembly").Value;
                String className = n.SelectSingleNode("@Klasse").Value;

                try
                {
                    IImport importer = ExtraFabrik.GetInterface<IImport>(assemblyName, className);
                    String filename = importer.ImportInNewDB(import);
                    // A non-empty result file is opened as a new database, and the last tree node,
                    // normally the one just added, is selected.
                    if (filename.Length > 0)
                    {
                        List<string> result = new List<string>();
                        result.Add(filename);
                        ViewerManager.Manager.OpenDatabase(result);

                        // Gehe auf letzten Baumnoden.
                        if (ucTreeView1.treeViewControl.Nodes.Count == 0)
                            return;
                        ucTreeView1.treeViewControl.SelectedNode = ucTreeView1.treeViewControl.Nodes[ucTreeView1.treeViewControl.Nodes.Count - 1];
                    }
                }
                catch (Exception ex)
                {
                    Logger.Log.Message(ex);
                    MessageBox.Show(ex.Message);
                }


            }
        } 

#endregion
#region item_ClickImport

        private void item_ClickImport(object sender, EventArgs e)
        {
            ToolStripMenuItem menu = sender as ToolStripMenuItem;

            if (menu != null)
            {
                // Finds the AddOn by its DisplayName, the first such node of any kind. For classes
                // whose name contains ImportMessdaten, the importer also receives the format
                // dialog delegate, the DB of every open database manager, and the current DB when
                // its product name contains MESSDATEN.
                XmlNode n = currentMode.Config.SelectSingleNode(String.Format("/Viewdefinition/AddOn[@DisplayName=\"{0}\"]", menu.Text));

                String assemblyName = n.SelectSingleNode("@Assembly").Value;
                String className = n.SelectSingleNode("@Klasse").Value;

                try
                {
                    IImport importer;
                    if (className.Contains("ImportMessdaten"))
                    {
                        ShowMessdatenFormatDlgHandler showFormatDialogfuerComments = new
                                                          ShowMessdatenFormatDlgHandler(ViewerManager.Manager.ShowMessdatenFormatDlg);
                          
                        DirectDatabase currentMesswerteDB = null;
                        if((ViewerManager.Manager.AktuelleDatenbank.CurrentMode.Programmname != null)
                            && (ViewerManager.Manager.AktuelleDatenbank.CurrentMode.Programmname.Contains("MESSDATEN")))
                            currentMesswerteDB = ViewerManager.Manager.AktuelleDatenbank.DB;

                        List<DirectDatabase> availableDBs = new List<DirectDatabase>();
                        foreach (DatenbankManager dbManager in ViewerManager.Manager.datenbankListe)
                        {
                            availableDBs.Add(dbManager.DB);
                        }

                        importer = ExtraFabrik.GetInterface<IImport>(assemblyName, className, showFormatDialogfuerComments, availableDBs, currentMesswerteDB);  
                    }
                    else
                    {
                        importer = ExtraFabrik.GetInterface<IImport>(assemblyName, className);
                    }
                    importer.Icon = ViewerManager.Manager.Icon;
                    String filename = importer.ImportInNewDB();
                    if (filename != null && filename.Length > 0)
                    {
                        // When the import writes into the file of the current database, that
                        // database is closed before the file is reopened.
                        if (filename.Equals(ViewerManager.Manager.AktuelleDatenbank.DB.DatabaseName))
                            ViewerManager.Manager.FileClose();
                        var filenames = new List<string>();
                        filenames.Add(filename);
                        ViewerManager.Manager.OpenDatabase(filenames);

                        // Gehe auf den zuletzt erstellten Baumnoden.
                        if (ucTreeView1.treeViewControl.Nodes.Count == 0)
                            return;
                        ucTreeView1.treeViewControl.SelectedNode = ucTreeView1.treeViewControl.Nodes[ucTreeView1.treeViewControl.Nodes.Count - 1];

                        string test = menu.Text;
                        if( test.EndsWith("...") )
                            test = test.TrimEnd('.');

                        // After opening, the current database is checked for rows in MELDUNGEN; if
                        // there are any, that table is shown.
                        if (ViewerManager.Manager.AktuelleDatenbank.DB.RowCountTable("MELDUNGEN") > 0)
                            ViewerManager.Manager.AktuelleDatenbank.ShowTable("MELDUNGEN", Resources.Fehlermeldungen, "Tabelle", null);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Log.Message(ex);
                    MessageBox.Show(ex.Message);
                }
            }

        }
        #endregion
        #region item_ClickExport

        private void item_ClickExport(object sender, EventArgs e)
        {
            ToolStripMenuItem menu = sender as ToolStripMenuItem;

            if (menu != null)
            {
                XmlNode n = currentMode.Config.SelectSingleNode(String.Format("/Viewdefinition/AddOn[@DisplayName=\"{0}\"]", menu.Text));

                String assemblyName = n.SelectSingleNode("@Assembly").Value;
                String className = n.SelectSingleNode("@Klasse").Value;

                try
                {
                    // Exports this manager's database; the done message appears only when
                    // SimpleExport returns true.
                    IExport exporter = ExtraFabrik.GetInterface<IExport>(assemblyName, className);
                    bool result = exporter.SimpleExport(datenbank);
                    if (result)
                        MessageBox.Show(Resources.Fertig);
                }
                catch (Exception ex)
                {
                    Logger.Log.Message(ex);
                    MessageBox.Show(ex.Message);
                }
            }

        }
        #endregion
        #region item_Click

        private void item_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menu = sender as ToolStripMenuItem;

            if (menu != null)
            {
                XmlNode n = currentMode.Config.SelectSingleNode(String.Format("/Viewdefinition/AddOn[@DisplayName=\"{0}\"]", menu.Text));

                String assemblyName = n.SelectSingleNode("@Assembly").Value;
                String className = n.SelectSingleNode("@Klasse").Value;

                try
                {
                    // Extra
                    IExtras extra = ExtraFabrik.GetInterface<IExtras>(assemblyName, className);
                    // A null table from the extra shows nothing. Otherwise it is drawn as a graph
                    // titled with the menu text, using the AddOn's XAchse and YAchse child nodes.
                    DataTable table = extra.GetTable(datenbank);

                    if (table != null)
                    {
                        var tables = new List<DataTable>();
                        tables.Add(table);
                        UcShowGraph ucShow = new UcShowGraph(tables, menu.Text, table.TableName, table.TableName, n.SelectSingleNode("XAchse"), n.SelectSingleNode("YAchse"), basename, ViewerManager.Manager.IsGLmitKonstanten, null, -1, null);
                        ucShow.PlaceUserControl();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Log.Message(ex);
                    MessageBox.Show(ex.Message);
                }
            }
        }
        private void itemTools_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menu = sender as ToolStripMenuItem;

            if (menu != null)
            {
                XmlNode n = currentMode.Config.SelectSingleNode(String.Format("/Viewdefinition/AddOn[@DisplayName=\"{0}\"]", menu.Text));

                String assemblyName = n.SelectSingleNode("@Assembly").Value;
                String className = n.SelectSingleNode("@Klasse").Value;

                try
                {
                    // The class is first tried as ISimpleExtras, then as IExport; if neither
                    // interface is returned, a message naming the class and assembly is shown.
                    ISimpleExtras extra = ExtraFabrik.GetInterface<ISimpleExtras>(assemblyName, className);
                    if (extra != null )
                    {
                        extra.DoWork();
                    }
                    else
                    {

                        IExport exp = ExtraFabrik.GetInterface<IExport>(assemblyName, className);
                        if (exp != null)
                        {
                            exp.SimpleExport(datenbank);
                        }
                        else
                        {
                            MessageBox.Show(String.Format(Resources.ExternNotFound, className, assemblyName));
                        }

                    }
                }
                catch (Exception ex)
                {
                    Logger.Log.Message(ex);
                    MessageBox.Show(ex.Message);
                }
            }
        }
        #endregion

        public void SetSettingsChanged()
        {
            this.changedSettings = true;
        }

        #region AktualisiereNetzdarstellung
        public bool AktualisiereNetzdarstellung(Boolean erzwingeNeuzeichnen, Boolean returnToLastZoomScaleState, Boolean keepEELState)
        {
            // A forced redraw makes the network be read again and drops the saved zoom and
            // position. A pending settings change also forces the redraw, keeps the single-inflow
            // state and does not return to the last zoom, whatever the caller passed. Without a
            // network view the result is true.
            if (erzwingeNeuzeichnen)
            {
                this.isNetzGelesen = false;
                this.darstellungEinst.isViewSaved = false;
            }
            if (this.changedSettings)
            {
                this.changedSettings = false;
                erzwingeNeuzeichnen = true;
                keepEELState = true;
                returnToLastZoomScaleState = false;
            }

            if(ViewerManager.Manager.Netzansicht != null)
                return ViewerManager.Manager.Netzansicht.ShowNetzansicht(darstellung, erzwingeNeuzeichnen, darstellungEinst, ref isNetzGelesen, returnToLastZoomScaleState, keepEELState);
            else
                return true; 
        }
        #endregion

        #region Speichern des Netzansichts
        public bool NoSaveView
        {
            get
            {
                return noSaveView;
            }
            set
            {
                noSaveView = value;
            }
        }

        public void SaveView(Northwoods.Go.GoView netzansicht)
        {
            // Records the current scale and position so a later redraw can return to them; nothing
            // is stored while NoSaveView is set.
            if (noSaveView)
                return;
            this.darstellungEinst.docScale = netzansicht.DocScale;
            this.darstellungEinst.docPosition = netzansicht.DocPosition;
            this.darstellungEinst.isViewSaved = true;
        }
        #endregion

        public List<string> getListeAllerKnoten()
        {
            List<string> listeAllerKnoten = new List<string>();

            if (currentMode.Config != null)
            {
                XmlNode xmlNetzansichtsinfo = currentMode.Config.SelectSingleNode("/Viewdefinition/Netzansicht");
                XmlNode xmlKnotenSQL = xmlNetzansichtsinfo.SelectSingleNode("Knoten/SQL");
                // Runs the node SQL from the Netzansicht definition and collects column 2 of each
                // row as a string; without a configuration the list is empty.
                DbDataReader knotenReader = datenbank.ReadSelect(xmlKnotenSQL.InnerText);
                while (knotenReader.Read())
                {
                    listeAllerKnoten.Add(knotenReader.GetString(2));
                }
            }
            return listeAllerKnoten;
        }


        public List<string> getListeAllerKanten()
        {
            List<string> listeAllerKanten = new List<string>();

            if (currentMode.Config != null)
            {
                XmlNode xmlNetzansichtsinfo = currentMode.Config.SelectSingleNode("/Viewdefinition/Netzansicht");
                XmlNode xmlKantenSQL = xmlNetzansichtsinfo.SelectSingleNode("Kanten/SQL");
                // Same as the node list, using the edge SQL and column 2.
                DbDataReader kantenReader = datenbank.ReadSelect(xmlKantenSQL.InnerText);
                while (kantenReader.Read())
                {
                    listeAllerKanten.Add(kantenReader.GetString(2));
                }
            }
            return listeAllerKanten;
        }


        public List<XmlNode> GetListeAllerDiagramme(ViewModus viewModus, bool IsKnoten)
        {
            List<XmlNode> listeAllerGanglinien = new List<XmlNode>();

            XmlNode xmlNetzansichtsinfo = viewModus.Config.SelectSingleNode("/Viewdefinition/Netzansicht");
            string xPath;
            // For each Diagramm under Knoten or Kanten, the Ganglinie with the same InternerName
            // is added in Diagramm order. Diagramm nodes without a matching Ganglinie are dropped,
            // and two Diagramm nodes naming the same graph add it twice. Unlike the two methods
            // below, this one does not filter on HE7intern.
            xPath = IsKnoten ? "Knoten/Diagramm" : "Kanten/Diagramm";
            foreach (XmlNode xmlDiagramm in xmlNetzansichtsinfo.SelectNodes(xPath))
            {
                string internerName = xmlDiagramm.SelectSingleNode("@InternerName").Value;

                XmlNode xmlTmp = viewModus.Config.SelectSingleNode(String.Format("/Viewdefinition/Ganglinie[@InternerName=\"{0}\"]", internerName));
                if (xmlTmp != null)
                {
                    listeAllerGanglinien.Add(xmlTmp);
                }
            }

            return listeAllerGanglinien;
        }

        /// <summary>
        /// Sammelt alle Knoten, welche auf dem Aktuellen Viewmode eine Ganglinie zugeordnet haben und Speichert diese in einer Liste
        /// </summary>

        public List<XmlNode> GetListeAllerKnotenDiagramme()
        {
            List<XmlNode> listeAllerKnotenGanglinien = new List<XmlNode>();

            XmlNode xmlNetzansichtsinfo = currentMode.Config.SelectSingleNode("/Viewdefinition/Netzansicht");
            foreach (XmlNode xmlDiagramm in xmlNetzansichtsinfo.SelectNodes("Knoten/Diagramm"))
            {
                string internerName = xmlDiagramm.SelectSingleNode("@InternerName").Value;
                // A Diagramm marked HE7intern="true" is left out when
                // HelperClassGeneral.HE7intern() returns false; other values or no attribute keep
                // it.
                if (xmlDiagramm.SelectSingleNode("@HE7intern") != null)
                    if (xmlDiagramm.SelectSingleNode("@HE7intern").Value == "true")
                        // Nur noch anzeigen, wenn HE>=7.5, see Hint-137872
                        if (!HelperClassGeneral.HE7intern())
                            continue;

                XmlNode xmlTmp = currentMode.Config.SelectSingleNode(String.Format("/Viewdefinition/Ganglinie[@InternerName=\"{0}\"]", internerName));
                if (xmlTmp != null)
                {
                    listeAllerKnotenGanglinien.Add(xmlTmp);
                }
            }
            return listeAllerKnotenGanglinien;
        }

        /// <summary>
        /// Sammelt alle Kanten, welche auf dem Aktuellen Viewmode eine Ganglinie zugeordnet haben und Speichert diese in einer Liste
        /// </summary>
        public List<XmlNode> GetListeAllerKantenDiagramme()
        {
            List<XmlNode> listeAllerKantenGanglinien = new List<XmlNode>();

            XmlNode xmlNetzansichtsinfo = currentMode.Config.SelectSingleNode("/Viewdefinition/Netzansicht");
            foreach (XmlNode xmlDiagramm in xmlNetzansichtsinfo.SelectNodes("Kanten/Diagramm"))
            {
                string internerName = xmlDiagramm.SelectSingleNode("@InternerName").Value;
                // The same HE7intern rule applies to edge diagrams as to node diagrams.
                if (xmlDiagramm.SelectSingleNode("@HE7intern") != null)
                    if (xmlDiagramm.SelectSingleNode("@HE7intern").Value == "true")
                        // Nur noch anzeigen, wenn HE>=7.5, see Hint-137872
                        if (!HelperClassGeneral.HE7intern())
                            continue;

                XmlNode xmlTmp = currentMode.Config.SelectSingleNode(String.Format("/Viewdefinition/Ganglinie[@InternerName=\"{0}\"]", internerName));
                if (xmlTmp != null)
                {
                    listeAllerKantenGanglinien.Add(xmlTmp);
                }
            }
            return listeAllerKantenGanglinien;
        }

        public Dictionary<int, XmlNode> GetListeAllerKantenInfos()
        {
            Dictionary<int, XmlNode> listeAllerKantenInfos = new Dictionary<int, XmlNode>();

            XmlNode xmlNetzansichtsinfo = currentMode.Config.SelectSingleNode("/Viewdefinition/Netzansicht");
            foreach (XmlNode xmlInfo in xmlNetzansichtsinfo.SelectNodes("Kanten/Info"))
            {
                string ansicht = xmlInfo.SelectSingleNode("@Ansicht").Value;
                // ElementtypNummer must be an integer and unique within Kanten/Info, since
                // Dictionary.Add throws ArgumentException on a second entry with the same number;
                // Info nodes whose Ansicht is not defined are skipped.
                int typ = Int32.Parse(xmlInfo.SelectSingleNode("@ElementtypNummer").Value);

                XmlNode xmlTmp = currentMode.Config.SelectSingleNode(String.Format("/Viewdefinition/Ansicht[@Name=\"{0}\"]", ansicht));
                if (xmlTmp != null)
                {
                    listeAllerKantenInfos.Add(typ, xmlTmp);
                }
            }

            return listeAllerKantenInfos;
        }

        public Dictionary<int, XmlNode> GetListeAllerKnotenInfos()
        {
            Dictionary<int, XmlNode> listeAllerKnotenInfos = new Dictionary<int, XmlNode>();

            XmlNode xmlNetzansichtsinfo = currentMode.Config.SelectSingleNode("/Viewdefinition/Netzansicht");
            foreach (XmlNode xmlInfo in xmlNetzansichtsinfo.SelectNodes("Knoten/Info"))
            {
                string ansicht = xmlInfo.SelectSingleNode("@Ansicht").Value;
                // Same rules for Knoten/Info: integer ElementtypNummer, unique numbers, and
                // undefined views skipped.
                int typ = Int32.Parse(xmlInfo.SelectSingleNode("@ElementtypNummer").Value);

                XmlNode xmlTmp = currentMode.Config.SelectSingleNode(String.Format("/Viewdefinition/Ansicht[@Name=\"{0}\"]", ansicht));
                if (xmlTmp != null)
                {
                    listeAllerKnotenInfos.Add(typ, xmlTmp);
                }
            }

            return listeAllerKnotenInfos;
        }

        public Dictionary<int, XmlNode> GetListeAllerEELInfos()
        {
            Dictionary<int, XmlNode> listeAllerEELInfos = new Dictionary<int, XmlNode>();

            XmlNode xmlNetzansichtsinfo = currentMode.Config.SelectSingleNode("/Viewdefinition/Netzansicht");
            foreach (XmlNode xmlInfo in xmlNetzansichtsinfo.SelectNodes("Einzeleinleiter/Info"))
            {
                // Every entry uses key -1, so a second Einzeleinleiter/Info whose Ansicht exists
                // would make Add throw.
                string ansicht = xmlInfo.SelectSingleNode("@Ansicht").Value;

                XmlNode xmlTmp = currentMode.Config.SelectSingleNode(String.Format("/Viewdefinition/Ansicht[@Name=\"{0}\"]", ansicht));
                if (xmlTmp != null)
                {
                    // es gibt nur einen Einträg des Typs -1
                    listeAllerEELInfos.Add(-1, xmlTmp);
                }
            }

            return listeAllerEELInfos;
        }

        #endregion Methoden

        #region IDisposable Member

        public void Dispose()
        {
            // Disposing is the same as Close; the manager can be opened again afterwards with
            // Open.
            this.Close();
        }
        #endregion
    }  // Ende class DatenbankManager

} // namespace
