/*
 * Extends the weak context's read-only map reference and units with symbol drawing, manhole and
 * pipe symbols, and screen refresh.
 */
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Display;

namespace FOG.Extension.Network.Design
{
    interface IMapCooperationContext : IWeakMapCooperationContext
    {
        /// <summary>
        /// Draws the given geometry in the active view with the given symbol.
        /// </summary>
        void DrawGeometryInActiveView(IGeometry geometry, ISymbol symbol);

        ISymbol ManholeSymbol { get; set; }
        ISymbol PipeSymbol    { get; set; }

        void UpdateScreen();
    }
}
