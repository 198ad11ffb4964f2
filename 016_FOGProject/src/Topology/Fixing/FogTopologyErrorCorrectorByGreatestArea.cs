/*
 * Picks as recipient the editable involved feature with the largest area, reading shapes straight
 * from each feature class. Areas are compared in each class's own units, unlike the strategy's
 * cached, projected areas. Ties keep the first feature found, and non-areal or empty shapes are
 * skipped.
 */
using System;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.Topology.Fixing
{
    public class FogTopologyErrorCorrectorByGreatestArea : FogTopologyErrorCorrector
    {
        protected override TopologyItemName FindRecipientTopologyItem ( IFogTopologyErrorDefinition error )
        {
            var result = new TopologyItemName ();
            double maxArea = double.MinValue;

            foreach ( var group in error.OidsGroupedByTopologyClass ) {
                var topologyClass = group.Key;

                if ( !topologyClass.IsEditable ) {
                    continue;
                }

                var fClass = topologyClass.FeatureClass;
                var oids = group.ToArray ();
                // Features are fetched by OID list, and each feature's area is read before the
                // cursor moves on.
                using ( var cursor = FOGCursor.MakeSearchCursor ( fClass.GetFeatures ( oids, true ) ) ) {
                    foreach ( IFeature feature in cursor.Features ) {
                        if ( !GeometryUtils.IsNullOrEmpty ( feature.Shape ) ) {
                            var area = feature.Shape as IArea;

                            if ( area != null ) {
                                double featureArea = Math.Abs( area.Area );
                                // Example: areas of 12 and 40 in one class make the 40 feature the
                                // recipient. With no areal feature, the result keeps OID -1 and is
                                // invalid.
                                if ( featureArea > maxArea ) {
                                    maxArea = featureArea;
                                    result.Oid = feature.OID;
                                    result.TopologyClass = topologyClass;
                                }
                            }
                            ProgressDialog.ValidateCanceledOnce ();
                        }
                    }
                }
            }

            return result;
        }
    }
}
