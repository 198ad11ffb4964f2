/*
 * Builds the base IdbfEinfaerbungAbfrage from a DatenbankManager by passing on its DB, adding no
 * behaviour of its own.
 */
using System.Windows.Forms;

using Evdania.Extran.Data.DataObjects;



namespace Evdania.Viewer.Core
{
    public class ViewerEinfaerbungAbfrage : Evdania.Gui.Forms.IdbfEinfaerbungAbfrage
    {
        public ViewerEinfaerbungAbfrage(DatenbankManager aktuelleDatenbank)
        : base(aktuelleDatenbank.DB)
            {

            }
    }
}
