/*
 * Renderer that maps value intervals to symbols and labels. Intervals are added with from/to
 * bounds and read back by index through out parameters.
 */
using System;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Carto;

namespace FOG.Interfaces
{
    public interface IValueClassBreaksRenderer : IValueOrientedRenderer
    {
        Int32 IntervalCount { get; }

        void AddInterval(Double from, Double to, ISymbol symbol, String label);

        void GetInterval(Int32 index, out Double from, out Double to, out ISymbol symbol, out String label);        
    }
}
