using System;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.Catchment
{
	/// <summary>
	/// Densifies neighbouring area boundaries with the vertices of a shape, so shared edges carry
	/// matching vertices.
	/// </summary>
	public class FogCatchmentShapeDensifier : IFogCatchmentShapeDensifier
	{
		public const string CATCHMENT_TYPE_FOG_FIELD_NAME = "CatchmentType";

		public IFogStructure Structure{ get; set; }

		/// <summary>
		/// Finds areas, that has border with given feature's area. After that method gets a boundary intersection of given shape with area's boundary 
		/// and gets diff between intersection and result, that was gotten by previous call. This difference is a boundary and, after that, this method
		/// adds points to intersected feature's boundary.
		/// </summary>
		/// <param name="geometry">a geometry to be intersected with those which are intersecting this one by its boundary</param>
		/// <param name="areaType">Area type</param>
		/// <param name="excludingFeatureOid">Concrete feature to exclude from intersection</param>
		public virtual void AddExtraPointsToBoundaryCatchments(IFogRunoffSourceAreaType areaType, IGeometry geometry, int excludingFeatureOid)
		{
			// The feature that owns the given geometry is excluded by OID so it is not split
			// against itself.
			ISpatialFilter selectionFilter =
				GdbUtils.CreateSpatialFilter(String.Empty,
				                   string.Format("{0}<>{1}", areaType.Element.Fields.OIDFieldName, excludingFeatureOid),
				                   geometry,
				                   areaType.Element.Fields.ShapeFieldName,
				                   esriSpatialRelEnum.esriSpatialRelIntersects);
			AddCustomFiltering(areaType, selectionFilter);

			using (FOGCursor updateCursor = FOGCursor.MakeUpdateCursor(areaType.Element.ESRIFeatureClass,
			                                                   selectionFilter))
			{
				foreach (IFeature catchmentFeature in updateCursor.Features)
				{
					// A shared edge is tried first; if the shapes only overlap as areas, the 2D
					// intersection is used instead.
					IGeometry intersection = ((ITopologicalOperator)catchmentFeature.Shape).Intersect(geometry, esriGeometryDimension.esriGeometry1Dimension);
					if (intersection.IsEmpty)
					{
						intersection = ((ITopologicalOperator)catchmentFeature.Shape).Intersect(geometry, esriGeometryDimension.esriGeometry2Dimension);
					}
					if (!intersection.IsEmpty)
					{
						// Only polycurves can be split
						IPolycurve shapePolycurve = catchmentFeature.Shape as IPolycurve;
						if (shapePolycurve != null)
						{
							// The cast assumes the intersection result is a point collection;
							// other geometry kinds would throw here.
							IPointCollection intersectionPointCollection = (IPointCollection)intersection;
							bool doNeedToUpdate = false;
							for (int i = 0; i < intersectionPointCollection.PointCount; ++i)
							{
								IPoint point = intersectionPointCollection.get_Point(i);
								bool checkPoint = true;
								// See if shapePolycurve contains this point
								IPointCollection catchmentFeaturePointCollection = (IPointCollection)shapePolycurve;
								for (int j = 0; j < catchmentFeaturePointCollection.PointCount; ++j)
								{
									IPoint catchmentPoint = catchmentFeaturePointCollection.get_Point(j);
									// Points already present as vertices are skipped, so repeated
									// calls do not add duplicate vertices.
									if (((IRelationalOperator)catchmentPoint).Equals(point))
									{
										checkPoint = false;
										break;
									}
								}
								if (checkPoint)
								{
									int newPartIndex, newSegmentIndex;
									bool done;
									// Splitting without creating new parts only inserts a vertex;
									// done is false when the point does not lie on the curve.
									shapePolycurve.SplitAtPoint(point, false, false, out done, out newPartIndex, out newSegmentIndex);
									doNeedToUpdate |= done;
								}
							}
							// The feature is written only when at least one vertex was added,
							// avoiding needless updates.
							if (doNeedToUpdate)
							{
								catchmentFeature.Shape = shapePolycurve;
								updateCursor.UpdateCurrent();
							}
						}
					}
				}
			}
			// The filter is a COM object and is released explicitly once the cursor is disposed.
			CommonUtils.ReleaseComObject(selectionFilter);
		}

		protected virtual void AddCustomFiltering(IFogRunoffSourceAreaType areaType, ISpatialFilter spatialFilter)
		{
			// Catchments are limited to those of the same catchment type or with no type, and only
			// when the layer has that field.
			if (areaType.IsCatchment)
			{
				if (areaType.Element.Fields.FindESRIIndex(CATCHMENT_TYPE_FOG_FIELD_NAME) > -1)
				{
					spatialFilter.WhereClause = String.Format("({0}) AND ({1} IS NULL OR {1}={2})", 
						spatialFilter.WhereClause, areaType.Element.Fields.FindESRIName(CATCHMENT_TYPE_FOG_FIELD_NAME), areaType.CatchmentType);
				}
			}
		}
	}
}
