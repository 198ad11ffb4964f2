/*
 * Fixes a topology error by merging its shape into one recipient feature and cutting it out of
 * every other involved feature. FixTopologyError checks the rule's feature classes, asks the
 * subclass for the recipient, then edits each editable class through an update cursor. Features
 * emptied by the cut are queued in a BatchRunoffAreaUpdateOperation and deleted after that class's
 * cursor closes. ProgressDialog and Structure must be set before fixing, because both are used
 * during the edits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;

namespace FOG.Project.Topology.Fixing
{
    public abstract class FogTopologyErrorCorrector : IFogTopologyErrorCorrector
    {
        /// <summary>
        /// Query filters come from this per-instance pool, one per edited class, and the using
        /// block disposes each one once its cursor is done.
        /// </summary>
        private SimpleQueryFilterPool m_queryFilterPool = new SimpleQueryFilterPool ();

        protected class TopologyItemName
        {
            public TopologyItemName ()
            {
                // -1 marks that no recipient was found. IsValid stays false until a subclass sets
                // both a class and a non-negative OID.
                Oid = -1;
            }

            public int Oid { get; set; }

            public IFogTopologyFeatureClass TopologyClass { get; set; }

            public bool IsValid
            {
                get
                {
                    return TopologyClass != null && Oid >= 0;
                }
            }

            public bool Equals ( IFogTopologyFeatureClass topologyClass, int oid )
            {
                // Classes are compared by reference, as == does on interface types.
                return topologyClass == TopologyClass && oid == Oid;
            }
        }

        public IFogProgressBar ProgressDialog { get; set; }
        public IFogStructure Structure { get; set; }

        /// <summary>
        /// Throws only when every rule feature class is null, and an empty class list counts as all
        /// null. Returns false when no class is editable or no valid recipient is found.
        /// </summary>
        public bool FixTopologyError ( IFogTopologyErrorDefinition error )
        {
            var topologyFeatureClasses = error.Rule.TopologyFeatureClasses.ToArray ();

            CheckTopologyFeatureClassesForNullAndThrow ( topologyFeatureClasses );
            if ( !CheckTopologyFeatureClassesForEditable ( topologyFeatureClasses ) ) {
                return false;
            }

            var recipientItem = FindRecipientTopologyItem ( error );

            return FixErrorIfPossible ( error, recipientItem );
        }

        protected abstract TopologyItemName FindRecipientTopologyItem ( IFogTopologyErrorDefinition error );

        private bool FixErrorIfPossible ( IFogTopologyErrorDefinition error, TopologyItemName recipientItem )
        {
            // A recipient left at its defaults (OID -1) ends the fix here without touching any
            // feature.
            if ( recipientItem == null || !recipientItem.IsValid ) {
                return false;
            }

            foreach ( var group in error.OidsGroupedByTopologyClass ) {
                var topologyClass = group.Key;

                if ( !topologyClass.IsEditable ) {
                    continue;
                }

                var fClass = topologyClass.FeatureClass;
                var oids = group.ToArray ();
                // A fresh batch is made per class, because its deletions are applied to the
                // element behind this class only.
                var editOp = new BatchRunoffAreaUpdateOperation ( Structure );
                using ( var queryFilter = m_queryFilterPool.GetFreeQueryFilter ( string.Empty, FogQueryConstructor.OidInList ( (ITable)fClass, oids ) ) ) {
                    using ( var cursor = FOGCursor.MakeUpdateCursor ( fClass, queryFilter.Filter ) ) {
                        // The error shape is projected into the class's spatial reference and
                        // simplified once, before the loop. Union and difference then run in the
                        // features' own coordinates.
                        var errorShape = GeometryUtils.CopyAndProject ( error.Shape, fClass );
                        errorShape = GeometryUtils.Simplify ( errorShape, true );

                        foreach ( IFeature feature in cursor.Features ) {
                            if ( !GeometryUtils.IsNullOrEmpty ( feature.Shape ) ) {
                                var featureShape = GeometryUtils.Simplify ( feature.ShapeCopy, true );

                                if ( recipientItem.Equals ( topologyClass, feature.OID ) ) {
                                    feature.Shape = ToStandardForm ( ( (ITopologicalOperator)featureShape ).Union ( errorShape ) );
                                }
                                else {
                                    feature.Shape = ToStandardForm ( ( (ITopologicalOperator)featureShape ).Difference ( errorShape ) );

                                    // A feature lying fully inside the error is empty after the
                                    // difference, so it is queued for deletion rather than kept
                                    // with no shape.
                                    if ( GeometryUtils.IsNullOrEmpty ( feature.Shape ) ) {
                                        editOp.RegisterForDelete ( feature.OID );
                                    }
                                }
                                cursor.UpdateCurrent ();
                                ProgressDialog.ValidateCanceledOnce ();
                            }
                        }
                    }
                }
                // Applied after the cursor is disposed, so the delete query does not run while the
                // update cursor is still open on the same class.
                editOp.ApplyChanges ( Structure.GetElementByDatabaseName ( GdbUtils.GetFeatureClassName ( fClass ) ) );
            }

            // True whenever the error lists any class group, even if every group was skipped as
            // non-editable.
            return error.OidsGroupedByTopologyClass.Count () > 0;
        }

        private IGeometry ToStandardForm ( IGeometry geometry )
        {
            // The geometry is snapped to its spatial reference's grid before it is simplified.
            geometry.SnapToSpatialReference ();
            return GeometryUtils.Simplify ( geometry, true );
        }

        protected static void CheckTopologyFeatureClassesForNullAndThrow ( IEnumerable<IFogTopologyFeatureClass> topoFeatureClasses )
        {
            bool areClassesNull = topoFeatureClasses.All ( topoFeatureClass => topoFeatureClass.FeatureClass == null );

            if ( areClassesNull ) {
                ThrowNullFeatureClassesException ();
            }
        }

        protected static bool CheckTopologyFeatureClassesForEditable ( IEnumerable<IFogTopologyFeatureClass> topoFeatureClasses )
        {
            return topoFeatureClasses.Any ( tfc => tfc.IsEditable );
        }

        protected static void ThrowNullFeatureClassException ()
        {
            throw new Exception ( FOG.Common.Properties.Resources.TOPOLOGY_NOT_SET_FEATURE_CLASS_ERROR );
        }

        protected static void ThrowNullFeatureClassesException ()
        {
            throw new ArgumentException ( FOG.Common.Properties.Resources.TOPOLOGY_NOT_SET_FEATURE_CLASSES_ERROR );
        }
    }
}
