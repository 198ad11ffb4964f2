using System;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Evdania.Business.Framework;
using Evdania.Extran.Data.DataObjects;

namespace PelraRo
{
    /// <summary>
    /// Reads KOSTRA grid cells from an XML file the user picks into the system, one KostraDO per
    /// cell element:
    /// <code>
    /// &lt;Kostra&gt;
    ///   &lt;Rasterfeld Name="..." Zeile="49" Spalte="29" Jahresabschnitt="Jahr"&gt;
    ///     &lt;T1D15min&gt;10.2&lt;/T1D15min&gt; ... &lt;T100D72std&gt;151.0&lt;/T100D72std&gt;
    ///   &lt;/Rasterfeld&gt;
    /// &lt;/Kostra&gt;
    /// </code>
    /// Attributes and child elements are matched to the properties of the same name; numbers are
    /// read with the invariant culture. A cell whose name exists already is updated.
    /// </summary>
    class ImportKostraXml
    {
        private readonly EvdaniaSystem m_System;

        public ImportKostraXml(EvdaniaSystem system)
        {
            m_System = system;
        }

        /// <summary>Asks for the file and reads it; returns the number of cells read (0 when cancelled).</summary>
        public int Read()
        {
            using (var dlg = new OpenFileDialog())
            {
                dlg.CheckFileExists = true;
                dlg.Filter = "KOSTRA (*.xml)|*.xml";
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return 0;
                }
                return Read(dlg.FileName);
            }
        }

        public int Read(string fileName)
        {
            var doc = new XmlDocument();
            doc.Load(fileName);
            int count = 0;
            foreach (XmlNode node in doc.SelectNodes("/Kostra/Rasterfeld"))
            {
                XmlAttribute nameAttribute = node.Attributes["Name"];
                if (nameAttribute == null || string.IsNullOrEmpty(nameAttribute.Value))
                {
                    throw new FormatException("Rasterfeld ohne Name in " + fileName);
                }
                KostraDO kostra = m_System.GetByName<KostraDO>(nameAttribute.Value, true);
                foreach (XmlAttribute a in node.Attributes)
                {
                    if (a.Name != "Name")
                    {
                        SetValue(kostra, a.Name, a.Value);
                    }
                }
                foreach (XmlNode child in node.ChildNodes)
                {
                    if (child.NodeType == XmlNodeType.Element)
                    {
                        SetValue(kostra, child.Name, child.InnerText);
                    }
                }
                count++;
            }
            return count;
        }

        private static void SetValue(KostraDO kostra, string property, string text)
        {
            PropertyInfo info = typeof(KostraDO).GetProperty(property);
            if (info == null || !info.CanWrite)
            {
                throw new FormatException("Unbekannter Wert: " + property);
            }
            object value = info.PropertyType == typeof(string)
                ? (object)text
                : Convert.ChangeType(text.Trim(), info.PropertyType, CultureInfo.InvariantCulture);
            info.SetValue(kostra, value, null);
        }
    }
}
