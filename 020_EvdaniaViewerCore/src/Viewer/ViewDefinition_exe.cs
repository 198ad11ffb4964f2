using System;
using System.Xml;
using Evdania.Viewer.Core.Report;


namespace Evdania.Viewer.Core.Viewer
{
    #region enums

    /// <summary>
    /// Standard table view
    /// </summary>
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    public enum TypStandardansicht
    {
        Tabelle,
        Formular,
    }

    /// <summary>
    /// Object type of a table
    /// </summary>
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public enum TypTabelleObjekttyp
    {
        Kante,
        Knoten,
    }

    /// <summary>
    /// AggregationsTypen
    /// </summary>
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    public enum TypAggregat
    {

        Ohne,

        Summe,

        Anzahl,

        Minimum,

        Maximum,

        Durchschnitt,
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

    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public enum ViewdefinitionEinfaerbungObjekttyp
    {
        Kante,
        Knoten,
    }

    /// <summary>
    /// Product type
    /// </summary>
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    public enum TypProdukt
    {

        /// <remarks/>
        EXTRAN,

        /// <remarks/>
        EXTRAN_2D,

        /// <remarks/>
        HYSTEM,

        /// <remarks/>
        ZEBEV,

        /// <remarks/>
        VOLUME,

        /// <remarks/>
        LANGZEIT,

        /// <remarks/>
        KOSIM,

        /// <remarks/>
        KANALNETZ,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("HE-MODELL")]
        HEMODELL,

        Default,

        MESSDATEN,
    }

    #endregion enums
}
