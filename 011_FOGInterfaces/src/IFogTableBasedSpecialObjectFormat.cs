namespace FOG.Interfaces
{
    /// <summary>
    /// Interface provides helper methods and properties to access specific object properties
    /// </summary>
    public interface IFogTableBasedSpecialObjectFormat : IFogSpecialObjectVisualizationFormat, IFogColumnCollection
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
    }
}
