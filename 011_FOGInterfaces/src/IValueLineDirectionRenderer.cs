/*
 * Renderer that wraps a base renderer and adds a direction arrow marker symbol.
 */
using ESRI.ArcGIS.Display;

namespace FOG.Interfaces
{
    public interface IValueLineDirectionRenderer : IValueOrientedRenderer
    {
        IValueOrientedRenderer BaseRenderer { get; set; }

        IMarkerSymbol DirectionArrow { get; set; }
    }
}
