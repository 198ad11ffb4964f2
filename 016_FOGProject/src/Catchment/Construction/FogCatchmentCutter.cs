/*
 * Removes a drawn polygon's area from existing runoff-area features. Validate first confirms that
 * all three collaborators are set. CutOut then picks the area types (the one-argument overload
 * uses just the first type in the selected group), and DoCutOut walks an update cursor over
 * intersecting features of the first type. Features left empty are collected and deleted through
 * Structure.Catchment once the cursor is closed. Shrunk features are written back, their new
 * vertices are pushed into neighbouring boundaries by the densifier, and the dataset updater is
 * notified. The layer is refreshed only when something changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project.Catchment.Construction
{
    public class FogCatchmentCutter : IFogCatchmentCutter
    {
        public const string CATCHMENT_TYPE_FOG_FIELD_NAME = "CatchmentType";

        public IFogStructure Structure { get; set; }
        public IFogCatchmentShapeDensifier CatchmentShapeDensifier { get; set; }
        public IFogCatchmentCreator SimpleCreator { get; set; }

        private void Validate()
        {
            if (Structure == null)
            {
                throw new InvalidOperationException("Structure is not specified");
            }

            if (CatchmentShapeDensifier == null)
            {
                throw new InvalidOperationException("CatchmentShapeDensifier is not specified");
            }

            if (SimpleCreator == null)
            {
                throw new InvalidOperationException("SimpleCreator is not specified");
            }
        }

        /// <summary>
        /// Reports whether the first type of the selected group has a feature-class element with an
        /// ESRI layer, and false when the group has no type. Unlike CutOut, a missing collaborator
        /// surfaces here as an unwrapped InvalidOperationException.
        /// </summary>
        public virtual bool CanCutOut
        {
            get
            {
                Validate();
                var type = Structure.RunoffAreaTypes.FirstOrDefaultItemInSelectedGroup;
                if (type != null)
                {
                    IFogElement element = type.Element;
                    return element != null && element.IsFeatureClass && element.ESRIFeatureLayer != null;
                }

                return false;
            }
        }

        /// <summary>
        /// Cuts part of existing catchments by polygon (runoff types for all catchment area types)
        /// </summary>
        /// <param name="selection">polygon to cut out</param>
        public void CutOut(IGeometry selection)
        {
            // Every failure, including Validate's InvalidOperationException and an empty type
            // list, is rethrown as FogCatchmentException with the original kept as the inner
            // exception.
            try
            {
                Validate();
                IEnumerable<IFogRunoffSourceAreaType> areaTypes = GetCurrentRunoffSourceTypes();
                DoCutOut(selection, areaTypes);
            }
            catch (Exception exc)
            {
                throw new FogCatchmentException(Resources.CANT_CUT_OUT_CATCHMENT, exc);
            }
        }

        /// <summary>
        /// Uses FirstItemInSelectedGroup rather than the FirstOrDefault variant used in CanCutOut.
        /// Derived classes may return several types, but DoCutOut reads only the first.
        /// </summary>
        protected virtual IEnumerable<IFogRunoffSourceAreaType> GetCurrentRunoffSourceTypes()
        {
            return new[] {Structure.RunoffAreaTypes.FirstItemInSelectedGroup};
        }

        /// <summary>
        /// Cuts part of existing catchments by polygon for runoff types in <paramref name="areaTypes"/>
        /// </summary>
        /// <param name="selection">polygon to cut out</param>
        /// <param name="areaTypes">Runoff types to operate with</param>
        public void CutOut(IGeometry selection, IEnumerable<IFogRunoffSourceAreaType> areaTypes)
        {
            try
            {
                Validate();
                DoCutOut(selection, areaTypes);
            }
            catch (Exception exc)
            {
                throw new FogCatchmentException(Resources.CANT_CUT_OUT_CATCHMENT, exc);
            }
        }

        protected virtual void DoCutOut(IGeometry selection, IEnumerable<IFogRunoffSourceAreaType> areaTypes)
        {
            bool changed = false;
            // The first area type drives the whole operation: its element supplies the group,
            // spatial reference, feature class and fields. First() throws if the sequence is
            // empty.
            IFogRunoffSourceAreaType firstAreaType = areaTypes.First();
            IFogObjectGroup group = firstAreaType.Element.FogObjectGroup;

            var removedObjectNamesList = new FogGroupObjectNamesList();
            // The selection is projected into the element's spatial reference so that the spatial
            // filter and the differences below compare like coordinates.
            IGeometry catchmentPolygon = GeometryUtils.CopyAndProject(selection,
                                                                      firstAreaType.Element.ESRISpatialReference);
            IQueryFilter spatialFilter = GdbUtils.CreateSpatialFilter(catchmentPolygon,
                                                                      firstAreaType.Element.ESRIFeatureClass);
            // catchment cut out should only affect catchments and not any polygons
            if (firstAreaType.IsCatchment)
            {
                IFogField catchementTypeField = firstAreaType.Element.Fields[CATCHMENT_TYPE_FOG_FIELD_NAME];
                if (catchementTypeField != null)
                {
                    // Restricts the query to rows of this catchment type; for example, a field
                    // whose ESRI name is CType and a CatchmentType of 3 give the clause CType=3.
                    spatialFilter.WhereClause = string.Format("{0}={1}",
                                                              catchementTypeField.ESRIName,
                                                              firstAreaType.CatchmentType);
                }
            }

            using (var cursor = FOGCursor.MakeUpdateCursor(firstAreaType.Element.ESRIFeatureClass, spatialFilter))
            {
                foreach (IFeature feature in cursor.Features)
                {
                    IGeometry translatedFeatureGeometry = GeometryUtils.GetDifference(feature.ShapeCopy,
                                                                                      catchmentPolygon);

                    // A null or empty difference means the selection covered the whole feature.
                    // Its object name is only queued here, and the row is deleted after the cursor
                    // closes.
                    if (GeometryUtils.IsNullOrEmpty(translatedFeatureGeometry))
                    {
                        // totally cut out - remove this feature
                        var id = (string)GdbUtils.GetRowValue(feature,
                                                              firstAreaType.Element.Fields.IDField.ESRIIndex);
                        removedObjectNamesList.Add(group.CreateObjectName(id, feature.OID));
                        changed = true;
                    }
                    else if (!GeometryUtils.Equals(translatedFeatureGeometry, feature.Shape))
                    {
                        // Features the selection merely touches keep an unchanged geometry and are
                        // skipped. Otherwise the shape is set before densifying neighbours and
                        // notifying the updater, and UpdateCurrent then writes the row.
                        feature.Shape = translatedFeatureGeometry;
                        // add feature boundary vertices to intersecting boundary polygons
                        CatchmentShapeDensifier.AddExtraPointsToBoundaryCatchments(firstAreaType, translatedFeatureGeometry,
                                                                                   feature.OID);
                        Structure.ObjectGroupFactory.DatasetRowsUpdater.OnChangingFeature(feature);
                        cursor.UpdateCurrent();
                        changed = true;
                    }
                }
            }

            // The filter and the projected polygon are COM objects, released only after the cursor
            // that used them has been disposed.
            CommonUtils.ReleaseComObjects(spatialFilter, catchmentPolygon);

            if (removedObjectNamesList.Count > 0)
            {
                // delete the catchments that were cut out completely
                Structure.Catchment.DeleteCatchments(removedObjectNamesList);
                changed = true;
            }

            // Refresh runs once per call, whether rows were reshaped or deleted, and is skipped
            // when nothing was affected.
            if (changed)
            {
                firstAreaType.Element.Refresh(true);
            }
        }
    }
}
