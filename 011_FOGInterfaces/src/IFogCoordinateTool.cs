/*
 * A tool with a settable owner name and a settable coordinate receiver.
 */
using ESRI.ArcGIS.Geodatabase;
using Microsoft.Win32;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
    public interface IFogCoordinateTool
    {
        string OwnerName { get; set; }

        IFOGCoordinateToolReceiver CoordinateReceiver { get; set; }
    }
}
