using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace Evdania.Viewer.Core
{
    /// <summary>Helpers of the viewer: element types of diagrams, value comparison, volumes, paths.</summary>
    public static class HelperClass
    {
        private static IEnumerable<int> Typnummern(XmlNode diagramm)
        {
            string text = diagramm?.Attributes?["ElementtypNummer"]?.Value;
            if (string.IsNullOrEmpty(text)) yield break;
            foreach (string t in text.Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int n;
                if (int.TryParse(t, out n)) yield return n;
            }
        }

        /// <summary>
        /// True when the diagram fits the element type: a diagram without an ElementtypNummer list
        /// fits every type, and an unknown type (below 0) fits every diagram. A diagram of an
        /// invisible class of the mode never fits.
        /// </summary>
        public static bool CheckDiagramPassend(XmlNode diagramm, int elementtypNummer, ViewModus modus)
        {
            string klasse = diagramm?.Attributes?["InvisibleKlasse"]?.Value;
            if (modus != null && !string.IsNullOrEmpty(klasse) && modus.InvisibleKlassen.Contains(klasse)) return false;
            List<int> typen = Typnummern(diagramm).ToList();
            return typen.Count == 0 || elementtypNummer < 0 || typen.Contains(elementtypNummer);
        }

        /// <summary>The element type a diagram is for (the first of its list); false when it names none.</summary>
        public static bool TryGetElementtypNummer(string elementName, string produkt, XmlNode diagramm, out int elementtypNummer)
        {
            elementtypNummer = Typnummern(diagramm).DefaultIfEmpty(-1).First();
            return elementtypNummer >= 0;
        }

        /// <summary>
        /// The element type of a node or link from the network query of the configuration (the
        /// name in column 1, the type number in column 4); -1 when not found.
        /// </summary>
        public static int TryGetElementtypNrForTable(string elementName, bool knoten, DatenbankManager datenbank)
        {
            XmlNode sql = datenbank?.CurrentMode?.Config?.SelectSingleNode("/Viewdefinition/Netzansicht/" + (knoten ? "Knoten" : "Kanten") + "/SQL");
            if (sql == null || datenbank.DB == null || !datenbank.DB.IsOpen) return -1;
            using (DbDataReader r = datenbank.DB.ReadSelect(sql.InnerText))
            {
                while (r.Read())
                {
                    if (r.FieldCount > 4 && !r.IsDBNull(1) && string.Equals(r.GetValue(1).ToString().Trim(), elementName, StringComparison.Ordinal))
                    {
                        return Convert.ToInt32(r.GetValue(4));
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Compares two values of a comparison: numbers within the tolerance (after rounding to the
        /// number format), other values as text. Both null counts as equal.
        /// </summary>
        public static bool WertEqualsWertVergleich(object wert, object wertVergleich, bool isEnum, string numberFormat, double toleranz)
        {
            bool leer1 = wert == null || wert is DBNull, leer2 = wertVergleich == null || wertVergleich is DBNull;
            if (leer1 || leer2) return leer1 && leer2;
            double a, b;
            if (!isEnum && Zahl(wert, out a) && Zahl(wertVergleich, out b))
            {
                if (!string.IsNullOrEmpty(numberFormat))
                {
                    a = double.Parse(a.ToString(numberFormat, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture);
                    b = double.Parse(b.ToString(numberFormat, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture);
                }
                return Math.Abs(a - b) <= Math.Abs(toleranz) + 1e-12;
            }
            return string.Equals(wert.ToString().Trim(), wertVergleich.ToString().Trim(), StringComparison.Ordinal);
        }

        private static bool Zahl(object o, out double d)
        {
            d = 0;
            if (o is string) return false;
            try
            {
                d = Convert.ToDouble(o, CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Adds the volume of one time step to a sum: the mean of the previous and the current flow
        /// (column 0; only the current with trapez false) times the step between the times in
        /// column 1, in seconds or in minutes.
        /// </summary>
        public static double KumuliereZeitschrittwerte(bool proSekunde, double summe, DataRow vorher, double wertVorher, DataRow aktuell, bool trapez)
        {
            DateTime t0 = Convert.ToDateTime(vorher[1]), t1 = Convert.ToDateTime(aktuell[1]);
            double schritt = proSekunde ? (t1 - t0).TotalSeconds : (t1 - t0).TotalMinutes;
            double wert = aktuell[0] is DBNull ? 0 : Convert.ToDouble(aktuell[0]);
            return summe + (trapez ? (wertVorher + wert) / 2 : wert) * schritt;
        }

        public static string GetAbsolutenDateipfad(string verzeichnis, string relativerPfad)
        {
            if (string.IsNullOrEmpty(relativerPfad) || Path.IsPathRooted(relativerPfad)) return relativerPfad;
            return Path.GetFullPath(Path.Combine(verzeichnis ?? string.Empty, relativerPfad));
        }

        public static string GetRelativpfad(string verzeichnis, string datei)
        {
            var basis = new Uri(Path.GetFullPath(verzeichnis ?? ".").TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar);
            var ziel = new Uri(Path.GetFullPath(datei));
            return Uri.UnescapeDataString(basis.MakeRelativeUri(ziel).ToString()).Replace('/', Path.DirectorySeparatorChar);
        }
    }

    /// <summary>Helpers of the longitudinal sections.</summary>
    public static class HelperClassLaengsschnitt
    {
        /// <summary>Extension of the project settings files of longitudinal sections.</summary>
        public const string FileExtension = ".hevproj";

        /// <summary>A table name made of the database's base name: letters and digits, upper case.</summary>
        public static string GetTableNameIntern(string basename)
        {
            var sb = new StringBuilder();
            foreach (char c in Path.GetFileNameWithoutExtension(basename ?? string.Empty).ToUpperInvariant())
            {
                sb.Append(char.IsLetterOrDigit(c) && c < 128 ? c : '_');
            }
            return sb.ToString();
        }

        /// <summary>
        /// True when the link runs in the direction of the section: it starts at the node that
        /// comes first in the node list.
        /// </summary>
        public static bool TryGetIsKanteMitFliessrichtung(string kante, List<string> knotenliste, List<string> kantenliste, NetzansichtView netzansicht)
        {
            DiagramLink link = netzansicht == null ? null : DiagramLink.FindLink(kante, netzansicht.Document);
            var von = link?.FromNode?.GoObject as DiagramNode;
            var nach = link?.ToNode?.GoObject as DiagramNode;
            if (von == null || nach == null) return true;
            int i = knotenliste.IndexOf(von.Name), j = knotenliste.IndexOf(nach.Name);
            return i < 0 || j < 0 || i <= j;
        }

        /// <summary>The message listing the nodes and links of a section that are missing; empty when none is.</summary>
        public static string CreateMessage_InvalidLaengsschnittDef(List<string> knotenFehlen, List<string> kantenFehlen, string format)
        {
            if ((knotenFehlen == null || knotenFehlen.Count == 0) && (kantenFehlen == null || kantenFehlen.Count == 0)) return string.Empty;
            string liste = string.Join(", ", (knotenFehlen ?? new List<string>()).Concat(kantenFehlen ?? new List<string>()));
            return format.Contains("{0}") ? string.Format(format, liste) : format + " " + liste;
        }
    }

    /// <summary>Turns the filter text of a grid column into a where clause for a data view.</summary>
    public class DataTableWhereClauseParser
    {
        /// <summary>
        /// Text columns: starts with the text (a '*' may stand anywhere); other columns: a
        /// comparison ("&gt;5", "&lt;=2.5", "=3") or equality.
        /// </summary>
        public string Parse(int col, Type dataType, string dataField, string filterText)
        {
            string feld = "[" + dataField.Replace("]", "\\]") + "]";
            string text = (filterText ?? string.Empty).Trim();
            if (text.Length == 0) return string.Empty;
            if (dataType == typeof(string))
            {
                string muster = text.Replace("'", "''");
                if (!muster.Contains("*")) muster += "*";
                return string.Format("{0} LIKE '{1}'", feld, muster);
            }
            string op = "=";
            foreach (string o in new[] { ">=", "<=", "<>", ">", "<", "=" })
            {
                if (text.StartsWith(o)) { op = o; text = text.Substring(o.Length).Trim(); break; }
            }
            double d;
            if (double.TryParse(text.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
            {
                return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", feld, op, d);
            }
            return string.Format("Convert({0}, 'System.String') {1} '{2}'", feld, op, text.Replace("'", "''"));
        }
    }
}
