/*
 * Picks as recipient the editable involved feature that shares the longest boundary with the error
 * shape. For each feature, the error is cut out of it and intersected with the remainder as lines,
 * so the measured curve is the edge between the feature and the error. The longest edge wins, and
 * ties keep the first.
 */
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.Topology.Fixing
{
    public class FogTopologyErrorCorrectorByLongestEdge : FogTopologyErrorCorrector
    {
        protected override TopologyItemName FindRecipientTopologyItem ( IFogTopologyErrorDefinition error )
        {
            var result = new TopologyItemName ();
            double maxLength = double.MinValue;
            ISpatialReference calcGeomSpatialReference = null;

            foreach ( var group in error.OidsGroupedByTopologyClass ) {
                var topologyClass = group.Key;

                if ( !topologyClass.IsEditable ) {
                    continue;
                }

                var fClass = topologyClass.FeatureClass;
                var spatialRef = GdbUtils.GetSpatialReference ( fClass );
                // The error is projected once per class into that class's spatial reference, so
                // the cut and the intersection use matching coordinates.
                var errorShape = GeometryUtils.CopyAndProject ( error.Shape, spatialRef );
                var oids = group.ToArray ();
                using ( var cursor = FOGCursor.MakeSearchCursor ( fClass.GetFeatures ( oids, true ) ) ) {
                    foreach ( IFeature feature in cursor.Features ) {
                        if ( !GeometryUtils.IsNullOrEmpty ( feature.Shape ) ) {
                            var featureShape = feature.ShapeCopy;
                            // The projected error shape is subtracted here, as it is in the
                            // intersection below.
                            featureShape = ( (ITopologicalOperator)featureShape ).Difference ( errorShape );
                            var intersection = ( (ITopologicalOperator)errorShape ).Intersect (
                                                       featureShape, esriGeometryDimension.esriGeometry1Dimension );

                            // calcGeomSpatialReference stays null until the first winning feature
                            // sets it to that class's reference. After that, lengths from every
                            // class are projected into that one reference, so they are compared in
                            // the same units.
                            GeometryUtils.Project ( intersection, calcGeomSpatialReference );
                            var curve = intersection as ICurve;

                            if ( curve != null ) {
                                // Example: an error that shares 30 units of edge with one feature
                                // and 10 with another makes the first feature the recipient.
                                double length = curve.Length;
                                if ( length > maxLength ) {
                                    maxLength = length;
                                    result.Oid = feature.OID;
                                    result.TopologyClass = topologyClass;

                                    if ( calcGeomSpatialReference == null ) {
                                        // initialize once
                                        calcGeomSpatialReference = spatialRef;
                                    }
                                }
                            }
                            // The intersection is released as a COM object once its length has
                            // been read, on each pass of the loop.
                            CommonUtils.ReleaseComObject ( intersection );
                            ProgressDialog.ValidateCanceledOnce ();
                        }
                    }
                }
            }

            return result;
        }
    }
}
