/*
 * List of 2D points that also reports a shape point count.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
    public interface IVisualizablePoints : IList<IPoint2D>
    {
        int ShapePointCount { get; }
    }
}
