// Plain stand-in for the ArcMap host: the page of the layout (IPage), a letter-size sheet in inches.
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;

namespace ArcMap
{
    /// <summary>The layout's page and the part of it a printer prints.</summary>
    public class Page : IPage
    {
        public IEnvelope PrintableBounds
        {
            get
            {
                IEnvelope bounds = new EnvelopeClass();
                bounds.XMin = 0.25;
                bounds.YMin = 0.25;
                bounds.XMax = 8.25;
                bounds.YMax = 10.75;
                return bounds;
            }
        }
    }
}
