namespace Gips.Interface
{
    /// <summary>
    /// This describes how arrows along a line are drawn. The line configuration uses it for
    /// flow-direction and incline arrows.
    /// </summary>
    public interface IGipsArrowConfiguration
    {
        /// <summary>
        /// ACAD-Farbe der Pfeile - 0 wird ByBlock interpretiert, 256 ist ByLayer
        /// </summary>
        short ColorIndex { get; set; }

        /// <summary>
        /// true = Pfeil in der Mitte der Linie; false = am Anfang
        /// </summary>
        bool    MidPosition { get; set; } 

        /// <summary>
        /// Länge der Pfeile in [cm]
        /// </summary>
        double Laenge { get; set; }

        /// <summary>
        /// Die Winkel der Seitenlinien bzw. Ebene unten/oben, in der die Größe angegeben wird
        /// </summary>
        double Angle { get; set; }
    }

}
