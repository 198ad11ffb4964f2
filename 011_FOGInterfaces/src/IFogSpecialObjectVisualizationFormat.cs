namespace FOG.Interfaces
{
    /// <summary>
    /// Interface to display units and value formatting of special object data
    /// </summary>
    public interface IFogSpecialObjectVisualizationFormat
    {
        /// <summary>
        /// Unit labels for the X and Y axes.
        /// </summary>
        string UnitX { get;}
        string UnitY { get; }
    }
}
