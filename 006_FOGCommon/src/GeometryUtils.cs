using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.CatalogUI;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace FOG.Common
{
    /// <summary>
    /// Set of routines for GDB geometry
    /// </summary>
    public static class GeometryUtils
    {
        #region Constants and Fields
        /// <summary>
        /// The prog id for the geometry environment.
        /// </summary>
        public const string GEOMETRY_ENVIRONMENT_PROG_ID = "esriGeometry.GeometryEnvironment";

        /// <summary>
        /// The prog id for the spatial reference environment
        /// </summary>
        public const string SPATIAL_REFERENCE_ENVIRONMENT_PROG_ID = "esriGeometry.SpatialReferenceEnvironment";

        /// <summary>
        /// The default max projected domain size.
        /// </summary>
        private const long DEFAULT_MAX_PROJECTED_DOMAIN_SIZE = 90000000;

        /// <summary>
        /// The missing value for optional COM parameters
        /// </summary>
        public static object Missing = System.Reflection.Missing.Value;

        #endregion

        /// <summary>
        /// Inner class for lazy instantiation
        /// </summary>
        private sealed class Environment
        {
            /// <summary>
            /// The empty static constructor keeps the type from being marked beforefieldinit, so
            /// the runtime runs type initialisation only on first use.
            /// </summary>
            static Environment()
            {
            }

            private Environment()
            {
            }

            /// <summary>
            /// Gets the instance of the geometry environment
            /// </summary>
            internal static IGeometryEnvironment Instance
            {
                // No instance is cached; each read creates or fetches a geometry environment
                // again.
                get
                {
                    try
                    {
                        return GetGeometryEnvironment();
                    }
                    catch
                    {
                        // If creation through the prog id fails for any reason, the coclass is
                        // created directly instead.
                        return new GeometryEnvironmentClass();
                    }
                }
            }
        }

        #region Public methods

        /// <summary>
        /// Gets the geometry environment instance
        /// </summary>
        /// <returns>The instance of the geometry environment</returns>
        public static IGeometryEnvironment GetGeometryEnvironment()
        {
            return (IGeometryEnvironment)new GeometryEnvironmentClass();
        }

        /// <summary>
        /// Check if the geometry is null or empty
        /// </summary>
        /// <param name="geometry">The geometry to check</param>
        /// <returns>True if it is null or empty, false - otherwise</returns>
        public static bool IsNullOrEmpty(this IGeometry geometry)
        {
            try
            {
                // Any COM error while reading IsEmpty is reported as empty rather than thrown.
                return geometry == null || geometry.IsEmpty;
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// Check if area of the shape is 0
        /// </summary>
        /// <param name="geometry">The geometry to check</param>
        /// <returns>True if shape is area, and it's area is 0.</returns>
        public static bool IsEmptyArea(this IGeometry geometry)
        {
            // Geometries that are not areas (points, lines) always give false here.
            return geometry is IArea && ((IArea)geometry).Area == 0;
        }

        /// <summary>
        /// Small convenience method to check if geometries are equal
        /// </summary>
        /// <param name="left">The left geometry</param>
        /// <param name="right">The right geometry</param>
        /// <returns>True if the geometries are equal, false - otherwise</returns>
        public static bool Equals(IGeometry left, IGeometry right)
        {
            if (left != null && right != null)
            {
                if (left.GeometryType == right.GeometryType)
                {
                    // Two empty geometries of the same type are equal, whatever their references.
                    if (left.IsEmpty && right.IsEmpty)
                    {
                        return true;
                    }

                    if (left.IsEmpty || right.IsEmpty)
                    {
                        return false;
                    }

                    // The relational test runs first. The coordinate comparison below applies only
                    // to points and is a fallback when that test says they differ.
                    IRelationalOperator rel = (IRelationalOperator)left;
                    if (rel.Equals(right))
                    {
                        return true;
                    }

                    if (left.GeometryType == esriGeometryType.esriGeometryPoint)
                    {
                        IPoint p1 = (IPoint)left;
                        IPoint p2 = (IPoint)right;
                        if (p1.X == p2.X && p1.Y == p2.Y)
                        {
                            // NaN never equals NaN, so two points without Z must be matched
                            // explicitly. A point with Z never equals one without Z.
                            if (p1.Z == p2.Z || (double.IsNaN(p1.Z) && double.IsNaN(p2.Z)))
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Simplifies the geometry: removes Z and M information
        /// strictly makes simple, snaps
        /// </summary>
        /// <typeparam name="TGeometry">
        /// The type of the geometry.
        /// </typeparam>
        /// <param name="geometry">
        /// The geometry.
        /// </param>
        /// <param name="snap">
        /// Snap vertexes or not
        /// </param>
        /// <returns>Simplified geometry.</returns>
        public static TGeometry Simplify<TGeometry>(this TGeometry geometry, bool snap = true)
            where TGeometry : IGeometry
        {
            if (!IsNullOrEmpty(geometry))
            {
                // Polygons go through SimplifyEx and return at once, so the snap flag has no
                // effect on them.
                if (geometry is IPolygon4)
                {
                    ((IPolygon4)geometry).SimplifyEx(true, true, false);
                    return geometry;
                }
                else
                {
                    var top = geometry as ITopologicalOperator2;
                    if (top != null)
                    {
                        // The simple flag is cleared first; without that, Simplify may skip the
                        // work on a geometry already flagged simple.
                        top.IsKnownSimple = false;
                        top.Simplify();
                    }
                }

                if (snap)
                {
                    geometry.SnapToSpatialReference();
                }
            }

            return geometry;
        }

        /// <summary>
        /// Creates a copy of the geometry.
        /// </summary>
        /// <typeparam name="TGeometry">
        /// The type of the geometry.
        /// </typeparam>
        /// <param name="geometry">
        /// The source geometry.
        /// </param>
        /// <returns>
        /// Th created copy of geometry.
        /// </returns>
        public static TGeometry CreateCopy<TGeometry>(this TGeometry geometry)
            where TGeometry : IGeometry
        {
            var cl = geometry as IClone;
            if (cl != null)
            {
                // The copy has the requested type because IClone.Clone returns the same COM class.
                return (TGeometry)cl.Clone();
            }

            // A geometry that does not implement IClone yields null (the default for interface
            // types), not the original.
            return default(TGeometry);
        }

        /// <summary>
        /// Forces the spatial index to be build
        /// It does not do anything with the reference system or XY units, range
        /// and etc
        /// - we have to set all this parameters as we want BEFORE calling this function!
        /// </summary>
        /// <param name="geometry">The geometry.</param>
        public static void BuildSpatialIndex(this IGeometry geometry)
        {
            var si = geometry as ISpatialIndex2;
            if (si != null)
            {
                si.AllowIndexing = true;
                // Invalidate after enabling indexing makes the index rebuild on the next query.
                si.Invalidate();
            }
        }

        /// <summary>
        /// Gets the boundary geometry
        /// </summary>
        /// <param name="geometry">
        /// The geometry.
        /// </param>
        /// <returns>
        /// The boundary geometry
        /// </returns>
        public static IGeometry GetBoundary(this IGeometry geometry)
        {
            var top = geometry as ITopologicalOperator;
            if (top != null)
            {
                // The boundary drops one dimension: a polygon gives its rings as a polyline, and a
                // polyline gives its end points as a multipoint.
                return top.Boundary;
            }

            return null;
        }

        /// <summary>
        /// Forms the union of source geometry with the other geometry
        /// </summary>
        /// <param name="sourceGeometry">Source geometry</param>
        /// <param name="otherGeometry">Other geometry</param>
        /// <returns>Union of the two geometries</returns>
        public static IGeometry GetUnion(IGeometry sourceGeometry, IGeometry otherGeometry)
        {
            if (otherGeometry != null)
            {
                if (sourceGeometry == null)
                {
                    // When there is no source, the result is a simplified copy, so the caller's
                    // other geometry is never changed.
                    return Simplify(CreateCopy(otherGeometry));
                }

                // Union makes a new geometry; only that result is simplified.
                return Simplify(((ITopologicalOperator)sourceGeometry).Union(otherGeometry));
            }

            return sourceGeometry;
        }

        /// <summary>
        /// Performs the difference of two geometries, without side effects like changing
        /// the smallPolygon
        /// </summary>
        /// <param name="sourceGeometry">source</param>
        /// <param name="otherGeometry">other geometry</param>
        /// <returns>difference</returns>
        public static IGeometry GetDifference(this IGeometry sourceGeometry, IGeometry otherGeometry)
        {
            IGeometry result;
            if (sourceGeometry != null)
            {
                if (otherGeometry != null)
                {
                    // Both inputs are simplified in place before the difference is taken, so the
                    // caller's geometries are changed.
                    Simplify(sourceGeometry);
                    Simplify(otherGeometry);

                    //// Правильный способ вычитания геометрий
                    var intersect = (ITopologicalOperator)sourceGeometry;
                    result = intersect.Difference(otherGeometry);
                }
                else
                {
                    // A null other geometry gives a copy of the source; a null source always gives
                    // null.
                    result = CreateCopy(sourceGeometry);
                }
            }
            else
            {
                result = null;
            }

            return result;
        }

        /// <summary>
        /// Gets the center point of the envelope
        /// </summary>
        /// <param name="envelope">The envelope</param>
        /// <returns>Center point</returns>
        public static IPoint GetCenterPoint(this IEnvelope envelope)
        {
            // An envelope implements IArea, so the centroid is the midpoint of its extent.
            IArea area = (IArea)envelope;
            return area.Centroid;
        }

        /// <summary>
        /// Splits multipart geometry to multiple single part geometries
        /// </summary>
        /// <param name="geometry">The orginal geometry</param>
        /// <returns>New set of single part geometries</returns>
        public static IGeometry[] SplitMultipartGeometry(this IGeometry geometry)
        {
            if (!IsNullOrEmpty(geometry))
            {
                if (geometry.GeometryType == esriGeometryType.esriGeometryPolygon)
                {
                    IPolygon original = (IPolygon)geometry;

                    // The split happens only with two or more exterior rings. The loop then walks
                    // the exterior rings, and each one becomes a polygon of its own with its holes
                    // and the source reference.
                    if (original.ExteriorRingCount > 1)
                    {
                        List<IGeometry> result = new List<IGeometry>();
                        IGeometryCollection origRings = (IGeometryCollection)((IPolygon4)original).ExteriorRingBag;
                        for (int i = 0; i < origRings.GeometryCount; i++)
                        {
                            IGeometry ring = origRings.get_Geometry(i);

                            IPolygon clone = new PolygonClass()
                            {
                                SpatialReference = geometry.SpatialReference
                            };
                            ((IGeometryCollection)clone).AddGeometry(CreateCopy(ring), ref Missing, ref Missing);
                            IGeometryCollection holes = (IGeometryCollection)((IPolygon4)original).get_InteriorRingBag((IRing)ring);
                            for (int j = 0; j < holes.GeometryCount; j++)
                            {
                                ((IGeometryCollection)clone).AddGeometry(CreateCopy(holes.get_Geometry(j)), ref Missing, ref Missing);
                            }

                            result.Add(clone);
                        }

                        return result.ToArray();
                    }
                }
            }

            // Null, empty, non-polygon and single-exterior inputs return the same instance in a
            // one-element array, not a copy.
            return new[] { geometry };
        }

        /// <summary>
        /// Checks if geometry is multipart
        /// </summary>
        /// <param name="geometry">The geometry</param>
        /// <returns>True if geometry has more then one part</returns>
        public static bool IsMultipart(this IGeometry geometry)
        {
            if (geometry == null)
            {
                return false;
            }

            int count = 0;
            switch (geometry.GeometryType)
            {
                // A polyline counts its paths, so two disjoint paths make it multipart.
                case esriGeometryType.esriGeometryPolyline:
                    var polyLine = geometry as IGeometryCollection;
                    if (polyLine != null)
                    {
                        count = polyLine.GeometryCount;
                    }

                    break;

                // For polygons only exterior rings count. A single ring with holes is not
                // multipart.
                case esriGeometryType.esriGeometryPolygon:
                    var polygon = geometry as IPolygon4;
                    if (polygon != null)
                    {
                        var exterior = polygon.ExteriorRingBag;
                        var ringCollection = exterior as IGeometryCollection;

                        if (ringCollection != null)
                        {
                            count = ringCollection.GeometryCount;
                        }
                    }

                    break;

                case esriGeometryType.esriGeometryMultiPatch:
                    var multiPatch = geometry as IGeometryCollection;
                    if (multiPatch != null)
                    {
                        count = multiPatch.GeometryCount;
                    }

                    break;

                // A multipoint counts points, so any multipoint with two or more points is
                // multipart.
                case esriGeometryType.esriGeometryMultipoint:
                    var points = geometry as IPointCollection;
                    if (points != null)
                    {
                        count = points.PointCount;
                    }

                    break;

                // All other types, points and envelopes among them, count as one part.
                default:
                    count = 1;
                    break;
            }

            return count > 1;
        }

        /// <summary>
        /// Copies the and project geometry to other spatial reference
        /// </summary>
        /// <typeparam name="TGeometry">The type of the geometry</typeparam>
        /// <param name="geometry">Geometry to copy</param>
        /// <param name="spatialReference">The spatial reference</param>
        /// <returns>Copied and projected geometry</returns>
        public static TGeometry CopyAndProject<TGeometry>(this TGeometry geometry, ISpatialReference spatialReference)
            where TGeometry : class, IGeometry
        {
            return Project(CreateCopy(geometry), spatialReference);
        }

        /// <summary>
        /// Copies the and project geometry to other spatial reference,
        /// obtained from specified featureClass
        /// </summary>
        /// <typeparam name="TGeometry">The type of the geometry</typeparam>
        /// <param name="geometry">Geometry to copy</param>
        /// <param name="featureClass">The feature class</param>
        /// <returns>Copied and projected geometry</returns>
        public static TGeometry CopyAndProject<TGeometry>(TGeometry geometry, IFeatureClass featureClass)
            where TGeometry : class, IGeometry
        {
            return Project(CreateCopy(geometry), featureClass);
        }

        /// <summary>
        /// Projects the geometry to other spatial reference
        /// </summary>
        /// <typeparam name="TGeometry">The type of the geometry</typeparam>
        /// <param name="geometry">Geometry to project</param>
        /// <param name="spatialReference">new spatial reference</param>
        /// <returns>Projected geometry</returns>
        public static TGeometry Project<TGeometry>(this TGeometry geometry, ISpatialReference spatialReference)
            where TGeometry : class, IGeometry
        {
            if (geometry != null && spatialReference != null)
            {
                // A geometry with no reference simply adopts the target; no coordinates change.
                if (geometry.SpatialReference == null)
                {
                    geometry.SpatialReference = spatialReference;
                }
                else
                {
                    // Two references count as the same only if their factory codes match and their
                    // XY precision matches too. When only one side has XY precision, they count as
                    // different and the geometry is reprojected.
                    bool isSpatialRefSame = geometry.SpatialReference.FactoryCode == spatialReference.FactoryCode;

                    if (isSpatialRefSame)
                    {
                        if (geometry.SpatialReference.HasXYPrecision() &&
                            spatialReference.HasXYPrecision())
                        {
                            geometry.SpatialReference.IsPrecisionEqual(spatialReference, out isSpatialRefSame);
                        }
                        else if ((!geometry.SpatialReference.HasXYPrecision() && spatialReference.HasXYPrecision()) ||
                                 (geometry.SpatialReference.HasXYPrecision() && !spatialReference.HasXYPrecision()))
                        {
                            isSpatialRefSame = false;
                        }
                    }

                    if (!isSpatialRefSame)
                    {
                        // An unknown system cannot be projected to or from another unknown system.
                        // The geometry is returned untouched and keeps its old reference.
                        if (spatialReference is IUnknownCoordinateSystem &&
                            geometry.SpatialReference is IUnknownCoordinateSystem)
                        {
                            // cannot project unknown to unknow coordinate system - just ignore
                            return geometry;
                        }

                        // Coordinates in an unknown system are taken as metres. For a geographic
                        // target they are scaled to degrees around the origin, then shifted by the
                        // target's prime meridian longitude. The scale comes first so that the
                        // shift stays in degrees.
                        if (geometry.SpatialReference is IUnknownCoordinateSystem)
                        {
                            // The scaling origin is (0,0) in the source reference, so the scale is
                            // linear about the coordinate origin.
                            IPoint orig = CreatePoint(0, 0, geometry.SpatialReference);

                            if (spatialReference is IGeographicCoordinateSystem)
                            {
                                IGeographicCoordinateSystem geo = (IGeographicCoordinateSystem)spatialReference;
                                // The number of decimal degrees in one metre, used as the scale
                                // factor on both axes.
                                double scaleTo = CommonUtils.ConvertUnit(1, esriUnits.esriMeters, esriUnits.esriDecimalDegrees);
                                ((ITransform2D)geometry).Scale(orig, scaleTo, scaleTo);
                                ((ITransform2D)geometry).Move(geo.PrimeMeridian.Longitude, 0);
                            }

                            geometry.SpatialReference = spatialReference;
                        }
                        else if (spatialReference is IUnknownCoordinateSystem)
                        {
                            IPoint orig = CreatePoint(0, 0, spatialReference);

                            if (geometry.SpatialReference is IGeographicCoordinateSystem)
                            {
                                IGeographicCoordinateSystem geo = (IGeographicCoordinateSystem)geometry.SpatialReference;
                                double scaleTo = CommonUtils.ConvertUnit(1, esriUnits.esriDecimalDegrees, esriUnits.esriMeters);
                                ((ITransform2D)geometry).Move(-geo.PrimeMeridian.Longitude, 0);
                                ((ITransform2D)geometry).Scale(orig, scaleTo, scaleTo);
                            }

                            // Targets other than geographic only relabel the reference; the
                            // coordinates are kept as they are.
                            geometry.SpatialReference = spatialReference;
                        }
                        else
                        {
                            // Both systems are known and differ here, so the library's own
                            // projection is used. It changes the geometry in place.
                            geometry.Project(spatialReference);
                        }
                    }
                }
            }

            // The same instance that was passed in is returned, changed in place. Callers who need
            // the input intact should use CopyAndProject.
            return geometry;
        }

        /// <summary>
        /// Projects the geometry to other spatial reference, obtained from specified featureClass
        /// </summary>
        /// <typeparam name="TGeometry">The type of the geometry</typeparam>
        /// <param name="geometry">Geometry to project</param>
        /// <param name="featureClass">The feature class</param>
        /// <returns>Projected geometry</returns>
        public static TGeometry Project<TGeometry>(this TGeometry geometry, IFeatureClass featureClass)
            where TGeometry : class, IGeometry
        {
            return Project(geometry, GdbUtils.GetSpatialReference(featureClass));
        }

        /// <summary>
        /// Projects the geometry to other spatial reference, obtained from specified map
        /// </summary>
        /// <typeparam name="TGeometry">The type of the geometry</typeparam>
        /// <param name="geometry">Geometry to project</param>
        /// <param name="map">The map</param>
        /// <returns>Projected geometry</returns>
        public static TGeometry Project<TGeometry>(this TGeometry geometry, IMap map)
            where TGeometry : class, IGeometry
        {
            // A null map yields a null reference, and Project then leaves the geometry as it is.
            return Project(geometry, map != null ? map.SpatialReference : null);
        }

        /// <summary>
        /// Calibrates the two geometries against each other
        /// </summary>
        /// <param name="geometryToCalibrate">geometry to calibrate</param>
        /// <param name="featureClassToCalibrateAgainst">feature class to calibrate against</param>
        public static void Calibrate(this IGeometry geometryToCalibrate, IFeatureClass featureClassToCalibrateAgainst)
        {
            if (featureClassToCalibrateAgainst != null)
            {
                Calibrate(geometryToCalibrate, GdbUtils.GetSpatialReference(featureClassToCalibrateAgainst));
            }
        }

        /// <summary>
        /// Calibrates geometry against spatial reference
        /// </summary>
        /// <param name="geometryToCalibrate">geometry to calibrate</param>
        /// <param name="spatialReferenceToCalibrateAgainst">spatial reference to calibrate against</param>
        public static void Calibrate(
            this IGeometry geometryToCalibrate, 
            ISpatialReference spatialReferenceToCalibrateAgainst)
        {
            // Calibration sends the envelope centre out to the target reference and back. It then
            // moves the whole geometry by the round-trip drift, so that it lines up with the
            // target system's grid.
            IEnvelope env = geometryToCalibrate.Envelope;
            IPoint orig = GetCenterPoint(env);

            // Geometries in an unknown or null reference are not moved; they are only snapped.
            if (geometryToCalibrate.SpatialReference != null &&
                !(geometryToCalibrate.SpatialReference is IUnknownCoordinateSystem))
            {
                // CreateCopy keeps orig unchanged, because Project works in place.
                IPoint tmp = Project(Project(CreateCopy(orig), spatialReferenceToCalibrateAgainst), geometryToCalibrate.SpatialReference);

                ((ITransform2D)geometryToCalibrate).Move(orig.X - tmp.X, orig.Y - tmp.Y);

                CommonUtils.ReleaseComObject(tmp);
            }

            // Snapping runs even when no move was applied.
            geometryToCalibrate.SnapToSpatialReference();

            // orig and env are released here, so neither may be used after this call.
            CommonUtils.ReleaseComObjects(new object[] { orig, env });
        }

        /// <summary>
        /// Makes the geometry with Z-values
        /// </summary>
        /// <param name="geometry">geometry</param>
        public static void MakeZAware(IGeometry geometry)
        {
            var zAware = geometry as IZAware;
            if (zAware != null)
            {
                zAware.ZAware = true;
            }
        }

        /// <summary>
        /// Creates the empty geometry.
        /// </summary>
        /// <returns>
        /// Empty geometry
        /// </returns>
        public static IGeometry CreateEmptyGeometry(esriGeometryType geometryType)
        {
            return CreateEmptyGeometry(geometryType, null);
        }
        
        /// <summary>
        /// Creates the empty geometry.
        /// </summary>
        /// <returns>
        /// Empty geometry
        /// </returns>
        public static IGeometry CreateEmptyGeometry(esriGeometryType geometryType, ISpatialReference sr)
        {
            IGeometry newGeometry = null;
            try
            {
                // Undefined enum values, and any factory failure in the catch below, give null
                // instead of throwing.
                if (Enum.IsDefined(typeof(esriGeometryType), geometryType))
                {
                    var geometryFactory = (IGeometryFactory3)Environment.Instance;
                    geometryFactory.CreateEmptyGeometryByType(geometryType, out newGeometry);
                    // A null reference leaves the new geometry without one, because Project does
                    // nothing on null.
                    GeometryUtils.Project(newGeometry, sr);
                }
            }
            catch (Exception)
            {
            }

            return newGeometry;
        }
        
        /// <summary>
        /// Creates the point with specified sr
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <param name="spatialReference">The sr.</param>
        /// <returns>
        /// The created point
        /// </returns>
        public static IPoint CreatePoint(double x, double y, ISpatialReference spatialReference)
        {
            var point = CreatePointAsIs(x, y, spatialReference);
            // Snapping rounds the coordinates to the reference's precision grid. CreatePointAsIs
            // skips this and keeps the exact input values.
            point.SnapToSpatialReference();
            return point;
        }

        /// <summary>
        /// Creates the point as is with specified sr
        /// In most cases thou should not call the method itself
        /// and use CreatePoint instead
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <param name="spatialReference">The sr.</param>
        /// <returns>
        /// The created point
        /// </returns>
        public static IPoint CreatePointAsIs(double x, double y, ISpatialReference spatialReference)
        {
            IPoint point = new PointClass();
            ((IZAware)point).ZAware = false;
            point.PutCoords(x, y);
            point.SpatialReference = spatialReference;
            return point;
        }

        /// <summary>
        /// Creates the point.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <param name="z">
        /// The z.
        /// </param>
        /// <param name="spatialReference">
        /// The sr.
        /// </param>
        /// <returns>
        /// The created point
        /// </returns>
        public static IPoint CreatePoint(double x, double y, double z, ISpatialReference spatialReference)
        {
            IPoint point = new PointClass();
            ((IZAware)point).ZAware = true;
            point.PutCoords(x, y);
            point.Z = z;
            point.SpatialReference = spatialReference;
            // Snapping also uses the Z resolution, since the point is Z aware.
            point.SnapToSpatialReference();
            return point;
        }

        /// <summary>
        /// Creates the point light.
        /// </summary>
        /// <param name="x">
        /// The x.
        /// </param>
        /// <param name="y">
        /// The y.
        /// </param>
        /// <returns>
        /// The created point
        /// </returns>
        public static WKSPoint CreatePointLight(double x, double y)
        {
            return new WKSPoint { X = x, Y = y };
        }

        /// <summary>
        /// Creates the point light.
        /// </summary>
        /// <param name="x">
        /// The x.
        /// </param>
        /// <param name="y">
        /// The y.
        /// </param>
        /// <param name="z">
        /// The z.
        /// </param>
        /// <returns>
        /// The created point
        /// </returns>
        public static WKSPointZ CreatePointLight(double x, double y, double z)
        {
            return new WKSPointZ { X = x, Y = y, Z = z };
        }

        /// <summary>
        /// Creates the point.
        /// </summary>
        /// <param name="x">
        /// The x.
        /// </param>
        /// <param name="y">
        /// The y.
        /// </param>
        /// <returns>
        /// The created point
        /// </returns>
        public static IPoint CreatePoint(double x, double y)
        {
            return CreatePoint(x, y, null);
        }

        /// <summary>
        /// Creates the point3 d.
        /// </summary>
        /// <param name="x">
        /// The x.
        /// </param>
        /// <param name="y">
        /// The y.
        /// </param>
        /// <param name="z">
        /// The z.
        /// </param>
        /// <returns>
        /// The created point
        /// </returns>
        public static IPoint CreatePoint3D(double x, double y, double z)
        {
            return CreatePoint3D(x, y, z, null);
        }

        /// <summary>
        /// Creates the point3 d.
        /// </summary>
        /// <param name="x">
        /// The x.
        /// </param>
        /// <param name="y">
        /// The y.
        /// </param>
        /// <param name="z">
        /// The z.
        /// </param>
        /// <param name="spatialReference">The spatial Reference.</param>
        /// <returns>
        /// The created point
        /// </returns>
        public static IPoint CreatePoint3D(double x, double y, double z, ISpatialReference spatialReference)
        {
            try
            {
                // The point is built in no reference and then given the target reference through
                // Project. With no source reference, Project only assigns the target, so the
                // coordinates are not changed.
                var point = CreatePoint(x, y);
                MakeZAware(point);
                point.Z = z;
                IPoint projected = Project(point, spatialReference);
                projected.SnapToSpatialReference();

                return projected;
            }
            catch (Exception)
            {
                // Any failure yields null, not an exception.
                return null;
            }
        }

        /// <summary>
        /// Creates the point at the segment
        /// </summary>
        /// <param name="polyline">The polyline</param>
        /// <param name="ratio">0..1</param>
        /// <returns>The created point</returns>
        public static IPoint CreatePointAtLine(this IPolyline polyline, double ratio)
        {
            IPoint onSigma = new PointClass
            {
                SpatialReference = polyline.SpatialReference
            };
            ((IZAware)onSigma).ZAware = false;
            // asRatio is true, so ratio 0 is the start and 1 the end. Values outside 0..1 are
            // clamped because there is no extension.
            polyline.QueryPoint(
                esriSegmentExtension.esriNoExtension,
                ratio,
                true,
                onSigma);

            onSigma.SnapToSpatialReference();
            return onSigma;
        }

        /// <summary>
        /// Adds points to the point collection
        /// Keeps result points sr
        /// </summary>
        /// <param name="pointCollection">Point collection</param>
        /// <param name="points">Points</param>
        public static void AddPointsInPointCollection(IPointCollection pointCollection, IEnumerable<IPoint> points)
        {
            if (pointCollection != null && points != null)
            {
                IGeometry geometry = (IGeometry)pointCollection;
                foreach (IPoint point in points)
                {
                    // Each point is projected in place to the collection's reference, so the
                    // caller's points are changed.
                    Project(point, geometry.SpatialReference);
                    pointCollection.AddPoint(point, ref Missing, ref Missing);
                }
            }
        }

        /// <summary>
        /// Sets the points in point collection
        /// </summary>
        /// <param name="pointCollection">Point collection</param>
        /// <param name="points">Points to add</param>
        public static void SetPointsInPointCollection(IPointCollection4 pointCollection, IEnumerable<IPoint> points)
        {
            if (pointCollection != null && points != null)
            {
                // An array is passed straight through; any other sequence is copied once, because
                // SetPoints needs an array by ref.
                var ptsm = points as IPoint[] ?? points.ToArray();
                var geomEnv = (IGeometryBridge2)Environment.Instance;
                geomEnv.SetPoints(pointCollection, ref ptsm);
            }
        }

        /// <summary>
        /// Sets the points in point collection
        /// </summary>
        /// <param name="pointCollection">Point collection</param>
        /// <param name="points">Points to add</param>
        public static void SetPointsInPointCollection(IPointCollection4 pointCollection, IEnumerable<WKSPointZ> points)
        {
            if (pointCollection != null && points != null)
            {
                var ptsm = points as WKSPointZ[] ?? points.ToArray();
                var geomEnv = (IGeometryBridge2)Environment.Instance;
                geomEnv.AddWKSPointZs(pointCollection, ref ptsm);
            }
        }

        /// <summary>
        /// Sets the points in point collection
        /// </summary>
        /// <param name="pointCollection">Point collection</param>
        /// <param name="points">Points to add</param>
        public static void SetPointsInPointCollection(IPointCollection4 pointCollection, IEnumerable<WKSPoint> points)
        {
            if (pointCollection != null && points != null)
            {
                var ptsm = points as WKSPoint[] ?? points.ToArray();
                var geomEnv = (IGeometryBridge2)Environment.Instance;
                geomEnv.AddWKSPoints(pointCollection, ref ptsm);
            }
        }

        /// <summary>
        /// Creates the multipoint.
        /// </summary>
        /// <param name="points">
        /// The points.
        /// </param>
        /// <returns>
        /// The created multipoint
        /// </returns>
        public static IMultipoint CreateMultipoint(IEnumerable<IPoint> points)
        {
            if (points == null)
            {
                return null;
            }

            IMultipoint mp = new MultipointClass();
            
            IPoint fp;
            // The first point decides the multipoint's reference and Z awareness. Later points are
            // added as they are, without projection.
            if ((fp = points.FirstOrDefault()) != null)
            {
                Project(mp, fp.SpatialReference);
                ((IZAware)mp).ZAware = ((IZAware)fp).ZAware;
            }

            SetPointsInPointCollection(mp as IPointCollection4, points);
            return mp;
        }

        /// <summary>
        /// Creates the multipoint.
        /// </summary>
        /// <param name="points">
        /// The points.
        /// </param>
        /// <param name="spatialReference">
        /// The sr.
        /// </param>
        /// <returns>
        /// The created multipoint
        /// </returns>
        public static IMultipoint Create3DMultipoint(IEnumerable<WKSPointZ> points, ISpatialReference spatialReference)
        {
            if (points == null)
            {
                return null;
            }

            IMultipoint mp = new MultipointClass
            {
                ZAware = true,
            };
            Project(mp, spatialReference);

            SetPointsInPointCollection(mp as IPointCollection4, points);
            return mp;
        }

        /// <summary>
        /// Projects 3D points to 2D multipoint.
        /// </summary>
        /// <param name="points">
        /// The points.
        /// </param>
        /// <param name="spatialReference">
        /// The sr.
        /// </param>
        /// <returns>
        /// The projected multipoint
        /// </returns>
        public static IMultipoint ProjectInto2DMultipoint(IEnumerable<WKSPointZ> points, ISpatialReference spatialReference)
        {
            return Create2DMultipoint(
                points.Select(p => new WKSPoint { X = p.X, Y = p.Y }),
                spatialReference);
        }

        /// <summary>
        /// Creates the multipoint.
        /// </summary>
        /// <param name="points">
        /// The points.
        /// </param>
        /// <param name="spatialReference">
        /// The spatial reference.
        /// </param>
        /// <returns>
        /// The created multipoint
        /// </returns>
        public static IMultipoint Create2DMultipoint(IEnumerable<WKSPoint> points, ISpatialReference spatialReference)
        {
            if (points == null)
            {
                return null;
            }

            IMultipoint mp = new MultipointClass()
            {
                ZAware = false,
            };
            Project(mp, spatialReference);

            SetPointsInPointCollection(mp as IPointCollection4, points);
            return mp;
        }

        /// <summary>
        /// Queries all wks points
        /// </summary>
        /// <param name="pointSource">
        /// The point source.
        /// </param>
        /// <returns>
        /// The queried points
        /// </returns>
        public static WKSPointZ[] QueryAllWksPoints(IPointCollection4 pointSource)
        {
            if (pointSource == null)
            {
                return new WKSPointZ[0];
            }

            var geomEnv = (IGeometryBridge2)Environment.Instance;

            // The array is sized to PointCount because QueryWKSPointZs fills it from index 0 by
            // its length. An empty collection gives an empty array.
            var wksp = new WKSPointZ[pointSource.PointCount];
            for (int i = 0; i < wksp.Length; i++)
            {
                wksp[i] = new WKSPointZ { X = 0, Y = 0, Z = i * 10 };
            }

            geomEnv.QueryWKSPointZs(pointSource, 0, ref wksp);
            return wksp;
        }

        /// <summary>
        /// Creates the polyline.
        /// </summary>
        /// <param name="points">
        /// The points.
        /// </param>
        /// <returns>
        /// The created polyline
        /// </returns>
        public static IPolyline CreatePolyline(IEnumerable<IPoint> points)
        {
            if (points != null)
            {
                // ToList picks the IList overload, so the points are also snapped to the
                // reference.
                return CreatePolyline(points.ToList());
            }

            return null;
        }

        /// <summary>
        /// Creates the polyline.
        /// </summary>
        /// <param name="points">
        /// The points.
        /// </param>
        /// <param name="spatialReference">
        /// The spatial reference.
        /// </param>
        /// <returns>
        /// The created polyline
        /// </returns>
        public static IPolyline CreatePolyline(IEnumerable<WKSPoint> points, ISpatialReference spatialReference)
        {
            // A null sequence makes ToArray throw here; only the array overload returns null.
            return CreatePolyline(points.ToArray(), spatialReference);
        }

        /// <summary>
        /// Creates the polyline.
        /// </summary>
        /// <param name="points">
        /// The points.
        /// </param>
        /// <param name="spatialReference">
        /// The spatial reference.
        /// </param>
        /// <returns>
        /// The created polyline
        /// </returns>
        public static IPolyline CreatePolyline(WKSPoint[] points, ISpatialReference spatialReference)
        {
            if (points == null)
            {
                return null;
            }

            var polyline = new PolylineClass
                               {
                                   SpatialReference = spatialReference
                               };

            SetPointsInPointCollection(polyline, points);

            return polyline;
        }

        /// <summary>
        /// The set points in point collection.
        /// </summary>
        /// <param name="pointCollection">
        /// The point collection.
        /// </param>
        /// <param name="points">
        /// The points.
        /// </param>
        private static void SetPointsInPointCollection(IPointCollection4 pointCollection, WKSPoint[] points)
        {
            var geomEnv = (IGeometryBridge2)Environment.Instance;
            geomEnv.AddWKSPoints(pointCollection, ref points);
        }

        /// <summary>
        /// The set points in point collection.
        /// </summary>
        /// <param name="pointCollection">
        /// The point collection.
        /// </param>
        /// <param name="points">
        /// The points.
        /// </param>
        private static void SetPointsInPointCollection(IPointCollection4 pointCollection, WKSPointZ[] points)
        {
            var geomEnv = (IGeometryBridge2)Environment.Instance;
            geomEnv.AddWKSPointZs(pointCollection, ref points);
        }

        /// <summary>
        /// Creates the3 d polyline.
        /// </summary>
        /// <param name="points">
        /// The points.
        /// </param>
        /// <param name="spatialReference">
        /// The spatial reference.
        /// </param>
        /// <returns>
        /// The created polyline
        /// </returns>
        public static IPolyline CreatePolyline3D(IEnumerable<WKSPointZ> points, ISpatialReference spatialReference)
        {
            // As with the 2D version, a null sequence throws in ToArray before the null check is
            // reached.
            return CreatePolyline3D(points.ToArray(), spatialReference);
        }

        /// <summary>
        /// Creates the3 d polyline.
        /// </summary>
        /// <param name="points">
        /// The points.
        /// </param>
        /// <param name="spatialReference">
        /// The spatial reference.
        /// </param>
        /// <returns>
        /// The created polyline
        /// </returns>
        public static IPolyline CreatePolyline3D(WKSPointZ[] points, ISpatialReference spatialReference)
        {
            if (points == null)
            {
                return null;
            }

            var polyline = new PolylineClass
                               {
                                   SpatialReference = spatialReference,
                                   ZAware = true
                               };

            SetPointsInPointCollection(polyline, points);

            return polyline;
        }

        /// <summary>
        /// Creates the polyline as is.
        /// </summary>
        /// <param name="points">
        /// The points.
        /// </param>
        /// <returns>
        /// The created polyline
        /// </returns>
        public static IPolyline CreatePolylineAsIs(IList<IPoint> points)
        {
            if (points != null)
            {
                var polyline = new PolylineClass();
                if (points.Count > 0)
                {
                    // The first point's reference is used for the whole line. The points are added
                    // without projection.
                    Project(polyline, points[0].SpatialReference);
                }

                SetPointsInPointCollection(polyline as IPointCollection4, points);

                return polyline;
            }

            return null;
        }

        /// <summary>
        /// Creates the polyline.
        /// </summary>
        /// <param name="points">
        /// The points.
        /// </param>
        /// <returns>
        /// The created polyline
        /// </returns>
        public static IPolyline CreatePolyline(IList<IPoint> points)
        {
            IPolyline polyline = CreatePolylineAsIs(points);

            if (polyline != null)
            {
                polyline.SnapToSpatialReference();
            }

            return polyline;
        }

        /// <summary>
        /// Creates the polyline.
        /// </summary>
        /// <param name="segment">
        /// The segment.
        /// </param>
        /// <returns>The created polyline</returns>
        public static IPolyline CreatePolyline(ISegment segment)
        {
            if (segment == null)
            {
                return null;
            }

            IPolyline line = new PolylineClass();
            Project(line, segment.SpatialReference);
            ((ISegmentCollection)line).AddSegment(segment, ref Missing, ref Missing);

            line.SnapToSpatialReference();
            return line;
        }

        /// <summary>
        /// Creates the polygon.
        /// </summary>
        /// <param name="points">
        /// The points.
        /// </param>
        /// <returns>
        /// The created polygon
        /// </returns>
        public static IPolygon CreatePolygon(IEnumerable<IPoint> points)
        {
            // A null sequence throws in ToList here instead of returning null.
            return CreatePolygon(points.ToList());
        }

        /// <summary>
        /// Creates the polygon as is.
        /// </summary>
        /// <param name="points">
        /// The points.
        /// </param>
        /// <returns>
        /// The created polygon
        /// </returns>
        public static IPolygon CreatePolygonAsIs(IEnumerable<IPoint> points)
        {
            return CreatePolygonAsIs(points.ToList());
        }

        /// <summary>
        /// Creates the polygon as is.
        /// </summary>
        /// <param name="points">
        /// The points.
        /// </param>
        /// <returns>
        /// The created polygon
        /// </returns>
        public static IPolygon CreatePolygonAsIs(IList<IPoint> points)
        {
            if (points == null)
            {
                return null;
            }

            IPolygon polygon = new PolygonClass();

            if (points.Count > 0)
            {
                // The polygon takes the first point's reference, and the ring is built in that
                // same reference.
                Project(polygon, points[0].SpatialReference);
            }

            // try to determine if to pass ring in the valid orientation
            IRing exteriorRing = CreateExternalRingWithExtraCheck(points, polygon.SpatialReference);

            ((IGeometryCollection)polygon).AddGeometry(exteriorRing, ref Missing, ref Missing);

            // The ring is already closed, so this normally does nothing. It guards against a ring
            // left open.
            if (!polygon.IsClosed)
            {
                polygon.Close();
            }

            return polygon;
        }

        /// <summary>
        /// Creates the polygon.
        /// </summary>
        /// <param name="points">
        /// The points.
        /// </param>
        /// <returns>
        /// The created polygon
        /// </returns>
        public static IPolygon CreatePolygon(IList<IPoint> points)
        {
            IPolygon polygon = CreatePolygonAsIs(points);

            if (polygon != null)
            {
                polygon.SnapToSpatialReference();
            }

            return polygon;
        }

        /// <summary>
        /// The create external ring with extra check.
        /// </summary>
        /// <param name="points">
        /// The points.
        /// </param>
        /// <param name="spatialReference">
        /// The spatial reference.
        /// </param>
        /// <returns>
        /// The create external ring with extra check.
        /// </returns>
        private static IRing CreateExternalRingWithExtraCheck(IList<IPoint> points, ISpatialReference spatialReference)
        {
            // CreateExternalRing already reverses a ring that is not exterior, so this retry only
            // matters when that reversal still fails the test.
            IRing exteriorRing = CreateExternalRing(points, spatialReference);

            // check if we create valid ring
            if (!exteriorRing.IsExterior)
            {
                // as expected - we have to revert points order
                exteriorRing = CreateExternalRing(points.Reverse(), spatialReference);
            }

            if (!exteriorRing.IsExterior)
            {
                // A ring that is not exterior in either order, such as one with fewer than three
                // distinct points or zero area, raises an exception instead of producing an
                // invalid polygon.
                throw new InvalidOperationException("Can't construct external ring for the data provided");
            }

            return exteriorRing;
        }

        /// <summary>
        /// Creates the external ring.
        /// Checks the order of the points
        /// </summary>
        /// <param name="points">The points.</param>
        /// <param name="spatialReference">The spatial reference.</param>
        /// <returns>
        /// The create external ring.
        /// </returns>
        public static IRing CreateExternalRing(IEnumerable<IPoint> points, ISpatialReference spatialReference)
        {
            IRing exteriorRing = new RingClass
                                     {
                                         SpatialReference = spatialReference
                                     };
            SetPointsInPointCollection(exteriorRing as IPointCollection4, points);

            if (!exteriorRing.IsClosed)
            {
                // Closing adds a final vertex equal to the first when they differ, so callers may
                // pass open or closed point lists.
                exteriorRing.Close();
            }

            // An exterior ring must be clockwise. A counter-clockwise input is flipped here in
            // place.
            if (!exteriorRing.IsExterior)
            {
                // revert to have exterior order of vertexes
                exteriorRing.ReverseOrientation();
            }
            return exteriorRing;
        }

        /// <summary>
        /// Creates the polygon.
        /// </summary>
        /// <param name="points">
        /// The points.
        /// </param>
        /// <param name="spatialReference">
        /// The sr.
        /// </param>
        /// <returns>
        /// The created polygon
        /// </returns>
        public static IPolygon CreatePolygon(IEnumerable<WKSPoint> points, ISpatialReference spatialReference)
        {
            if (points == null)
            {
                return null;
            }

            return CreatePolygon(points.ToArray(), spatialReference);
        }

        /// <summary>
        /// Creates the polygon.
        /// </summary>
        /// <param name="points">
        /// The points.
        /// </param>
        /// <param name="spatialReference">
        /// The sr.
        /// </param>
        /// <returns>
        /// The created polygon
        /// </returns>
        public static IPolygon CreatePolygon(WKSPoint[] points, ISpatialReference spatialReference)
        {
            if (points == null)
            {
                return null;
            }

            var polygon = new PolygonClass
            {
                SpatialReference = spatialReference
            };

            // The array binds to the IList<WKSPoint> overload, so the same reversal retry and
            // exception apply.
            IRing exteriorRing = CreateExternalRingWithExtraCheck(points, polygon.SpatialReference);

            ((IGeometryCollection)polygon).AddGeometry(exteriorRing, ref Missing, ref Missing);

            if (!polygon.IsClosed)
            {
                polygon.Close();
            }

            return polygon;
        }

        /// <summary>
        /// The create external ring with extra check.
        /// </summary>
        /// <param name="points">
        /// The points.
        /// </param>
        /// <param name="spatialReference">
        /// The spatial reference.
        /// </param>
        /// <returns>
        /// The create external ring with extra check.
        /// </returns>
        private static IRing CreateExternalRingWithExtraCheck(IList<WKSPoint> points, ISpatialReference spatialReference)
        {
            IRing exteriorRing = CreateExternalRing(points, spatialReference);

            // check if we create valid ring
            if (!exteriorRing.IsExterior)
            {
                // as expected - we have to revert points order
                exteriorRing = CreateExternalRing(points.Reverse(), spatialReference);
            }

            if (!exteriorRing.IsExterior)
            {
                throw new InvalidOperationException("Can't construct external ring for the data provided");
            }

            return exteriorRing;
        }

        /// <summary>
        /// Creates the external ring.
        /// Checks the order of the points
        /// </summary>
        /// <param name="points">The points.</param>
        /// <param name="spatialReference">The spatial reference.</param>
        /// <returns>
        /// The create external ring.
        /// </returns>
        public static IRing CreateExternalRing(IEnumerable<WKSPoint> points, ISpatialReference spatialReference)
        {
            IRing exteriorRing = new RingClass
                                     {
                                         SpatialReference = spatialReference
                                     };
            SetPointsInPointCollection(exteriorRing as IPointCollection4, points);

            if (!exteriorRing.IsClosed)
            {
                exteriorRing.Close();
            }

            if (!exteriorRing.IsExterior)
            {
                // revert to have exterior order of vertexes
                exteriorRing.ReverseOrientation();
            }

            return exteriorRing;
        }

        /// <summary>
        /// Creates the circle polyline.
        /// </summary>
        /// <param name="point">
        /// The point.
        /// </param>
        /// <param name="radius">
        /// Radius (in units of spatial reference of the point)
        /// </param>
        /// <returns>
        /// The created polyline
        /// </returns>
        public static IPolyline CreateCirclePolyline(IPoint point, double radius)
        {
            if (point == null)
            {
                return null;
            }

            IPolyline polyline = new PolylineClass();

            // The radius is in the point's reference units, because the polyline takes that
            // reference before the circle is set.
            Project(polyline, point.SpatialReference);

            ((ISegmentCollection)polyline).SetCircle(point, radius);
            polyline.SnapToSpatialReference();
            return polyline;
        }

        /// <summary>
        /// Creates the rectangle polyline.
        /// </summary>
        /// <param name="xMin">
        /// Minimum X.
        /// </param>
        /// <param name="yMin">
        /// Minimum Y.
        /// </param>
        /// <param name="xMax">
        /// Maximum X.
        /// </param>
        /// <param name="yMax">
        /// Maximum Y.
        /// </param>
        /// <param name="spatialReference">
        /// The spatial Reference.
        /// </param>
        /// <returns>
        /// The created polyline
        /// </returns>
        public static IPolyline CreateRectanglePolyline(double xMin, double yMin, double xMax, double yMax, ISpatialReference spatialReference)
        {
            IPolyline polyline = new PolylineClass();

            // Without a reference the polyline keeps none.
            if (spatialReference != null)
            {
                Project(polyline, spatialReference);
            }

            IEnvelope env = CreateEnvelope(xMin, yMin, xMax, yMax, spatialReference);
            ((ISegmentCollection)polyline).SetRectangle(env);
            polyline.SnapToSpatialReference();

            return polyline;
        }

        /// <summary>
        /// Creates the rectangle polyline.
        /// </summary>
        /// <param name="centerPoint">
        /// The center point.
        /// </param>
        /// <param name="width">
        /// The width.
        /// </param>
        /// <param name="height">
        /// The height.
        /// </param>
        /// <returns>
        /// The created polyline
        /// </returns>
        public static IPolyline CreateRectanglePolyline(IPoint centerPoint, double width, double height)
        {
            if (centerPoint != null)
            {
                // Centre (10,20) with width 4 and height 2 gives the corners (8,19) and (12,21).
                return CreateRectanglePolyline(
                    centerPoint.X - width / 2,
                    centerPoint.Y - height / 2,
                    centerPoint.X + width / 2,
                    centerPoint.Y + height / 2,
                    centerPoint.SpatialReference);
            }

            return null;
        }

        /// <summary>
        /// Creates the rectangle polyline.
        /// </summary>
        /// <param name="point1">
        /// The point 1.
        /// </param>
        /// <param name="point2">
        /// The point 2.
        /// </param>
        /// <returns>
        /// The created polyline
        /// </returns>
        public static IPolyline CreateRectanglePolyline(IPoint point1, IPoint point2)
        {
            if (point1 != null && point2 != null)
            {
                // The points may be in any corner order; the envelope normalises min and max. The
                // reference comes from point1 only.
                return CreateRectanglePolyline(point1.X, point1.Y, point2.X, point2.Y, point1.SpatialReference);
            }

            return null;
        }

        /// <summary>
        /// Creates the rectangle polygon.
        /// </summary>
        /// <param name="xMin">
        /// Minimum X.
        /// </param>
        /// <param name="yMin">
        /// Minimum Y.
        /// </param>
        /// <param name="xMax">
        /// Maximum X.
        /// </param>
        /// <param name="yMax">
        /// Maximum Y.
        /// </param>
        /// <param name="spatialReference">
        /// The spatial Reference.
        /// </param>
        /// <returns>
        /// The created polygon
        /// </returns>
        public static IPolygon CreateRectanglePolygon(double xMin, double yMin, double xMax, double yMax, ISpatialReference spatialReference)
        {
            IEnvelope env = CreateEnvelope(xMin, yMin, xMax, yMax, spatialReference);
            return CreateRectanglePolygon(env);
        }

        /// <summary>
        /// Creates the rectangle polygon.
        /// </summary>
        /// <param name="centerPoint">
        /// The center point.
        /// </param>
        /// <param name="width">
        /// The width.
        /// </param>
        /// <param name="height">
        /// The height.
        /// </param>
        /// <returns>
        /// The created polygon
        /// </returns>
        public static IPolygon CreateRectanglePolygon(IPoint centerPoint, double width, double height)
        {
            if (centerPoint != null)
            {
                return CreateRectanglePolygon(
                    centerPoint.X - width / 2,
                    centerPoint.Y - height / 2,
                    centerPoint.X + width / 2,
                    centerPoint.Y + height / 2,
                    centerPoint.SpatialReference);
            }

            return null;
        }

        /// <summary>
        /// Creates the rectangle polygon.
        /// </summary>
        /// <param name="point1">
        /// The point 1.
        /// </param>
        /// <param name="point2">
        /// The point 2.
        /// </param>
        /// <returns>
        /// The created polygon
        /// </returns>
        public static IPolygon CreateRectanglePolygon(IPoint point1, IPoint point2)
        {
            if (point1 != null && point2 != null)
            {
                return CreateRectanglePolygon(point1.X, point1.Y, point2.X, point2.Y, point1.SpatialReference);
            }

            return null;
        }

        /// <summary>
        /// Creates the rectangle polygon.
        /// </summary>
        /// <param name="envelope">
        /// The envelope.
        /// </param>
        /// <returns>
        /// The created polygon
        /// </returns>
        public static IPolygon CreateRectanglePolygon(this IEnvelope envelope)
        {
            IPolygon polygon = new PolygonClass();
            // The envelope must not be null; it is read before anything is checked.
            if (envelope.SpatialReference != null)
            {
                Project(polygon, envelope.SpatialReference);
            }

            ((ISegmentCollection)polygon).SetRectangle(envelope);
            polygon.SnapToSpatialReference();

            return polygon;
        }

        /// <summary>
        /// Creates the circle polygon.
        /// </summary>
        /// <param name="point">
        /// The point.
        /// </param>
        /// <param name="radius">
        /// Radius (in units of spatial reference of the point)
        /// </param>
        /// <returns>
        /// The created polygon
        /// </returns>
        public static IPolygon CreateCirclePolygon(this IPoint point, double radius)
        {
            if (point == null)
            {
                return null;
            }

            IPolygon polygon = new PolygonClass();
            Project(polygon, point.SpatialReference);

            ((ISegmentCollection)polygon).SetCircle(point, radius);
            polygon.SnapToSpatialReference();

            return polygon;
        }

        /// <summary>
        /// Creates the line.
        /// </summary>
        /// <param name="fromPoint">
        /// From point.
        /// </param>
        /// <param name="toPoint">
        /// To point.
        /// </param>
        /// <returns>
        /// The created line
        /// </returns>
        public static ILine CreateLine(this IPoint fromPoint, IPoint toPoint)
        {
            if (fromPoint == null || toPoint == null)
            {
                return null;
            }

            ILine line = new LineClass();

            // keeps the sr of the from point 
            if (fromPoint.SpatialReference != null)
            {
                // The from point's reference wins. The to point's reference is used only when the
                // from point has none.
                Project(line, fromPoint.SpatialReference);
            }
            else
            {
                Project(line, toPoint.SpatialReference);
            }

            line.PutCoords(fromPoint, toPoint);
            line.SnapToSpatialReference();

            return line;
        }

        /// <summary>
        /// Creates the envelope.
        /// </summary>
        /// <param name="xMin">
        /// Minimum X.
        /// </param>
        /// <param name="yMin">
        /// Minimum Y.
        /// </param>
        /// <param name="xMax">
        /// Maximum X.
        /// </param>
        /// <param name="yMax">
        /// Maximum Y.
        /// </param>
        /// <param name="spatialReference">
        /// The spatial Reference.
        /// </param>
        /// <returns>
        /// The created envelope
        /// </returns>
        public static IEnvelope CreateEnvelope(double xMin, double yMin, double xMax, double yMax, ISpatialReference spatialReference)
        {
            IEnvelope envelope = new EnvelopeClass();

            if (spatialReference != null)
            {
                Project(envelope, spatialReference);
            }

            // The coordinates are not snapped, unlike the shape constructors.
            envelope.PutCoords(xMin, yMin, xMax, yMax);

            return envelope;
        }

        /// <summary>
        /// Gets the first segment of the polyline having length greater than specified
        /// </summary>
        /// <param name="polyline">Polyline</param>
        /// <param name="length">Length</param>
        /// <returns>First segment being longer then length</returns>
        public static ISegment GetFirstSegmentExceedingLength(IPolyline polyline, double length)
        {
            if (polyline != null)
            {
                var segments = (ISegmentCollection)polyline;
                for (int i = 0; i < segments.SegmentCount; i++)
                {
                    var segment = segments.get_Segment(i);
                    // Only a length strictly greater than the limit counts, so zero-length
                    // segments are skipped when double.Epsilon is passed.
                    if (segment.Length > length)
                    {
                        return segment;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the last segment of the polyline having length greater than specified
        /// </summary>
        /// <param name="polyline">Polyline</param>
        /// <param name="length">Length</param>
        /// <returns>Last segment being longer then length</returns>
        public static ISegment GetLastSegmentExceedingLength(IPolyline polyline, double length)
        {
            if (polyline != null)
            {
                var segments = (ISegmentCollection)polyline;
                for (int i = segments.SegmentCount - 1; i >= 0; i--)
                {
                    var segment = segments.get_Segment(i);
                    if (segment.Length > length)
                    {
                        return segment;
                    }
                }
            }
            
            return null;
        }

        /// <summary>
        /// Creates tangent at the start point of the line
        /// </summary>
        /// <param name="polyline">Polyline</param>
        /// <returns>Tangent line from start point</returns>
        public static ILine CreateStartTangent(IPolyline polyline)
        {
            if (polyline == null)
            {
                return null;
            }

            var line = new LineClass
            {
                SpatialReference = polyline.SpatialReference,
            };

            // This is the first segment with any positive length, so a degenerate start does not
            // give a tangent with no direction.
            var segment1 = GetFirstSegmentExceedingLength(polyline, double.Epsilon);
            if (segment1 == null)
            {
                throw new InvalidOperationException("Polyline is too small for tangent calculations");
            }

            // The tangent starts at ratio 0 of that segment and is one tenth of the polyline's
            // total length. For example, a 50 m polyline gives a 5 m tangent.
            segment1.QueryTangent(
                esriSegmentExtension.esriNoExtension,
                0,
                true,
                polyline.Length / 10,
                line);

            return line;
        }

        /// <summary>
        /// Creates tangent at the end point of the end
        /// </summary>
        /// <param name="polyline">Polyline</param>
        /// <returns>Tangent line from end point</returns>
        public static ILine CreateEndTangent(IPolyline polyline)
        {
            if (polyline == null)
            {
                return null;
            }

            var line = new LineClass
            {
                SpatialReference = polyline.SpatialReference,
            };

            var segment1 = GetLastSegmentExceedingLength(polyline, double.Epsilon);
            if (segment1 == null)
            {
                throw new InvalidOperationException("Polyline is too small for tangent calculations");
            }

            // Ratio 1 puts the tangent at the segment's end point, pointing forward along the
            // line.
            segment1.QueryTangent(
                esriSegmentExtension.esriNoExtension,
                1,
                true,
                polyline.Length / 10,
                line);

            return line;
        }

        /// <summary>
        /// Gets the fog tolerance buffer.
        /// </summary>
        /// <param name="geometry">The input geometry</param>
        /// <returns>Resulting geometry from FOG tolerance buffer operation</returns>
        public static IGeometry MakeFogToleranceBuffer(IGeometry geometry)
        {
            if (geometry == null)
            {
                return null;
            }

            // The tolerance is in the geometry's units, and the buffer distance is 1.5 times it.
            // For metres that is 0.015.
            double f = GetFogTolerance(geometry.SpatialReference);

            if (f == 0)
            {
                return CreateCopy(geometry);
            }

            ITopologicalOperator top = (ITopologicalOperator)geometry;

            IGeometry deviated = null;

            try
            {
                deviated = top.Buffer(1.5 * f);
            }
            catch
            {
                // If a polyline cannot be buffered as a whole, each segment is buffered alone and
                // the pieces are united. Segments that still fail are skipped, so the result may
                // not cover them.
                if (geometry is IPolyline)
                {
                    var segmentCollection = (ISegmentCollection)geometry;

                    // try and buffer by segments, union them
                    for (int i = 0; i < segmentCollection.SegmentCount; i++)
                    {
                        // The per-segment polylines have no reference, so their buffers carry
                        // none.
                        IPolyline singleSegementLine = new PolylineClass();

                        ((ISegmentCollection)singleSegementLine).AddSegment(segmentCollection.get_Segment(i), ref Missing, ref Missing);

                        try
                        {
                            IGeometry singleSegmentBuffer = ((ITopologicalOperator)singleSegementLine).Buffer(1.5 * f);
                            deviated = deviated == null ? singleSegmentBuffer : ((ITopologicalOperator)deviated).Union(singleSegmentBuffer);
                        }
                        catch
                        {
                        }
                    }
                }
                else
                {
                    // Other geometry types whose buffer fails return an unbuffered copy.
                    deviated = CreateCopy(geometry);
                }
            }

            // This can be null when every segment of a polyline failed to buffer.
            return deviated;
        }

        /// <summary>
        /// Calculates the distance between two points.
        /// </summary>
        /// <param name="point1">
        /// The first point.
        /// </param>
        /// <param name="point2">
        /// The second point.
        /// </param>
        /// <returns>
        /// The distance between two points.
        /// </returns>
        public static double GetDistanceBetweenTwoPoints(this IPoint point1, IPoint point2)
        {
            if (point1 != null && point2 != null)
            {
                return GetDistanceBetweenTwoPoints(point1.X, point1.Y, point2.X, point2.Y);
            }

            // A missing point gives NaN, which makes any < or > comparison false.
            return double.NaN;
        }

        /// <summary>
        /// Calculates the distance between two points.
        /// </summary>
        /// <param name="x1">
        /// The x coordinate of the first point.
        /// </param>
        /// <param name="y1">
        /// The y coordinate of the first point.
        /// </param>
        /// <param name="x2">
        /// The x coordinate of the second point.
        /// </param>
        /// <param name="y2">
        /// The y coordinate of the second point.
        /// </param>
        /// <returns>
        /// The distance between two points.
        /// </returns>
        public static double GetDistanceBetweenTwoPoints(double x1, double y1, double x2, double y2)
        {
            // For example, (0,0) and (3,4) are 5 apart. This is a planar distance in raw units,
            // with no geodesic correction.
            return Math.Sqrt(Math.Pow(x1 - x2, 2) + Math.Pow(y1 - y2, 2));
        }

        /// <summary>
        /// Determines whether the polyline direction is from the specified from point to specified to point.
        /// </summary>
        /// <param name="polyline">
        /// The polyline.
        /// </param>
        /// <param name="fromPoint">
        /// From point.
        /// </param>
        /// <param name="toPoint">
        /// To point.
        /// </param>
        /// <returns>
        /// Whether the polyline direction is from the specified from point to specified to point
        /// </returns>
        public static bool IsPolylineDirectionFromTo(this IPolyline polyline, IPoint fromPoint, IPoint toPoint)
        {
            if (fromPoint == null)
            {
                // With no from point, the direction is forward when the polyline ends closer to
                // toPoint than it starts.
                return GetDistanceBetweenTwoPoints(polyline.ToPoint, toPoint) < GetDistanceBetweenTwoPoints(polyline.FromPoint, toPoint);
            }

            if (toPoint == null)
            {
                return GetDistanceBetweenTwoPoints(polyline.ToPoint, fromPoint) > GetDistanceBetweenTwoPoints(polyline.FromPoint, fromPoint);
            }

            double dist11 = GetDistanceBetweenTwoPoints(polyline.FromPoint, fromPoint);
            double dist12 = GetDistanceBetweenTwoPoints(polyline.FromPoint, toPoint);

            double dist21 = GetDistanceBetweenTwoPoints(polyline.ToPoint, fromPoint);
            double dist22 = GetDistanceBetweenTwoPoints(polyline.ToPoint, toPoint);

            // The pairing with the smaller total distance wins: from–from plus to–to against
            // from–to plus to–from. A tie counts as not forward.
            if (dist11 + dist22 < dist12 + dist21)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the distance from start of the curve to specified point.
        /// </summary>
        /// <param name="curve">
        /// The curve.
        /// </param>
        /// <param name="point">
        /// The point.
        /// </param>
        /// <param name="asRatio">if set to <c>true</c> [as ratio].</param>
        /// <returns>
        /// The distance from start of the curve to specified point.
        /// </returns>
        public static double GetDistanceAlongCurve(this ICurve curve, IPoint point, bool asRatio)
        {
            if (!IsNullOrEmpty(curve) && !IsNullOrEmpty(point))
            {
                // The point that receives the closest position must exist beforehand; its value is
                // overwritten.
                IPoint close = CreatePoint(0, 0, curve.SpatialReference);

                double along = 0;
                double distance = 0;
                bool fromRight = false;
                curve.QueryPointAndDistance(
                    esriSegmentExtension.esriNoExtension,
                    point,
                    asRatio,
                    close,
                    ref along,
                    ref distance,
                    ref fromRight);

                // With asRatio the result is 0..1 along the curve; otherwise it is a length in
                // curve units. Null or empty input gives NaN.
                return along;
            }

            return double.NaN;
        }

        /// <summary>
        /// Gets the distance from specified point to curve
        /// </summary>
        /// <param name="curve">The curve</param>
        /// <param name="point">The point</param>
        /// <param name="asRatio">if set to <c>true</c> [as ratio].</param>
        /// <param name="closePoint">The closePoint</param>
        /// <param name="distanceAlongCurve">The closePoint distance along the curve</param>
        /// <returns>Distance to the curve</returns>
        public static double GetDistanceToCurve(ICurve curve, IPoint point, bool asRatio, IPoint closePoint, out double distanceAlongCurve)
        {
            distanceAlongCurve = 0;
            double distance = 0;
            bool fromRight = false;
            curve.QueryPointAndDistance(
                esriSegmentExtension.esriNoExtension,
                point,
                asRatio,
                closePoint,
                ref distanceAlongCurve,
                ref distance,
                ref fromRight);
            return distance;
        }

        /// <summary>
        /// Gets the distance from specified point to curve
        /// </summary>
        /// <param name="curve">The curve</param>
        /// <param name="point">The point</param>
        /// <param name="closePoint">The closePoint</param>
        /// <returns>Distance</returns>
        public static double GetDistanceToCurve(ICurve curve, IPoint point, IPoint closePoint)
        {
            double distanceAlongCurve;
            // This overload always reports the position along the curve as a ratio and discards
            // it; the return value is the perpendicular distance.
            return GetDistanceToCurve(curve, point, true, closePoint, out distanceAlongCurve);
        }

        /// <summary>
        /// Gets the distance to curve
        /// </summary>
        /// <param name="curve">The curve</param>
        /// <param name="point">The point</param>
        /// <returns>Distance</returns>
        public static double GetDistanceToCurve(ICurve curve, IPoint point)
        {
            IPoint close = CreatePoint(0, 0, curve.SpatialReference);
            return GetDistanceToCurve(curve, point, close);
        }

        /// <summary>
        /// The select spatial reference.
        /// </summary>
        /// <param name="initialSpatRef">
        /// The initial spatial reference.
        /// </param>
        /// <param name="hasZ">
        /// The has z.
        /// </param>
        /// <param name="hasM">
        /// The has m.
        /// </param>
        /// <param name="coordPageReadOnly">
        /// The coord page read only.
        /// </param>
        /// <param name="domainPageReadOnly">
        /// The domain page read only.
        /// </param>
        /// <param name="hwnd">
        /// The hwnd.
        /// </param>
        /// <returns>
        /// The select spatial reference.
        /// </returns>
        public static ISpatialReference SelectSpatialReference(
            ISpatialReference initialSpatRef,
            bool hasZ,
            bool hasM,
            bool coordPageReadOnly,
            bool domainPageReadOnly,
            int hwnd)
        {
            ISpatialReferenceDialog dlg = new SpatialReferenceDialogClass();

            // With no initial reference the dialog opens on an unknown system, so it always has
            // something to edit.
            ISpatialReference newSpatRef =
                dlg.DoModalEdit(initialSpatRef ?? new UnknownCoordinateSystemClass(), true, hasZ, hasM, coordPageReadOnly, domainPageReadOnly, hwnd);

            // The dialog is released after use, so the returned reference must not depend on it.
            CommonUtils.ReleaseComObject(dlg);

            return newSpatRef;
        }

        /// <summary>
        /// Gets the spatial reference factory.
        /// </summary>
        /// <returns>
        /// The spatial reference factory
        /// </returns>
        public static ISpatialReferenceFactory GetSpatialReferenceFactory()
        {
            return (ISpatialReferenceFactory)new SpatialReferenceEnvironmentClass();
        }

        /// <summary>
        /// Gets the spatial reference precision.
        /// </summary>
        /// <param name="spatialReference">
        /// The spatial reference.
        /// </param>
        /// <returns>
        /// The spatial reference precision.
        /// </returns>
        public static double GetSpatialReferencePrecision(ISpatialReference spatialReference)
        {
            if (spatialReference != null)
            {
                if (spatialReference.HasXYPrecision())
                {
                    double falseOriginX, falseOriginY, xyUnits;
                    spatialReference.GetFalseOriginAndUnits(out falseOriginX, out falseOriginY, out xyUnits);
                    // Precision is the size of one storage step. With xyUnits of 1000 (steps per
                    // unit) it is 0.001.
                    return 1 / xyUnits;
                }

                // Without XY precision, 0.001 is assumed. A null reference gives 0, which makes
                // IsOfSameArea accept only an area difference below zero, which is never.
                return 1e-3;
            }

            return 0;
        }

        /// <summary>
        /// Creates the unknown spatial reference.
        /// </summary>
        /// <returns>
        /// The unknown spatial reference.
        /// </returns>
        public static ISpatialReference CreateUnknownSpatialReference()
        {
            return new UnknownCoordinateSystemClass();
        }

        /// <summary>
        /// Creates the spatial reference.
        /// </summary>
        /// <param name="srCode">
        /// The sr code.
        /// </param>
        /// <returns>
        /// Spatial reference
        /// </returns>
        public static ISpatialReference CreateSpatialReference(int srCode)
        {
            var fact = (ISpatialReferenceFactory2)GetSpatialReferenceFactory();
            ISpatialReference spatialReference = null;
            try
            {
                // Factory code 0 means an unknown system, since the factory cannot create code 0.
                // Invalid codes give null through the catch.
                if (srCode != 0)
                {
                    spatialReference = fact.CreateSpatialReference(srCode);
                }
                else
                {
                    spatialReference = new UnknownCoordinateSystemClass();
                }
            }
            catch (Exception)
            {
            }

            CommonUtils.ReleaseComObject(fact);
            return spatialReference;
        }

        /// <summary>
        /// The create vertical spatial reference.
        /// </summary>
        /// <param name="vsrCode">
        /// The v sr code.
        /// </param>
        /// <returns>
        /// The create vertical spatial reference.
        /// </returns>
        public static IVerticalCoordinateSystem CreateVerticalSpatialReference(esriSRVerticalCSType vsrCode)
        {
            var fact = (ISpatialReferenceFactory3)GetSpatialReferenceFactory();
            IVerticalCoordinateSystem spatialReference = null;
            try
            {
                spatialReference = fact.CreateVerticalCoordinateSystem((int)vsrCode);
            }
            catch (Exception)
            {
            }

            Marshal.ReleaseComObject(fact);
            return spatialReference;
        }

        /// <summary>
        /// Creates the spatial reference from string.
        /// </summary>
        /// <param name="spatialReferenceString">
        /// The spatial Reference String.
        /// </param>
        /// <returns>
        /// The spatial reference from string
        /// </returns>
        public static ISpatialReference CreateSpatialReferenceFromString(string spatialReferenceString)
        {
            var fact = (ISpatialReferenceFactory2)GetSpatialReferenceFactory();
            ISpatialReference spatialReference = null;
            try
            {
                int factoryCode;
                // A string that cannot be parsed gives null; the factory is released either way.
                fact.CreateESRISpatialReference(spatialReferenceString, out spatialReference, out factoryCode);
            }
            catch (Exception)
            {
            }
            
            CommonUtils.ReleaseComObject(fact);
            return spatialReference;
        }

        /// <summary>
        /// Converts the spatial reference to string.
        /// </summary>
        /// <param name="spatialReference">
        /// The spatial reference.
        /// </param>
        /// <returns>
        /// Spatial reference as string
        /// </returns>
        public static string ConvertSpatialReferenceToString(ISpatialReference spatialReference)
        {
            string result = string.Empty;
            try
            {
                int factoryCode;
                ((IESRISpatialReferenceGEN)spatialReference).ExportToESRISpatialReference(out result, out factoryCode);
            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary>
        /// Sets the default domain.
        /// </summary>
        /// <param name="spatialReference">
        /// The spatial reference.
        /// </param>
        /// <param name="gridPrecisionRecommended">
        /// The grid precision recommended.
        /// </param>
        public static void SetDefaultDomain(ISpatialReference spatialReference, out float gridPrecisionRecommended)
        {
            gridPrecisionRecommended = 0;

            if (spatialReference == null)
            {
                return;
            }

            if (spatialReference is IGeographicCoordinateSystem)
            {
                var converted = ((IGeographicCoordinateSystem)spatialReference).CoordinateUnit.RadiansPerUnit * 180 / Math.PI;
                // For a geographic system, converted is the number of degrees per coordinate unit.
                // It is 1 for degrees, so the domain is X -360..360 and Y -180..180. For radians
                // it is about 57.2958, so the domain shrinks to about X ±6.283 and Y ±3.142.
                spatialReference.SetDomain(-360 / converted, 360 / converted, -180 / converted, 180 / converted);
                // 0.01 is a coordinate value that does not depend on the unit, even if the unit is
                // radians. This matches GetRecommendedGridSize.
                gridPrecisionRecommended = (float)0.01;
            }
            else if (spatialReference is IProjectedCoordinateSystem)
            {
                var converted = ((IProjectedCoordinateSystem)spatialReference).CoordinateUnit.MetersPerUnit;
                // The domain is a square 90,000,000 metres wide, centred on the origin and
                // expressed in the system's units. DEFAULT_MAX_PROJECTED_DOMAIN_SIZE / 2 is long
                // arithmetic (45,000,000); dividing by the double MetersPerUnit turns the result
                // into a double. In metres the bound is ±45,000,000; in feet (0.3048) it is about
                // ±147,637,795.
                spatialReference.SetDomain(
                    -DEFAULT_MAX_PROJECTED_DOMAIN_SIZE / 2 / converted,
                    DEFAULT_MAX_PROJECTED_DOMAIN_SIZE / 2 / converted,
                    -DEFAULT_MAX_PROJECTED_DOMAIN_SIZE / 2 / converted,
                    DEFAULT_MAX_PROJECTED_DOMAIN_SIZE / 2 / converted);
                // The grid is 10,000 metres in the system's units: 10,000 for metres, about 32,808
                // for feet.
                gridPrecisionRecommended = (float)(1e4 / converted);
            }
            else
            {
                // Systems that are neither geographic nor projected get the metre-sized domain
                // unchanged, with no unit conversion.
                spatialReference.SetDomain(
                   -DEFAULT_MAX_PROJECTED_DOMAIN_SIZE / 2,
                   DEFAULT_MAX_PROJECTED_DOMAIN_SIZE / 2,
                   -DEFAULT_MAX_PROJECTED_DOMAIN_SIZE / 2,
                   DEFAULT_MAX_PROJECTED_DOMAIN_SIZE / 2);
                gridPrecisionRecommended = (float)1e4;
            }
        }

        /// <summary>
        /// Gets the recommended building grid size
        /// </summary>
        /// <param name="spatialReference">The spatial reference</param>
        /// <returns>Grid recommended</returns>
        public static float GetRecommendedGridSize(ISpatialReference spatialReference)
        {
            float gridPrecisionRecommended = 0;

            if (spatialReference != null)
            {
                if (spatialReference is IGeographicCoordinateSystem)
                {
                    gridPrecisionRecommended = (float)0.01;
                }
                else if (spatialReference is IProjectedCoordinateSystem)
                {
                    var converted = ((IProjectedCoordinateSystem)spatialReference).CoordinateUnit.MetersPerUnit;
                    // The same 10,000 metre rule as SetDefaultDomain, so the two methods stay in
                    // step. Keep them consistent if either changes.
                    gridPrecisionRecommended = (float)(1e4 / converted);
                }
                else
                {
                    gridPrecisionRecommended = (float)1e4;
                }
            }
            
            return gridPrecisionRecommended;
        }

        /// <summary>
        /// Retrieves minimum grid size, that should be used for feature class index grid size
        /// </summary>
        /// <param name="spatialReference">Spatial reference of the feature class</param>
        /// <returns>Minimum grid size</returns>
        public static double GetMinimumIndexGridSize(this ISpatialReference spatialReference)
        {
            double minimumIndexGridSize = 0;

            if (spatialReference != null)
            {
                if (spatialReference is IGeographicCoordinateSystem)
                {
                    // The value passes through float before it is stored in the double, so it can
                    // differ slightly from 0.005.
                    minimumIndexGridSize = (float)(0.005);
                }
                else if (spatialReference is IProjectedCoordinateSystem)
                {
                    var converted = ((IProjectedCoordinateSystem)spatialReference).CoordinateUnit.MetersPerUnit;
                    // A minimum of 500 metres in the system's units, for example about 1,640.4 for
                    // feet. The float cast rounds it.
                    minimumIndexGridSize = (float)(5e2 / converted);
                }
                else
                {
                    minimumIndexGridSize = (float)5e2;
                }
            }

            return minimumIndexGridSize;
        }

        /// <summary>
        /// Retrieves the ratio to convert from spatial reference units to meteres
        /// </summary>
        /// <param name="spatialReference">Spatial reference to retrieve the ration from</param>
        /// <returns>Ratio to convert from spatial reference units to meteres</returns>
        public static double GetUnitsToMetersRatio(ISpatialReference spatialReference)
        {
            double unitsToMetersRatio = 1;

            // Null and unknown systems are treated as metre based, ratio 1.
            if (spatialReference == null || spatialReference is IUnknownCoordinateSystem)
            {
                unitsToMetersRatio = 1.0;
            }
            else if (spatialReference is IProjectedCoordinateSystem)
            {
                // MetersPerUnit converts one projected unit to metres; for US feet it is about
                // 0.3048.
                unitsToMetersRatio = ((IProjectedCoordinateSystem)spatialReference).CoordinateUnit.MetersPerUnit;
            }
            else if (spatialReference is IGeographicCoordinateSystem)
            {
                // The length of one decimal degree in metres, scaled by the number of degrees per
                // coordinate unit. For a degree-based system the scale is 1; for a radian-based
                // one it is about 57.3.
                unitsToMetersRatio = CommonUtils.ConvertUnit(1, esriUnits.esriDecimalDegrees, esriUnits.esriMeters);
                unitsToMetersRatio *= CommonUtils.ConvertRadiansToDegrees(((IGeographicCoordinateSystem)spatialReference).CoordinateUnit.RadiansPerUnit);
            }

            return unitsToMetersRatio;
        }

        /// <summary>
        /// Gets the recommended FOG tolerance from spatial reference.
        /// </summary>
        /// <param name="spatialReference">
        /// The spatial reference.
        /// </param>
        /// <returns>
        /// The FOG tolerance.
        /// </returns>
        public static double GetFogTolerance(ISpatialReference spatialReference)
        {
            try
            {
                if (spatialReference == null)
                {
                    // A null system gives 0. MakeFogToleranceBuffer treats 0 as "no buffer" and
                    // returns a copy instead.
                    return 0;
                }

                IUnitConverter conv = new UnitConverterClass();
                // 0.01 metre is the base tolerance. For unknown or other systems it is used as is,
                // in raw coordinate units.
                var recommended = 1e-2;
                if (spatialReference is IGeographicCoordinateSystem)
                {
                    // Degrees per coordinate unit: 1 for degrees, about 57.2958 for radians.
                    var converted = ((IGeographicCoordinateSystem)spatialReference).CoordinateUnit.RadiansPerUnit / Math.PI * 180;
                    // 0.01 metre is converted to decimal degrees and then divided by degrees per
                    // unit, so the result is in the system's own unit.
                    recommended = conv.ConvertUnits(1e-2, esriUnits.esriMeters, esriUnits.esriDecimalDegrees) / converted;
                }
                else if (spatialReference is IProjectedCoordinateSystem)
                {
                    var converted = ((IProjectedCoordinateSystem)spatialReference).CoordinateUnit.MetersPerUnit;
                    // 0.01 metre in projected units, for example about 0.0328 in feet.
                    recommended = 1e-2 / converted;
                }

                CommonUtils.ReleaseComObject(conv);
                return recommended;
            }
            catch
            {
            }

            // Any failure, such as a COM error from the unit converter, also yields 0.
            return 0;
        }

        /// <summary>
        /// Gets the spatial reference tolerance.
        /// </summary>
        /// <param name="spatialReference">
        /// The spatial reference.
        /// </param>
        /// <returns>
        /// The spatial reference tolerance.
        /// </returns>
        public static double GetSpatialReferenceTolerance(this ISpatialReference spatialReference)
        {
            try
            {
                return ((ISpatialReferenceTolerance)spatialReference).XYTolerance;
            }
            catch
            {
                // A reference that is null or lacks ISpatialReferenceTolerance falls back to 0.001
                // through the exception.
                return 1e-3;
            }
        }

        /// <summary>
        /// Gets the required distance, specified in meters, but with spatial reference of other distances.
        /// </summary>
        /// <param name="spatialReference">
        /// The spatial reference.
        /// </param>
        /// <param name="distanceInMeters">
        /// The distance in meters.
        /// </param>
        /// <returns>
        /// Distance specified in spatial reference of other distances
        /// </returns>
        public static double GetDistanceFromMeters(ISpatialReference spatialReference, double distanceInMeters)
        {
            if (spatialReference != null)
            {
                if (spatialReference is IProjectedCoordinateSystem)
                {
                    double converted = ((IProjectedCoordinateSystem)spatialReference).CoordinateUnit.MetersPerUnit;
                    return distanceInMeters / converted;
                }
                else if (spatialReference is IGeographicCoordinateSystem)
                {
                    var converted = ((IGeographicCoordinateSystem)spatialReference).CoordinateUnit.RadiansPerUnit;
                    // Metres are converted to decimal degrees, then to radians (×π/180), then
                    // divided by radians per unit to reach the system's own unit.
                    return CommonUtils.ConvertUnit(distanceInMeters, esriUnits.esriMeters, esriUnits.esriDecimalDegrees) * Math.PI / 180 / converted;
                }
                else
                {
                    // Unknown coordinate systems take the metre value unchanged.
                    return distanceInMeters;
                }
            }

            // A null reference returns NaN, not 0, so callers must test for NaN.
            return double.NaN;
        }

        /// <summary>
        /// Gets the domain as envelope.
        /// </summary>
        /// <param name="spatialReference">
        /// The sr.
        /// </param>
        /// <returns>
        /// The envelope that describes why reference system domain
        /// </returns>
        public static IEnvelope GetDomainEnvelope(ISpatialReference spatialReference)
        {
            if (spatialReference != null)
            {
                double minX, minY, maxX, maxY;
                // GetDomain returns its values in the order minX, maxX, minY, maxY, which differs
                // from the order CreateEnvelope takes.
                spatialReference.GetDomain(out minX, out maxX, out minY, out maxY);

                return CreateEnvelope(minX, minY, maxX, maxY, spatialReference);
            }

            return null;
        }

        /// <summary>
        /// Check to see if both given spatial references are same
        /// </summary>
        /// <param name="spatialRef">The spatial reference to compare</param>
        /// <param name="otherSpatialRef">The other spatial reference to compare</param>
        /// <returns>True of they are same, false - otherwise</returns>
        public static bool AreCoordinateSystemsCompatible(ISpatialReference spatialRef, ISpatialReference otherSpatialRef)
        {
            if (spatialRef == null || otherSpatialRef == null)
            {
                return false;
            }

            // Equal factory codes count as compatible immediately, even two unknown systems, which
            // both have code 0.
            if (spatialRef.FactoryCode == otherSpatialRef.FactoryCode)
            {
                return true;
            }

            if (spatialRef is IProjectedCoordinateSystem)
            {
                // A projected system is reduced to its geographic base, so it matches another
                // system that shares that base.
                spatialRef = ((IProjectedCoordinateSystem)spatialRef).GeographicCoordinateSystem;
            }

            if (otherSpatialRef is IUnknownCoordinateSystem)
            {
                // An unknown system is compatible only with another unknown. A projected left side
                // has already been reduced to its geographic base here, so it never matches an
                // unknown.
                return spatialRef is IUnknownCoordinateSystem;
            }

            if (otherSpatialRef is IGeographicCoordinateSystem)
            {
                return spatialRef.FactoryCode == otherSpatialRef.FactoryCode;
            }

            if (otherSpatialRef is IProjectedCoordinateSystem && 
                spatialRef.FactoryCode == ((IProjectedCoordinateSystem)otherSpatialRef).GeographicCoordinateSystem.FactoryCode)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Check to see if both given spatial references are same, without taking the precision into account
        /// </summary>
        /// <param name="spatialReference1">The first spatial reference to compare</param>
        /// <param name="spatialReference2">The second spatial reference to compare</param>
        /// <returns>True of they are same, false - otherwise</returns>
        public static bool AreCoordinateSystemsEqualNoPrecisionControl(ISpatialReference spatialReference1, ISpatialReference spatialReference2)
        {
            // The XOR is true when exactly one side is null. When both are null, the reference
            // check below returns true.
            if (spatialReference1 == null ^ spatialReference2 == null)
            {
                return false;
            }

            // The same instance is always equal. This also covers both being null.
            if (spatialReference1 == spatialReference2)
            {
                return true;
            }

            if (spatialReference1.FactoryCode != spatialReference2.FactoryCode)
            {
                return false;
            }

            // if it equals well known system, do not perform double checking, because
            // assumption that all system behave the same accorss the factory code is reasonable
            if (spatialReference1.FactoryCode > 10)
            {
                return true;
            }

            // do extra checking only if factory code is the same.
            // this will rule out cut of the same projection but with 
            // different parameters
            return spatialReference1.Name == spatialReference2.Name;
        }

        /// <summary>
        /// Checks if the coordinate systems are equal
        /// </summary>
        /// <param name="spatialReference1">
        /// The sr1.
        /// </param>
        /// <param name="spatialReference2">
        /// The sr2.
        /// </param>
        /// <returns>
        /// The are coordinate systems equal.
        /// </returns>
        public static bool AreCoordinateSystemsEqual(ISpatialReference spatialReference1, ISpatialReference spatialReference2)
        {
            if (spatialReference1 == null ^ spatialReference2 == null)
            {
                return false;
            }

            if (spatialReference1 == spatialReference2)
            {
                return true;
            }

            if (spatialReference1.FactoryCode != spatialReference2.FactoryCode)
            {
                return false;
            }

            var clone1 = (IClone)spatialReference1;
            var clone2 = (IClone)spatialReference2;
            // IClone.IsEqual compares the full definition, including precision. This is what makes
            // this method stricter than the NoPrecisionControl variant.
            return clone1.IsEqual(clone2);
        }

        /// <summary>
        /// Makes the polygon union.
        /// </summary>
        /// <param name="featureClass">The feature class.</param>
        /// <param name="queryFilter">The query filter.</param>
        /// <returns>Polygon union</returns>
        public static IPolygon MakePolygonUnion(IFeatureClass featureClass, IQueryFilter queryFilter)
        {
            IEnumGeometry bag = GdbUtils.GetGeometriesAsGeometryBag(featureClass, queryFilter);
            return MakePolygonUnion(featureClass, bag);
        }

        /// <summary>
        /// Makes the polygon union.
        /// </summary>
        /// <param name="featureClass">The feature class.</param>
        /// <param name="selectionSet">The selected features</param>
        /// <param name="queryFilter">The query filter.</param>
        /// <returns>Polygon union</returns>
        public static IPolygon MakePolygonUnion(IFeatureClass featureClass, ISelectionSet selectionSet, IQueryFilter queryFilter)
        {
            IEnumGeometry bag = GdbUtils.GetGeometriesAsGeometryBag(selectionSet, queryFilter);
            return MakePolygonUnion(featureClass, bag);
        }

        /// <summary>
        /// The make polygon union.
        /// </summary>
        /// <param name="featureClass">
        /// The feature class.
        /// </param>
        /// <param name="geometryBag">
        /// The geometry bag.
        /// </param>
        /// <returns>
        /// Union polygon
        /// </returns>
        private static IPolygon MakePolygonUnion(IFeatureClass featureClass, IEnumGeometry geometryBag)
        {
            IPolygon union = new PolygonClass()
                                 {
                                     SpatialReference = GdbUtils.GetSpatialReference(featureClass)
                                 };

            try
            {
                ((ITopologicalOperator)union).ConstructUnion(geometryBag);
            }
            catch (Exception)
            {
                IGeometry geometry;
                geometryBag.Reset();

                // may be throw error on union, we have to perfrm union in buffer, but
                // before we have to apply some major cleaning
                while ((geometry = geometryBag.Next()) != null)
                {
                    // check geometry for error
                    if (!(geometry is IPolygon))
                    {
                        throw new Exception("All geometries must be polygons");
                    }

                    if (IsNullOrEmpty(geometry))
                    {
                        throw new Exception("All geometries must be not null or empty");
                    }

                    if (IsEmptyArea(geometry))
                    {
                        throw new Exception("All geometries must be not be empty area");
                    }

                    Simplify(geometry);
                }

                // may be throws the error again
                geometryBag.Reset();
                try
                {
                    ((ITopologicalOperator)union).ConstructUnion(geometryBag);
                }
                catch (Exception ex)   // we have ti catch, add extra informatin and wrap again
                {
                    // The second failure is wrapped with the feature class name; the first failure
                    // is not reported.
                    throw new Exception("Can't unite geometries or class " + GdbUtils.GetFeatureClassName(featureClass), ex);
                }
            }

            // The union is snapped and then indexed, in that order, so the index is built on the
            // final coordinates.
            union.SnapToSpatialReference();
            BuildSpatialIndex(union);
            return union;
        }

        #region Polygon Exploding and Manipulation

        /// <summary>
        /// Explodes the polygon to single part polygons
        /// </summary>
        /// <param name="originalPolygon">
        /// The original polygon.
        /// </param>
        /// <returns>
        /// Single part polygons
        /// </returns>
        public static IEnumerable<IPolygon> ExplodePolygonToSinglePartPolygons(this IPolygon4 originalPolygon)
        {
            // The method is an iterator, so this check and the copy below run only when
            // enumeration starts, not at the call.
            if (originalPolygon.IsEmpty)
            {
                yield break;
            }

            // The work is done on a copy, so the ring objects added below do not come from the
            // caller's polygon.
            originalPolygon = CreateCopy(originalPolygon);
            var ringBag = originalPolygon.ExteriorRingBag;
            var rings = (IGeometryCollection)ringBag;
            for (int i = 0; i < rings.GeometryCount; ++i)
            {
                IPolygon singlePolygon = new PolygonClass()
                                        {
                                            SpatialReference = originalPolygon.SpatialReference
                                        };
                var ring = rings.get_Geometry(i);
                ((IGeometryCollection)singlePolygon).AddGeometry(
                    ring,
                    ref Missing,
                    ref Missing);

                // Each exterior ring takes only its own holes, so a part keeps exactly the holes
                // it encloses.
                var innerRings = originalPolygon.get_InteriorRingBag(ring as IRing);
                var innerRingCollection = innerRings as IGeometryCollection;
                if (innerRingCollection != null && innerRingCollection.GeometryCount > 0)
                {
                    ((IGeometryCollection)singlePolygon).AddGeometryCollection(innerRingCollection);
                }

                // Each part is simplified before it is yielded, so ring orientation and order are
                // normalised.
                singlePolygon = Simplify(singlePolygon);
                yield return singlePolygon;
            }
        }

        /// <summary>
        /// Removes the the interior rings of polygon
        /// </summary>
        /// <param name="polygon">The polygon.</param>
        public static void RemoveInteriorRings(ref IPolygon4 polygon)
        {
            var exteriorRings = GetExteriorRingGeometryCollection(polygon);
            if (exteriorRings == null)
            {
                return;
            }

            for (int i = 0; i < exteriorRings.GeometryCount; ++i)
            {
                var ring = exteriorRings.get_Geometry(i);
                var innerRings = polygon.get_InteriorRingBag((IRing)ring);
                var innerRingCollection = innerRings as IGeometryCollection;

                if (innerRingCollection != null && innerRingCollection.GeometryCount > 0)
                {
                    // The holes are removed from the polygon itself, all of them at once.
                    var allRings = (IGeometryCollection)polygon;
                    for (int j = allRings.GeometryCount - 1; j >= 0; j--)
                    {
                        if (!((IRing)allRings.get_Geometry(j)).IsExterior)
                        {
                            allRings.RemoveGeometries(j, 1);
                        }
                    }

                    return;
                }
            }
        }

        /// <summary>
        /// Gets the interior rings as single part polygons
        /// </summary>
        /// <param name="originalPolygon">The polygon to get interior rings from</param>
        /// <returns>Set of single part polygon of inner rings</returns>
        public static IEnumerable<IPolygon> GetInteriorRingsAsPolygons(IPolygon4 originalPolygon)
        {
            var exteriorRings = GetExteriorRingGeometryCollection(originalPolygon);
            if (exteriorRings == null)
            {
                yield break;
            }

            for (int i = 0; i < exteriorRings.GeometryCount; ++i)
            {
                var ring = exteriorRings.get_Geometry(i);
                var innerRings = originalPolygon.get_InteriorRingBag(ring as IRing);
                var innerRingCollection = innerRings as IGeometryCollection;
                if (innerRingCollection != null)
                {
                    for (int j = 0; j < innerRingCollection.GeometryCount; j++)
                    {
                        IGeometry innerRing = CreateCopy(innerRingCollection.get_Geometry(j));
                        if (innerRing != null)
                        {
                            IPolygon polygon = new PolygonClass()
                            {
                                SpatialReference = originalPolygon.SpatialReference
                            };
                            ((IRing)innerRing).ReverseOrientation();
                            ((IGeometryCollection)polygon).AddGeometry(
                                innerRing,
                                ref Missing,
                                ref Missing);

                            yield return polygon;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Check if polygon has inner rings
        /// </summary>
        /// <param name="polygon">The polygon</param>
        /// <returns>True of polygon has inner rings organized as donut, false - otherwise</returns>
        public static bool IsDonut(IPolygon4 polygon)
        {
            var exteriorRings = GetExteriorRingGeometryCollection(polygon);
            if (exteriorRings == null)
            {
                return false;
            }

            for (int i = 0; i < exteriorRings.GeometryCount; ++i)
            {
                var ring = exteriorRings.get_Geometry(i);
                if (polygon.get_InteriorRingCount((IRing)ring) > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets the exterior ring geometry collection
        /// </summary>
        /// <param name="polygon">The polygon to retrieve the collection of exterior ring from</param>
        /// <returns>Geometry collection of exterior rings</returns>
        public static IGeometryCollection GetExteriorRingGeometryCollection(IPolygon4 polygon)
        {
            if (polygon == null)
            {
                return null;
            }
            
            // Empty polygons give null, not an empty bag. Every caller checks for null before
            // looping.
            if (polygon.IsEmpty)
            {
                return null;
            }
            
            IGeometryCollection exteriorRings;
            if (polygon.ExteriorRingCount > 0)
            {
                exteriorRings = (IGeometryCollection)polygon.ExteriorRingBag;
            }
            else
            {
                // A non-empty polygon without exterior rings gives an empty bag, so loops simply
                // run zero times.
                exteriorRings = new GeometryBagClass();
            }

            return exteriorRings;
        }

        /// <summary>
        /// Gets the exterior and inner rings.
        /// </summary>
        /// <param name="polygon">The source polygon.</param>
        /// <param name="exteriorRings">The exterior rings.</param>
        /// <param name="interiorRings">The interior rings.</param>
        public static void GetExteriorAndInteriorGeometryCollections(IPolygon4 polygon, out IGeometryCollection exteriorRings, out IGeometryCollection interiorRings)
        {
            exteriorRings = GetExteriorRingGeometryCollection(polygon) ?? new GeometryBagClass();
            interiorRings = new GeometryBagClass();

            for (int i = 0; i < exteriorRings.GeometryCount; ++i)
            {
                IGeometry ring = exteriorRings.get_Geometry(i);
                IGeometryBag innerRings = polygon.get_InteriorRingBag((IRing)ring);
                IGeometryCollection innerRingCollection = innerRings as IGeometryCollection;

                interiorRings.AddGeometryCollection(innerRingCollection);
            }
        }

        #endregion

        /// <summary>
        /// Check to see if a given shape meaningfully intersects the area.
        /// </summary>
        /// <remarks>
        /// A shape intersects an area meaningfully if it within/overlaps/surrounds it's area or
        /// is not disjoint if the shape is not an area.
        /// </remarks>
        /// <param name="shape">The shape to check.</param>
        /// <param name="area">The specified area.</param>
        /// <returns>True if the shape intersects the area.</returns>
        public static bool IsReallyIntersectingArea(this IGeometry shape, IPolygon area)
        {
            var relationalOperator = (IRelationalOperator)shape;

            if (shape.GeometryType == esriGeometryType.esriGeometryPolygon)
            {
                // Polygons that only touch at an edge or a vertex do not count as intersecting.
                // Lines and points count on any contact.
                return relationalOperator.Within(area) ||
                    relationalOperator.Contains(area) ||
                    relationalOperator.Overlaps(area);
            }
            else
            {
                return !relationalOperator.Disjoint(area);
            }
        }

        /// <summary>
        /// Check to see if a given shape meaningfully intersects any of the specified areas.
        /// </summary>
        /// <remarks>
        /// A shape intersects an area meaningfully if it within/overlaps/surrounds it's area or
        /// is not disjoint if the shape is not an area.
        /// </remarks>
        /// <param name="shape">The shape to check.</param>
        /// <param name="areas">The areas to compaere agains.</param>
        /// <returns>True if the shape intersects the area.</returns>
        public static bool IsReallyIntersectingArea(this IGeometry shape, IGeometryBag areas)
        {
            var areaCollection = (IGeometryCollection)areas;
            for (int i = 0; i < areaCollection.GeometryCount; ++i)
            {
                var area = areaCollection.get_Geometry(i) as IPolygon;
                if (area == null)
                {
                    // The first geometry that is not a polygon throws, even if an earlier area
                    // already matched.
                    throw new ArgumentOutOfRangeException("areas", "Expected geometry bag of polygons");
                }

                if (IsReallyIntersectingArea(shape, area))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Check to see if a given shape meaningfully intersects the area.
        /// </summary>
        /// <remarks>
        /// A shape intersects an area meaningfully if it within/overlaps/surrounds it's area or
        /// is not disjoint if the shape is not an area.
        /// </remarks>
        /// <param name="shape">The shape to check.</param>
        /// <param name="area">The specified area.</param>
        /// <returns>True if the shape intersects the area.</returns>
        public static bool IsAreaReallyIntersectingArea(this IPolygon shape, IPolygon area)
        {
            var relationalOperator = (IRelationalOperator)shape;
            // The same rule as IsReallyIntersectingArea for polygons: boundary contact alone is
            // not enough.
            return relationalOperator.Overlaps(area) ||
                relationalOperator.Within(area) ||
                relationalOperator.Contains(area);
        }

        /// <summary>
        /// Creates the circle for area
        /// </summary>
        /// <param name="area">Area to create circle polygon for</param>
        /// <param name="point">Point to act as center of the circle</param>
        /// <returns>Circle polygon</returns>
        public static IPolygon CreateCircleForArea(double area, IPoint point)
        {
            // Radius = √(area/π); an area of 314.159 gives a radius of 10. The radius is in the
            // point's reference units.
            double radius = Math.Sqrt(area / Math.PI);
            IConstructCircularArc2 circular = new CircularArcClass();
            circular.ConstructCircle(CreateCopy(point), radius, false);
            IPolygon circle = new PolygonClass()
                                  {
                                      SpatialReference = point.SpatialReference
                                  };
            ((ISegmentCollection)circle).AddSegment((ISegment)circular, ref CommonUtils.Missing, ref CommonUtils.Missing);
            ((ITopologicalOperator2)circle).IsKnownSimple = true;
            return circle;
        }

        /// <summary>
        /// Determines whether the two shapes (assumes that they are areas) have the same area, but FOG precision
        /// </summary>
        /// <param name="shape1">The first shape</param>
        /// <param name="shape2">The second shape</param>
        /// <returns>True if the shapes are have the same area, false - otherwise</returns>
        public static bool IsOfSameArea(this IGeometry shape1, IGeometry shape2)
        {
            var iarea1 = shape1 as IArea;
            var iarea2 = shape2 as IArea;
            if (iarea1 == null || iarea2 == null)
            {
                return false;
            }

            // The areas match when they differ by less than one precision step of shape1's
            // reference, 0.001 by default. The second shape's reference is ignored.
            return Math.Abs(iarea1.Area - iarea2.Area) < GeometryUtils.GetSpatialReferencePrecision(shape1.SpatialReference);
        }
        #endregion
    }
}
