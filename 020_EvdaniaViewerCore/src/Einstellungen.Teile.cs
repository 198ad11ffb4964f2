using System;
using System.Xml.Serialization;

namespace Evdania.Viewer.Core
{
    /// <summary>Company data printed in the report header.</summary>
    [Serializable]
    public class EinstellungenFirmendaten
    {
        public string Logo { get; set; } = string.Empty;
        public string Buero1 { get; set; } = string.Empty;
        public string Buero2 { get; set; } = string.Empty;
        public string Strasse { get; set; } = string.Empty;
        public string Ort { get; set; } = string.Empty;
        public string Telefon { get; set; } = string.Empty;
        public string Fax { get; set; } = string.Empty;
        public string EMail { get; set; } = string.Empty;
        public string Web { get; set; } = string.Empty;
    }

    /// <summary>Saved column layout of a table window.</summary>
    [Serializable]
    public class EinstellungenTabellenfenster
    {
        [XmlAttribute]
        public string Title { get; set; } = string.Empty;
    }

    /// <summary>Saved position and size of a window, by its title.</summary>
    [Serializable]
    public class EinstellungenFenster
    {
        [XmlAttribute]
        public string Title { get; set; } = string.Empty;
        [XmlAttribute]
        public int X { get; set; }
        [XmlAttribute]
        public int Y { get; set; }
        [XmlAttribute]
        public int Width { get; set; }
        [XmlAttribute]
        public int Height { get; set; }
    }

    [Serializable]
    public class EinstellungenFrmViewerMain
    {
        /// <summary>Show the action menu of the viewer windows.</summary>
        [XmlAttribute]
        public bool ShowMenueAktion { get; set; } = true;
    }

    /// <summary>The folder projects are looked for in.</summary>
    [Serializable]
    public class EinstellungenProjektverzeichnis
    {
        [XmlAttribute]
        public string Pfad { get; set; }
    }

    /// <summary>A question the user chose not to be asked again, by dialog title.</summary>
    [Serializable]
    public class EinstellungenAbschaltbarerDialog
    {
        [XmlAttribute]
        public string Title { get; set; } = string.Empty;
        [XmlAttribute]
        public bool Anzeigen { get; set; } = true;
    }
}
