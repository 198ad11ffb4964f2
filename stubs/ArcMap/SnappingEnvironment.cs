// Plain stand-in for the ArcMap host: the "ESRI Snapping" extension (ISnappingEnvironment, IExtension):
// snapping on or off, as the user sets it; it snaps nothing.
using ESRI.ArcGIS.Controls;
using ESRI.ArcGIS.esriSystem;

namespace ArcMap
{
    /// <summary>The snapping environment's switch.</summary>
    public class SnappingEnvironment : ISnappingEnvironment, IExtension
    {
        public string Name => "ESRI Snapping";

        public void Startup(ref object initializationData)
        {
        }

        public void Shutdown()
        {
        }

        public bool Enabled { get; set; } = true;
    }
}
