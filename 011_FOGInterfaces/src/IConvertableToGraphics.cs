/*
 * Contract for objects that convert themselves to graphics in an ArcGIS active view.
 */
using ESRI.ArcGIS.Carto;

namespace FOG.Interfaces
{
    public interface IConvertableToGraphics
    {
        void ConvertToGraphics(IActiveView activeView, IConvertToGraphicsSettings settings);
    }
}
