/*
 * Holds the shared pieces of the guidance constructors: an area helper that projects a geometry
 * into a chosen spatial reference and measures it, and two caches keyed by topology feature class.
 * InvolvedItemsCache gathers the distinct object IDs for each class. AreaCache maps each class and
 * object ID to a measured area. The batch constructor fills both caches and passes them on to the
 * correction strategies.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.Topology.Fixing
{
    internal abstract class TopologyErrorsGuidanceConstructor
    {
        #region Protected Methods

        /// <summary>
        /// Only geometries that implement IArea, such as polygons, are measured, and lines or
        /// points return 0. The shape is projected first, so the area comes out in the units of
        /// calculationSpatialReference.
        /// </summary>
        protected double GetShapeAreaInCalculationUnits(IGeometry shape, ISpatialReference calculationSpatialReference)
        {
            if (shape is IArea)
            {
                shape = GeometryUtils.CopyAndProject(shape, calculationSpatialReference);
                var area = ((IArea) shape).Area;
                // The signed area can be negative, depending on ring orientation, so Abs turns a
                // value of -12.5 into 12.5.
                return Math.Abs(area);
            }
            return 0;
        }

        #endregion Protected Methods

        #region Nested Types

        protected class AreaCache : IFogAreaCacheForTopology
        {
            #region Fields

            /// <summary>
            /// The outer key is the topology class and the inner key is the object ID.
            /// </summary>
            private readonly Dictionary<IFogTopologyFeatureClass, Dictionary<int, double>> m_areas = new Dictionary<IFogTopologyFeatureClass, Dictionary<int, double>>();

            #endregion Fields

            #region IFogAreaCacheForTopology Members

            /// <summary>
            /// The inner dictionary for a class is created with that class's first area.
            /// </summary>
            public void AddArea(IFogTopologyFeatureClass topologyClass, int oid, double area)
            {
                Dictionary<int, double> classMapping;
                if (!m_areas.TryGetValue(topologyClass, out classMapping))
                {
                    classMapping = new Dictionary<int, double>();
                    m_areas[topologyClass] = classMapping;
                }

                // Adding the same ID again overwrites the earlier area.
                classMapping[oid] = area;
            }

            /// <summary>
            /// Returns null when nothing was recorded for the class or the ID, which is distinct
            /// from a recorded 0 for a geometry without area.
            /// </summary>
            public double? GetArea(IFogTopologyFeatureClass topologyClass, int oid)
            {
                Dictionary<int, double> classMapping;
                if (!m_areas.TryGetValue(topologyClass, out classMapping))
                {
                    return null;
                }

                double result;
                if (!classMapping.TryGetValue(oid, out result))
                {
                    return null;
                }

                return result;
            }

            #endregion IFogAreaCacheForTopology Members
        }

        protected class InvolvedItemsCache : IFogTopologyInvolvedItemsCache
        {
            #region Fields

            /// <summary>
            /// Each ID is kept once per class; for example, two errors listing IDs {1,2} and {2,3}
            /// for the same class leave {1,2,3}.
            /// </summary>
            private readonly Dictionary<IFogTopologyFeatureClass, HashSet<int>> m_involvedItems =
                new Dictionary<IFogTopologyFeatureClass, HashSet<int>>();

            #endregion Fields

            #region IFogTopologyInvolvedItemsCache Members

            public void AddItems(IFogTopologyFeatureClass topologyClass, IEnumerable<int> oids)
            {
                foreach (var oid in oids)
                {
                    AddItem(topologyClass, oid);
                }
            }

            public void AddItem(IFogTopologyFeatureClass topologyClass, int oid)
            {
                HashSet<int> items;
                if (!m_involvedItems.TryGetValue(topologyClass, out items))
                {
                    items = new HashSet<int>();
                    m_involvedItems[topologyClass] = items;
                }
                if (!items.Contains(oid))
                {
                    items.Add(oid);
                }
            }

            /// <summary>
            /// Returns null, not an empty sequence, for a class that was never added, so callers
            /// should use classes taken from InvolvedClasses.
            /// </summary>
            public IEnumerable<int> GetInvolvedOids(IFogTopologyFeatureClass topologyClass)
            {
                HashSet<int> result;
                if (!m_involvedItems.TryGetValue(topologyClass, out result))
                {
                    return null;
                }

                return result;
            }

            public IEnumerable<IFogTopologyFeatureClass> InvolvedClasses
            {
                // This is a live view of the keys; a class passed to AddItems with no IDs never
                // calls AddItem, so it never appears here.
                get { return m_involvedItems.Keys; }
            }

            #endregion IFogTopologyInvolvedItemsCache Members
        }

        #endregion Nested Types
    }
}
