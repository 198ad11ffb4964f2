/*
 * A single coordinate on one axis; it defaults to zero and prints as the bare number.
 */
namespace FOG.GraphControls.CoordinatePrimitive
{
    /// <summary>
    /// Define point on an axis.
    /// </summary>
    public sealed class Point1D
    {
        public Point1D()
        {
            X = 0;
        }

        public Point1D(double x)
        {
            X = x;
        }

        public double X { get; set; }

        public override string ToString()
        {
            return X.ToString();
        }
    }
}
