using System.Collections.Generic;
using Evdania.Viewer.Core.Report;

namespace Evdania.Viewer.Core
{
    /// <summary>
    /// Klasse für die Diagrammausgabe in Bericht einstellung.
    /// </summary>
    public class ReportEinstellung
    {
       /// <summary>
       /// Boolean Wert die man mit eigene Ganglinien.Def ausgabe oder standardisierte ausgabe verbung.
       /// </summary>
        public bool mitEigenerGLDef;

        /// <summary>
        /// Liste von Diagrammausgabe.
        /// </summary>
        public List<TypDiagrammausgabe> listNachtrSelectedGLs;

        /// <summary>
        /// Standard konstruktor von ReportEinstellung
        /// </summary>
        public ReportEinstellung() 
        {
            // Standard output is the default; mitEigenerGLDef has to be set explicitly to use the
            // custom curve definition.
            mitEigenerGLDef = false;
            // Starts as an empty list rather than null, so callers can add to it without a check.
            listNachtrSelectedGLs = new List<TypDiagrammausgabe>();
        }

    }
}
