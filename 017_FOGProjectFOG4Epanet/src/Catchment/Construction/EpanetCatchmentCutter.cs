/*
 * Cuts a selection geometry out of the existing catchment polygons of the first area type passed
 * in. A polygon that the selection covers completely is deleted. Any other overlapping polygon is
 * reshaped to what remains, and the removed part goes to the catchment engine for reassignment.
 * The layer is refreshed only if something changed.
 */
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Catchment.Construction;

namespace FOG.Project.FOG4Epanet.Catchment.Construction
{
	internal class EpanetCatchmentCutter : FogCatchmentCutter
	{
		protected override void DoCutOut(IGeometry selection, IEnumerable<IFogRunoffSourceAreaType> areaTypes)
		{
			var changed = false;

			// Only the first area type is processed; an empty sequence makes First throw.
			var firstAreaType = areaTypes.First();

			var catchmentGroup = firstAreaType.Element.FogObjectGroup;

			IFOGGroupObjectNamesList affectedCatchments = new FogGroupObjectNamesList();

			var newCatchmentSelection = GeometryUtils.CreateCopy(selection);
			GeometryUtils.Project(newCatchmentSelection, firstAreaType.Element.ESRISpatialReference);

			var qf = GdbUtils.CreateSpatialFilter(newCatchmentSelection,
												  firstAreaType.Element.ESRIFeatureClass);

			// QF should contain intersecting polygons only
			using (var continuous = FOGCursor.MakeUpdateCursor(firstAreaType.Element.ESRIFeatureClass, qf))
			{
				foreach (IFeature feature in continuous.Features)
				{
					var geom = GeometryUtils.GetDifference(feature.ShapeCopy, newCatchmentSelection);
					// An empty difference means the selection covers the whole polygon; its ID is
					// queued and the row is removed through DeleteCatchments after the cursor is
					// closed.
					if (geom.IsNullOrEmpty())
					{
						var id = (string)GdbUtils.GetRowValue(feature,
															  firstAreaType.Element.Fields.FaceIDField.ESRIIndex);
						affectedCatchments.Add(catchmentGroup.CreateObjectName(id, feature.OID));
						changed = true;
						continue;
					}

					// A difference equal to the current shape means no real overlap, so the row is
					// left untouched.
					if (!GeometryUtils.Equals(geom, feature.Shape))
					{
						// The overlap is taken from a copy of the old shape before Shape is
						// replaced, and after the row update it is assigned to the catchment named
						// MainD; Structure.Catchment must be an EpanetCatchmentEngine for that
						// cast.
						var intersection = ((ITopologicalOperator)feature.ShapeCopy).Intersect(newCatchmentSelection,
																	   esriGeometryDimension.esriGeometry2Dimension);
						feature.Shape = geom;

						CatchmentShapeDensifier.AddExtraPointsToBoundaryCatchments(firstAreaType,
																				   geom, feature.OID);

						Structure.ObjectGroupFactory.OnChangingFeature(feature);
						continuous.UpdateCurrent();

						((EpanetCatchmentEngine)Structure.Catchment).AssignToCatchment(intersection, "MainD", true);

						intersection.ReleaseComObject();

						changed = true;
					}
				}
			}
			CommonUtils.ReleaseComObjects(qf, newCatchmentSelection);

			if (affectedCatchments.Count > 0)
			{
				Structure.Catchment.DeleteCatchments(affectedCatchments);
				changed = true;
			}

			if (changed)
				firstAreaType.Element.Refresh(true);
		}
	}
}
