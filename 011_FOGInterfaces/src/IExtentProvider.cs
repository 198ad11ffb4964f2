/*
 * Exposes a read-only ArcGIS envelope as an extent.
 */
using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
    public interface IExtentProvider
    {
        IEnvelope Envelope { get; }
    }
}
