using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Evdania.Viewer.Core
{
    /// <summary>
    /// The project settings a user saves to a file and loads again: the windows open per product
    /// (curves, longitudinal sections, tables), the report settings and the coordinate option.
    /// </summary>
    [Serializable]
    [XmlRoot("Projekteinstellung", Namespace = "", IsNullable = false)]
    public partial class Projekteinstellung
    {
        [XmlAttribute]
        public string Bezeichnung { get; set; } = string.Empty;

        [XmlAttribute]
        public string Kommentar { get; set; } = string.Empty;

        [XmlAttribute]
        public bool IgnoreKoordinate0 { get; set; } = true;

        [XmlElement("ProduktbezogeneEinstellungen")]
        public List<ProjekteinstellungProduktbezogeneEinstellungen> ProduktbezogeneEinstellungen { get; set; } = new List<ProjekteinstellungProduktbezogeneEinstellungen>();

        private static readonly XmlSerializer s_Serializer = new XmlSerializer(typeof(Projekteinstellung));

        /// <summary>Reads the settings file; false with the exception when it cannot be read.</summary>
        public static bool LoadFromFile(string fileName, ref Projekteinstellung einstellung, ref Exception exception)
        {
            try
            {
                using (var reader = new StreamReader(fileName))
                {
                    einstellung = (Projekteinstellung)s_Serializer.Deserialize(reader);
                }
                return true;
            }
            catch (Exception e)
            {
                exception = e;
                return false;
            }
        }

        public void SaveToFile(string fileName)
        {
            using (var writer = new StreamWriter(fileName))
            {
                s_Serializer.Serialize(writer, this);
            }
        }

        /// <summary>True when the name is a usable file name with the given extension (e.g. ".hevproj").</summary>
        public static bool ValidateDateiname(string fileName, string extension)
        {
            if (string.IsNullOrWhiteSpace(fileName) || fileName.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
            {
                return false;
            }
            return string.Equals(Path.GetExtension(fileName), extension, StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>The windows and report settings of one product.</summary>
    [Serializable]
    public class ProjekteinstellungProduktbezogeneEinstellungen
    {
        [XmlAttribute]
        public string Produkt { get; set; } = string.Empty;

        [XmlElement("Ganglinie")]
        public List<TypDiagramm> GanglinienFenster { get; set; } = new List<TypDiagramm>();

        [XmlElement("Laengsschnitt")]
        public List<TypLaengsschnitt> LaengsschnittFenster { get; set; } = new List<TypLaengsschnitt>();

        [XmlElement("Tabelle")]
        public List<TypTabelle> TabellenFenster { get; set; } = new List<TypTabelle>();

        public ProjekteinstellungBerichtseinstellungen Berichtseinstellungen { get; set; }
    }

    [Serializable]
    public class ProjekteinstellungBerichtseinstellungen
    {
        [XmlAttribute]
        public bool mitNachtraeglichDefiniertenGLs { get; set; }

        [XmlElement("Ganglinie")]
        public List<TypDiagramm> GanglinienBericht { get; set; } = new List<TypDiagramm>();
    }

    /// <summary>A curve window: the curve type (display name of its definition) for an element.</summary>
    [Serializable]
    public class TypDiagramm
    {
        [XmlAttribute]
        public string Ganglinientyp { get; set; } = string.Empty;

        /// <summary>The element, or "from - to" for curves of two elements.</summary>
        [XmlAttribute]
        public string Name { get; set; } = string.Empty;

        [XmlAttribute]
        public string Abschnittsname { get; set; } = string.Empty;

        public override string ToString()
        {
            return Ganglinientyp + " " + Name;
        }
    }

    /// <summary>A table window: the table or view, its title and kind.</summary>
    [Serializable]
    public class TypTabelle
    {
        [XmlAttribute]
        public string Name { get; set; } = string.Empty;

        [XmlAttribute]
        public string Tabellentitel { get; set; } = string.Empty;

        [XmlAttribute]
        public string Art { get; set; } = string.Empty;

        /// <summary>Key column that pairs the rows of two databases in a comparison table.</summary>
        [XmlAttribute]
        public string PKeySpalte { get; set; } = "NAME";

        public override string ToString()
        {
            return Tabellentitel;
        }
    }
}
