namespace FOG.Interfaces
{
    /// <summary>
    /// A table column that gives its own display format for the grid cells.
    /// </summary>
    public interface IFogSpecialObjectTableColumnFormatProvider
    {
        /// <summary>
        /// Format string of the cells; empty or null keeps the grid's default format.
        /// </summary>
        string CustomFormat { get; set; }
    }
}
