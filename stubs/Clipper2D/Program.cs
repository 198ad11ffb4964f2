// Plain stand-in for the maker's laser-scan clipper Clipper2D.exe, started by 018's ClipProcessStarter:
//   Clipper2D.exe "<input directory>" "<output directory name>" "<W>/clip_boundaries.xml" -pipe
// It reads the elevation points of every *.xyz file of the input directory and writes those lying inside
// a model boundary (group "boundaries") and outside the boundaries' holes (group "buildings") to
// <output>/clipped.xyz ("x y z" a line). A relative output name is taken in the folder of the boundary
// file (the 2D workspace W); that folder then serves the model generator as elevation data directory.
using System;
using System.IO;
using NetTopologySuite.Algorithm.Locate;
using NetTopologySuite.Geometries;

namespace Flooding2DTools
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            args = Pipe.Start(args);
            if (args.Length < 3)
            {
                return Pipe.Failed("usage: Clipper2D.exe <input directory> <output directory name> <boundary file> [-pipe]");
            }
            try
            {
                return Run(Path.GetFullPath(args[0]), args[1], Path.GetFullPath(args[2]));
            }
            catch (Exception ex)
            {
                return Pipe.Failed(ex.GetType().Name + ": " + ex.Message);
            }
        }

        private static int Run(string inputDirectory, string outputName, string boundaryFile)
        {
            if (!Directory.Exists(inputDirectory))
            {
                return Pipe.Failed("input directory not found: " + inputDirectory);
            }
            string outputDirectory = Path.Combine(Path.GetDirectoryName(boundaryFile), outputName);
            Pipe.Progress(0.0);

            var boundaries = PolygonsFile.Read(boundaryFile);
            Geometry domain = boundaries.Area(PolygonsFile.Boundaries).Difference(boundaries.Area(PolygonsFile.Buildings));
            if (domain.IsEmpty)
            {
                return Pipe.Failed("the boundary file holds no model boundary: " + boundaryFile);
            }
            var locator = new IndexedPointInAreaLocator(domain);
            Envelope extent = domain.EnvelopeInternal;

            string[] files = XyzFile.FilesIn(inputDirectory);
            if (files.Length == 0)
            {
                return Pipe.Failed("no elevation files (*.xyz) in " + inputDirectory);
            }
            long total = 0, kept = 0;
            long size = 0, done = 0;
            foreach (var file in files)
            {
                size += new FileInfo(file).Length;
            }
            Directory.CreateDirectory(outputDirectory);
            string outputFile = Path.Combine(outputDirectory, "clipped.xyz");
            using (var writer = new StreamWriter(outputFile, false))
            {
                foreach (var file in files)
                {
                    foreach (var p in XyzFile.Read(file))
                    {
                        total++;
                        var c = new Coordinate(p[0], p[1]);
                        if (extent.Contains(c) && locator.Locate(c) != Location.Exterior)
                        {
                            writer.WriteLine(XyzFile.Format(p[0], p[1], p[2]));
                            kept++;
                        }
                    }
                    done += new FileInfo(file).Length;
                    Pipe.Progress(size > 0 ? (double)done / size : 1.0);
                }
            }
            Pipe.Message(kept + " of " + total + " points from " + files.Length + " file(s) lie inside the model boundaries");
            Pipe.Progress(1.0);
            return Pipe.Success("clipped elevation points written to " + outputFile);
        }
    }
}
