/*
 * Wraps a geodatabase spatial index query over a feature class so callers can find features that
 * intersect, lie within, or are nearest to a search geometry. Each factory method builds the index
 * and remembers the feature class: one covers the whole class, the other a layer's selection. The
 * query methods then turn the OID arrays the index returns into feature cursors fetched from that
 * class. Dispose releases the index COM object, so queries must finish before it is called.
 */
using System;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace FOG.Common.Utilities
{
    public class FogSpatialIndexQuery : IDisposable
    {
        /// <summary>
        /// Set by one of the Initialize methods and cleared by Dispose, so the queries and
        /// OutputSpatialReference need an initialized, undisposed instance.
        /// </summary>
        private IIndexQuery2 m_indexQuery;
        /// <summary>
        /// Source of features for the OID-to-cursor conversion and of the shape field name; for a
        /// selection it is the layer's feature class.
        /// </summary>
        private IFeatureClass m_featureClass;

        public static FogSpatialIndexQuery CreateForEntireClass(IFeatureClass featureClass, IQueryFilter queryFilter, IEnvelope queryingGeometryFullExtent)
        {
            var instance = new FogSpatialIndexQuery();
            instance.InitializeForEntireClass(featureClass, queryFilter, queryingGeometryFullExtent);
            return instance;
        }

        public static FogSpatialIndexQuery CreateForSelection(IFeatureLayer featureLayer, IQueryFilter queryFilter, IEnvelope queryingGeometryFullExtent)
        {
            var instance = new FogSpatialIndexQuery();
            instance.InitializeForSelection(featureLayer, queryFilter, queryingGeometryFullExtent);
            return instance;
        }

        ~FogSpatialIndexQuery()
        {
            Dispose(false);
        }

        public void InitializeForEntireClass(IFeatureClass featureClass, IQueryFilter queryFilter, IEnvelope queryingGeometryFullExtent)
        {
            m_featureClass = featureClass;
            m_indexQuery = GdbUtils.BuildSpatialIndexForFeatures(featureClass, queryFilter, queryingGeometryFullExtent);
        }

        public void InitializeForSelection(IFeatureLayer featurelayer, IQueryFilter queryFilter, IEnvelope queryingGeometryFullExtent)
        {
            m_featureClass = featurelayer.FeatureClass;
            m_indexQuery = GdbUtils.BuildSpatialIndexForSelectedFeatures(featurelayer, queryFilter, queryingGeometryFullExtent);
        }

        /// <summary>
        /// Reads or sets the spatial reference the index uses for the class's shape field, by
        /// casting the index query to IFeatureIndex2.
        /// </summary>
        public ISpatialReference OutputSpatialReference
        {
            get { return ((IFeatureIndex2)m_indexQuery).get_OutputSpatialReference(m_featureClass.ShapeFieldName); }
            set { ((IFeatureIndex2)m_indexQuery).set_OutputSpatialReference(m_featureClass.ShapeFieldName, value); }
        }

        public IFeatureCursor GetIntersectingFeatures(IGeometry searchGeometry)
        {
            object oids;
            m_indexQuery.IntersectedFeatures(searchGeometry, out oids);
            return ToFeatureCursor(oids);
        }

        /// <summary>
        /// Fetches the features for the OID array with a recycling cursor (second argument true),
        /// so a returned feature object may be reused by the next fetch and must be copied if kept.
        /// A null or empty array is replaced by the one-element array { -1 }, relying on -1 not
        /// matching any feature OID.
        /// </summary>
        private IFeatureCursor ToFeatureCursor(object oids)
        {
            // there were no intersecting objects, send a cursor that will never return anything
            if (oids == null || ((Array)oids).Length == 0)
                oids = new[] { -1 };

            return m_featureClass.GetFeatures(oids, true);
        }

        /// <summary>
        /// Unlike the other queries, this one returns the index's own cursor directly without
        /// passing through ToFeatureCursor.
        /// </summary>
        public IFeatureCursor GetFeaturesWithin(IGeometry searchGeometry)
        {
            return m_indexQuery.get_Within(searchGeometry);
        }

        /// <summary>
        /// distance receives the nearest distance reported by the index; an empty result still
        /// yields a cursor that returns nothing.
        /// </summary>
        public IFeatureCursor GetClosestFeatures(IGeometry searchGeometry, out double distance)
        {
            object oids;
            m_indexQuery.NearestFeatures(searchGeometry, out oids, out distance);
            return ToFeatureCursor(oids);
        }

        /// <summary>
        /// Returns null rather than an empty array when nothing intersects, so callers must check
        /// for null, as HasIntersectingFeatureOids does.
        /// </summary>
        public int[] GetIntersectingFeatureOids(IGeometry searchGeometry)
        {
            object oids;
            m_indexQuery.IntersectedFeatures(searchGeometry, out oids);
            if (oids == null || ((Array) oids).Length == 0)
                return null;
            return (int[]) oids;
        }

        public bool HasIntersectingFeatureOids(IGeometry searchGeometry)
        {
            int[] oids = GetIntersectingFeatureOids(searchGeometry);
            return oids != null && oids.Length > 0;
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Only an explicit Dispose releases the COM index and suppresses finalization; when called
        /// from the finalizer, the reference is only cleared.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_indexQuery != null)
                    CommonUtils.ReleaseComObject(m_indexQuery);

                GC.SuppressFinalize(this);
            }
            m_indexQuery = null;
        }

        #endregion
    }
}
