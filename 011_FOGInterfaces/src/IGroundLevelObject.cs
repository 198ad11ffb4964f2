/*
 * A ground level line kept as an indexed, editable, enumerable list of 2D points with a network
 * ID, which can also be turned into device points for a given view port.
 */
using System.Collections.Generic;
using System.Drawing;

namespace FOG.Interfaces
{
  public interface IGroundLevelObject : IConstructObject, INetworkIdentifiable, IEnumerable<IPoint2D>
  {
    IPoint2D this[int index] { get; set; }

    int Count { get; }

    void Add(IPoint2D point2D);

    void AddRange(IEnumerable<IPoint2D> points);

    IList<Point> GetViewPortPoints(IViewPortDeviceConverter viewPortConverter);

    void Clear();
  }
}
