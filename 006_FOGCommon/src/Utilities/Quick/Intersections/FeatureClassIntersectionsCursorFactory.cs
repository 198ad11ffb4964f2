/*
 * Indexes an intersection feature class by container object id. For any container id it returns a
 * cursor over the intersection features recorded for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Common.Utilities.Quick.Intersections {
	public class FeatureClassIntersectionsCursorFactory {
		private readonly IFeatureClass m_intersectionFeatureClass;

		private Dictionary<int, List<int>> m_intersectionIndex = new Dictionary<int, List<int>>();

		public FeatureClassIntersectionsCursorFactory(IFeatureClass intersectionFeatureClass) {
			if(intersectionFeatureClass == null) {
				throw new ArgumentNullException("intersectionFeatureClass");
			}
			m_intersectionFeatureClass = intersectionFeatureClass;
		}

		/// <summary>
		/// Ids are appended as given, so adding the same pair twice returns that feature twice.
		/// QuickIntersectionsCursorFactoryConstructor passes intersection feature ids here.
		/// </summary>
		public void Add(int containerOid, int innerOid) {
			List<int> innerOids;
			if(!m_intersectionIndex.TryGetValue(containerOid, out innerOids)) {
				m_intersectionIndex[containerOid] = innerOids = new List<int>();
			}
			innerOids.Add(innerOid);
		}

		public IFeatureCursor GetIntersectionsForContainerClass(int containerOid) {
			List<int> innerOids;
			if(!m_intersectionIndex.TryGetValue(containerOid, out innerOids)) {
				// An unknown container id gives an empty cursor instead of an error.
				return ToFeatureCursor(null);
			}
			return ToFeatureCursor(innerOids.ToArray());
		}

		private IFeatureCursor ToFeatureCursor(int[] oids) {
			if(oids == null || oids.Length == 0) {
				//no ids given, a non-existent object id is selected instead
				oids = new [] {-1};
			}
			// The second argument requests a recycling cursor, so each fetched feature object is
			// reused on the next fetch.
			return m_intersectionFeatureClass.GetFeatures(oids, true);
		}
	}
}
