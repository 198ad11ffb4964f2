using Evdania.HE_Viewer.Controls;
using Evdania.Viewer.Core.Viewer;
using System.Collections.Generic;
using System.Xml;
using System.Linq;

namespace Evdania.Viewer.Core
{
    /// <summary>
    /// kapselt die im Viewer einstellbaren Darstellungen
    /// </summary>
    public class ViewModus : IViewModus
    {
        /// <summary>
        /// der daten spezifische Name des Programms
        /// (z.B. "EXTRAN")
        /// </summary>
        public string Programmname { get; set; }

        /// <summary>
        /// die daten spezifische Version des Programms
        /// (z.B. "siehe PVER in Datenbank")
        /// </summary>
        public string Programmversion { get; set; }

        /// <summary>
        /// die daten spezifischen Einstellungen in der Preferences.xml
        /// </summary>
        public XmlDocument Config { get; set; }

        /// <summary>
        /// alle nicht anzuzeigenden Klassen und Diagrammtypen
        /// </summary>
        public List<string> InvisibleKlassen { get; set; }

        /// <summary>
        /// Lists the archive entries on the input side; the constructor sets it to an empty list,
        /// so it is not null unless it is reassigned.
        /// </summary>
        public List<string> ArchivInput { get; set; }
        public List<string> ArchivOutput { get; set; }

        public XmlNodeList XmlGanglinien { get; set; }

        /// <summary>
        /// Returns false when InvisibleKlassen is null, so a caller may set the list to null and
        /// everything is then shown.
        /// </summary>
        public bool IsInVisible(string klasse)
        {
            return InvisibleKlassen != null && InvisibleKlassen.Contains(klasse);
        }

        #region constructor

        /// <summary>
        /// Starts all three lists empty so callers can add to them without a null check; Config and
        /// XmlGanglinien remain null until they are set.
        /// </summary>
        public ViewModus()
        {
            InvisibleKlassen = new List<string>();
            ArchivInput = new List<string>();
            ArchivOutput = new List<string>();
        }

        #endregion
    }
}
