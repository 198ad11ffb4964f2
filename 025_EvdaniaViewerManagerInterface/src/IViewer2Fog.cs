using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Evdania.Extran.Database;

namespace Evdania.Viewer.ManagerInterface
{
    public interface IViewer2Fog
    {
        /// <summary>
        /// Called with the database name whenever the active database changes, so the host can
        /// update its GUI.
        /// </summary>
        SetGuiForActiveDatabase DelegateSetGuiForActiveDatabase { set; }

        string ActiveResultType { get; }

        string ActiveDatabase { get; }

        List<string> DatabaseList { get; }

        List<ResultDatabase> ResultDatabases { get; }

        /// <summary>
        /// Entries are database names as listed in DatabaseList.
        /// </summary>
        void CloseDatabase(List<string> listDatabases);

        void CloseAllDatabases();

        void CloseAllWindows();

        List<string> GetResultTypeList();

        string GetResultFunction();

        /// <summary>
        /// Result types available per database, keyed by database name.
        /// </summary>
        Dictionary<string, List<string>> ResultTypeLists { get; }

        string GetVersion();

        /// <summary>
        /// Returns false if the databases could not be opened.
        /// </summary>
        bool OpenDatabase(List<string> listDatabases);

        /// <summary>
        /// Setzt die Aktive Datenbank. 
        /// </summary>
        /// <param name="database">Name der Datenbank, die aktiviert werden soll</param>
        /// <returns>Wahr wenn die geforderte Datenbank existiert, sonst falsch und die Aktive Datenbank bleibt unberührt </returns>
        bool SetActiveDatabase(string database);

        /// <summary>
        /// Setzt den Aktiven Bericht. 
        /// </summary>
        /// <param name="resultType">Name des Berichtes, der aktiviert werden soll</param>
        /// <returns>Wahr wenn der geforderte Bericht im der aktiven Datenbank enthalten ist, sonst falsch und der Aktive Bericht bleibt unberührt </returns>
        bool SetActiveResultType(string resultType);

        /// <summary>
        /// Returns the created control; ucManager is used to manage it like other viewer windows.
        /// </summary>
        UserControl ShowCurve(string elementName, ElementType elementType, string variable2Name, string curve, string Db, Evdania.HEManagerInterface.IUcManager ucManager);

        /// <summary>
        /// Curve names available for that element type within the given result type.
        /// </summary>
        List<string> GetCurveList(ElementType elementtype, string resultType);

        /// <summary>
        /// Report-Assistent anzeigen
        /// </summary>
        /// <returns>Wahr wenn der Report-Assistent angezeigt wurde, sonst falsch</returns>
        bool ShowReportAssistant();

        /// <summary>
        /// Curve-Manager anzeigen
        /// </summary>
        /// <param name="ucManagerDelegate">Delegate für den UserContrils übergeben werden wenn es Aufgerufen wird. Diese Userconrol können von den Viewerdialogen(Create-Graph.., usw.) erstellt verwaltet werden wie Schließenn, rename usw. </param>
        bool ShowCurveManager(Evdania.HEManagerInterface.GetUcManager ucManagerDelegate);

        /// <summary>
        /// Massendaten-Auswertung anzeigen
        /// </summary>
        void ShowMassDataAnalysis();

        System.Drawing.Icon Icon { get; set; }

        /// <summary>
        /// bIsTable chooses between showing a table and another kind of view for the same name.
        /// </summary>
        UserControl ShowTable(string tableName, string Db, string titel, bool bIsTable, Evdania.HEManagerInterface.IUcManager ucManager);

        /// <summary>
        /// Registers a window so CloseAllWindows also closes it; pair with RemoveWindow.
        /// </summary>
        void AddWindow(Evdania.HEManagerInterface.IUcManager ucManager);

        void RemoveWindow(Evdania.HEManagerInterface.IUcManager ucManager);

        /// <summary>
        /// Laden der Einstellungen
        /// </summary>
        void LoadSettings();

        /// <summary>
        /// Vom MDI Viewer die Schnittstelle erhalten um Treeview da zu manipulieren
        /// </summary>
        void SetTreeViewControl(IUcTreeView treeView, bool isInterneDarstellung, string prefixActiveDbNode, bool isContextMenuItemInfo, bool isContextMenuItemCloseDb, bool isChangeActDbAllowed);

        void SetInfoText(string text);

        void SetLabelAnzahlText(string text);

        void ShowIDBFInfoDialog();

        void FileClose();

        /// <summary>
        /// Directory where settings are saved; LoadSettings reads from here.
        /// </summary>
        string SaveDirectoryEinstellungen { get; set; }

        string CommonAppDataPath { get; set; }

    }
}
