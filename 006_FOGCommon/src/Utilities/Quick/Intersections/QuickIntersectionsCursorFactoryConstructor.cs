/*
 * Builds a lookup from each container feature to the intersection features it produced. Both
 * inputs are validated, then intersected with maximal attributes and container geometry. The
 * resulting class is scanned to group its rows by the container id field that
 * QiuckIntersectionFieldMapping names.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;
using System;
using System.Runtime.InteropServices;

namespace FOG.Common.Utilities.Quick.Intersections {
	public class QuickIntersectionsCursorFactoryConstructor {
		public FeatureClassIntersectionsCursorFactory Construct(QuickIntersectionFeatureClass containerClass, QuickIntersectionFeatureClass innerClass) {
			if(containerClass == null) {
				throw new ArgumentNullException("containerClass");
			}
			if(innerClass == null) {
				throw new ArgumentNullException("innerClass");
			}

			containerClass.Validate();
			innerClass.Validate();
			// The inner extent is projected to the container's spatial reference before the union,
			// so both extents share units.
			var extent = GeometryUtils.CopyAndProject(innerClass.Extent, containerClass.FeatureClass);

			extent.Union(containerClass.Extent);
			// With asRatio true, width and height grow by 10%, e.g. a 100 by 50 extent becomes 110
			// by 55 around the same center.
			extent.Expand(1.1, 1.1, true);

			var containerFilter = containerClass.CreateFilter();
			var innerFilter = innerClass.CreateFilter();
			// Cluster tolerance comes from the container's spatial reference, so the result uses
			// the container's precision.
			var intersectionConstructor = new QuickIntersectionClassConstructor {
				ContainerClass = containerClass.FeatureClass,
				InnerClass = innerClass.FeatureClass,
				AttributeJoiningPolicy = QuickIntersectionAttributes.MaximalAttributes,
				OutputGeometryType = QuickIntersectionOutputGeometry.ContainerGeometry,
				ClusterTolerance = GeometryUtils.GetSpatialReferenceTolerance(GdbUtils.GetSpatialReference(containerClass.FeatureClass))
			};
			var fieldMapping = new QiuckIntersectionFieldMapping(containerClass.FeatureClass, innerClass.FeatureClass);

			IFeatureClass intersectionClass;
			try {
				intersectionClass = intersectionConstructor.CreateIntersection(containerFilter, innerFilter);
			}
			catch(COMException) {
				// A COM failure during intersection is reported as a processing error that names
				// both layers' public names and points to geometry repair.
				throw new QuickProcessingException(string.Format(Properties.Resources.ERROR_FINDING_INTERSECTIONS_BETWEEN_LAYERS_TEMPLATE, containerClass.PublicName, innerClass.PublicName) +
					System.Environment.NewLine +
					System.Environment.NewLine + Properties.Resources.VALIDATE_AND_REPAIR_GEOMTRY_VIA_TOOLBOX);
			}
			var result = new FeatureClassIntersectionsCursorFactory(intersectionClass);

			int containerOidIndex = intersectionClass.FindField(fieldMapping.GetContainerClassOidFieldName());
			// Only the object id and container id fields are fetched.
			var fields = FOGCursor.MakeFieldsList(intersectionClass.OIDFieldName, intersectionClass.Fields.get_Field(containerOidIndex).Name);

			var cursor = FOGCursor.MakeSearchCursor(intersectionClass, GdbUtils.CreateQueryFilter(fields, string.Empty), true);
			using(cursor) {
				foreach(var row in cursor.Rows) {
					// Values that do not convert become -1 and are skipped, along with any
					// negative id.
					int containerOid = FogValuesConverter.ToInteger(GdbUtils.GetRowValue(row, containerOidIndex), -1);
					if(containerOid >= 0)
						result.Add(containerOid, row.OID);

				}
			}

			return result;
		}
	}
}
