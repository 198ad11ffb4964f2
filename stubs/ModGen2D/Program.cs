// Plain stand-in for the maker's 2D model generator ModGen2D.exe, started by 018's ModGenStarter:
//   ModGen2D.exe "<W>/Modelgenerator_Parameter.xml" "<model output name>" -pipe
// It reads the control file, the model definition W/<modelname>_definition/ (polygons.xml, polyg.xml,
// table.xml, city.xml) and the elevation points (*.xyz) and writes W/<output>_model/: the shapefile
// <output>_model (triangles inside the boundaries and outside the buildings, fields ID, Z, GROUNDTYPE)
// and copies of polyg.xml, table.xml and city.xml. The mesh is a conforming Delaunay triangulation
// (NetTopologySuite) of points on a square grid whose triangles have about the area "maxtrianglesize",
// bound to the domain's edges and the breaklines. Heights: mean of the elevation points in a triangle,
// else inverse-distance weighted; measures set (absolute) or change (relative) them. The generalisation,
// smoothing, curb and sink parameters of the control file are not used by this stand-in.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using NetTopologySuite.Geometries;
using NetTopologySuite.Geometries.Prepared;
using NetTopologySuite.IO.Esri;
using NetTopologySuite.IO.Esri.Dbf.Fields;
using NetTopologySuite.IO.Esri.Shapefiles.Writers;
using NetTopologySuite.Triangulate;

namespace Flooding2DTools
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            args = Pipe.Start(args);
            if (args.Length < 2)
            {
                return Pipe.Failed("usage: ModGen2D.exe <control file> <model output name> [-pipe]");
            }
            try
            {
                return Run(Path.GetFullPath(args[0]), args[1]);
            }
            catch (Exception ex)
            {
                return Pipe.Failed(ex.GetType().Name + ": " + ex.Message);
            }
        }

        private static double? Number(XmlNode module, string name)
        {
            double value;
            string text = module?.SelectSingleNode(name)?.InnerText;
            if (text != null && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            return null;
        }

        private static int Run(string controlFile, string outputName)
        {
            string workspace = Path.GetDirectoryName(controlFile);
            var control = new XmlDocument { XmlResolver = null };
            control.Load(controlFile);
            XmlNode module = control.SelectSingleNode("/RISURSIM/modules/RisoModModule");
            if (module == null)
            {
                return Pipe.Failed("control file has no RISURSIM/modules/RisoModModule: " + controlFile);
            }
            string modelName = module.SelectSingleNode("modelname")?.InnerText ?? "";
            string definitionDirectory = Path.Combine(workspace, modelName + Names.ModelDefinitionExtension);
            string elevationDirectory = Path.Combine(workspace, module.SelectSingleNode("elevation_data_directory")?.InnerText ?? "");
            if (!Directory.Exists(definitionDirectory))
            {
                return Pipe.Failed("model definition not found: " + definitionDirectory);
            }
            if (!Directory.Exists(elevationDirectory))
            {
                return Pipe.Failed("elevation data directory not found: " + elevationDirectory);
            }
            double triangleArea = Number(module, "maxtrianglesize") ?? 0;
            double spacing = triangleArea > 0 ? Math.Sqrt(2 * triangleArea) : Math.Max(Number(module, "interpolation_spacing") ?? 0, 1.0) * 5;
            double binSize = Number(module, "superbin_spacing") ?? 0;
            if (binSize <= 0)
            {
                binSize = spacing;
            }
            Pipe.Message("model definition " + definitionDirectory + ", triangle spacing " + Pipe.Number(spacing));
            Pipe.Progress(0.0);

            // the model definition
            var polygons = PolygonsFile.Read(Path.Combine(definitionDirectory, Names.PolygonsFile));
            Geometry domain = polygons.Domain();
            if (domain.IsEmpty)
            {
                return Pipe.Failed("the model definition holds no model boundary");
            }
            IPreparedGeometry preparedDomain = PreparedGeometryFactory.Prepare(domain);
            Pipe.Progress(0.05);

            // the elevation points near the domain
            Envelope near = domain.EnvelopeInternal.Copy();
            near.ExpandBy(2 * spacing + binSize);
            var elevation = new ElevationPoints(binSize);
            string[] files = XyzFile.FilesIn(elevationDirectory);
            for (int f = 0; f < files.Length; f++)
            {
                foreach (var p in XyzFile.Read(files[f]))
                {
                    if (near.Contains(p[0], p[1]))
                    {
                        elevation.Add(p[0], p[1], p[2]);
                    }
                }
                Pipe.Progress(0.05 + 0.3 * (f + 1) / files.Length);
            }
            if (elevation.Count == 0)
            {
                return Pipe.Failed("no elevation points (*.xyz) near the model boundary in " + elevationDirectory);
            }
            Pipe.Message(elevation.Count + " elevation points from " + files.Length + " file(s)");

            // the mesh
            List<Polygon> triangles = Triangulate(polygons, domain, preparedDomain, spacing);
            if (triangles.Count == 0)
            {
                return Pipe.Failed("the model boundary gives no triangles");
            }
            Pipe.Message(triangles.Count + " triangles");
            Pipe.Progress(0.6);

            // heights, measures and ground classes
            var z = new double[triangles.Count];
            int interpolated = 0;
            for (int i = 0; i < triangles.Count; i++)
            {
                var c = triangles[i].Coordinates;
                if (!elevation.MeanInside(c[0], c[1], c[2], out z[i]))
                {
                    Point centre = triangles[i].Centroid;
                    z[i] = elevation.Interpolate(centre.X, centre.Y);
                    interpolated++;
                }
                if (i % 1000 == 0)
                {
                    Pipe.Progress(0.6 + 0.25 * i / triangles.Count);
                }
            }
            if (interpolated > 0)
            {
                Pipe.Message(interpolated + " triangles without elevation points inside got interpolated heights");
            }
            var groundtype = new int[triangles.Count];
            int defaultClass = DefaultGroundclass(Path.Combine(definitionDirectory, Names.TableFile));
            for (int i = 0; i < triangles.Count; i++)
            {
                groundtype[i] = defaultClass;
            }
            var centres = triangles.Select(t => t.InteriorPoint).ToArray();
            foreach (var item in polygons.Group(PolygonsFile.Groundtypes))
            {
                double? type = item.Number("groundtype");
                ForTrianglesIn(item, centres, i => groundtype[i] = (int)(type ?? defaultClass));
            }
            foreach (var item in polygons.Group(PolygonsFile.Measures))
            {
                double change = item.Number("z_pert") ?? 0;
                bool absolute = item.Number("z_pert_is_absolute") == 1;
                ForTrianglesIn(item, centres, i => z[i] = absolute ? change : z[i] + change);
            }
            Pipe.Progress(0.9);

            // the model folder
            string modelDirectory = Path.Combine(workspace, outputName + Names.ModelDirExtension);
            Directory.CreateDirectory(modelDirectory);
            string shapefile = Path.Combine(modelDirectory, outputName + Names.ModelShapefilePostfix);
            WriteModel(shapefile, triangles, z, groundtype);
            foreach (var name in new[] { Names.PolygFile, Names.TableFile, Names.CityFile })
            {
                string source = Path.Combine(definitionDirectory, name);
                if (File.Exists(source))
                {
                    File.Copy(source, Path.Combine(modelDirectory, name), true);
                }
            }
            Pipe.Progress(1.0);
            return Pipe.Success("model written to " + modelDirectory);
        }

        /// <summary>The ground class of triangles in no ground-class area: the first class of table.xml, else 0.</summary>
        private static int DefaultGroundclass(string tableFile)
        {
            if (!File.Exists(tableFile))
            {
                return 0;
            }
            var doc = new XmlDocument { XmlResolver = null };
            doc.Load(tableFile);
            var first = doc.SelectSingleNode("/RisoSim_table/groundclasses/class") as XmlElement;
            int num;
            return first != null && int.TryParse(first.GetAttribute("num"), NumberStyles.Integer, CultureInfo.InvariantCulture, out num) ? num : 0;
        }

        private static void ForTrianglesIn(PolygonItem item, Point[] centres, Action<int> action)
        {
            Polygon area = PolygonsFile.ToPolygon(item);
            if (area == null)
            {
                return;
            }
            IPreparedGeometry prepared = PreparedGeometryFactory.Prepare(area.IsValid ? (Geometry)area : area.Buffer(0));
            for (int i = 0; i < centres.Length; i++)
            {
                if (prepared.Contains(centres[i]))
                {
                    action(i);
                }
            }
        }

        /// <summary>Triangles of about spacing²/2 covering the domain, their edges following the domain's edges and the breaklines.</summary>
        private static List<Polygon> Triangulate(PolygonsFile polygons, Geometry domain, IPreparedGeometry preparedDomain, double spacing)
        {
            var factory = PolygonsFile.Factory;
            // the constraints: the domain's edges, cut into pieces no longer than the spacing, and the breaklines inside it
            var lines = new List<Geometry>();
            var edges = new NetTopologySuite.Densify.Densifier(domain.Boundary) { DistanceTolerance = spacing }.GetResultGeometry();
            lines.Add(edges);
            foreach (var item in polygons.Group(PolygonsFile.Breaklines))
            {
                if (item.Points.Length < 2)
                {
                    continue;
                }
                Geometry line = factory.CreateLineString(item.Points.Select(c => c.Copy()).ToArray());
                line = new NetTopologySuite.Densify.Densifier(line.Intersection(domain)) { DistanceTolerance = spacing }.GetResultGeometry();
                if (!line.IsEmpty)
                {
                    lines.Add(line);
                }
            }
            Geometry constraints = factory.BuildGeometry(lines).Union();

            // the sites: a square grid inside the domain, not nearer than a third of the spacing to an edge
            var sites = new List<Coordinate>();
            Envelope extent = domain.EnvelopeInternal;
            var edgeIndex = new NetTopologySuite.Operation.Distance.IndexedFacetDistance(constraints);
            for (double y = Math.Floor(extent.MinY / spacing) * spacing; y <= extent.MaxY; y += spacing)
            {
                for (double x = Math.Floor(extent.MinX / spacing) * spacing; x <= extent.MaxX; x += spacing)
                {
                    var site = factory.CreatePoint(new Coordinate(x, y));
                    if (preparedDomain.Contains(site) && edgeIndex.Distance(site) > spacing / 3)
                    {
                        sites.Add(site.Coordinate);
                    }
                }
            }
            Pipe.Progress(0.4);

            Geometry result;
            try
            {
                var builder = new ConformingDelaunayTriangulationBuilder { Constraints = constraints, Tolerance = spacing / 1000 };
                builder.SetSites(factory.CreateMultiPointFromCoords(sites.ToArray()));
                result = builder.GetTriangles(factory);
            }
            catch (Exception ex)
            {
                // constraints the conforming triangulation can't take: a plain Delaunay triangulation of all points
                Pipe.Message("conforming triangulation failed (" + ex.Message + "), the triangles don't follow the edges exactly");
                var builder = new DelaunayTriangulationBuilder { Tolerance = spacing / 1000 };
                builder.SetSites(factory.CreateMultiPointFromCoords(sites.Concat(constraints.Coordinates).ToArray()));
                result = builder.GetTriangles(factory);
            }
            var triangles = new List<Polygon>();
            for (int i = 0; i < result.NumGeometries; i++)
            {
                var triangle = (Polygon)result.GetGeometryN(i);
                if (triangle.Area > 0 && preparedDomain.Contains(triangle.InteriorPoint))
                {
                    triangles.Add(triangle);
                }
            }
            return triangles;
        }

        private static void WriteModel(string basePath, List<Polygon> triangles, double[] z, int[] groundtype)
        {
            foreach (var extension in new[] { ".shp", ".shx", ".dbf", ".prj", ".cpg" })
            {
                if (File.Exists(basePath + extension))
                {
                    File.Delete(basePath + extension);
                }
            }
            var fields = new DbfField[] { new DbfNumericInt32Field("ID"), new DbfNumericDoubleField("Z"), new DbfNumericInt32Field("GROUNDTYPE") };
            using (var writer = Shapefile.OpenWrite(basePath, new ShapefileWriterOptions(ShapeType.Polygon, fields)))
            {
                for (int i = 0; i < triangles.Count; i++)
                {
                    // shapefile rings run clockwise
                    writer.Geometry = triangles[i].Shell.IsCCW ? (Polygon)triangles[i].Reverse() : triangles[i];
                    writer.Fields["ID"].Value = i + 1;
                    writer.Fields["Z"].Value = z[i];
                    writer.Fields["GROUNDTYPE"].Value = groundtype[i];
                    writer.Write();
                }
            }
        }
    }
}
