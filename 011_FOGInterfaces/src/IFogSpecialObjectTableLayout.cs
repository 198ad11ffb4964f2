namespace FOG.Interfaces
{
    /// <summary>
    /// Column layout of a special object table: reads and writes cells of a table-based object and
    /// fills a table point from a pasted text row.
    /// </summary>
    public interface IFogSpecialObjectTableLayout : IFogSpecialObjectVisualizationFormat, IFogColumnCollection
    {
        /// <summary>
        /// Reads or writes a cell at row index and column.
        /// </summary>
        object GetValue(IFogTableBasedSpecialObject specialObject, int index, IFogSpecialObjectTableColumn column);
        void SetValue(IFogTableBasedSpecialObject specialObject, int index, IFogSpecialObjectTableColumn column, object value);

        /// <summary>
        /// True if the value differs from the one stored in the cell.
        /// </summary>
        bool IsNewValue(IFogTableBasedSpecialObject specialObject, int index, IFogSpecialObjectTableColumn column, object value);

        /// <summary>
        /// If true, changing one value can change others.
        /// </summary>
        bool ContainsInterconnectedValues { get; }

        /// <summary>
        /// Parses a pasted text row into the point; false when the row cannot be read.
        /// </summary>
        bool TryUpdateRowWithParsedValues(IFogTableBasedSpecialObject specialObject, IFogSpecialTablePoint point, string rowAsString);
    }
}
