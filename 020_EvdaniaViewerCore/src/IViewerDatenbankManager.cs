/*
 * Contract for opening, describing and closing a viewer database, with direct access through IDB.
 * It also lists nodes and edges and returns their diagram and info XML nodes.
 */
using System.Collections.Generic;
using Evdania.Extran.Database;
using System.Xml;


namespace Evdania.Viewer.Core
{
    public interface IViewerDatenbankManager
    {
        IDirectDatabase IDB { get; }

        string GetDBKurzinfo();
        string Basename { get; }
        string Dateiname { get; }
        void Open(string db);
        bool IsOpen { get; }
        string GetTableDescription(string tabelle);
        void Close();

        List<string> getListeAllerKnoten();
        List<string> getListeAllerKanten();

        /// <summary>
        /// The view mode and IsKnoten together decide whether node or edge diagrams are returned.
        /// </summary>
        List<XmlNode> GetListeAllerDiagramme(ViewModus viewModus, bool IsKnoten);
        List<XmlNode> GetListeAllerKnotenDiagramme();
        List<XmlNode> GetListeAllerKantenDiagramme();

        /// <summary>
        /// Returns info XML nodes keyed by int.
        /// </summary>
        Dictionary<int, XmlNode> GetListeAllerKantenInfos();
        Dictionary<int, XmlNode> GetListeAllerKnotenInfos();
        Dictionary<int, XmlNode> GetListeAllerEELInfos();
    }
}
