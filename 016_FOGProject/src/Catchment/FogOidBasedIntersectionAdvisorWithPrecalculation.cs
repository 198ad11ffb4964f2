/*
 * Caches feature classes that hold precomputed intersections between pairs of elements and reads
 * the intersection shapes back out. AddIntersections stores a class under both orders of the pair
 * and swaps the OID field names for the reverse order. It also adds an attribute index on each OID
 * field. GetIntersections with an OID queries the stored class for rows whose first-element OID
 * field equals that OID. It returns their non-empty shapes projected to OutputSpatialReference,
 * which therefore must be set before querying.
 */
using FOG.Interfaces;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;

namespace FOG.Project.Catchment
{
    /// <summary>
    /// Intersection advisor with precalculation. Request intersections from this class.
    /// </summary>
    public class FogOidBasedIntersectionAdvisorWithPrecalculation
    {
        public IFogStructure Structure { get; set; }

        public ISpatialReference OutputSpatialReference { get; set; }

        public void AddIntersections(IntersectionFeatureClass intersectionClass, IFogElement element1,
                                     IFogElement element2)
        {
            m_intersectionRepository.AddIntersections(intersectionClass, element1, element2);
        }

        public IntersectionFeatureClass GetIntersections(IFogElement element1, IFogElement element2)
        {
            return m_intersectionRepository.GetIntersections(element1, element2);
        }

        /// <summary>
        /// Returns an empty list if no class is stored for this pair or the class has no feature
        /// class. Throws if the first OID field is missing. Example: if OidFieldNameInIntersection1
        /// is "FID_A" and oid1 is 7, the filter is "FID_A= 7".
        /// </summary>
        public IEnumerable<IGeometry> GetIntersections(IFogElement element1, int oid1,
                                                       IFogElement element2)
        {
            List<IGeometry> intersections = new List<IGeometry>();
            var interClass = m_intersectionRepository.GetIntersections(element1, element2);
            IFeatureClass featureClass = interClass != null ? interClass.FeatureClass : null;
            if (featureClass == null)
            {
                return intersections;
            }

            int fieldIndex1 = featureClass.FindField(interClass.OidFieldNameInIntersection1);
            if (fieldIndex1 < 0)
            {
                throw new System.Exception("Fields are not found");
            }

            // Only the OID, the shape and the filter field are fetched.
            var visibleFieldNames = new List<string>
            {
                featureClass.OIDFieldName,
                featureClass.ShapeFieldName,
                interClass.OidFieldNameInIntersection1
            };

            // The filter works on the OID field that belongs to element1; the repository stores
            // the reverse order with the field names swapped, so either lookup order fits.
            string whereClause = string.Format("{0}= {1}", interClass.OidFieldNameInIntersection1, oid1);
            IQueryFilter queryFilter =
                GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(visibleFieldNames.ToArray()), whereClause);

            if (null != featureClass)
            {
                using (FOGCursor cursor = FOGCursor.MakeSearchCursor(featureClass, queryFilter, true))
                {
                    foreach (IFeature feature in cursor.Features)
                    {
                        if (null != feature.Shape && !feature.Shape.IsEmpty)
                        {
                            // ShapeCopy hands the projection a copy of the geometry rather than
                            // the feature's own shape.
                            IGeometry intersection = GeometryUtils.Project(feature.ShapeCopy, OutputSpatialReference);
                            intersections.Add(intersection);
                        }
                    }
                }
            }
            return intersections;
        }

        #region Members

        readonly IntersectionRepository m_intersectionRepository = new IntersectionRepository();

        #endregion

        /// <summary>
        /// Class for providing precalculated intersections of sources.
        /// featureClass != null unless no intersections are found. In this case, an empty list is returned with 
        /// GetIntersections methods of the enclosing class chain.
        /// </summary>
        public class IntersectionFeatureClass
        {

            /// <summary>
            /// The same feature class object is shared by the forward and reverse entries of a
            /// pair.
            /// </summary>
            public IFeatureClass FeatureClass { get; set; }

            /// <summary>
            /// The field holding element1's OID. For the reverse entry this is the forward entry's
            /// second field.
            /// </summary>
            public string OidFieldNameInIntersection1 { get; set; }

            public string OidFieldNameInIntersection2 { get; set; }

        }

        /// <summary>
        /// Maps element to element to intersection class. Each stored pair can be looked up in
        /// either order.
        /// </summary>
        private class IntersectionRepository
        {
            public void AddIntersections(IntersectionFeatureClass intersectionClass, IFogElement element1,
                                         IFogElement element2)
            {
                #region Init

                // Both inner dictionaries must exist before the two entries are written below.
                if (!m_intersectionClasses.ContainsKey(element1))
                {
                    m_intersectionClasses[element1] = new Dictionary<IFogElement, IntersectionFeatureClass>();
                }
                if (!m_intersectionClasses.ContainsKey(element2))
                {
                    m_intersectionClasses[element2] = new Dictionary<IFogElement, IntersectionFeatureClass>();
                } 

                #endregion

                #region Index

                string oid1 = intersectionClass.OidFieldNameInIntersection1;
                string oid2 = intersectionClass.OidFieldNameInIntersection2;
                // If both field names are equal, the second one gets "_1" appended. For example,
                // "FID" gives indexes on "FID" and "FID_1", and the reverse entry's first field
                // becomes "FID_1".
                if (oid2 == oid1)
                {
                    oid2 += "_1";
                }

                // Index names are the field name with "Indx_" in front.
                GdbUtils.AddIndexToFeatureClass(intersectionClass.FeatureClass, "Indx_" + oid1, oid1);
                GdbUtils.AddIndexToFeatureClass(intersectionClass.FeatureClass, "Indx_" + oid2, oid2);

                #endregion
                m_intersectionClasses[element1][element2] = intersectionClass;
                // When an element is paired with itself, there is a single entry and it is stored
                // once, with no swapped copy.
                m_intersectionClasses[element2][element1] = Equals(element1, element2)
                    ? intersectionClass
                    : new IntersectionFeatureClass
                      {
                          FeatureClass = intersectionClass.FeatureClass,
                          OidFieldNameInIntersection1 = oid2,
                          OidFieldNameInIntersection2 = oid1
                      };
            }

            /// <summary>
            /// Returns null when either level of the map has no entry.
            /// </summary>
            public IntersectionFeatureClass GetIntersections(IFogElement element1, IFogElement element2)
            {
                Dictionary<IFogElement, IntersectionFeatureClass> intersections;
                if (!m_intersectionClasses.TryGetValue(element1, out intersections))
                {
                    return null;
                }
                IntersectionFeatureClass intersectionFeatureClass;
                if (!intersections.TryGetValue(element2, out intersectionFeatureClass))
                {
                    return null;
                }
                return intersectionFeatureClass;
            }

            private readonly Dictionary<IFogElement, Dictionary<IFogElement, IntersectionFeatureClass>>
                m_intersectionClasses = new Dictionary<IFogElement, Dictionary<IFogElement, IntersectionFeatureClass>>();
        }
    }
}
