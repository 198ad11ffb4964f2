using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Evdania.Viewer.Core
{
    /// <summary>A longitudinal section: its name and the nodes and links along it, in order.</summary>
    [Serializable]
    public partial class TypLaengsschnitt
    {
        [XmlAttribute]
        public string Name { get; set; } = string.Empty;

        [XmlElement("Knoten")]
        public List<string> Knotenliste { get; set; } = new List<string>();

        [XmlElement("Kante")]
        public List<string> Kantenliste { get; set; } = new List<string>();

        public override string ToString()
        {
            return Name;
        }
    }
}
