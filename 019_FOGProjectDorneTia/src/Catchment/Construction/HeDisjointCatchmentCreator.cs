/*
 * Subtracts existing runoff areas from a drawn polygon so the new catchment overlaps none of them.
 * GetCompatibleAreaTypes picks every area type that shares a group with the target type.
 * ClipPolygonByExistingInternal then queries each of those feature classes for areas that
 * intersect the polygon and removes each area's geometry from it. When a clip context is given, it
 * records the overlapping pieces by element and OID, and it returns the polygon in the target
 * type's spatial reference.
 */
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using System.Linq;
using System.Collections.Generic;
using FOG.Project.Catchment.Construction;

namespace FOG.Project.DorneTia.Catchment.Construction {
    /// <summary>
    ///     Represents a catchment area creator.
    /// </summary>
    public class HeDisjointCatchmentCreator : FogDisjointCatchmentCreator {
        /// <summary>
        ///     Clips the user draw disjoint.
        /// </summary>
        /// <param name="areaType">The area type.</param>
        /// <param name="polygon">The polygon.</param>
        /// <returns>Polygon.</returns>
        protected override IGeometry ClipPolygonByExistingInternal(IFogRunoffSourceAreaType areaType, IPolygon polygon, ClipCatchmentContext clipContext) {
            // Everything below reassigns or changes polygon, so the work starts from CreateCopy's
            // result and not from the instance the caller passed in.
            polygon = polygon.CreateCopy();
            polygon.Calibrate(areaType.Element.ESRISpatialReference);
            IEnumerable<IFogRunoffSourceAreaType> compatibleAreaTypes = GetCompatibleAreaTypes(areaType);
            foreach (IFogRunoffSourceAreaType compatibleAreaType in compatibleAreaTypes) {
                // The polygon is reprojected into each area type's reference before the filter is
                // built, so the query and the topological operations compare like coordinates.
                GeometryUtils.Project(polygon, compatibleAreaType.Element.ESRISpatialReference);
                // ITopologicalOperator calls expect simple geometries, so both the polygon and
                // each area geometry are simplified before Intersect and Difference.
                polygon.Simplify(true);
                ISpatialFilter spatialFilter = GdbUtils.CreateSpatialFilter(string.Empty, string.Empty, polygon, compatibleAreaType.Element.Fields.ShapeFieldName, esriSpatialRelEnum.esriSpatialRelIntersects);
                using (FOGCursor featuresCursor = FOGCursor.MakeSearchCursor(compatibleAreaType.Element.ESRIFeatureClass, spatialFilter, true))
                    foreach (IFeature intersectedArea in featuresCursor.Features) {
                        IGeometry areaGeometry = intersectedArea.ShapeCopy.Simplify(true);
                        var topoPolygon = polygon as ITopologicalOperator;
                        if (topoPolygon != null) {
                            IGeometry clip = topoPolygon.Intersect(areaGeometry, esriGeometryDimension.esriGeometry0Dimension);
                            if (clipContext != null && !clip.IsEmpty) {
                                clipContext.AddElementData(compatibleAreaType.Element, intersectedArea.OID, clip);
                            }
                            // Each overlapping area is removed in turn, so later features and area
                            // types only see what remains. For example, a square half covered by
                            // area A and a quarter by area B leaves its last quarter.
                            polygon = (IPolygon) topoPolygon.Difference(areaGeometry);
                        }
                        CommonUtils.ReleaseComObject(areaGeometry);
                    }
                CommonUtils.ReleaseComObject(spatialFilter);
            }
            // Projection across the loop has left the polygon in the last compatible type's
            // reference, so it is projected back here.
            return GeometryUtils.Project(polygon, areaType.Element.ESRISpatialReference);
        }

        /// <summary>
        ///     Gets the set of compatible area types based on the currently selected runoff area source type.
        /// </summary>
        /// <param name="currentlySelectedAreaType">The currently selected runoff area source type.</param>
        /// <returns>
        ///     An enumeration of compatible area types .
        /// </returns>
        private IEnumerable<IFogRunoffSourceAreaType> GetCompatibleAreaTypes(IFogRunoffSourceAreaType currentlySelectedAreaType) {
            // This includes the selected type itself and every other member of any group
            // containing it.
            IEnumerable<IFogRunoffSourceAreaType> compatibleTypes = Structure.RunoffAreaTypes
                .Where(currentGroup => currentGroup.Contains(currentlySelectedAreaType))
                .SelectMany((IGrouping<string, IFogRunoffSourceAreaType> currentGroup) => currentGroup, (currentGroup, areaType) => areaType);
            return compatibleTypes;
        }
    }
}
