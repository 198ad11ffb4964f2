using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace Evdania.Viewer.Core.Report
{
    public enum TypZeileFormat
    {
        Standard,
        Ueberschrift,
    }

    /// <summary>Tolerance of a parameter group when two databases are compared.</summary>
    [Serializable]
    public class TypParametergruppeToleranzWertepaar
    {
        [XmlAttribute]
        public string Parametergruppe { get; set; }

        [XmlAttribute]
        public double Toleranz { get; set; }
    }

    /// <summary>A value definition that belongs to a parameter group with a comparison tolerance.</summary>
    [Serializable]
    public abstract class TypToleranzWert
    {
        [XmlAttribute]
        public string VerglToleranzParamGruppe { get; set; }

        /// <summary>The tolerance of the value's parameter group; 0 when it has none.</summary>
        public double GetToleranz(List<TypParametergruppeToleranzWertepaar> toleranzen)
        {
            if (string.IsNullOrEmpty(VerglToleranzParamGruppe) || toleranzen == null)
            {
                return 0;
            }
            TypParametergruppeToleranzWertepaar paar = toleranzen.FirstOrDefault(t => t.Parametergruppe == VerglToleranzParamGruppe);
            return paar == null ? 0 : paar.Toleranz;
        }
    }

    /// <summary>A column of a table section.</summary>
    [Serializable]
    public class TypSpalte : TypToleranzWert
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string DisplayName { get; set; }

        [XmlAttribute]
        public string Unit { get; set; }

        /// <summary>Name of the value list (Enum) the column's values are shown by.</summary>
        [XmlAttribute]
        public string Enum { get; set; }

        /// <summary>Width in cm; 0 for automatic.</summary>
        [XmlAttribute]
        public double Breite { get; set; }

        [XmlAttribute]
        [DefaultValue(TypAggregat.Ohne)]
        public TypAggregat Aggregat { get; set; } = TypAggregat.Ohne;

        [XmlAttribute]
        public int Nachkommastellen { get; set; }

        [XmlAttribute]
        [DefaultValue(1.0)]
        public double Faktor { get; set; } = 1.0;

        [XmlIgnore]
        public bool BreiteSpecified { get; set; }

        /// <summary>The column is left out for data of this class.</summary>
        [XmlAttribute]
        public string InvisibleKlasse { get; set; }
    }

    /// <summary>A text with its emphasis and width.</summary>
    [Serializable]
    public class TypZeileText
    {
        [XmlText]
        public string Text { get; set; } = string.Empty;

        [XmlAttribute]
        public string Breite { get; set; }

        [XmlAttribute]
        [DefaultValue(TypAuszeichnung.Normal)]
        public TypAuszeichnung Auszeichnung { get; set; } = TypAuszeichnung.Normal;
    }

    /// <summary>The value part of a row: its query and how the values are shown.</summary>
    [Serializable]
    public class TypZeileInhalt : TypToleranzWert
    {
        public string Abfrage { get; set; }

        /// <summary>Query used when the first one returns nothing.</summary>
        public string AbfrageAlternativ { get; set; }

        [XmlAttribute]
        [DefaultValue(1)]
        public int AnzahlWerte { get; set; } = 1;

        [XmlAttribute]
        [DefaultValue(TypAuszeichnung.Normal)]
        public TypAuszeichnung Auszeichnung { get; set; } = TypAuszeichnung.Normal;

        [XmlAttribute]
        public string Breite { get; set; }

        [XmlAttribute]
        public string Enum { get; set; }

        [XmlAttribute]
        public int Nachkommastellen { get; set; }

        [XmlAttribute]
        public string TextPraefix { get; set; }

        [XmlAttribute]
        public string Unit { get; set; }
    }

    /// <summary>A labelled row of a row-wise section.</summary>
    [Serializable]
    public class TypZeile
    {
        public TypZeileText Beschriftung { get; set; } = new TypZeileText();

        public TypZeileInhalt Inhalt { get; set; } = new TypZeileInhalt();

        public TypZeileText TextHinten { get; set; }

        [XmlAttribute]
        [DefaultValue(TypZeileFormat.Standard)]
        public TypZeileFormat Format { get; set; } = TypZeileFormat.Standard;

        /// <summary>Space above the row, e.g. "2mm".</summary>
        [XmlAttribute]
        public string Abstand { get; set; }

        [XmlAttribute]
        public string InvisibleKlasse { get; set; }
    }

    /// <summary>A named value list: stored values with the text shown for them.</summary>
    [Serializable]
    public class TypEnum
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlElement("Wertepaar")]
        public List<TypEnumWertepaar> Wertepaar { get; set; } = new List<TypEnumWertepaar>();

        /// <summary>Show the texts of the list even where only values are asked for.</summary>
        [XmlAttribute]
        public bool ImmerUebersetzen { get; set; }
    }

    [Serializable]
    public class TypEnumWertepaar
    {
        [XmlAttribute]
        public int Wert { get; set; }

        [XmlAttribute]
        public string DisplayName { get; set; }
    }

    /// <summary>A curve chosen for a report section: curve type, element and section.</summary>
    [Serializable]
    public class TypDiagrammausgabe
    {
        [XmlAttribute]
        public string Ganglinientyp { get; set; } = string.Empty;

        [XmlAttribute]
        public string Name { get; set; } = string.Empty;

        [XmlAttribute]
        public string Abschnittsname { get; set; } = string.Empty;

        public override string ToString()
        {
            return Ganglinientyp + ": " + Name;
        }
    }

    /// <summary>An axis of a diagram: caption, unit and kind of values.</summary>
    [Serializable]
    public class TypDiagrammAchse
    {
        [XmlAttribute]
        public string DisplayName { get; set; }

        [XmlAttribute]
        public string Unit { get; set; }

        [XmlAttribute]
        [DefaultValue(TypEnumChartType.Double)]
        public TypEnumChartType Typ { get; set; } = TypEnumChartType.Double;

        /// <summary>Share of the value range added above the largest value.</summary>
        [XmlAttribute]
        public double MaxOffset { get; set; }
    }

    /// <summary>A variable of a diagram: its number and the query listing the elements.</summary>
    [Serializable]
    public class TypGanglinieVariable
    {
        [XmlAttribute]
        public string Nummer { get; set; }

        [XmlAnyElement]
        public XmlNode[] Item { get; set; }
    }

    /// <summary>A constant line of a diagram (e.g. the invert or the cover level).</summary>
    [Serializable]
    public class TypGanglinieKonstante
    {
        public string Abfrage { get; set; }

        [XmlAttribute]
        public string Bezeichnung { get; set; }

        [XmlAttribute]
        public string Unit { get; set; }

        [XmlAttribute]
        public int Nachkommastellen { get; set; }

        [XmlAttribute]
        public bool LinieZeichnen { get; set; } = true;
    }

    /// <summary>Chart type by the value a query returns.</summary>
    [Serializable]
    public class TypSqlChartType
    {
        public string SQL { get; set; }

        [XmlArrayItem("Wertezuordnung")]
        public List<TypDictionaryValueChartTypeWertezuordnung> DictionaryValueChartType { get; set; } = new List<TypDictionaryValueChartTypeWertezuordnung>();
    }

    [Serializable]
    public class TypDictionaryValueChartTypeWertezuordnung
    {
        [XmlAttribute]
        public string Value { get; set; }

        [XmlAttribute]
        public string ChartType { get; set; }
    }

    /// <summary>A diagram section: the curve's queries, axes, constants and variables.</summary>
    [Serializable]
    public class TypGanglinie
    {
        public string SQL { get; set; }

        public string SQL2 { get; set; }

        public TypDiagrammAchse XAchse { get; set; }

        public TypDiagrammAchse YAchse { get; set; }

        [XmlElement("Konstante")]
        public List<TypGanglinieKonstante> Konstante { get; set; } = new List<TypGanglinieKonstante>();

        [XmlElement("Variable")]
        public List<TypGanglinieVariable> Variable { get; set; } = new List<TypGanglinieVariable>();

        public TypSqlChartType SqlChartType { get; set; }

        /// <summary>Query that limits the curve to the simulation period.</summary>
        public string NurSimulationszeitraum { get; set; }

        [XmlAttribute]
        public string DisplayName { get; set; }

        /// <summary>Assembly and class of an add-on that draws the curve.</summary>
        [XmlAttribute]
        public string Assembly { get; set; }

        [XmlAttribute]
        public string Klasse { get; set; }
    }
}
