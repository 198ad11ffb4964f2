/*
 * Lazily caches one spatial index query per element, built over the element's whole feature class
 * and limited, when CommonDomain is set, to that envelope projected into the class. Clearing the
 * cache releases each query as a COM object and drops the dictionary; Dispose does the same.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.Utilities;
using FOG.Interfaces;

namespace FOG.Project.DorneTia
{
    public class IndexQueryPoolForElements : IDisposable
    {
        private Dictionary<IFogElement, FogSpatialIndexQuery> m_indexedFeatures;
        public IEnvelope CommonDomain { get; set; }

        public FogSpatialIndexQuery GetIndexQuery(IFogElement element)
        {
            if (m_indexedFeatures == null)
            {
                m_indexedFeatures = new Dictionary<IFogElement, FogSpatialIndexQuery>();
            }

            FogSpatialIndexQuery spatialIndexQuery;
            if (!m_indexedFeatures.TryGetValue(element, out spatialIndexQuery))
            {
                // CommonDomain is read only when a query is first built, so changing it affects no
                // cached query until the cache is cleared.
                IEnvelope envelope = (CommonDomain == null) ? null : 
                    CommonDomain.CreateCopy().Project(element.ESRIFeatureClass);
                m_indexedFeatures[element] =
                    spatialIndexQuery = FogSpatialIndexQuery.CreateForEntireClass(element.ESRIFeatureClass, new QueryFilterClass(), envelope);
            }

            return spatialIndexQuery;
        }

        public void ClearIndexQueryCache()
        {
            if (m_indexedFeatures != null)
            {
                foreach (KeyValuePair<IFogElement, FogSpatialIndexQuery> fogSpatialIndexQuery in m_indexedFeatures)
                {
                    CommonUtils.ReleaseComObject(fogSpatialIndexQuery.Value);
                }
                m_indexedFeatures.Clear();
                // Set to null so that the next GetIndexQuery call starts a new dictionary.
                m_indexedFeatures = null;
            }
        }

        public void Dispose()
        {
            ClearIndexQueryCache();
        }
    }
}
