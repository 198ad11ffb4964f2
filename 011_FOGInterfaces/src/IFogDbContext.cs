/*
 * Declares a database context holding named layer sets over an ArcGIS workspace, looked up by FOG
 * name or by database name. The generic variant narrows Elements and the indexer to TElement
 * through covariance and hides the base members with new.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
    public interface IFogDbContext
    {
        IEnumerable<IFogDataLayerSet> Elements { get; }
        IFogDataLayerSet this[string fogName] { get; }
        IFogDataLayerSet GetElementByDatabaseName(string databaseName);
        IWorkspace Workspace { get; }

        void Destroy();
    }

    public interface IFogDbContext<out TElement> : IFogDbContext where TElement : class, IFogDataLayerSet
    {
        new IEnumerable<TElement> Elements { get; }
        new TElement this[string fogName] { get; }
    }
}
