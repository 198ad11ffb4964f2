/*
 * Settings structs and enums for the viewer. They hold a saved view's scale and position, project
 * settings file records, the active net tool, report difference display modes, suspended tool
 * states and kinds of database change.
 */
using System;
using Evdania.Extran.Database;
using Evdania.Viewer.Core.Viewer;

namespace Evdania.Viewer.Core
{
    #region EinstellgStruct

    public struct DarstellungEinstellungen
    {
        public bool isViewSaved;
        public float docScale;
        public System.Drawing.PointF docPosition;
    }

    struct ProjEinstellgDateiStruct
    {
        public int Id;
        public string Name;
        public string RelDateipfad;
        public string Kommentar;
        public DateTime LastModified;
    }

    #endregion EinstellgStruct
    #region EinstellgEnum

    internal enum ENetzansichtTool
    {
        Default,
        RubberbandZoom,
        Pan
    }

    public enum EReportDiffAnzeigeModus
    {
        /// <summary>
        /// Explicit values 0 to 2 keep stored or cast integers mapped to the same modes.
        /// </summary>
        Alles = 0,
        NurAbweichungenLang = 1,
        NurAbweichungenKurz = 2
    }

    public enum ESuspendedViewTool
    {
        None,
        Pan,
        Zoom
    }

    internal enum ETypDBChange
    {
        Undefined,
        Insert,
        Update,
        Delete
    }

    #endregion EinstellgEnum
}
