using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geometry;

namespace FOG.GraphControls
{
    /// <summary>
    /// The ESRI Display drawer perforems drawing of geomrtry objects in the display
    /// </summary>
    public sealed class SimpleEsriDisplayDrawer : BaseEsriDisplayDrawer
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="display">The display</param>
        /// <param name="extent">The clipping extent</param>
        public SimpleEsriDisplayDrawer(IDisplay display, IEnvelope extent)
            : base(display, extent) { }
    }
}
