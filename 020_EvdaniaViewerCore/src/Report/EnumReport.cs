using System;

namespace Evdania.Viewer.Core.Report
{
    using System;

    /// <summary>
    /// Aggregations-Typen
    /// </summary>
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    public enum TypAggregat
    {

        /// <remarks/>
        Ohne,

        /// <remarks/>
        Summe,

        /// <remarks/>
        Anzahl,

        /// <remarks/>
        Minimum,

        /// <remarks/>
        Maximum,

        /// <remarks/>
        Durchschnitt,
    }

    /// <summary>
    /// Orientierung des Berichtes (z.B. beim Drucken)
    /// </summary>
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public enum BerichtOrientierung 
    {
        /// <remarks/>
        Hochformat,

        /// <remarks/>
        Querformat,
    }

    /// <summary>
    /// Orientierung des Abschnittes auf einem Bericht-Dokument
    /// </summary>
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public enum BerichtAbschnittOrientierung
    {

        /// <remarks/>
        Hochformat,

        /// <remarks/>
        Querformat,
    }

    /// <summary>
    /// Welcher Anteil wird im diagramm angezeigt?
    /// </summary>
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public enum BerichtAbschnittEnumDisplayMode
    {
        NurDisplayName,
        WertMitDisplayName,
        NurWert,
    }

    /// <summary>
    /// Typ der angezeigten textlei (normaler Zeilenabstand, reine Überschrift)
    /// </summary>
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    public enum TypFormat
    {
        Überschrift,

        Standard,
    }

    /// <summary>
    /// Moegliche Auszeichnungen
    /// </summary>
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    public enum TypAuszeichnung
    {

        Normal,

        Fett,

        Kursiv,

        Unterstrichen,

        FettKursiv,

        Hintergrundfarbe,

        HintergrundfarbeFett,

        FettUnterstrichen,
    }

       /// <summary>
   /// Enum Chart Type
   /// </summary>
   [Serializable]
   [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
   public enum TypEnumChartType
   {
       DateTime,
       Double,
       Rain,
       Sum,
       VolumenSekunde,
       VolumenMinute,
       Step,
       Profilbreite,
   }



}
