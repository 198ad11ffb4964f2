using System;
using System.Collections.Generic;

namespace CalveNia.HE7Flooding2D
{
    /// <summary>
    /// A message of a started program with the points and lines it is about, in the coordinates of
    /// the model.
    /// </summary>
    public class GisEventArgs : EventArgs
    {
        public class Point
        {
            public double x;
            public double y;
        }

        public class Line
        {
            public Point start;
            public Point end;
        }

        public GisEventArgs(int id, string message)
        {
            Id = id;
            Message = message;
            Points = new List<Point>();
            Lines = new List<Line>();
        }

        public int Id { get; private set; }

        public string Message { get; private set; }

        public List<Point> Points { get; private set; }

        public List<Line> Lines { get; private set; }
    }
}
