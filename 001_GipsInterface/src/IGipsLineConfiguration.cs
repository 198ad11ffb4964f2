namespace Gips.Interface
{
    /// <summary>
    /// Kapselt die Konfiguration der Kante aus <see cref="GipsCodeData"/> und übernimmt diese Werte 
    /// in das jeweilige Objekt.
    /// </summary>
    public interface IGipsLineConfiguration :  IGipsObjectConfiguration
    {
        #region Properties

        /// <summary>
        /// This is read-only, so callers change the arrow settings on the returned object rather
        /// than replacing it. The arrows go on the layer named by LayerFlowDirectionArrow.
        /// </summary>
        IGipsArrowConfiguration FlowDirectionArrowObj { get; }
        
        /// <summary>
        /// Name des Layers für die Flussrichtungspfeile
        /// </summary>
        string LayerFlowDirectionArrow { get; set; }

        /// <summary>
        /// Konfiguration für das Anbringen des Layer?
        /// </summary>
        IGipsArrowConfiguration InclineArrowObj { get; }

        /// <summary>
        /// Name des Layers für die Inclinepfeile
        /// </summary>
        string LayerInclineArrow { get; set; }

        /// <summary>
        /// Faktor für die Linientyp-Skalierung in ACAD, um die Lesbarkeit beim Zeichnen zu erhöhen
        /// </summary>
        double LineTypeScale{ get; set; }
        /// <summary>
        /// Name des Layers für die seitlichen Profil-Linien (template.ltp fehlt bei FM; 
        /// ansonsten kann der Layer auch zur Konfiguration der Profillinien verwendet werden)
        /// </summary>
        string LayerProfil { get; set; }
        /// <summary>
        /// Farbe der Profillinien bzw. in template.ltp definiert 
        /// ("      PROFIL", Breite für Beschanfungslinien beim Längsschnitt)
        /// </summary>
        short ProfilColorIndex { get; set; }


        #endregion
    }
}
