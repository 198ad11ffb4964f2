/*
 * A mutable 2D point with double X and Y coordinates.
 */
namespace FOG.Interfaces
{
  public interface IPoint2D
  {
    double X { get; set; }

    double Y { get; set; }
  }
}
