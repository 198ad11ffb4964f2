using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Evdania.Viewer.Core.Report;

namespace Evdania.Viewer.Core.Viewer
{
    /// <summary>
    /// The typed part of a view definition (*.view.config.xml) the mass evaluation and the
    /// element views use: columns of the mass evaluation, indexes and views to create. Elements
    /// it does not name are skipped when reading.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class Viewdefinition
    {
        private static readonly XmlSerializer s_Serializer = new XmlSerializer(typeof(Viewdefinition));

        [XmlElement("Massenauswertung")]
        public List<ViewdefinitionSpalte> Massenauswertung { get; set; } = new List<ViewdefinitionSpalte>();

        [XmlElement("Index")]
        public List<ViewdefinitionIndex> Index { get; set; } = new List<ViewdefinitionIndex>();

        [XmlElement("Ansicht")]
        public List<TypAnsicht> Ansicht { get; set; } = new List<TypAnsicht>();

        public static bool Deserialize(string xml, out Viewdefinition obj, out Exception exception)
        {
            exception = null;
            obj = null;
            try
            {
                using (var reader = new StringReader(xml))
                {
                    obj = (Viewdefinition)s_Serializer.Deserialize(XmlReader.Create(reader));
                }
                return true;
            }
            catch (Exception e)
            {
                exception = e;
                return false;
            }
        }

        public static bool LoadFromFile(string fileName, out Viewdefinition obj, out Exception exception)
        {
            obj = null;
            exception = null;
            try
            {
                return Deserialize(File.ReadAllText(fileName), out obj, out exception);
            }
            catch (Exception e)
            {
                exception = e;
                return false;
            }
        }
    }

    /// <summary>A column of the mass evaluation: its query per database and whether it is shown.</summary>
    [Serializable]
    public class ViewdefinitionSpalte
    {
        private static readonly XmlSerializer s_Serializer = new XmlSerializer(typeof(ViewdefinitionSpalte), new XmlRootAttribute("Massenauswertung"));

        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string DisplayName { get; set; }

        /// <summary>Display name of the table the value comes from.</summary>
        [XmlAttribute]
        public string TabellenDisplayName { get; set; }

        [XmlAttribute]
        [DefaultValue(true)]
        public bool Visible { get; set; } = true;

        /// <summary>The column comes from a view the evaluation creates.</summary>
        [XmlAttribute]
        public bool IsViewSpalte { get; set; }

        public string SQL { get; set; }

        /// <summary>The column as the XML element of a view definition.</summary>
        public string Serialize()
        {
            var settings = new XmlWriterSettings { OmitXmlDeclaration = true };
            var names = new XmlSerializerNamespaces();
            names.Add(string.Empty, string.Empty);
            using (var text = new StringWriter())
            using (XmlWriter writer = XmlWriter.Create(text, settings))
            {
                s_Serializer.Serialize(writer, this, names);
                writer.Flush();
                return text.ToString();
            }
        }
    }

    [Serializable]
    public class ViewdefinitionIndex
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string Tabelle { get; set; }

        /// <summary>The indexed columns, separated by commas.</summary>
        [XmlAttribute]
        public string Spalten { get; set; }

        [XmlAttribute]
        public bool IsPrimaryKey { get; set; }
    }

    /// <summary>A database view: its name, query and columns.</summary>
    [Serializable]
    public class TypAnsicht
    {
        [XmlAttribute]
        public string Name { get; set; }

        public string SQL { get; set; }

        [XmlElement("Spalte")]
        public List<TypSpalte> Spalte { get; set; } = new List<TypSpalte>();
    }
}
