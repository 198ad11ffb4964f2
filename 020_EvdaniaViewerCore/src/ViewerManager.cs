/*
 * Coordinates the viewer's open result databases and the windows attached to them, as one
 * process-wide instance that GUI code reaches through Manager or GetInstance. OpenDatabase and
 * CloseDatabase maintain datenbankListe. SetActiveDatabase and SetzeAktuelleDatenbank switch the
 * current DatenbankManager and pass the change to the main form, or to a delegate when no main
 * form is set. Most GUI-facing members forward to mainForm; without it they fall back to local
 * fields, do nothing or throw. SetTreeViewControl must run before databases are opened or
 * activated, because both paths use the tree view.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Evdania.Extran.Database;
using Evdania.HEManagerInterface;
using System.Xml;
using Evdania.Viewer.ManagerInterface;
using Evdania.IO;
using Evdania.HE_Viewer.Controls;
using System.Drawing;
using Evdania.Gui.Controls;

namespace Evdania.Viewer.Core
{
    /// <summary>
    /// Implements IViewer2Fog. The constructor registers each new instance as the static singleton,
    /// so constructing a second instance directly replaces the one that Manager returns.
    /// </summary>
    public class ViewerManager : IViewer2Fog
    {
        /// <summary>
        /// Log file path handed to the constructor; it is registered with Logger only when it is
        /// non-null.
        /// </summary>
        private string logFile = null;
        
        /// <summary>
        /// Determines whether this event is happening in the HE-Viewer or outside
        /// </summary>
        public bool IsHeViewerStarted
        { 
            get
            {
                // Computed on first access and cached in isHEViewerStarted, so the entry assembly
                // is inspected once per instance and later calls return the stored value.
                if (isHEViewerStarted == null)
                {
                    // GetEntryAssembly can return null, for example when the process was started
                    // from unmanaged code; that case counts as false.
                    var entryAssembly = System.Reflection.Assembly.GetEntryAssembly();
                    // Compares the start of the entry assembly's full name with a fixed prefix;
                    // StartsWith without a comparison argument is culture-sensitive and
                    // case-sensitive.
                    if (entryAssembly != null && entryAssembly.FullName.StartsWith("HE-Viewer"))
                    {
                        isHEViewerStarted = true;
                    }
                    else
                    {
                        isHEViewerStarted = false;
                    }
                }
                return (bool)isHEViewerStarted;
            }
        }

        /// <summary>
        /// Null means not yet determined; the IsHeViewerStarted getter replaces it with true or
        /// false.
        /// </summary>
        private bool? isHEViewerStarted = null;

        public ViewerManager(string ConfigPath, string logfile)
        {
            // Application.CommonAppDataPath is a per-machine folder derived from the application's
            // assembly information, and reading it creates the folder if it is missing.
            CommonAppDataPath = Application.CommonAppDataPath;
            logFile = logfile;
            manager = this;
            if (logfile != null)
            {
                // Without a log file name, nothing is registered with Logger here.
                Logger.AddFile(logFile);
            }
            // PathConfigfiles is static, so each construction overwrites it for every
            // DatenbankManager. LoadSettings later reads the shipped settings file from this
            // folder.
            DatenbankManager.PathConfigfiles = ConfigPath;
        }

        #region +++ Einstellungen

        /// <summary>
        /// Shared settings filled by LoadSettings; they stay null until that method has run.
        /// </summary>
        public static Einstellungen Settings;
        /// <summary>
        /// Wraps the static Einstellungen.SaveDirectory. A value set through any instance changes
        /// the folder for all of them and for the next LoadSettings call.
        /// </summary>
        public string SaveDirectoryEinstellungen
        {
            get
            {
                return Einstellungen.SaveDirectory;
            }
            set
            {
                Einstellungen.SaveDirectory = value;
            }
        }

        /// <summary>
        /// Pfad für Ablage der Einstellungsdateien Einstellungen.config.xml
        /// </summary>
        public string CommonAppDataPath
        {
            get;
            set;
        }

        /// <summary>
        /// Lädt die Einstellungen aus der Einstellungsdatei Einstellungen.config.xml
        /// (Daten zu Bildschirmpositionen von Dialogen, Bildschirmauflösung)
        /// </summary>
        public void LoadSettings()
        {
            // Works in four steps: ensure the folder exists, move an old settings file, load the
            // file, and on a program upgrade overlay the window layout from the shipped defaults.
            // Load errors are only logged.
            Exception e = null;
            // The leading backslash lets the name be appended directly to a directory path that
            // has no trailing separator.
            string fileName = "\\Einstellungen.config.xml";

            //ggf. neuen Einstellungsordner erstellen
            if (!System.IO.Directory.Exists(Einstellungen.SaveDirectory))
            {
                System.IO.Directory.CreateDirectory(Einstellungen.SaveDirectory);
            }

            // The move happens only when the new location has no file and the old one has one, so
            // an existing new file is never overwritten.
            if (System.IO.File.Exists(Einstellungen.SaveDirectory + fileName) == false
                && System.IO.File.Exists(Einstellungen.SaveDirectoryOld + fileName) == true)
            {
                System.IO.File.Move(Einstellungen.SaveDirectoryOld + fileName, Einstellungen.SaveDirectory + fileName);
            }

            // A failure is returned in e instead of being thrown, so the method continues with
            // whatever Settings now holds.
            Einstellungen.LoadFromFile(Einstellungen.SaveDirectory + fileName, out Settings, out e);
            if (e != null)
            {
                Logger.Log.Message(e);
            }

            // Bildschirmpositionen von UserControls mus nach Upgrade markiert werden,
            // wenn diese in Projektatei eingefügt werden sollen
            string lastUsedVersion = Core.Properties.Settings.Default.LastUsedVersion;
            // Same format as the stored LastUsedVersion, because both come from GetVersion.
            string currentVersion = GetVersion();

            // Compares the stored last-used version with the running one. Only when the program
            // was upgraded do the shipped window positions replace the user's.
            bool lastUsedVersionIsOlder = HelperClassGeneral.GetIsLastUsedProgramVersionOlder(lastUsedVersion, currentVersion);

            if (lastUsedVersionIsOlder)
            {
                Einstellungen ProgrammEinstellungen = null;
                Exception exception = null;
                // Reads the default file from the configuration folder set in the constructor. If
                // this fails, ProgrammEinstellungen stays null, the user's layout is kept, and the
                // exception is neither logged nor thrown.
                Einstellungen.LoadFromFile(DatenbankManager.PathConfigfiles + fileName, out ProgrammEinstellungen, out exception);

                if (ProgrammEinstellungen != null)
                {
                    // Only the three window layout sections are copied; all other loaded user
                    // settings keep their values. Settings must be non-null at this point.
                    Settings.Fenster = ProgrammEinstellungen.Fenster;
                    Settings.FrmViewerMain = ProgrammEinstellungen.FrmViewerMain;
                    Settings.Tabellenfenster = ProgrammEinstellungen.Tabellenfenster;
                }
            }
            // Updated in memory only. It is written to disk when Properties.Settings.Default.Save
            // runs, as in CloseAllDatabases; if that save never runs, the next start sees the old
            // version and repeats the overlay.
            Core.Properties.Settings.Default.LastUsedVersion = GetVersion();
        }

        /// <summary>
        /// Returns the executing assembly's simple name, a comma and a space, then its four-part
        /// version.
        /// </summary>
        public string GetVersion()
        { 
            return System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + ", " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version; 
        }

        #endregion

        #region +++ Singleton

        /// <summary>
        /// The single shared instance. The constructor sets it, and Manager and GetInstance read
        /// it.
        /// </summary>
        private static ViewerManager manager;

        /// <summary>
        /// Gibt die Singleton-Instanz zurück, oder null wenn das 
        /// Objekt noch nicht instanziert wurde
        /// </summary>
        public static ViewerManager Manager
        {
            get
            {
                // Returns null until an instance has been constructed, so callers must check the
                // result.
                if (manager != null)
                {
                    return manager;
                }
                else
                {
                    new Exception("Use method GetInstance first.");
                }
                return null;
            }
        }

        public static ViewerManager GetInstance(string ConfigPath, string logfile)
        {
            // The instance is created on the first call only. Later calls return it and ignore
            // their arguments, including a different config path or log file.
            if (manager == null)
            {
                manager = new ViewerManager(ConfigPath, logfile);
            }
            return manager;
        }

        #endregion +++ Singleton

        #region +++ GUI Plan

        /// <summary>
        /// Fenstermanager für normalen Viewer
        /// </summary>
        private IFrmViewerMain mainForm;

        /// <summary>
        /// Main window interface. While it is null, GUI members fall back to local fields, do
        /// nothing or throw NotImplementedException, depending on the member.
        /// </summary>
        public IFrmViewerMain MainForm
        {
            get
            {
                return mainForm;
            }
            set
            {
                mainForm = value;
            }
        }
        
        /// <summary>
        /// TreeViewUserControl zur Darstellung der geöffneten Datenbanken
        /// </summary>
        internal UcTreeView ucTreeView;

        /// <summary>
        /// Name der geöffneten Datenbanken
        /// </summary>
        public List<string> DatabaseList
        {
            get
            {
                // Builds a new list of file names in the order the databases were opened; changing
                // it does not affect the open databases.
                List<string> dbList = new List<string>();
                foreach (DatenbankManager dbm in datenbankListe)
                {
                    dbList.Add(dbm.Dateiname);
                }
                return dbList;
            }
        }

        public List<ResultDatabase> ResultDatabases
        {
            get
            {
                // The list and its ResultDatabase objects are new on every call, but DataBase
                // refers to each manager's own DB object.
                List<ResultDatabase> rd = new List<ResultDatabase>();
                foreach (DatenbankManager dbm in datenbankListe)
                {
                    ResultDatabase r = new ResultDatabase();
                    r.DataBase = dbm.DB;
                    // Product names are copied one by one into the new object's list.
                    dbm.ListProduktnamen.ForEach (pn => { r.Produktnamen.Add(pn); } );
                    
                    // Each view mode of the database becomes one ResultConfig with its
                    // configuration, program name and invisible classes.
                    foreach (ViewModus viewModus in dbm.ViewModi)
                    {
                        ResultConfig rc = new ResultConfig(viewModus.Config, viewModus.Programmname, viewModus.InvisibleKlassen);
                        r.ResultConfigs.Add(rc);
                    }
                    r.Dateiname = dbm.Dateiname;
                    r.ActiveResultType = dbm.ActiveResultType;
                    rd.Add(r);
                }
                return rd;
            }
        }

        /// <summary>
        /// Setzt das TreeView Control, übergabeparameter.isInterneDarstellung 
        /// legt fest, ob die Knoten mit interne oder externen Namen dargestellt werden
        /// </summary>
        /// <param name="ucTreeView">TreeViewControl</param>
        /// <param name="isInterneDarstellung">Bool: true = intern, false = extern</param>
        /// <param name="prefixActiveDbNode"></param>
        /// <param name="isContextMenuItemInfo"></param>
        /// <param name="isContextMenuItemCloseDb"></param>
        /// <param name="isChangeActDbAllowed"></param>
        public void SetTreeViewControl(IUcTreeView ucTreeView, 
                                        bool isInterneDarstellung, 
                                        string prefixActiveDbNode, 
                                        bool isContextMenuItemInfo, 
                                        bool isContextMenuItemCloseDb,
                                        bool isChangeActDbAllowed)
        {
            // The interface is cast with as, so the argument must be a UcTreeView instance.
            // Anything else leaves the field null, and the next line throws
            // NullReferenceException.
            this.ucTreeView = ucTreeView as UcTreeView;
            this.ucTreeView.IsInterneDarstellung = isInterneDarstellung;
            this.ucTreeView.PrefixActiveDbNode = prefixActiveDbNode;
            this.ucTreeView.IsContextMenuItemInfo = isContextMenuItemInfo;
            this.ucTreeView.IsContextMenuItemCloseDb = isContextMenuItemCloseDb;
            this.ucTreeView.IsChangeActiveDbAllowed = isChangeActDbAllowed;

            // This must run before OpenDatabase or SetActiveDatabase, because both call into
            // ucTreeView.
            this.ucTreeView.ViewerManager = this;
        }

        #endregion GUI Plan

        #region +++ Datenbankliste und Verwaltung

        // Liste der Datenbanken im Viewer, ggf. in zukünftig evtl. private
        internal List<DatenbankManager> datenbankListe = new List<DatenbankManager>();

        /// <summary>
        /// The current database. It is changed through SetzeAktuelleDatenbank or cleared in
        /// CloseDatabase. It can hold a manager that is not in datenbankListe, when
        /// SetzeAktuelleDatenbank(null) substitutes one.
        /// </summary>
        private DatenbankManager aktuelleDatenbank;
        public DatenbankManager AktuelleDatenbank
        {
            get
            {
                return aktuelleDatenbank; 
            }
        }

        public string ActiveDatabase
        {
            get
            {
                // Returns an empty string rather than null when nothing is current.
                // SetActiveResultType relies on this through IsNullOrEmpty.
                if (aktuelleDatenbank != null)
                { 
                    return aktuelleDatenbank.Dateiname;
                }
                return "";
            }
        }

        /// <summary>
        /// Setzen Datenbank aktive
        /// </summary>
        /// <param name="database">Dateiname für Datenbank</param>
        /// <returns>true wenn aktive Datenbank in Liste ist, sonst false</returns>
        public bool SetActiveDatabase(string database)
        {
            // Starts as true and turns false only when the name is not found in datenbankListe.
            bool bRueck = true;
            // Selecting the database that is already current returns at once. The tree view is not
            // touched and SetzeAktuelleDatenbank is not called.
            if (database != null && aktuelleDatenbank != null && database.Equals(aktuelleDatenbank.Dateiname))
            {
                return true;
            }
            bool bDatenbankGefunden = false;
            foreach (DatenbankManager dbMng in datenbankListe)
            {
                // string.Equals is ordinal and case-sensitive, so a path that differs only in case
                // is not found, and a null name never matches.
                if (dbMng.Dateiname.Equals(database))
                {
                    bDatenbankGefunden = true;
                    SetzeAktuelleDatenbank(dbMng);
                    break;
                }
            }
            if (bDatenbankGefunden)
            {
                // Markieren Knoten
                ucTreeView.MarkActiveDatabase();
            }
            else
            {
                bRueck = false;
            }
            return bRueck;
        }

        public List<string> GetResultTypeList()
        {
            // Falls back to a new empty list when no database is current, so callers never get
            // null.
            List<string> produktList = new List<string>();
            if (aktuelleDatenbank != null)
            {
                produktList = aktuelleDatenbank.ResultTypeList;
            }
            return produktList;
        }

        public string GetResultFunction()
        {
            // Returns null rather than an empty string when no database is current, unlike
            // ActiveDatabase and ActiveResultType.
            if (aktuelleDatenbank != null)
            {
                return aktuelleDatenbank.ResultFunction;
            }
            return null;
        }

        public Dictionary<string, List<string>> ResultTypeLists
        {
            get
            {
                // Returns null, not an empty dictionary, when no database is open.
                if (datenbankListe.Count == 0)
                {
                    return null;
                }
                Dictionary<string, List<string>> db2Produktname = new Dictionary<string, List<string>>();
                foreach (DatenbankManager dbMng in datenbankListe)
                {
                    // Dictionary.Add throws ArgumentException if two open databases share a file
                    // name. OpenDatabase reuses an existing entry for a name already in the list.
                    db2Produktname.Add(dbMng.Dateiname, dbMng.ResultTypeList);
                }
                return db2Produktname;
            }
        }

        /// <summary>
        /// Rückgabe Name Produkt
        /// </summary>
        public string ActiveResultType
        {
            get 
            {
                // Returns an empty string when no database is current.
                if (aktuelleDatenbank != null)
                { 
                    return aktuelleDatenbank.ActiveResultType;
                }
                return "";
            }
        }

        public bool SetActiveResultType(string Produktname)
        {
            bool bRueck = true;
            // The result only reports whether the current database has a non-empty file name. A
            // current database with an empty name still gets SetProdukt called, yet the method
            // returns false.
            if (string.IsNullOrEmpty(ActiveDatabase))
            {
                bRueck = false;
            }

            // With no current database, the product name is dropped and false is returned.
            if (aktuelleDatenbank != null)
            {
                aktuelleDatenbank.SetProdukt(Produktname);
            }
            return bRueck;
        }

        private DatenbankManager GetDatenbankManager(string dbName)
        {
            // schaue welcher Datenbank in Datenbankliste schon vorhanden
            foreach (DatenbankManager dbMng in datenbankListe)
            {
                // Linear search by file name. == on strings is the same ordinal comparison as
                // Equals, and null is returned when the name is not open.
                if (dbMng.Dateiname == dbName)
                {
                    return dbMng; 
                }
            }
            return null;
        }

        /// <summary>
        /// Schliesst die im Parameter listDatabases übergebenen Datenbanken
        /// </summary>
        /// <param name="listDatabases">Liste von Dateinamen, die geschlossen werden sollen</param>
        public void CloseDatabase(List<string> listDatabases)
        {
            System.Text.StringBuilder log = new System.Text.StringBuilder();
            log.Append("CloseDatabase(List<string> listDatabases)\n");

            List<DatenbankManager> dbMngList = new List<DatenbankManager>();
            // The first pass only resolves names to open managers. Removing from datenbankListe
            // therefore happens later, outside any enumeration of that list.
            foreach (string db in listDatabases)
            {
                // A missing file is only noted. The name is still looked up, so a database whose
                // file has been deleted can still be closed.
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(db);
                if (fileInfo == null || !System.IO.File.Exists(fileInfo.FullName))
                {
                    log.Append("ERROR invalid path: " + db + "\n");
                }
                bool gefunden = false;
                foreach (DatenbankManager dbMng in datenbankListe)
                {
                    if (dbMng.Dateiname.Equals(db))
                    {
                        gefunden = true;
                        dbMngList.Add(dbMng);
                        break;
                    }
                }
                // Names that are not open are skipped; they cause no exception.
                if (gefunden == false)
                {
                    log.Append("ERROR Db is not open: " + db + "\n");
                }
            }

            if (dbMngList.Count > 0)
            {
                foreach (DatenbankManager dbMng in dbMngList)
                {
                    // Clearing the field before the final SetzeAktuelleDatenbank(null) stops that
                    // call from saving the map view into a database that is being closed.
                    if (aktuelleDatenbank != null && dbMng.Dateiname.Equals(aktuelleDatenbank.Dateiname))
                    {
                        // gleicher Dateiname, lösche aktuellen Gleaner
                        aktuelleDatenbank = null;
                    }
                    // Each found manager is removed from the list and then closed.
                    datenbankListe.Remove(dbMng);
                    dbMng.Close();
                    log.Append(dbMng.Dateiname + "\n");
                }
            }
            //Datenbank zurücksetzen, ggf muss Basis bzw. Graphik bereinigt werden
            SetzeAktuelleDatenbank(null);
            // Forces a garbage collection, so memory of the closed managers is reclaimed now
            // rather than at the next automatic collection.
            GC.Collect();
        }

        /// <summary>
        /// Schließt alle offenen Datenbanken
        /// </summary>
        public void CloseAllDatabases()
        {
            // Copies the names first, because CloseDatabase removes entries from datenbankListe.
            List<string> liste = new List<string>();
            foreach (DatenbankManager dbMng in datenbankListe)
            {
                liste.Add(dbMng.Dateiname);
            }
            CloseDatabase(liste);
            // Persists application settings, including the LastUsedVersion set in LoadSettings.
            Core.Properties.Settings.Default.Save();
        }

        public bool OpenDatabase(List<string> listDatabases)
        {
            bool rueck = true;
            // Returns true for any non-null list, whatever happens to the individual files. After
            // the loop, the last name that opened successfully is current.
            if (listDatabases == null)
            {
                return false;
            }
            foreach (string s in listDatabases)
            {
                OpenDatabase(s);
            }
            return rueck;
        }

        /// <summary>
        /// öffnet das übergebene Datenbasisfile
        /// </summary>
        /// <param name="db">Dateiname für zu ladende Datenbasis</param>
        /// <returns>DatenbankManager-Objekt der geladenen Datenbasis</returns>
        public DatenbankManager OpenDatabase(string db)
        {
            //schaue vorhandene Datenbanken nach geladener Datenbank ab
            DatenbankManager backValue = GetDatenbankManager(db);
            // An already open file is only made active. The db != null check keeps a null name
            // from being treated as open.
            if ((backValue != null) && (db != null))
            {
                //keine neue Datenbank laden, aktiv setzen
                SetActiveDatabase(db);
                return backValue;
            }

            // The manager is created and opened before any check. A manager that fails to open is
            // still returned, so callers must test IsOpen.
            DatenbankManager dbMng = new DatenbankManager(ucTreeView);
            dbMng.Open(db);
            // Only a named, successfully opened database joins datenbankListe. A manager opened
            // with a null name stays outside the list.
            if ((db != null) && (dbMng.IsOpen))
            {
                datenbankListe.Add(dbMng);
            }

            if (dbMng.IsOpen)
            {
                SetActiveDatabase(db);
                // Selects the tree node whose Tag is a manager with the current file name. The
                // search runs only when Basename is non-empty, and nodes with a null Tag are
                // skipped.
                if (aktuelleDatenbank != null && aktuelleDatenbank.Basename.Length > 0)
                {
                    foreach (TreeNode t in ucTreeView.treeViewControl.Nodes)
                    {
                        DatenbankManager tDb = (DatenbankManager)t.Tag; 
                        if (tDb != null && tDb.Dateiname.Equals(aktuelleDatenbank.Dateiname))
                        {
                            // markiere den DatenbankNode
                            ucTreeView.treeViewControl.SelectedNode = t;
                            break;
                        }
                    }
                }
                if (mainForm != null)
                {
                    // Each opened database starts with node and edge labels hidden and the
                    // checkboxes matching the view state, so label settings from the previously
                    // shown database do not carry over.
                    Netzansicht.KnotenLabelsVisible = false;
                    Netzansicht.KantenLabelsVisible = false;
                    mainForm.CboxEEL.Checked = false;
                    mainForm.CboxShowKnotennamen.Checked = Netzansicht.KnotenLabelsVisible;
                    mainForm.CboxShowKantennamen.Checked = Netzansicht.KantenLabelsVisible;
                    mainForm.Cbox0KoordIgnore.Checked = Netzansicht.Koordinaten0Ignoriert;
                    
                    // The background image checkbox is enabled only when the current database has
                    // background images, and its check state follows that database.
                    mainForm.CboxHintergrundbild.Enabled = aktuelleDatenbank.HatHintergrundbilder;
                    mainForm.CboxHintergrundbild.Checked = aktuelleDatenbank.HintergrundbildVisible;
                    
                    // Network coloring is reset to its standard scheme after the view flags are
                    // set.
                    NetzEinfaerben.StandardEinfaerbung();
                }
            }
            else if (dbMng != null && db == null)
            {
                // When opening with a null name fails, the unopened manager becomes current
                // anyway. SetzeAktuelleDatenbank(null) relies on this to obtain a substitute, and
                // the recursion ends because the argument here is not null.
                SetzeAktuelleDatenbank(dbMng);
            }
            return dbMng;
        }

        public void SetProduktSelected(string produktname)
        {
            // Requires a main form; without one, the call throws NotImplementedException instead
            // of being ignored.
            if (mainForm != null)
            {
                mainForm.SetProduktSelected(produktname);
            }
            else
            {
                throw new NotImplementedException("mainForm.SetProduktSelected(produktname);");
            }
        }
        
        #endregion === Datenbankliste und Verwaltung

        #region +++ Actions

        /// <summary>
        /// Schließt die gerade aktive Datenbank
        /// </summary>
        public void FileClose()
        {
            // Requires a current database; with none, bd.Close throws NullReferenceException. The
            // manager is closed only after the reset, so SetzeAktuelleDatenbank can still save the
            // map view into it while it is open.
            datenbankListe.Remove(this.AktuelleDatenbank);
            DatenbankManager bd = AktuelleDatenbank;
            SetzeAktuelleDatenbank(null);
            bd.Close();
            // Forces a collection, as CloseDatabase does, so resources of the closed manager are
            // reclaimed right away.
            GC.Collect();
        }

        /// <summary>
        /// Liste der geöffneten Datenbanken
        /// </summary>
        public List<DatenbankManager> DatenbankListe
        {
            get
            {
                return datenbankListe;
            }
        }
        #endregion +++ Actions

        /// <summary>
        /// Variable für Methodenübergabe zu Aufruf aktueller Datenbasis in HE-Optimizer (HeFgzEditor.frm_Main)
        /// </summary>
        private SetGuiForActiveDatabase setGuiForActiveDatabase;
        /// <summary>
        /// Write-only. SetzeAktuelleDatenbank calls the delegate only when no main form is set,
        /// passing the file name, or an empty string for null.
        /// </summary>
        public SetGuiForActiveDatabase DelegateSetGuiForActiveDatabase
        {
            set
            {
                setGuiForActiveDatabase = value;
            }
        }

        /// <summary>
        /// Liste aller Fenster, die langlebig sind
        /// </summary>
        private HashSet<IUcManager> alleFenster = new HashSet<IUcManager>();

        /// <summary>
        /// Ändern der aktuellen Datenbank
        /// </summary>
        /// <param name="db"></param>
        internal void SetzeAktuelleDatenbank(DatenbankManager db)
        {
            // Aktuelle Sicht auf der Karte in altem Node speichern
            if (mainForm != null)
            {
                // The outgoing database receives the current map view before the switch, but only
                // when a main form and its view exist.
                if (AktuelleDatenbank != null && Netzansicht != null)
                {
                    AktuelleDatenbank.SaveView(Netzansicht);
                }
                // Switching to the database that is already current only refreshes the error
                // status label. Without a main form this shortcut does not apply, and the full
                // switch, including the delegate call, runs again.
                if (AktuelleDatenbank == db && db != null)
                {
                    mainForm.UpdateLabelFehlerStatus();
                    return;
                }
            }

            aktuelleDatenbank = db;
            // For null, the remembered curve in UcShowGraph is cleared. OpenDatabase(null) may
            // then re-enter this method with a substitute manager, so aktuelleDatenbank can be
            // non-null after this branch.
            if (aktuelleDatenbank == null)
            {
                UcShowGraph.setGemerkteGanglinieNull();
                OpenDatabase((string)null);
            }

            if (mainForm != null)
            {
                // Passes the original argument. For null, the main form therefore receives null
                // after the nested call has already reported the substitute.
                mainForm.SetzeAktuelleDatenbank(db);
            }
            else if (setGuiForActiveDatabase != null)
            {
                if (db != null)
                {
                    setGuiForActiveDatabase(db.Dateiname);
                }
                else
                {
                    setGuiForActiveDatabase("");
                }
            }
        }

        /// <summary>
        /// Siehe Property <see cref="Netzansicht"/>
        /// </summary>
        /// <returns></returns>
        internal NetzansichtView Netzansicht
        {
            get
            {
                // Returns null without a main form. SetzeAktuelleDatenbank and ShowTable check for
                // null before using the view.
                if (mainForm != null)
                {
                    return mainForm.Netzansicht;
                }
                return null;
            }
        }
        
        /// <summary>
        /// Methode bzw Delegate zum Aufruf des Dialog für die Auswahl des 
        /// Messdatenformates, die Methode liegt in der HE-Viewer.Controls Assembly
        /// </summary>
        internal Evdania.Gui.Controls.ShowMessdatenFormatDlgHandler ShowMessdatenFormatDlg
        {
            get
            {
                // Unlike Netzansicht, this throws NotImplementedException without a main form
                // instead of returning null.
                if (mainForm != null)
                {
                    return mainForm.ShowMessdatenFormatDlg;
                }
                throw new NotImplementedException("mainForm.ShowMessdatenFormatDlg");
            }
        }

        #region +++ Window management

        /// <summary>
        /// Öffnet neues Fenster, welches direkt in den Änderungsmanager des Viewers angemeldet wird.
        /// </summary>
        /// <param name="f"></param>
        public void AddWindow(IUcManager f)
        {
            // Registers the window with its database's list when that database is open, without
            // duplicates, and always with the global set. A window for a database that is not open
            // is tracked only globally.
            DatenbankManager dbMng = GetDatenbankManager(f.database);
            if (dbMng != null && !dbMng.fensterListe.Contains(f))
            {
                dbMng.fensterListe.Add(f);
            }
            alleFenster.Add(f);
        }

        /// <summary>
        /// Meldet Fenster ab
        /// </summary>
        /// <param name="f"></param>
        public void RemoveWindow(IUcManager f)
        {
            // Reverses AddWindow. Removing a window that was never added has no effect on either
            // collection.
            DatenbankManager dbMng = GetDatenbankManager(f.database);
            if (dbMng != null)
            {
                dbMng.fensterListe.Remove(f);
            }
            alleFenster.Remove(f);
        }

        public HashSet<IUcManager> GetFensterliste()
        {
            // Returns the live set, not a copy, so callers see later registrations and can change
            // the set directly.
            return alleFenster;
        }

        public void CloseAllWindows()
        {
            // Iterates over copies, so the loops stay valid even if a Close call takes the window
            // out of these collections. Null entries are skipped.
            List<IUcManager> listManager = new List<IUcManager>(alleFenster);
            listManager.ForEach(f =>
            {
                if (f != null)
                {
                    f.Close();
                }
            });
            // alle entsprechend Datenbanklisten
            foreach (DatenbankManager dbMng in datenbankListe)
            {
                // Windows that are only in a database list, such as those added by ShowTable, are
                // closed here.
                List<IUcManager> fensterList = new List<IUcManager>(dbMng.fensterListe);
                fensterList.ForEach(f =>
                {
                    if (f != null)
                    {
                        f.Close();
                    }
                });
                // The lists are cleared explicitly afterwards, so windows that stay registered
                // after Close are dropped too.
                dbMng.fensterListe.Clear();
            }
            alleFenster.Clear();
        }

        #endregion +++ Window management

        #region +++ IViewer Members

        /// <summary>
        /// Holds the cursor only while no main form exists. With a main form, both getter and
        /// setter use the form's cursor.
        /// </summary>
        private Cursor cursor = Cursors.Default;
        public Cursor Cursor
        {
            get
            {
                if (mainForm != null)
                {
                    return mainForm.Cursor;
                }
                return cursor;
            }
            set
            {
                if (mainForm != null)
                {
                    mainForm.Cursor = value;
                }
                else
                {
                    cursor = value;
                }
            }
        }

        private System.Drawing.Icon icon;
        public System.Drawing.Icon Icon
        {
            get
            {
                if (mainForm != null)
                {
                    return mainForm.Icon;
                }
                // The setter always writes the field, but the getter returns the main form's icon
                // while one exists. A set value is therefore visible only without a main form.
                return icon;
            }
            set
            {
                icon = value;
            }
        }

        /// <summary>
        /// Setzt im Menü File die zuletzt verwendeten Graphiken
        /// </summary>
        public void SetLastFiles()
        {
            if (mainForm != null)
            {
                // The most-recently-used list comes from the application settings; without a main
                // form nothing happens.
                mainForm.SetLastFiles(Core.Properties.Settings.Default.MRU);
            }
        }

        internal void ActivateMainForm()
        {
            // Prefers the main form and falls back to the form assigned through Form; with
            // neither, nothing is activated.
            if (mainForm != null)
            {
                mainForm.Activate();
            }
            else if (form != null)
            {
                form.Activate();
            }
        }
        
        /// <summary>
        /// Fallback form used without a main form. With a main form, the Form getter returns
        /// mainForm.GetForm() instead.
        /// </summary>
        private Form form;
        public Form Form
        {
            get
            {
                if (mainForm != null)
                {
                    return mainForm.GetForm();
                }
                else
                {
                    return form;
                }
            }
            set
            {
                form = value;
            }
        }
        
        /// <summary>
        /// Docktab als Vorlage für Dialoge
        /// </summary>
        internal C1.Win.C1Command.C1DockingTab DockTabVorlage
        {
            get
            {
                // The docking members DockTabVorlage and DockBottom need a main form and throw
                // NotImplementedException without one.
                if (mainForm != null)
                {
                    return mainForm.DockTabVorlage;
                }
                throw new NotImplementedException("mainForm.DockTabVorlage");
            }
        }
        
        /// <summary>
        /// Gibt zuletzt erstellten SetztDockbasis-Dockkontainner zurück
        /// </summary>
        internal C1.Win.C1Command.C1CommandDock DockBottom
        {
            get
            {
                if (mainForm != null)
                {
                    return mainForm.DockBottom;
                }
                throw new NotImplementedException("mainForm.DockBottom");
            }
        }
        
        internal bool IsGLmitKonstanten
        {
            get
            {
                if (mainForm != null)
                {
                    return mainForm.IsGLmitKonstanten;
                }
                // Defaults to true when no main form supplies the setting.
                return true;
            }
        }
        
        /// <summary>
        /// setzt Toggle 0-Koord Ignore auf Checked/Unchecked
        /// </summary>
        /// <param name="isChecked"></param>
        internal void Toggle0KoordsIgnoreChecked(bool isChecked)
        {
            if (mainForm != null)
            {
                // Without a main form, the toggle cannot be set and NotImplementedException is
                // thrown.
                mainForm.Toggle0KoordsIgnoreChecked(isChecked);
            }
            else
            {
                throw new NotImplementedException(" mainForm.Toggle0KoordsIgnoreChecked(isChecked)");
            }
        }
        
        /// <summary>
        /// Prüft ob Zoomtool aktiv
        /// </summary>
        internal bool IsZoomToolOn
        {
            get
            {
                // Throws rather than reporting false when there is no main form.
                if (mainForm != null)
                {
                    return mainForm.IsZoomToolOn;
                }
                throw new NotImplementedException("mainForm.IsZoomToolOn");
            }
        }

        /// <summary>
        /// Setzt den Text im Label mit Anzahl der Elemente in den Tabellen
        /// </summary>
        /// <param name="text">Text</param>
        public void SetLabelAnzahlText(string text)
        {
            if (mainForm != null)
            {
                // Ignored without a main form, as SetInfoText also is.
                mainForm.SetLabelAnzahlText(text);
            }
        }

        /// <summary>
        /// Setzt den Text im Label für Infos
        /// (evtl. gehört beide SetText-Label-Methoden nicht in diese Schnitstelle)
        /// </summary>
        /// <param name="text">Text</param>
        public void SetInfoText(string text)
        {
            if (mainForm != null)
            {
                mainForm.SetInfoText(text);
            }
        }
        
        /// <summary>
        /// Zeigt Infodialog für Datenbasisversion an
        /// </summary>
        public void ShowIDBFInfoDialog()
        {
        }

        /// <summary>
        /// Reportassistent starten
        /// </summary>
        public bool ShowReportAssistant()
        {
            // Returns false when no database is current, or when creating or showing the dialog
            // throws. The exception message is shown to the user and then logged.
            bool bRueck = true;
            if (AktuelleDatenbank == null)
            {
                return false;
            }
            // Creates default report settings for the current database on first use, so they exist
            // before the dialog opens.
            if (AktuelleDatenbank.Reporteinstellungen == null)
            {
                AktuelleDatenbank.Reporteinstellungen = new ReportEinstellung();
            }
            try
            {
                FrmReportManager frm = new FrmReportManager();
                frm.ShowDialog();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                Logger.Log.Message(e);
                bRueck = false;
            }
            return bRueck;
        }

        #endregion +++ IViewer Members

        #region +++ IViewer2Fog Members

        public UserControl ShowTable(string tableName, string Db, string titel, bool table, IUcManager ucManager)
        {
            // Returns null when Db is not open.
            DatenbankManager dbMng = GetDatenbankManager(Db);
            // A non-null manager that is not an IUcManagerCore gets its control in its own window.
            // The static default use type is switched to OwnWindow only around ShowTable and then
            // restored, so later controls keep the previous default.
            bool isControlSingleManager = ucManager != null && !(ucManager is IUcManagerCore);

            UcShowTable uc = null;
            if (dbMng != null)
            {
                SelectionTabelleNetz selection = null;
                if (Netzansicht != null)
                {
                    // Without a main form the selection stays null, and the table has no link to
                    // the network view.
                    selection = new SelectionTabelleNetz(Netzansicht);
                }
                // Tabelle mit UseType.OwnWindow anzeigen ggf.
                eUcUse useTypeSave = UcBasis.ucUseStandard;
                if (isControlSingleManager)
                {
                    UcBasis.ucUseStandard = eUcUse.OwnWindow;
                }
                // table true requests the kind "Tabelle", false requests "Ansicht".
                uc = dbMng.ShowTable(tableName, titel, table ? "Tabelle" : "Ansicht", selection);
                if (isControlSingleManager)
                {
                    UcBasis.ucUseStandard = useTypeSave;
                }

                // FensterManager zuweisen und DatenbankManager anmelden
                if (uc != null && uc.UcManager == null)
                {
                    // Only a control without a manager is wired up and placed. A control that
                    // already has a manager is returned unchanged.
                    if (ucManager != null)
                    {
                        uc.UcManager = ucManager;
                    }
                    // als erstes DB zuweisen, da ansonsten bei register die Daten des Default Owners verwendet werden.
                    uc.database = Db;
                    uc.PlaceUserControl();
                    if (ucManager != null)
                    {
                        // The caption is refreshed only after the control has been placed.
                        ucManager.SetCaption();
                    }
                }
                // The control joins this database's window list on every call.
                dbMng.fensterListe.Add(uc);
            }
            return uc;
        }

        public UserControl ShowCurve(string elementName, ElementType elementType, string variable2Name, string curve, string Db, IUcManager ucManager)
        {
            // Returns null when Db is not open, when no diagram has the InternerName given by
            // curve, or when the first table read for elementName is missing or empty.
            DatenbankManager dbMng = GetDatenbankManager(Db);
            bool isControlSingleManager = ucManager != null && !(ucManager is IUcManagerCore);

            if (dbMng != null)
            {
                int elementtypnummerEinschr;
                bool isKnoten;
                string tabelle;
                // Only isKnoten and the number are used here. An unknown type counts as an edge
                // and gets -1.
                this.ElementType2ElementtypNummer(elementType, out elementtypnummerEinschr, out isKnoten, out tabelle);
                List<XmlNode> listDiagramme = null;
                if (isKnoten)
                {
                    listDiagramme = dbMng.GetListeAllerKnotenDiagramme();
                }
                else
                {
                    listDiagramme = dbMng.GetListeAllerKantenDiagramme();
                }
                XmlNode diagDef = null;
                foreach (XmlNode diagram in listDiagramme)
                {
                    // The match on InternerName is exact and case-sensitive, and the first match
                    // wins.
                    if (diagram.Attributes.GetNamedItem("InternerName").InnerText == curve)
                    {
                        diagDef = diagram;
                        break;
                    }
                }
                if (diagDef == null)
                    return null;

                List<System.Data.DataTable> ganglininienTable = FrmSelectGraph.ReadGanglinienTables(diagDef, elementName, null);
                if (ganglininienTable.Count == 0)
                {
                    return null;
                }
                if (ganglininienTable[0].Rows.Count == 0)
                {
                    return null;
                }

                // Tabelle mit UseType.OwnWindow anzeigen ggf.
                eUcUse useTypeSave = UcBasis.ucUseStandard;
                // Same temporary switch to OwnWindow as in ShowTable, here covering only the
                // constructor.
                if (isControlSingleManager)
                {
                    UcBasis.ucUseStandard = eUcUse.OwnWindow;
                }

                UcShowGraph uc = new UcShowGraph(ganglininienTable, elementName, null, dbMng.Basename, false, diagDef, elementtypnummerEinschr);

                if (isControlSingleManager)
                {
                    UcBasis.ucUseStandard = useTypeSave;
                }
                if (uc != null)
                {
                    // Unlike ShowTable, the manager is assigned even when ucManager is null, and
                    // the control is not added to the database's window list.
                    if (uc.UcManager == null)
                    {
                        uc.UcManager = ucManager;
                    }
                    uc.PlaceUserControl();
                    if (ucManager != null)
                    {
                        ucManager.SetCaption();
                    }
                }
                
                return uc;
            }
            return null;
        }

        /// <summary>
        /// Gibt Liste von Ganglinienbezeichner für Ganglinien, für den Elementtyp zurück
        /// </summary>
        /// <param name="elementtyp">Elementtyp</param>
        /// <param name="resultType">Produktname</param>
        /// <returns></returns>
        public List<string> GetCurveList(ElementType elementtyp, string resultType)
        {
            // Returns an empty list for an unknown element type or an empty result type.
            List<string> backList = new List<string>();

            int elementtypnummerEinschr;
            bool isKnoten;
            string tabelle;
            this.ElementType2ElementtypNummer(elementtyp, out elementtypnummerEinschr, out isKnoten, out tabelle);
            if (elementtypnummerEinschr == -1)
            {
                return backList;
            }
            if (string.IsNullOrEmpty(resultType))
            {
                return backList;
            }
            // um Sonderfälle zu vermeiden
            ViewModus viewMode = new ViewModus();
            // A temporary manager without a tree view reads the configuration for resultType, so
            // the list does not depend on which databases are open.
            DatenbankManager dbVorlage = new DatenbankManager(null);
            dbVorlage.ReadConfig(viewMode, resultType);
            // isKnoten selects node or edge diagrams. This matters because numbers repeat across
            // the two kinds: pipe and manhole both map to 0.
            List<XmlNode> allDiagCurves = dbVorlage.GetListeAllerDiagramme(viewMode, isKnoten);

            foreach (XmlNode ganglinieNode in allDiagCurves)
            {
                // Three rules apply in order. An ElementtypNummer attribute must equal the number.
                // Otherwise an ElementtypNummerAusnahme attribute excludes only that number.
                // Otherwise a FilterElementtyp child must name the table. Example for a pump (2,
                // PUMPE): ElementtypNummer=2 is listed; ElementtypNummerAusnahme=2 is skipped and
                // =0 listed; a diagram with neither is listed only with FilterElementtyp
                // Elementtyptabelle=PUMPE.
                XmlNode xmlNode = ganglinieNode.Attributes.GetNamedItem("ElementtypNummer");
                if (xmlNode != null)
                {
                    if (xmlNode.InnerText == elementtypnummerEinschr.ToString())
                    {
                        backList.Add(ganglinieNode.Attributes.GetNamedItem("InternerName").InnerText);
                    }
                }
                else
                {
                    // alte Regel über ElementtypNummerAusnahme wird beibehalten aus Abwärtskompatibilität
                    xmlNode = ganglinieNode.Attributes.GetNamedItem("ElementtypNummerAusnahme");
                    if (xmlNode != null)
                    {
                        if (xmlNode.InnerText != elementtypnummerEinschr.ToString())
                        {
                            backList.Add(ganglinieNode.Attributes.GetNamedItem("InternerName").InnerText);
                        }
                    }
                    else
                    {
                        // neue Regel:
                        // wenn <FilterElementtyp Elementtyptabelle="PUMPE" Elementname="NSV" /> verwendet wird
                        // prüfe Elementtyptabelle auf erlaubten Element der Bezeichnung
                        XmlNode filterElementtypNode = 
                            ganglinieNode.SelectSingleNode(string.Format("FilterElementtyp[@Elementtyptabelle=\"{0}\"]", tabelle));

                        // A diagram that has none of the three markers is never listed.
                        if (filterElementtypNode != null)
                        {
                            backList.Add(ganglinieNode.Attributes.GetNamedItem("InternerName").InnerText);
                        }
                    }
                }
            }
            return backList;
        }

        /// <summary>
        /// Startet generischen Ganglinien-Manager
        /// </summary>
        /// <param name="ucManagerDelegate"></param>
        /// <returns></returns>
        public bool ShowCurveManager(GetUcManager ucManagerDelegate)
        {
            // Returns false when no database is current; otherwise the current database decides.
            return aktuelleDatenbank != null && aktuelleDatenbank.ShowGanglinien(ucManagerDelegate);
        }

        /// <summary>
        /// Maps an element type to its number within its kind, whether it is a node, and its table
        /// name. Edge types get 0 to 7 and node types 0 to 2; any other value yields -1, false and
        /// null, which callers treat as unknown.
        /// </summary>
        private void ElementType2ElementtypNummer(ElementType elementtyp, out int nummer, out bool IsKnoten, out string tabelle)
        {
            switch (elementtyp)
            {
                case ElementType.isPipeType:
                    nummer = 0;
                    IsKnoten = false;
                    tabelle = "ROHR";
                    break;
                case ElementType.isWeirType:
                    nummer = 1;
                    IsKnoten = false;
                    tabelle = "WEHR";
                    break;
                case ElementType.isPumpType:
                    nummer = 2;
                    IsKnoten = false;
                    tabelle = "PUMPE";
                    break;
                case ElementType.isOutletType:
                    nummer = 3;
                    IsKnoten = false;
                    tabelle = "GRUNDSEITENAUSLASS";
                    break;
                case ElementType.isShiberType:
                    nummer = 4;
                    IsKnoten = false;
                    tabelle = "SCHIEBER";
                    break;
                case ElementType.isConstQRegulatorType:
                    nummer = 5;
                    IsKnoten = false;
                    tabelle = "QREGLER";
                    break;
                case ElementType.isConstHRegulatorType:
                    nummer = 6;
                    IsKnoten = false;
                    tabelle = "HREGLER";
                    break;
                case ElementType.isThrottleType:
                    nummer = 7;
                    IsKnoten = false;
                    tabelle = "DROSSEL";
                    break;
                case ElementType.isManholeType:
                    nummer = 0;
                    IsKnoten = true;
                    tabelle = "SCHACHT";
                    break;
                case ElementType.isStormWaterTankType:
                    nummer = 1;
                    IsKnoten = true;
                    tabelle = "SPEICHERSCHACHT";
                    break;
                case ElementType.isAnyOutletType:
                    nummer = 2;
                    IsKnoten = true;
                    tabelle = "AUSLASS";
                    break;
                default:
                    nummer = -1;
                    IsKnoten = false;
                    tabelle = null;
                    break;
            }
        }

        /// <summary>
        /// Same node/edge split as ElementType2ElementtypNummer, but an unknown type throws
        /// NotImplementedException instead of falling back.
        /// </summary>
        private bool IsKnoten(ElementType elementtyp)
        {
            switch (elementtyp)
            {
                case ElementType.isPipeType:
                    return false;
                case ElementType.isWeirType:
                    return false;
                case ElementType.isPumpType:
                    return false;
                case ElementType.isOutletType:
                    return false;
                case ElementType.isShiberType:
                    return false;
                case ElementType.isConstQRegulatorType:
                    return false;
                case ElementType.isConstHRegulatorType:
                    return false;
                case ElementType.isThrottleType:
                    return false;
                case ElementType.isManholeType:
                    return true;
                case ElementType.isStormWaterTankType:
                    return true;
                case ElementType.isAnyOutletType:
                    return true;
                default:
                    throw new NotImplementedException("UnknownElementType");
            }
        }
        #endregion +++ IViewer2Fog Members

        #region Massendaten/Maximaldaten

        /// <summary>
        /// A single modeless mass-data dialog that is reused between calls.
        /// </summary>
        private FrmMassenauswertg dialogMassenauswertung;
        public void ShowMassDataAnalysis()
        {
            if (dialogMassenauswertung == null)
            {
                dialogMassenauswertung = new FrmMassenauswertg();
            }
            try
            {
                // Show throws ObjectDisposedException once the form has been closed, because
                // closing a modeless form disposes it. The handler then creates and shows a fresh
                // form.
                dialogMassenauswertung.Show();
            }
            catch (ObjectDisposedException ode)
            {
                // Kann passieren, wenn man die Viewer-Instanz neu lädt das alte Fenster aber noch offen ist. 
                dialogMassenauswertung = new FrmMassenauswertg();
                dialogMassenauswertung.Show();
                Logger.Log.Message(ode);
            }
            // A minimized dialog is restored and activated, so repeated calls bring it to the
            // front.
            if (dialogMassenauswertung.WindowState == FormWindowState.Minimized)
            {
                dialogMassenauswertung.WindowState = FormWindowState.Normal;
            }
            dialogMassenauswertung.Activate();
        }

        /// <summary>
        /// Same reuse pattern as the mass-data dialog, with its own instance.
        /// </summary>
        private FrmMaximalauswertung dialogMaximalauswertung;
        public void ShowMaximumDataAnalysis()
        {
            if (dialogMaximalauswertung == null)
            {
                dialogMaximalauswertung = new FrmMaximalauswertung();
            }
            try
            {
                dialogMaximalauswertung.Show();
            }
            catch (ObjectDisposedException ode)
            {
                // Kann passieren, wenn man die Viewer-Instanz neu lädt das alte Fenster aber noch offen ist. 
                dialogMaximalauswertung = new FrmMaximalauswertung();
                dialogMaximalauswertung.Show();
                Logger.Log.Message(ode);
            }
            if (dialogMaximalauswertung.WindowState == FormWindowState.Minimized)
            {
                dialogMaximalauswertung.WindowState = FormWindowState.Normal;
            }
            dialogMaximalauswertung.Activate();
        }
        #endregion +++ Massendaten/Maximaldaten

        #region Ergebnisvergleich

        /// <summary>
        /// Aufruf des Ergebnisvergleichsdialogs. 
        /// Methode ist public um Aufruf über Tag zu Steuern, der Viewer selbst ruft die Methode nicht auf. 
        /// </summary>
        public void ShowErgebnisvergleich()
        {
            // A new modal dialog on every call, using this manager's Icon, which is the main
            // form's icon when one exists.
            FrmErgebnisvergleich frmET = new FrmErgebnisvergleich();
            frmET.Icon = Icon;
            frmET.ShowDialog();
        }
        #endregion Ergebnisvergleich

        #region Vergleichstabelle

        /// <summary>
        /// Öffnet eine Vergleichstabelle von .pdbs, stf ...
        /// für Editor, Formel v3 und Ereignisalter
        /// </summary>
        /// <param name="viewmode">ViewerManager-Objekt, muss gesetzt werden damit TbColumnManager-Objekt mit Konfiguration des ViewerManagers initialisiert wird.</param>
        /// <param name="dbManager">MainDbManager</param>
        /// <param name="dbVergleich">DiffProduktManager-Objekt</param>
        /// <param name="tableName">Name der zu vergleichenden Tabelle</param>
        /// <param name="displayName">Alias Tabellenname</param>
        /// <param name="colsVisibility"></param>
        /// <param name="colsIndex"></param>
        /// <param name="xmlNode"></param>
        /// <param name="isTable"></param>
        /// <returns></returns>
        public bool OpenVergleichstabelle(ViewModus viewmode, DatenbankManager dbManager, DatenbankManager dbVergleich, string tableName, string displayName,
            Dictionary<string, bool> colsVisibility, Dictionary<string, int> colsIndex, XmlNode xmlNode, bool isTable)
        {
            // Returns false when nothing stays on screen: a master-detail definition without
            // MergeBy, or a shown form with no records.
            bool bRueck = true;

            // The comparison shows short deviations only, and the wrapper also receives this
            // mode's ToString text.
            ReportDiffAnzeigeModus mode = new ReportDiffAnzeigeModus(EReportDiffAnzeigeModus.NurAbweichungenKurz);
            TableVergleichWrapper wrapper0 = new TableVergleichWrapper(
                dbVergleich, mode, null, false, colsVisibility, colsIndex, mode.ToString());

            // Searches the view mode configuration for a master-detail definition named tableName;
            // viewmode.Config must not be null.
            string xpath = string.Format("/Viewdefinition/MasterDetail[@InternerName=\"{0}\"]", tableName);
            XmlNode masterdetailNode = viewmode.Config.SelectSingleNode(xpath);

            if (masterdetailNode != null)
            {
                XmlNode masterNode = masterdetailNode.SelectSingleNode("Master");
                XmlNode detailNode = masterdetailNode.SelectSingleNode("Detail");
                // MergeBy must exist and be non-empty. The other master and detail attributes read
                // below must also exist, because their Value is used directly.
                XmlNode mergeAttributeNode = detailNode.SelectSingleNode("@MergeBy");
                if (mergeAttributeNode != null && !string.IsNullOrEmpty(mergeAttributeNode.Value))
                {
                    // The joined table comes from dbManager and reaches the form through a data
                    // reader. xmlNode and isTable are not used on this path.
                    System.Data.DataTable dtMasterDetail =
                        dbManager.DB.GetMasterDetailTable(
                            masterNode.SelectSingleNode("@Tabelle").Value,
                            masterNode.SelectSingleNode("@JoinBy").Value,
                            detailNode.SelectSingleNode("@Tabelle").Value,
                            detailNode.SelectSingleNode("@JoinBy").Value,
                            detailNode.SelectSingleNode("@MergeBy").Value,
                            detailNode.SelectSingleNode("@MergeView").Value,
                            detailNode.SelectSingleNode("@MergeKey").Value);
                    System.Data.Common.DbDataReader Reader = dtMasterDetail.CreateDataReader();

                    FrmShowTableVergleich frmShowVergleich = new FrmShowTableVergleich(
                        dbManager, wrapper0, Reader, tableName, displayName, viewmode, "MasterDetail", string.Empty);
                    // The form is shown before HasRecords is checked, so an empty result opens the
                    // form and closes it at once.
                    frmShowVergleich.Show();
                    if (!frmShowVergleich.HasRecords())
                    {
                        frmShowVergleich.Close();
                        bRueck = false;
                    }
                }
                else
                {
                    // A master-detail definition without MergeBy shows nothing and returns false.
                    bRueck = false;
                }
            }
            else
            {
                FrmShowTableVergleich frmShowVergleich = new FrmShowTableVergleich(
                    dbManager, wrapper0, tableName, displayName, viewmode, isTable ? "Tabelle" : "Ansicht", string.Empty);
                // Without a master-detail definition, the plain table or view is loaded with
                // xmlNode as its configuration and limited to master data.
                frmShowVergleich.TableManager.SetConfigData(viewmode.Config, xmlNode);
                frmShowVergleich.NurStammdaten = true;
                frmShowVergleich.Show();
                if (frmShowVergleich.HasRecords() == false)
                {
                    // As on the master-detail path, an empty result closes the form and returns
                    // false.
                    frmShowVergleich.Close();
                    bRueck = false;
                }
            }
            return bRueck;
        }
        #endregion Vergleichstabelle

        /// <summary>
        /// Aufruf Dialog
        /// </summary>
        public void ShowModelvergleich()
        {
            // A modal dialog that receives this manager, with its icon taken from Icon.
            FrmModelvergleich frmMod = new FrmModelvergleich(this);
            frmMod.Icon = Icon;
            frmMod.ShowDialog();
        }
    }
}
