/*
 * Holds one straight output edge: the two end vertices and the source lines on its right and left
 * with their indices. MISSING_ID marks a side with no line. Length and IsEmpty both measure the
 * distance between VVertexA and VVertexB; IsEmpty compares it with ThiessenUtils.Epsilon.
 */
using System.Diagnostics;
using Thiessen.CommonCore;

namespace Thiessen.Core.Linear.AddAlgorithm {
    [DebuggerDisplay("edge {VVertexA.X}, {VVertexA.Y} -- {VVertexB.X}, {VVertexB.Y}")]
    public class SimpleLineEdge
    {
        public const int MISSING_ID = -1;

        public Line2D RightData { get; set; }
        public int RightId { get; set;  }
        public Line2D LeftData { get; set; }
        public int LeftId { get; set;  }
        public SimpleVector VVertexA { get; set; }
        public SimpleVector VVertexB { get; set; }
        public bool Ignore { get; set; }
        
        public SimpleLineEdge()
        {
            // Both sides start unassigned; the converter fills them from the diagram edge's left
            // and right line data.
            RightId = MISSING_ID;
            LeftId = MISSING_ID;
        }

        public void SetLine(Line2D line)
        {
            // New vectors are built from the line's coordinates, so the edge keeps its own vertex
            // objects.
            VVertexA = new SimpleVector(line.Start.X, line.Start.Y);
            VVertexB = new SimpleVector(line.End.X, line.End.Y);
        }

        public double Length 
        {
            get
            {
                return Vector.Dist(VVertexA, VVertexB);
            }
        }

        public bool IsEmpty { get { return Vector.Dist(VVertexA, VVertexB) < ThiessenUtils.Epsilon; } }
    }

    public class SimpleVector : Vector<Line2D>{
        public SimpleVector() { }
        public SimpleVector(double x, double y) : base(x, y) {}
        public SimpleVector(SimpleVector vector) : base(vector) {}
    }
}
