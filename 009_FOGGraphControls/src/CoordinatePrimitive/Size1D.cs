/*
 * Holds one mutable length as a double, zero by default, and prints it as that bare number.
 */
namespace FOG.GraphControls.CoordinatePrimitive
{
    /// <summary>
    /// Define size.
    /// </summary>
    public sealed class Size1D
    {
        public Size1D()
        {
            SizeX = 0;
        }

        public Size1D(double x)
        {
            SizeX = x;
        }

        public double SizeX { get; set; }

        public override string ToString()
        {
            return SizeX.ToString();
        }
    }
}
