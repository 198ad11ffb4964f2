/*
 * CreateAttributeIndexUpdater returns a new AttributeIndicesUpdater on every call, typed only as
 * IAttributeIndicesUpdater.
 */
using ESRI.ArcGIS.Editor;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using Fog.LegacySupport.Events;
using Fog.LegacySupport.Intefaces;

namespace Fog.LegacySupport
{
    public class ProjectUpdaterFactory : IFogLegacyProjectUpdaterFactory
    {
        public IAttributeIndicesUpdater CreateAttributeIndexUpdater()
        {
            return new Updater.AttributeIndicesUpdater();
        }
    }
}
