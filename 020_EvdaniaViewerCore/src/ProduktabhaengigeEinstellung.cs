using System;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;

namespace Evdania.Viewer.Core
{
    /// <summary>
    /// How the network view draws its elements: node size and outline, link width, text height
    /// and the colours of node and link types. Read from the user's or the shared settings file
    /// (Netzansicht.config.xml), else the defaults.
    /// </summary>
    [Serializable]
    public class ProduktabhaengigeEinstellung
    {
        private const string Dateiname = "Netzansicht.config.xml";

        public float KnotenSize { get; set; } = 4f;
        public float KnotenSizeEingefaerbt { get; set; } = 6f;
        public bool KnotenMitUmrandung { get; set; } = true;
        public float KanteWidth { get; set; } = 1f;
        public float KanteWidthEingefaerbt { get; set; } = 2f;
        public float TextHeight { get; set; } = 6f;

        /// <summary>Colour of nodes by element type number (index); types beyond the list use the first.</summary>
        [XmlArrayItem("Farbe")]
        public string[] KnotenFarben { get; set; } = { "Blue", "DarkBlue", "Teal", "Purple", "DarkGreen", "Brown" };

        public string KantenFarbe { get; set; } = "Gray";
        public string KantenFarbeSonderbauwerk { get; set; } = "DarkOrange";

        public Color getKnotenFarbe(int elementtypNummer)
        {
            string name = KnotenFarben.Length == 0 ? "Blue" : KnotenFarben[elementtypNummer >= 0 && elementtypNummer < KnotenFarben.Length ? elementtypNummer : 0];
            return Color.FromName(name);
        }

        /// <summary>Colour of links; pipes (true) and special structures differ.</summary>
        public Color getKantenFarbe(bool istRohr)
        {
            return Color.FromName(istRohr ? KantenFarbe : KantenFarbeSonderbauwerk);
        }

        public static ProduktabhaengigeEinstellung GetDefaults(ApplicationSettingsBase settings)
        {
            return new ProduktabhaengigeEinstellung();
        }

        /// <summary>
        /// The settings from the user's folder, else from the shared folder, else the defaults.
        /// </summary>
        public static ProduktabhaengigeEinstellung CreateFromConfig(string localPath, string commonPath, string productName,
            string configFile, ProduktabhaengigeEinstellung defaults)
        {
            var serializer = new XmlSerializer(typeof(ProduktabhaengigeEinstellung));
            foreach (string folder in new[] { localPath, commonPath })
            {
                if (string.IsNullOrEmpty(folder)) continue;
                string file = Path.Combine(folder, Dateiname);
                if (!File.Exists(file)) continue;
                using (var reader = new StreamReader(file))
                {
                    return (ProduktabhaengigeEinstellung)serializer.Deserialize(reader);
                }
            }
            return defaults;
        }
    }
}
