/*
 * Wraps an ArcObjects multipoint as an engine multipoint, exposing its extent, emptiness, cloning,
 * point addition and reprojection. ShapeExtent returns null while InternalShape is unset, but the
 * other members use the shape directly, so it has to be set before they are called.
 */
using ESRI.ArcGIS.Geometry;
using Thiessen.Core.Classic.Diagrams;
using Thiessen.CoreGeometry;

namespace FOG.Common.ThiessenPolygonBuilder.CoreGeometry
{
    public class EsriEngineMultipoint : EngineMultipoint, IEsriEngineGeometry
    {

        public IMultipoint InternalShape { get; set; }

        Extent extent;

        public override Extent ShapeExtent
        {
            get
            {
                var envelope = (InternalShape != null) ? InternalShape.Envelope : null;
                if (envelope == null)
                    return null;
                // One Extent object is reused and refilled on every read, so an Extent returned
                // earlier changes when the property is read again.
                if (extent == null)
                {
                    extent = new Extent();
                }
                extent.XMax = envelope.XMax;
                extent.XMin = envelope.XMin;
                extent.YMax = envelope.YMax;
                extent.YMin = envelope.YMin;
                return extent;
            }
        }

        public override bool IsEmpty
        {
            get { return GeometryUtils.IsNullOrEmpty(InternalShape); }
        }

        #region IEngineGeometry Members

        public override IEngineGeometry CreateClone()
        {
            return EsriEngineGeometryFactory.EsriDefault.CreateEngineShape(GeometryUtils.CreateCopy(InternalShape));
        }

        public override void AddPoint(IEnginePoint point)
        {
            var esriPoint = ((EsriEnginePoint)point).InternalShape;
            // The caller's own ArcObjects point is handed to GeometryUtils.Project with this
            // multipoint's spatial reference and then added to the collection.
            GeometryUtils.Project(esriPoint, this.InternalShape.SpatialReference);
            ((IPointCollection)this.InternalShape).AddPoint(esriPoint, ref CommonUtils.Missing, ref CommonUtils.Missing);
        }

        IGeometry IEsriEngineGeometry.EsriShape
        {
            get { return this.InternalShape; }
        }
        #endregion

        public override void Project(IEngineSpatialReference spatialReference)
        {
            GeometryUtils.Project(this.InternalShape, ((EsriEngineSpatialReference)spatialReference).InternalSpatialReference);
        }
    }
}
