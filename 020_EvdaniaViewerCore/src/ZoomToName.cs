/*
 * Runs a name search in the network view, then reads that search's hits and zooms to the first one
 * whose element type fits the requested kind (node types or edge types) at the view's
 * GeheZuDocScale. Hits with neither name nor type are skipped.
 */
using Evdania.Gui.Controls;
using System.Collections.Generic;

namespace Evdania.Viewer.Core
{
    public class ZoomToName
    {
        private static List<string> knotentypen = new List<string> { "Schacht", "Speicherschacht", "Auslassschacht" };
        private static List<string> kantentypen = new List<string> { "Haltung", "Wehr", "Pumpe", "GS-Auslass", "Schieber", "Drossel", "Q-Regler", "H-Regler" };

        /// <summary>
        /// Does nothing if the owner is null or no hit matches; the zoom uses elementName, not the
        /// found object's name.
        /// </summary>
        public static void Zoom(IEvdaniaSucheInNetzansicht netzansichtOwner, bool? isKnoten, string elementName)
        {
            if (netzansichtOwner == null)
                return;

            netzansichtOwner.DoSearchAndSelectInNetzansicht(elementName);

            List<GefundenesNetzobjekt> gefundeneObjekte = netzansichtOwner.ListeGefundenerNetzobjekte2;
            if (gefundeneObjekte.Count > 0)
            {
                foreach (GefundenesNetzobjekt obj in gefundeneObjekte)
                {
                    if (string.IsNullOrWhiteSpace(obj.name) && string.IsNullOrWhiteSpace(obj.elementtyp))
                        continue;

                    // Example: with isKnoten true, a hit typed "Haltung" fails both tests, so the
                    // loop moves on.
                    if (isKnoten.Value && knotentypen.Contains(obj.elementtyp) ||
                        !isKnoten.Value && kantentypen.Contains(obj.elementtyp))
                    {
                        netzansichtOwner.DoZoomToObj(elementName, obj.elementtyp, 0, netzansichtOwner.GeheZuDocScale);
                        break;
                    }
                }
            }
        }
    }
}
