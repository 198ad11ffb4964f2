namespace Thiessen.CoreGeometry
{
    /// <summary>
    /// Plain coordinate pair; the spatial reference is given separately where it is used.
    /// </summary>
    public class CoordinateSystemIgnorantEnginePoint
    {
        public double X { get; set; }

        public double Y { get; set; }
    }
}
