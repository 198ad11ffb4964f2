/*
 * Builds Thiessen polygons for a set of points inside an area polygon by feeding ArcObjects
 * geometry into the engine's ThiessenPolygonBuilderForPoints. The area is projected into the
 * structure's calculation spatial reference and simplified. Inputs are wrapped with
 * EsriEngineGeometryFactory, and the output is requested in OutputSpatialReference.
 */
namespace FOG.Common.ThiessenPolygonBuilder
{
    using System.Collections.Generic;
    using System.Linq;

    using ESRI.ArcGIS.Geometry;

    using Thiessen;
    using FOG.Common.ThiessenPolygonBuilder.CoreGeometry;
    using FOG.Interfaces;

    public class ThiessenPolygonForPointClient
    {
        public IFogStructure Structure { get; set; }

        public ISpatialReference OutputSpatialReference { get; set; }

        public IThiessenResultPolygonsCollection Build(IEnumerable<IPoint> points, IPolygon areaPolygon)
        {
            // When unset, the output reference becomes the area polygon's reference and stays set
            // for later Build calls.
            if (this.OutputSpatialReference == null)
            {
                this.OutputSpatialReference = areaPolygon.SpatialReference;
            }

            ISpatialReference calculationSpatialReference = this.Structure.CalculationSpatialReference;

            // The area is projected into the calculation reference and then simplified, so the
            // builder receives valid geometry in calculation coordinates.
            areaPolygon = GeometryUtils.Simplify(GeometryUtils.CopyAndProject(areaPolygon, calculationSpatialReference));
            
            var builder = new ThiessenPolygonBuilderForPoints
                              {
                                  CalculationSpatialReference = EsriEngineGeometryFactory.EsriDefault.CreateSpatialReference(calculationSpatialReference),
                                  CatchmentPolygon = EsriEngineGeometryFactory.EsriDefault.CreateEngineShape(areaPolygon),
                                  OutputSpatialReference = EsriEngineGeometryFactory.EsriDefault.CreateSpatialReference(this.OutputSpatialReference),
                                  Points = points.Select(p => EsriEngineGeometryFactory.EsriDefault.CreateEngineShape(p))
                              };

            IThiessenResultPolygonsCollection polygons = builder.BuildPolygons();

            return polygons;
        }
    }
}
