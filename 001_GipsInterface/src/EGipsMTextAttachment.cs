using System;

namespace Gips.Interface
{
    /// <summary>
    /// Enum wie der Multiline-Text am Punkt der <see cref="IGipsLabelConfiguration"/> ausgerichtet wird. 
    /// Wobei die Standard-Bezugsausrichtung unten links von MText-Punkten ist.
    /// Im DXF-Ausgabedateien wird die Ausrichtung gesetzt 
    /// "der zusätzlich TextStyle erforderlich ist. Ansonsten wird der Standardwert -1 gesetzt.
    /// Wird die TextStyles nicht auf die Defaultwert gesetzt, ist dieser ebenfalls unten links.
    /// </summary>
    public enum EGipsMTextAttachment
    {
        /// <summary>
        /// Wert aus den Konfigurationsvariablen TABLEL_aText, usw. wird übernommen.
        /// </summary>
        Standardwert = - 1,
        /// <summary>
        /// Der Multilinetext wird im Drawing oben links dargestellt
        /// </summary>
        ObenLinks = 4,

        /// <summary>
        /// Der Multilinetext wird im Drawing oben mittig dargestellt
        /// </summary>
        ObenZentr = 5,

        /// <summary>
        /// Der Multilinetext wird im Drawing oben rechts dargestellt
        /// </summary>
        ObenRechts = 6,

        /// <summary>
        /// Der Multilinetext wird im Drawing mitte-links dargestellt
        /// </summary>
        MitteLinks = 7,

        /// <summary>
        /// Der Multilinetext wird im Drawing mitte-zentral dargestellt
        /// </summary>
        MitteZentr = 8,

        /// <summary>
        /// Der Multilinetext wird im Drawing mitte-rechts dargestellt
        /// </summary>
        MitteRechts = 9,

        /// <summary>
        /// Der Multilinetext wird im Drawing unten-links dargestellt
        /// </summary>
        UntenLinks = 10,

        /// <summary>
        /// Der Multilinetext wird im Drawing unten mittig dargestellt
        /// </summary>
        UntenZentr = 11,

        /// <summary>
        /// Der Multilinetext wird im Drawing unten-rechts dargestellt
        /// </summary>
        UntenRechts = 12,
    }
}
