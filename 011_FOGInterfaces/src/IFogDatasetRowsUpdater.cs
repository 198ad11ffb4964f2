/*
 * Disposable hook, initialized with a project, that receives create, change and delete callbacks
 * for features and for plain rows. The create callbacks get the buffer together with its feature
 * class or table.
 */
using System;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Interfaces
{
    public interface IFogDatasetRowsUpdater : IDisposable
    {
        void Initialize(ICalveNia project);

        void OnCreatingFeature(IFeatureBuffer featureBuffer, IFeatureClass featureClass);

        void OnChangingFeature(IFeature feature);

        void OnDeletingFeature(IFeature feature);

        void OnCreatingRow(IRowBuffer rowBuffer, ITable table);

        void OnChangingRow(IRow row);

        void OnDeletingRow(IRow row);
    }
}
