/*
 * Fills the parts of catchments that no building, road, green or water covers with new green
 * features. Fill first walks the catchments, taking only the selected ones when the catchment
 * layer has a selection. It subtracts every overlapping area of each site element from a copy of
 * the catchment shape and keeps the remainders that are not empty, projected into the spatial
 * reference of the greens. Only then, if any remainder is left, it opens one workspace edit
 * operation and inserts each remainder as a green with a new unique id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.HystemExtran7.Properties;
using FOG.Project.Structure;

namespace FOG.Project.HystemExtran7.Catchment
{
    /// <summary>
    /// Fills the catchments with site areas: what of a catchment no building, road, green or water
    /// covers becomes a new green area.
    /// </summary>
    public sealed class He7CatchmentFiller
    {
        public He7CatchmentFiller(IFogStructure structure)
        {
            Structure = structure;
        }

        public IFogStructure Structure { get; private set; }

        /// <summary>
        /// Builds a new sequence of the four elements each time it is enumerated. Greens are in the
        /// list, so existing greens are subtracted too and a part already filled is not filled a
        /// second time.
        /// </summary>
        private IEnumerable<IFogElement> SiteAreaElements
        {
            get
            {
                return new[]
                       {
                           He7StructureConstants.Buildings.ELEMENT_NAME, He7StructureConstants.Roads.ELEMENT_NAME,
                           He7StructureConstants.Greens.ELEMENT_NAME, He7StructureConstants.Waters.ELEMENT_NAME
                       }.Select(name => Structure[name]);
            }
        }

        /// <summary>
        /// Returns the number of green areas created.
        /// </summary>
        public int Fill()
        {
            IFogElement catchments = Structure[StructureConstants.Catchments.ELEMENT_NAME];
            IFogElement greens = Structure[He7StructureConstants.Greens.ELEMENT_NAME];
            // Null means no selection, and then every catchment is processed. A selection counts
            // only when the element has a feature layer.
            HashSet<int> selected = catchments.ESRIFeatureLayer != null && catchments.IsExistSelection
                                        ? new HashSet<int>(catchments.ESRIFeatureLayer.GetSelectedOids())
                                        : null;
            var gaps = new List<IPolygon>();
            using (var cursor = FOGCursor.MakeSearchCursor(catchments.ESRIFeatureClass, null, false))
            {
                foreach (IFeature catchment in cursor.Features)
                {
                    if (selected != null && !selected.Contains(catchment.OID))
                    {
                        continue;
                    }
                    // ShapeCopy is used so the subtractions work on a copy and never change the
                    // stored catchment geometry.
                    var gap = catchment.ShapeCopy as IPolygon;
                    if (gap == null || gap.IsEmpty)
                    {
                        continue;
                    }
                    foreach (IFogElement element in SiteAreaElements)
                    {
                        gap = Subtract(gap, element);
                    }
                    // A remainder with zero area, such as one that has collapsed to lines, is
                    // dropped.
                    if (gap != null && !gap.IsEmpty && ((IArea)gap).Area > 0)
                    {
                        gaps.Add(GeometryUtils.CopyAndProject(gap, greens.ESRISpatialReference));
                    }
                }
            }
            // With nothing to insert, no edit operation is started and 0 is returned.
            if (gaps.Count == 0)
            {
                return 0;
            }

            // All inserts run in one edit operation. A failure aborts it, so no partial set of
            // greens is kept, and the exception goes on to the caller.
            var operation = FogWorkspaceEditingOperation.Create(Structure.Workspace);
            operation.StartEditing();
            try
            {
                using (var cursor = FOGCursor.MakeInsertCursor(greens.ESRIFeatureClass))
                {
                    foreach (IPolygon gap in gaps)
                    {
                        IFeatureBuffer buffer = GdbUtils.CreateFeatureBuffer(greens.ESRIFeatureClass);
                        buffer.Shape = gap;
                        greens.SetRowValue(buffer, greens.Fields.IDFieldName, greens.GetNewUniqueId());
                        cursor.InsertFeature(buffer);
                    }
                }
                operation.StopEditing(Resources.FILLING_CATCHMENTS_WITH_AREAS);
            }
            catch
            {
                operation.AbortEditing();
                throw;
            }
            return gaps.Count;
        }

        /// <summary>
        /// Works in the element's spatial reference: the shape is projected there, each feature
        /// that meets it is cut away in turn, and the rest is projected back to the shape's own
        /// reference. Example: a 100 by 100 catchment crossed by a 100 by 30 road, with a separate
        /// 20 by 20 building inside it, leaves 10000 − 3000 − 400 = 6600.
        /// </summary>
        private static IPolygon Subtract(IPolygon shape, IFogElement element)
        {
            IPolygon local = GeometryUtils.CopyAndProject(shape, element.ESRISpatialReference);
            using (var cursor = FOGCursor.MakeSearchCursor(element.ESRIFeatureClass, GdbUtils.CreateSpatialFilter(local, element.ESRIFeatureClass), false))
            {
                foreach (IFeature area in cursor.Features)
                {
                    if (area.Shape == null || area.Shape.IsEmpty)
                    {
                        continue;
                    }
                    local = (IPolygon)((ITopologicalOperator)local).Difference(area.ShapeCopy);
                    // Stops early once nothing is left, since further differences cannot change an
                    // empty shape.
                    if (local.IsEmpty)
                    {
                        break;
                    }
                }
            }
            return GeometryUtils.CopyAndProject(local, shape.SpatialReference);
        }
    }
}
