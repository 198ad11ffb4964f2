/*
 * Creates ArcObjects-backed implementations of the engine geometry types used by the Thiessen
 * polygon code. The factory methods return empty wrappers or build a geometry through
 * GeometryUtils. The CreateEngineShape overloads wrap an existing ArcObjects object by reference,
 * so the wrapper and the caller share one shape. Wrapper classes call back into this factory
 * through EsriDefault when they clone themselves or return their parts, which works only after an
 * instance of this class has been set as the default.
 */
using System.Collections.Generic;
using System.Linq;

using ESRI.ArcGIS.Geometry;
using Thiessen.CoreGeometry;
using ESRI.ArcGIS.esriSystem;

namespace FOG.Common.ThiessenPolygonBuilder.CoreGeometry
{
    public class EsriEngineGeometryFactory : EngineGeometryFactory
    {

        public static EsriEngineGeometryFactory EsriDefault
        {
            // The as cast yields null when the shared default is a different factory type, and any
            // caller that dereferences the result then fails.
            get { return EngineGeometryFactory.Default as EsriEngineGeometryFactory; }
            set { EngineGeometryFactory.Default = value; }
        }

        public override IEngineSpatialReference CreateSpatialReference()
        {
            return new EsriEngineSpatialReference();
        }
        public IEngineSpatialReference CreateSpatialReference(ISpatialReference esriSpatialReference)
        {
            // The given ArcObjects spatial reference is held by reference in the new wrapper.
            return new EsriEngineSpatialReference { InternalSpatialReference = esriSpatialReference };
        }

        #region IEngineGeometryFactory Members

        public override IEnginePoint CreatePoint()
        {
            return new EsriEnginePoint();
        }

        public override IEngineMultipoint CreateMultipoint()
        {
            return new EsriEngineMultipoint();
        }

        public override IEnginePolyline CreatePolyline()
        {
            return new EsriEnginePolyline();
        }


        public override IEngineSegment CreateSegment()
        {
            return new EsriEngineSegment();
        }

        public override IEnginePath CreatePath()
        {
            return new EsriEnginePath();
        }

        public override IEngineRing CreateRing()
        {
            return new EsriEngineRing();
        }

        public override IEnginePolygon CreatePolygon(IEnumerable<CoordinateSystemIgnorantEnginePoint> points, IEngineSpatialReference spatialReference)
        {
            // Each point is reduced to its X and Y in a WKSPoint. The spatial reference must be an
            // EsriEngineSpatialReference, or the cast throws.
            var esriPolygon = GeometryUtils.CreatePolygon(points.Select(p => new WKSPoint { X = p.X, Y = p.Y }), ((EsriEngineSpatialReference)spatialReference).InternalSpatialReference);
            ((ITopologicalOperator2)esriPolygon).IsKnownSimple = true;
            return this.CreateEngineShape(esriPolygon);
        }


        public override IEnginePolygon CreatePolygon()
        {
            return new EsriEnginePolygon();
        }

        public override IEngineMultipoint CreateCompatibleMultipoint(IEngineGeometry originalShape)
        {
            // The new multipoint has no points. It only copies the spatial reference of the
            // original, which must implement IEsriEngineGeometry.
            return new EsriEngineMultipoint
            {
                InternalShape = new MultipointClass
                {
                    SpatialReference = ((IEsriEngineGeometry)originalShape).EsriShape.SpatialReference
                }
            };

        }

        public override IEnginePath CreateCompatiblePath(IEngineGeometry originalShape)
        {
            return new EsriEnginePath
            {
                InternalShape = new PathClass
                {
                    SpatialReference = ((IEsriEngineGeometry)originalShape).EsriShape.SpatialReference
                }
            };
        }

        public override IEngineSegment CreateLineSegment(IEnginePoint start, IEnginePoint end)
        {
            // Both points must be EsriEnginePoint. The line from GeometryUtils is cast to ISegment
            // so that the segment overload of CreateEngineShape is chosen.
            return this.CreateEngineShape((ISegment)GeometryUtils.CreateLine(((EsriEnginePoint)start).InternalShape, ((EsriEnginePoint)end).InternalShape));
        }

        public override IEnginePolygon CreatePolygon(IEnumerable<IEnginePoint> points)
        {
            var esriPolygon = GeometryUtils.CreatePolygon(points.Select(p => ((EsriEnginePoint)p).InternalShape));
            ((ITopologicalOperator2)esriPolygon).IsKnownSimple = true;
            return this.CreateEngineShape(esriPolygon);
        }

        public override IEnginePoint CreatePoint(double x, double y, IEngineSpatialReference spatialReference)
        {
            return this.CreateEngineShape(GeometryUtils.CreatePoint(x, y, ((EsriEngineSpatialReference)spatialReference).InternalSpatialReference));
        }

        public override double ConvertFromMetersToGeometryUnits(double distanceInMeters, IEngineGeometry geometry)
        {
            // The conversion uses the spatial reference of the given geometry, so the same number
            // of meters can give different results for geometries in different references.
            return CommonUtils.ConvertMetersToSpatialReferenceUnits(distanceInMeters, ((IEsriEngineGeometry)geometry).EsriShape.SpatialReference);
        }
        #endregion





        /// <summary>
        /// Each overload stores the given object as is, so edits made through the wrapper change
        /// the caller's ArcObjects shape.
        /// </summary>
        public IEnginePoint CreateEngineShape(IPoint esriShape)
        {
            return new EsriEnginePoint { InternalShape = esriShape };
        }

        public IEngineMultipoint CreateEngineShape(IMultipoint esriShape)
        {
            return new EsriEngineMultipoint { InternalShape = esriShape };
        }

        public IEnginePolyline CreateEngineShape(IPolyline esriShape)
        {
            return new EsriEnginePolyline { InternalShape = esriShape };
        }

        public IEnginePath CreateEngineShape(IPath esriShape)
        {
            return new EsriEnginePath { InternalShape = esriShape };
        }

        public IEngineRing CreateEngineShape(IRing esriShape)
        {
            return new EsriEngineRing { InternalShape = esriShape };
        }

        public IEnginePolygon CreateEngineShape(IPolygon esriShape)
        {
            return new EsriEnginePolygon { InternalShape = esriShape };
        }

        public IEngineSegment CreateEngineShape(ISegment esriShape)
        {
            return new EsriEngineSegment { InternalShape = esriShape };
        }

    }
}
