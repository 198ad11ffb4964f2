using ESRI.ArcGIS.Geometry;

namespace FOG.Common.ThiessenPolygonBuilder.CoreGeometry
{
    /// <summary>
    /// A Thiessen engine geometry backed by an ArcObjects geometry.
    /// </summary>
    public interface IEsriEngineGeometry
    {
        /// <summary>The ArcObjects geometry the engine geometry stands for.</summary>
        IGeometry EsriShape { get; }
    }
}
