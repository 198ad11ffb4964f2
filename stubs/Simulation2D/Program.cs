// Plain stand-in for the maker's 2D surface flow engine Simulation2D.exe, started by 018's Simulation2DStarter:
//   Simulation2D.exe "<W>/<result>_result/config.xml" -pipe
// It reads config.xml (RISURSIM/ENGINE: STARTTIME, ENDTIME, PrintInterval, OutputTimesteps,
// MinExchangeTimestep, MaxExchangeTimestep, ResultName; RISURSIM/modules/RisoSurfModule: modelname,
// modelshapefile, delay), the model triangles (field Z, GROUNDTYPE), table.xml (Manning's n of the ground
// classes) and city.xml (manholes and inlets) of the model folder, and writes beside config.xml the
// shapefile <result>_result (the model triangles with the water level WL_0..WL_n of each output step and
// the highest level WLevelMax) and a copy of polyg.xml. No sewer model is coupled to this stand-in: it
// takes the sewer as surcharged, so each manhole and inlet lets its qmaxtosewer (m³/s) flow onto the
// surface for the whole 2D run, and the water spreads by a plain explicit scheme (SurfaceModel).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using NetTopologySuite.Geometries;
using NetTopologySuite.Index.Strtree;
using NetTopologySuite.IO.Esri;
using NetTopologySuite.IO.Esri.Dbf.Fields;
using NetTopologySuite.IO.Esri.Shapefiles.Writers;

namespace Flooding2DTools
{
    /// <summary>
    /// Main passes its arguments through Pipe.Start, and Run checks config.xml before reading any
    /// model, returning through Pipe.Failed on the first missing or invalid setting; Main also
    /// turns any thrown exception into such a failure. Run then reads the triangles with their
    /// Manning's n, adds the coupling inflows, and advances the SurfaceModel from 0 to the run's
    /// length (ENDTIME minus STARTTIME minus delay). Each step comes from StableStep, capped by
    /// MaxExchangeTimestep, raised to at least MinExchangeTimestep (or 0.01 s when that is not
    /// positive), then capped by 60 s and by the time left, and shortened so it ends on the next
    /// output time. Levels are recorded at each output step, each cell's highest level is updated
    /// after every step, and all of them go into one result shapefile.
    /// </summary>
    internal static class Program
    {
        private const double DefaultManning = 0.03;
        private const int MaximumOutputSteps = 250;

        private static int Main(string[] args)
        {
            args = Pipe.Start(args);
            if (args.Length < 1)
            {
                return Pipe.Failed("usage: Simulation2D.exe <config.xml> [-pipe]");
            }
            try
            {
                return Run(Path.GetFullPath(args[0]));
            }
            catch (Exception ex)
            {
                return Pipe.Failed(ex.GetType().Name + ": " + ex.Message);
            }
        }

        private static string Text(XmlDocument doc, string path)
        {
            return doc.SelectSingleNode(path)?.InnerText?.Trim();
        }

        private static double? Number(XmlDocument doc, string path)
        {
            double value;
            string text = Text(doc, path);
            if (text != null && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            return null;
        }

        private static DateTime? Time(XmlDocument doc, string path)
        {
            DateTime value;
            string text = Text(doc, path);
            if (text != null && DateTime.TryParseExact(text, new[] { "dd.MM.yyyy HH:mm:ss", "dd.MM.yyyy HH:mm:ss.fff" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out value))
            {
                return value;
            }
            return null;
        }

        private static int Run(string configFile)
        {
            string resultDirectory = Path.GetDirectoryName(configFile);
            var config = new XmlDocument { XmlResolver = null };
            config.Load(configFile);
            DateTime? start = Time(config, "/RISURSIM/ENGINE/STARTTIME");
            DateTime? end = Time(config, "/RISURSIM/ENGINE/ENDTIME");
            double printInterval = Number(config, "/RISURSIM/ENGINE/PrintInterval") ?? 0;
            bool outputSteps = !string.Equals(Text(config, "/RISURSIM/ENGINE/OutputTimesteps"), "false", StringComparison.OrdinalIgnoreCase);
            double minStep = Number(config, "/RISURSIM/ENGINE/MinExchangeTimestep") ?? 0;
            double maxStep = Number(config, "/RISURSIM/ENGINE/MaxExchangeTimestep") ?? 0;
            string resultName = Text(config, "/RISURSIM/ENGINE/ResultName");
            string modelDirectory = Text(config, "/RISURSIM/modules/RisoSurfModule/modelname");
            string modelShapefile = Text(config, "/RISURSIM/modules/RisoSurfModule/modelshapefile");
            double delay = Number(config, "/RISURSIM/modules/RisoSurfModule/delay") ?? 0;
            if (start == null || end == null)
            {
                return Pipe.Failed("config.xml needs RISURSIM/ENGINE/STARTTIME and ENDTIME (dd.MM.yyyy HH:mm:ss)");
            }
            if (string.IsNullOrEmpty(resultName) || string.IsNullOrEmpty(modelDirectory) || string.IsNullOrEmpty(modelShapefile))
            {
                return Pipe.Failed("config.xml needs RISURSIM/ENGINE/ResultName and RISURSIM/modules/RisoSurfModule/modelname and modelshapefile");
            }
            modelDirectory = Path.Combine(resultDirectory, modelDirectory);
            double duration = (end.Value - start.Value).TotalSeconds - delay;
            if (duration <= 0)
            {
                return Pipe.Failed("the 2D run has no time: ENDTIME is not after STARTTIME + delay");
            }
            int outputCount = 0;
            if (outputSteps)
            {
                if (printInterval <= 0)
                {
                    return Pipe.Failed("PrintInterval must be greater than 0 when OutputTimesteps is true");
                }
                outputCount = (int)Math.Floor(duration / printInterval + 1e-9) + 1;
                if (outputCount > MaximumOutputSteps)
                {
                    return Pipe.Failed(outputCount + " output steps: a shapefile holds at most " + MaximumOutputSteps + " (choose a longer output timestep)");
                }
            }
            string modelFile = Path.Combine(modelDirectory, modelShapefile + ".shp");
            if (!File.Exists(modelFile))
            {
                return Pipe.Failed("model not found: " + modelFile);
            }
            Pipe.Progress(0.0);

            SurfaceModel model = ReadModel(modelFile, ReadManning(Path.Combine(modelDirectory, Names.TableFile)));
            AddCouplingPoints(model, Path.Combine(modelDirectory, Names.CityFile));
            Pipe.Message(model.Cells.Count + " cells, " + model.FaceCount + " faces, run of " + Pipe.Number(duration) + " s");

            // the run: output step k at k * PrintInterval after the 2D start
            var levels = new List<double[]>();
            var maximum = Enumerable.Range(0, model.Cells.Count).Select(model.Level).ToArray();
            double time = 0;
            double nextOutput = 0;
            int lastPercent = -1;
            long steps = 0;
            while (true)
            {
                if (outputSteps && levels.Count < outputCount && time >= nextOutput - 1e-9)
                {
                    levels.Add(Enumerable.Range(0, model.Cells.Count).Select(model.Level).ToArray());
                    nextOutput = levels.Count * printInterval;
                }
                if (time >= duration - 1e-9)
                {
                    break;
                }
                double dt = model.StableStep();
                if (maxStep > 0)
                {
                    dt = Math.Min(dt, maxStep);
                }
                dt = Math.Max(dt, minStep > 0 ? minStep : 0.01);
                dt = Math.Min(dt, Math.Min(60.0, duration - time));
                if (outputSteps && levels.Count < outputCount)
                {
                    dt = Math.Min(dt, nextOutput - time);
                }
                model.Step(dt);
                time += dt;
                steps++;
                for (int i = 0; i < maximum.Length; i++)
                {
                    maximum[i] = Math.Max(maximum[i], model.Level(i));
                }
                int percent = (int)(95 * time / duration);
                if (percent != lastPercent)
                {
                    Pipe.Progress(percent / 100.0);
                    lastPercent = percent;
                }
            }
            double volume = Enumerable.Range(0, model.Cells.Count).Sum(i => model.Depth[i] * model.Area[i]);
            Pipe.Message(steps + " time steps, " + Pipe.Number(Math.Round(volume, 3)) + " m³ of water on the surface at the end");

            string basePath = Path.Combine(resultDirectory, resultName + Names.ResultShapefilePostfix);
            WriteResult(basePath, model, levels, maximum);
            string polyg = Path.Combine(modelDirectory, Names.PolygFile);
            if (File.Exists(polyg))
            {
                File.Copy(polyg, Path.Combine(resultDirectory, Names.PolygFile), true);
            }
            Pipe.Progress(1.0);
            return Pipe.Success("results written to " + resultDirectory);
        }

        /// <summary>Manning's n of each ground class of table.xml.</summary>
        private static Dictionary<int, double> ReadManning(string tableFile)
        {
            var manning = new Dictionary<int, double>();
            if (!File.Exists(tableFile))
            {
                return manning;
            }
            var doc = new XmlDocument { XmlResolver = null };
            doc.Load(tableFile);
            foreach (XmlElement c in doc.SelectNodes("/RisoSim_table/groundclasses/class"))
            {
                int num;
                double n;
                if (int.TryParse(c.GetAttribute("num"), NumberStyles.Integer, CultureInfo.InvariantCulture, out num)
                    && double.TryParse(c.GetAttribute("manning"), NumberStyles.Float, CultureInfo.InvariantCulture, out n) && n > 0)
                {
                    manning[num] = n;
                }
            }
            return manning;
        }

        private static SurfaceModel ReadModel(string modelFile, Dictionary<int, double> manningOfClass)
        {
            var model = new SurfaceModel();
            var z = new List<double>();
            var manning = new List<double>();
            using (var reader = Shapefile.OpenRead(modelFile))
            {
                bool hasClass = reader.Fields.Any(f => f.Name == "GROUNDTYPE");
                bool hasId = reader.Fields.Any(f => f.Name == "ID");
                bool deleted;
                while (reader.Read(out deleted))
                {
                    var polygon = (reader.Geometry as Polygon) ?? (reader.Geometry as MultiPolygon)?.GetGeometryN(0) as Polygon;
                    if (deleted || polygon == null || polygon.Area <= 0)
                    {
                        continue;
                    }
                    model.Cells.Add(polygon);
                    model.Ids.Add(hasId ? Convert.ToInt32(reader.Fields["ID"].Value ?? 0) : model.Cells.Count);
                    z.Add(Convert.ToDouble(reader.Fields["Z"].Value ?? 0.0));
                    double n;
                    int groundclass = hasClass ? Convert.ToInt32(reader.Fields["GROUNDTYPE"].Value ?? 0) : 0;
                    manning.Add(manningOfClass.TryGetValue(groundclass, out n) ? n : DefaultManning);
                }
            }
            model.Z = z.ToArray();
            model.Manning = manning.ToArray();
            model.Build();
            return model;
        }

        /// <summary>Each manhole and inlet pours its qmaxtosewer into the cell it lies in.</summary>
        private static void AddCouplingPoints(SurfaceModel model, string cityFile)
        {
            if (!File.Exists(cityFile))
            {
                Pipe.Message("no city.xml in the model folder: no water enters the surface");
                return;
            }
            var index = new STRtree<int>();
            for (int i = 0; i < model.Cells.Count; i++)
            {
                index.Insert(model.Cells[i].EnvelopeInternal, i);
            }
            var doc = new XmlDocument { XmlResolver = null };
            doc.Load(cityFile);
            var outside = new List<double[]>();
            int coupled = 0;
            foreach (XmlElement point in doc.SelectNodes("/RISURSIM/Manholes/Manhole|/RISURSIM/Inlets_risosurf/Inlet"))
            {
                double x = double.Parse(point.GetAttribute("xloc"), CultureInfo.InvariantCulture);
                double y = double.Parse(point.GetAttribute("yloc"), CultureInfo.InvariantCulture);
                double q;
                double.TryParse(point.GetAttribute("qmaxtosewer"), NumberStyles.Float, CultureInfo.InvariantCulture, out q);
                var location = PolygonsFile.Factory.CreatePoint(new Coordinate(x, y));
                int cell = index.Query(location.EnvelopeInternal).Where(i => model.Cells[i].Covers(location)).DefaultIfEmpty(-1).First();
                if (cell < 0)
                {
                    outside.Add(new[] { x, y });
                    continue;
                }
                model.Inflow[cell] += Math.Max(0, q);
                coupled++;
            }
            Pipe.Message(coupled + " coupling points pour water onto the surface");
            if (outside.Count > 0)
            {
                Pipe.Gis("Coupling points outside the 2D model", outside, Enumerable.Empty<double[]>());
            }
        }

        private static void WriteResult(string basePath, SurfaceModel model, List<double[]> levels, double[] maximum)
        {
            foreach (var extension in new[] { ".shp", ".shx", ".dbf", ".prj", ".cpg" })
            {
                if (File.Exists(basePath + extension))
                {
                    File.Delete(basePath + extension);
                }
            }
            var fields = new List<DbfField> { new DbfNumericInt32Field("ID"), new DbfNumericDoubleField("Z", 14, 4) };
            for (int k = 0; k < levels.Count; k++)
            {
                fields.Add(new DbfNumericDoubleField("WL_" + k, 14, 4));
            }
            fields.Add(new DbfNumericDoubleField("WLevelMax", 14, 4));
            using (var writer = Shapefile.OpenWrite(basePath, new ShapefileWriterOptions(ShapeType.Polygon, fields.ToArray())))
            {
                for (int i = 0; i < model.Cells.Count; i++)
                {
                    writer.Geometry = model.Cells[i];
                    writer.Fields["ID"].Value = model.Ids[i];
                    writer.Fields["Z"].Value = model.Z[i];
                    for (int k = 0; k < levels.Count; k++)
                    {
                        writer.Fields["WL_" + k].Value = levels[k][i];
                    }
                    writer.Fields["WLevelMax"].Value = maximum[i];
                    writer.Write();
                }
            }
        }
    }
}
