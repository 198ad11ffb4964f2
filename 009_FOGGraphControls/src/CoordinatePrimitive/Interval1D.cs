namespace FOG.GraphControls.CoordinatePrimitive
{
    /// <summary>
    /// Defines a single coordinate interval.
    /// </summary>
    public sealed class Interval1D
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public Interval1D()
        {
        }

        /// <summary>
        /// Constructor setting the location and the size.
        /// </summary>
        public Interval1D(int location, int size)
        {
            // Location and Size are device pixel values; the value of Size is not checked.
            Location = location;
            Size = size;
        }

        /// <summary>
        /// Specifies the Location of the Interval on a 1D axis.
        /// </summary>
        public int Location { get; set; }

        /// <summary>
        /// Specifies the Size of the Interval from the Location specified.
        /// </summary>
        public int Size { get; set; }
    }
}
