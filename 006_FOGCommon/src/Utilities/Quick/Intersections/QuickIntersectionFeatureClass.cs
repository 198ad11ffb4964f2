/*
 * Describes one feature class taking part in a quick intersection: the class, a display name, an
 * extent and an optional set of selected object IDs. It can be built directly or from a layer
 * element. CreateFilter turns the selection into a query filter.
 */
using System;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;

namespace FOG.Common.Utilities.Quick.Intersections
{
    public class QuickIntersectionFeatureClass
    {
        public QuickIntersectionFeatureClass(IFeatureClass featureClass, string publicName, IEnvelope extent)
        {
            if (featureClass == null)
                throw new ArgumentNullException("featureClass");
            if (publicName == null)
                throw new ArgumentNullException("publicName");
            if (extent == null)
                throw new ArgumentNullException("extent");
            FeatureClass = featureClass;
            PublicName = publicName;
            Extent = extent;
        }

        /// <summary>
        /// The element must be an IFogDataLayerSet. Its feature class and layer name are taken
        /// without the null checks of the other constructor, and Validate covers those.
        /// </summary>
        public QuickIntersectionFeatureClass(IFogElement element, IEnvelope extent)
        {
            if (element == null)
                throw new ArgumentNullException("element");
            if (extent == null)
                throw new ArgumentNullException("extent");

            FeatureClass = ((IFogDataLayerSet) element).ESRIFeatureClass;
            PublicName = ((IFogDataLayerSet) element).LayerName;
            Extent = extent;
        }

        public IFeatureClass FeatureClass { get; private set; }
        public string PublicName { get; private set; }
        public int[] SelectedOids { get; set; }
        public IEnvelope Extent { get; set; }

        public void Validate()
        {
            if (FeatureClass == null) throw new InvalidOperationException("FeatureClass is null");
            // Unlike the constructor, this also rejects an empty name.
            if (string.IsNullOrEmpty(PublicName)) throw new InvalidOperationException("PublicName is null");
            if (Extent == null) throw new InvalidOperationException("Extent is null");
        }

        public IQueryFilter CreateFilter()
        {
            // A null selection yields no filter, while an empty array still builds one from
            // OidInList.
            if (SelectedOids == null)
            {
                return null;
            }
            return GdbUtils.CreateQueryFilter(string.Empty,
                                              FogQueryConstructor.OidInList((ITable) FeatureClass, SelectedOids));
        }
    }
}
