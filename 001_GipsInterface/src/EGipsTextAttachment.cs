using System;

namespace Gips.Interface
{
    /// <summary>
    /// Enum wie der Text am Punkt der <see cref="IGipsLabelConfiguration"/> ausgerichtet wird.
    /// Im DXF-Ausgabedateien wird die Ausrichtung gesetzt 
    /// "der zusätzlich TextStyle erforderlich ist. Ansonsten wird der Standardwert -1 gesetzt.
    /// Wird die TextStyles nicht auf die Defaultwert gesetzt, wird die Punktpositionierung vom Text verwendet.
    /// </summary>
    public enum EGipsTextAttachment
    {
        /// <summary>
        /// Wert aus den Environmentvariablen TABLEL_aText, usw. wird übernommen.
        /// </summary>
        Standardwert = -1,
        /// <summary>
        /// von den Beschriftungsdefinitionen angegeben: Zeichnungstext wird nach links am Punkt ausgerichtet.
        /// </summary>
        Links = 0,
        /// <summary>
        /// von den Beschriftungsdefinitionen angegeben: Zeichnungstext wird am Punkt zentriert
        /// </summary>
        Zentrum = 1,
        /// <summary>
        /// von den Beschriftungsdefinitionen angegeben: Zeichnungstext wird rechts am Punkt ausgerichtet
        /// </summary>
        Rechts = 2,
        /// <summary>
        /// von den Beschriftungsdefinitionen angegeben: Zeichnungstext vertikal in der Mitte des Punktes ausgerichtet
        /// </summary>
        Mitte = 3,
        /// <summary>
        /// Der Text wird im Drawing oben links dargestellt
        /// </summary>
        ObenLinks = 4,

        /// <summary>
        /// Der Text wird im Drawing oben mittig dargestellt
        /// </summary>
        ObenZentr = 5,

        /// <summary>
        /// Der Text wird im Drawing oben rechts dargestellt
        /// </summary>
        ObenRechts = 6,

        /// <summary>
        /// Der Text wird im Drawing mitte-links dargestellt
        /// </summary>
        MitteLinks = 7,

        /// <summary>
        /// Der Text wird im Drawing mitte-zentral dargestellt
        /// </summary>
        MitteZentr = 8,

        /// <summary>
        /// Der Text wird im Drawing mitte-rechts dargestellt
        /// </summary>
        MitteRechts = 9,

        /// <summary>
        /// Der Text wird im Drawing unten-links dargestellt
        /// </summary>
        UntenLinks = 10,

        /// <summary>
        /// Der Text wird im Drawing unten mittig dargestellt
        /// </summary>
        UntenZentr = 11,

        /// <summary>
        /// Der Text wird im Drawing unten-rechts dargestellt
        /// </summary>
        UntenRechts = 12,
    }
}
