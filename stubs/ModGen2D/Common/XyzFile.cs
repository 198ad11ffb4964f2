// Plain stand-in for the maker's 2D tools: the elevation (laser-scan) points, text files *.xyz with one
// point "x y z" a line (blanks, tabs, ',' or ';' between the numbers; other lines are skipped).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Flooding2DTools
{
    internal static class XyzFile
    {
        private static readonly char[] Separators = { ' ', '\t', ',', ';' };

        public static string[] FilesIn(string directory)
        {
            return Directory.GetFiles(directory, "*.xyz").OrderBy(f => f, StringComparer.Ordinal).ToArray();
        }

        public static bool TryParse(string line, out double x, out double y, out double z)
        {
            x = y = z = 0;
            var parts = line.Split(Separators, StringSplitOptions.RemoveEmptyEntries);
            return parts.Length >= 3
                && double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                && double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y)
                && double.TryParse(parts[2], NumberStyles.Float, CultureInfo.InvariantCulture, out z);
        }

        public static IEnumerable<double[]> Read(string file)
        {
            foreach (var line in File.ReadLines(file))
            {
                double x, y, z;
                if (TryParse(line, out x, out y, out z))
                {
                    yield return new[] { x, y, z };
                }
            }
        }

        public static string Format(double x, double y, double z)
        {
            return Pipe.Number(x) + " " + Pipe.Number(y) + " " + Pipe.Number(z);
        }
    }
}
