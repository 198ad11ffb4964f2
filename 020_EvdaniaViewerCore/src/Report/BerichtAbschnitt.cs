using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

namespace Evdania.Viewer.Core.Report
{
    /// <summary>
    /// A section of a report definition: its title, the table it needs and its content, a table,
    /// a block of rows or a diagram.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class BerichtAbschnitt
    {
        [XmlElement("Abfrage")]
        public string Abfrage { get; set; }

        [XmlElement("Abfrage2")]
        public string Abfrage2 { get; set; }

        [XmlElement("Hinweistext")]
        public string Hinweistext { get; set; }

        [XmlElement("Tabelle", typeof(BerichtAbschnittTabelle))]
        [XmlElement("Zeilenweise", typeof(BerichtAbschnittZeilenweise))]
        [XmlElement("Diagramm", typeof(TypGanglinie))]
        public object Item { get; set; }

        [XmlAttribute(DataType = "Name")]
        public string Name { get; set; }

        [XmlAttribute]
        public string Bezeichnung { get; set; }

        /// <summary>The table the section reads; without rows in it the section has no data.</summary>
        [XmlAttribute]
        public string RelevanteTabelle { get; set; }

        /// <summary>The section is left out for data of this class (a value of EVDANIA$VARIABLEN).</summary>
        [XmlAttribute]
        public string InvisibleKlasse { get; set; }

        [XmlAttribute]
        [DefaultValue(BerichtAbschnittOrientierung.Hochformat)]
        public BerichtAbschnittOrientierung Orientierung { get; set; } = BerichtAbschnittOrientierung.Hochformat;

        [XmlAttribute]
        [DefaultValue(BerichtAbschnittEnumDisplayMode.NurDisplayName)]
        public BerichtAbschnittEnumDisplayMode EnumDisplayMode { get; set; } = BerichtAbschnittEnumDisplayMode.NurDisplayName;

        /// <summary>Chosen in the report manager to be printed.</summary>
        [XmlAttribute]
        [DefaultValue(true)]
        public bool Anzeigen { get; set; } = true;

        /// <summary>The section's condition allows it for the open database (set by the report manager).</summary>
        [XmlIgnore]
        public bool BedingungShowAbschnittResult { get; set; } = true;

        /// <summary>The database has data for the section (set by the report manager).</summary>
        [XmlIgnore]
        public bool HatDaten { get; set; } = true;
    }

    /// <summary>A section shown as a table of the query's rows with the given columns.</summary>
    [Serializable]
    public class BerichtAbschnittTabelle
    {
        [XmlElement("Zeile")]
        public List<TypTabellenzeile> Zeile { get; set; } = new List<TypTabellenzeile>();

        /// <summary>Column holding the variable name of tables split into parts.</summary>
        [XmlAttribute]
        public string Variable { get; set; }

        /// <summary>Key column that pairs the rows of two databases in a comparison report.</summary>
        [XmlAttribute]
        public string PKeySpalte { get; set; }

        [XmlAttribute]
        public bool MitZellenRahmen { get; set; }

        /// <summary>Width of the table in cm.</summary>
        [XmlAttribute]
        public double Breite { get; set; }

        [XmlIgnore]
        public bool BreiteSpecified { get; set; }

        /// <summary>A new group starts when the value of this column changes.</summary>
        [XmlAttribute]
        public string SpezGruppierungSpalte { get; set; }
    }

    /// <summary>A row of the column definitions of a table section.</summary>
    [Serializable]
    public class TypTabellenzeile
    {
        [XmlElement("Spalte")]
        public List<TypSpalte> Spalte { get; set; } = new List<TypSpalte>();
    }

    /// <summary>A section shown as labelled rows, each with its own query.</summary>
    [Serializable]
    public class BerichtAbschnittZeilenweise
    {
        [XmlElement("Zeile")]
        public List<BerichtAbschnittZeilenweiseZeile> Zeile { get; set; } = new List<BerichtAbschnittZeilenweiseZeile>();

        /// <summary>Width of the label column, e.g. "5cm".</summary>
        [XmlAttribute]
        public string BreiteBeschriftung { get; set; }

        [XmlAttribute]
        public string BreiteInhalt { get; set; }

        [XmlAttribute]
        public bool RechtsbündigInhalt { get; set; }
    }

    [Serializable]
    public class BerichtAbschnittZeilenweiseZeile : TypZeile
    {
    }
}
