namespace FOG.Interfaces
{
    /// <summary>
    /// A copying strategy is required to copy values of an source row which should be
    /// show up in the partial target row
    /// </summary>
    public interface IFogRowCopyingStrategy
    {
        /// <summary>
        /// Copies into a full ArcObjects row buffer.
        /// </summary>
        void CopyValues(ESRI.ArcGIS.Geodatabase.IRow sourceRow, ESRI.ArcGIS.Geodatabase.IRowBuffer targetRowBuffer);
        /// <summary>
        /// Copies only the fields the partial target row carries.
        /// </summary>
        void CopyValues(ESRI.ArcGIS.Geodatabase.IRow sourceRow, IFogPartialRowBuffer targetRow);
    }
}
