using System.Collections.Generic;

namespace Gips.Interface
{
    /// <summary>
    /// Enthält eine Layer-Beschreibung zur Label-Darstellung
    /// </summary>
    public interface IGipsLabelConfiguration 
    {
        /// <summary>
        /// Eindeutiger Bezeichner <see cref="IGipsLabelConfiguration"/>
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Kommentar <see cref="IGipsLabelConfiguration"/>
        /// </summary>
        string Kommentar { get; set; }

        /// <summary>
        /// ACAD-Farbe des TP - 0 wird ByBlock interpretiert, 256 ist ByLayer
        /// </summary>
        short ColorIndex { get; set; }

        /// <summary>
        /// Inhalt der Beschriftung
        /// </summary>
        string Content { get; set; }

        /// <summary>
        /// Art des Inhalts der Beschriftung
        /// </summary>
        string ContentType { get; set; }

        /// <summary>
        /// Ob die Beschriftung als Multiline-Text dargestellt wird
        /// </summary>
        bool IsMText { get; set; }

        /// <summary>
        /// Layer der Beschriftung
        /// </summary>
        string Layer { get; set; }

        /// <summary>
        /// <see cref="EGipsMTextAttachment"/>
        /// </summary>
        EGipsMTextAttachment MTPAttachment { get; set; }

        /// <summary>
        /// Soll Hintergrund gefüllt weren?
        /// </summary>
        bool MTPBackgroundFill { get; set; }

        /// <summary>
        /// Optional: ACAD-Farbe des Texthintergrunds des MText, null=ByBlock, 256=ByLayer
        /// </summary>
        short? MTPBackgroundFillColor { get; set; }

        /// <summary>
        /// Optional: Vergrößerung des Texthintergrunds des MText >= 1. Bezogen auf 90 Grad des Textes 
        /// </summary>
        double? MTPBackgroundScaleFactor { get; set; }

        /// <summary>
        /// Optional: Transparenz 0-90(?)
        /// </summary>
        short? MTPBackgroundTransparency { get; set; }

        /// <summary>
        /// Zwischenzeilenabstand bei mehrzeiligen Texten
        /// </summary>
        double MTPLineSpacingFactor { get; set; }
        /// <summary>
        /// Zwischenzeilenabstand bei mehrzeiligen Texten; Beim Erstellen von MText immer up (1) setzen!!
        /// </summary>
        short MTPLineSpacingStyle { get; set; }

        /// <summary>
        /// Texthöhe in [cm]
        /// </summary>
        double MTPTextHeight { get; set; }

        /// <summary>
        /// Aus dieser Zeile wird der Font der multiline-Texte genommen und, dann
        /// wenn MultilineText gesetzt ist, verwendet
        /// </summary>
        string MTPTextStyle { get; set; }


        /// <summary>
        /// optionales Feld zum Aktualisieren bestehender Labels; Selektierung am Objekt; GDONo > 0 , innerhalb einer Objektkonfiguration eindeutig ! GDONo auch für Labeldefinitionen an Linen vorgesehen wegen der zentrischen Platzierung einer optimierten Label-Platzierung im Graph bzw. zwecks HicadGraph-Export == > darf nicht ständig geändert werden , falls Graph-Export unterstützt werden soll.
        /// </summary>
        short? Nr { get; set; }

        /// <summary>
        /// Zur Konfiguration gehörende Objektkonfiguration <see cref="IGipsPointConfiguration"/>.
        /// </summary>
        string Objektkonfiguration { get; set; }

        /// <summary>
        /// Optional: Referenz auf auf das Objekt, in dem der Punkt definiert wird - nur intern verwendet in der GIPS-DataBase
        /// </summary>
        int? ObjektkonfigurationId { get; set; }

        /// <summary>
        /// definiert mit der <see cref="Nr"/> den Unique-Key für die Objektkonfiguration
        /// </summary>
        Gips7Classes Objekttyp { get; }

        /// <summary>
        /// Reihenfolge der Labeldefinition. --> Anzahl der Label pro Objektkonfiguration ist aber begrenzt !
        /// </summary>
        short PositionNo { get; set; }

        /// <summary>
        /// <see cref="EGipsTextAttachment"/>
        /// </summary>
        EGipsTextAttachment TPAttachment { get; set; }

        /// <summary>
        /// Texthöhe in [cm]
        /// </summary>
        double TPHeight { get; set; }
        /// <summary>
        /// Aus dieser Zeile wird der Font des Texts genommen und, dann verwendet wenn nicht Multiline;
        /// die vorhandenen Fonts werden unter Dateiutilities -> Text-Stil-Verwaltung angelegt
        /// </summary>
        string TPTextStyle { get; set; }
        /// <summary>
        /// Breite des Texts
        /// </summary>
        double TPWidthFactor { get; set; }

        /// <summary>
        /// Offset des Texts zum Punkt
        /// </summary>
        double XOffset { get; set; }
        /// <summary>
        /// Offset des Texts zum Punkt
        /// </summary>
        double YOffset { get; set; }

        /// <summary>
        /// These are the content parts of the label. Each part carries its own prefix, postfix and
        /// ZU flag.
        /// </summary>
        System.Collections.Generic.List<LabelContent> ListLabelContent { get; set; }

         /// <summary>
        /// Winkel der Aussenlinie in 90-Grad-Schritten
        /// </summary>
        int? Winkel{ get; set; }

        /// <summary>
        /// Aussenlinie in 90-Grad-Schritten angeben
        /// </summary>
        double? Angle { get; set; }
    }


}
