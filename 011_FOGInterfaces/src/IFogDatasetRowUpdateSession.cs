using System;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Interfaces
{
    /// <summary>
    /// Applies the row update rules to many changed rows; rules that work in batches act when the
    /// session is disposed.
    /// </summary>
    public interface IFogDatasetRowUpdateSession : IDisposable
    {
        void OnChangingRow(IRow row);
    }
}
