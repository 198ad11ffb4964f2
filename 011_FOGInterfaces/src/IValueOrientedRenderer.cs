/*
 * Picks an ArcGIS symbol for a value plus additional info, holds a default symbol, and builds a
 * legend group.
 */
using System;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Carto;

namespace FOG.Interfaces
{
    public interface IValueOrientedRenderer
    {
        ISymbol GetSymbol(Object value, Object additionalInfo);

        ISymbol DefaultSymbol { get; set; }

        ILegendGroup MakeLegendGroup();
    }
}
