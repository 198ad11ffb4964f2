using System;
using System.Collections.Generic;

namespace Gips.Interface
{
    /// <summary>
    /// Enthält eine Gruppierung der Beschriftungslayern für ein grafisches Objekte (Kanten, Punkte, Flächen)
    /// Einstellbare Attribute: siehe <see cref="IGipsObjectConfiguration"/>
    /// </summary>
    public interface IGipsObjectConfiguration 
    {
        /// <summary>
        /// Eindeutiger Bezeichner der Gruppierung 
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Kommentar der Gruppierung
        /// </summary>
        string Kommentar { get; set; }

        /// <summary>
        /// Objekttyp, für den die <see cref="IGipsObjectConfiguration"/> gegeben ist
        /// </summary>
        Gips7Classes Objekttyp { get; set; }

        /// <summary>
        /// Anzulegender Layer beim ausgewählten Objekttyp
        /// </summary>
        string Layer { get; set; }

        /// <summary>
        /// ACAD-Farbe des Objekt
        /// </summary>
        short ColorIndex { get; set; }

        /// <summary>
        /// Liste der LayerConfigurations, die hier gruppiert sind
        /// </summary>
        List<IGipsLabelConfiguration> ListLabelConfiguration { get; }
    }
}
