/*
 * Renderer that maps each string value to a symbol and a label. Correspondences are added, counted
 * and listed, and are read back through out parameters.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Carto;

namespace FOG.Interfaces
{
    public interface IValueUniqueValueRenderer : IValueOrientedRenderer
    {
        Int32 ValuesCount { get; }
        void AddCorrespondence(String value, ISymbol symbol, String label);

        IList<String> Values { get; }

        void GetCorrespondence(String value, out ISymbol symbol, out String label);
    }
}
