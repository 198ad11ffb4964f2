// Plain stand-in for the maker's 2D tools (ModGen2D.exe, Clipper2D.exe, Simulation2D.exe): the progress
// lines they print. With "-pipe" they are the lines 018's ProcessStarter reads (keyword, blank, rest);
// without it the same lines are printed for a person reading the console.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Flooding2DTools
{
    internal static class Pipe
    {
        private static bool s_pipe;

        /// <summary>Reads "-pipe" from the command line and returns the other arguments in their order.</summary>
        public static string[] Start(string[] args)
        {
            s_pipe = args.Any(a => a == "-pipe");
            Console.Out.Flush();
            var output = new System.IO.StreamWriter(Console.OpenStandardOutput(), new System.Text.UTF8Encoding(false)) { AutoFlush = true };
            Console.SetOut(output);
            return args.Where(a => a != "-pipe").ToArray();
        }

        public static void Progress(double fraction)
        {
            int percent = (int)Math.Round(Math.Max(0.0, Math.Min(1.0, fraction)) * 100);
            Console.WriteLine(s_pipe ? "PROGRESS " + percent : percent + " %");
        }

        public static void Message(string text)
        {
            Console.WriteLine(s_pipe ? "MESSAGE " + OneLine(text) : text);
        }

        public static void Error(string text)
        {
            Console.WriteLine(s_pipe ? "ERROR " + OneLine(text) : "Error: " + text);
        }

        /// <summary>A message with places: the points (x, y) and lines (x1, y1, x2, y2) it is about.</summary>
        public static void Gis(string text, IEnumerable<double[]> points, IEnumerable<double[]> lines)
        {
            Console.WriteLine("GIS " + OneLine(text));
            foreach (var p in points)
            {
                Console.WriteLine("POINT " + Number(p[0]) + " " + Number(p[1]));
            }
            foreach (var l in lines)
            {
                Console.WriteLine("LINE " + Number(l[0]) + " " + Number(l[1]) + " " + Number(l[2]) + " " + Number(l[3]));
            }
            Console.WriteLine("ENDGIS");
        }

        public static int Success(string text)
        {
            Console.WriteLine("FINISHED SUCCESS " + OneLine(text));
            return 0;
        }

        public static int Failed(string text)
        {
            Error(text);
            Console.WriteLine("FINISHED FAILED " + OneLine(text));
            return 1;
        }

        public static string Number(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        private static string OneLine(string text)
        {
            return (text ?? "").Replace("\r", " ").Replace("\n", " ");
        }
    }
}
