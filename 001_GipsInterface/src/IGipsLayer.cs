namespace Gips.Interface
{
    /// <summary>
    /// Interface, um Layer aus einer Konfiguration anzulegen
    /// </summary>
    public interface IGipsLayer
    {
        /// <summary>
        /// Eindeutiger Bezeichner 
        /// </summary>
        string Name { get; set; }
        /// <summary>
        /// Kommentar des Layers
        /// </summary>
        string Kommentar { get; set; }
        /// <summary>
        /// Farbe des Layers
        /// </summary>
        short ColorIndex { get; set; }
        /// <summary>
        /// Transparenz des Layers
        /// </summary>
        short Transparency { get; set; }
        /// <summary>
        /// Ob der Layer eingeschalten ist
        /// </summary>
        bool OnOff { get; set; }
        /// <summary>
        /// Ob der Layer gefroren ist
        /// </summary>
        bool Freeze { get; set; }
        /// <summary>
        /// Ob der Layer gesperrt ist
        /// </summary>
        bool Locked { get; set; }
        /// <summary>
        /// Linientyp des Layer
        /// </summary>
        string LineType { get; set; }
        /// <summary>
        /// Legt den Layer beim Einfügen der Linie ggf. in der DWG/DXF an
        /// </summary>
        bool CreateOnDemand { get; set; }
        /// <summary>
        /// Beschriftung des Layers, wenn er dargestellt wird.
        /// </summary>
        string DisplayText { get; set; }
        /// <summary>
        /// Objekttyp des Layers
        /// </summary>
        Gips7Classes Objekttyp { get; set; }
    }

}
