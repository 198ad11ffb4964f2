/*
 * Adds drawing on top of the weak context's map spatial reference and units.
 */
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.esriSystem;

namespace Fog.Extension.Network.Design
{
    public interface IMapCooperationContext : IWeakMapCooperationContext
    {
        void DrawGeometryInActiveView(IGeometry geometry, ISymbol symbol);
        /// <summary>
        /// Symbols kept for manholes and pipes, which callers can read and replace.
        /// </summary>
        ISymbol ManholeSymbol { get; set; }
        ISymbol PipeSymbol { get; set; }

        void UpdateScreen();
    }
}
