/*
 * Creates sanitary point sources, each discharging into its nearest manhole. CreateHousingEstate
 * collects the label point and ID of every selected catchment before editing starts, then inserts
 * one source per catchment in a single edit operation. CreateSite inserts one source in its own
 * operation. Insert projects the point, takes a new unique ID, looks up the nearest manhole and
 * writes the feature. When a manhole was found, it also builds the connection line from the source
 * to that manhole.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.HystemExtran7.ConnectionLines;
using FOG.Project.Structure;
using FOG.Project.HystemExtran7.Properties;

namespace FOG.Project.HystemExtran7.Catchment.Assign
{
    /// <summary>
    /// Creates sanitary sites (point sources) discharging into the manhole nearest to them, with
    /// the connection line to that manhole.
    /// </summary>
    public sealed class He7SanitarySiteCreator
    {
        public He7SanitarySiteCreator(IFogStructure structure)
        {
            Structure = structure;
        }

        public IFogStructure Structure { get; private set; }

        private IFogElement PointSources
        {
            get { return Structure[He7StructureConstants.PointSources.ELEMENT_NAME]; }
        }

        /// <summary>
        /// One sanitary site at the inner point of each selected catchment, named after it.
        /// </summary>
        public void CreateHousingEstate()
        {
            IFogElement catchments = Structure[StructureConstants.Catchments.ELEMENT_NAME];
            // Without a catchment layer or a selection, an error is thrown before any edit begins.
            if (catchments.ESRIFeatureLayer == null || !catchments.IsExistSelection)
            {
                throw new NotApplicableDataException(Resources.NO_CATCHMENTS_SELECTED_FOR_HOUSING_ESTATE);
            }
            var sites = new List<KeyValuePair<string, IPoint>>();
            foreach (int oid in catchments.ESRIFeatureLayer.GetSelectedOids())
            {
                IFeature catchment = catchments.ESRIFeatureClass.GetFeature(oid);
                var area = catchment.ShapeCopy as IArea;
                // Selected catchments whose shape is not an area or is empty are skipped without
                // notice; the label point lies inside the area.
                if (area != null && !((IGeometry)area).IsEmpty)
                {
                    sites.Add(new KeyValuePair<string, IPoint>(
                        Convert.ToString(catchments.GetRowValue(catchment, catchments.Fields.IDFieldName)), area.LabelPoint));
                }
            }
            // All sources share one edit operation, so a failure on any of them aborts the whole
            // estate.
            InEditOperation(Resources.CREATING_NEW_HOUSING_ESTATE, () =>
            {
                foreach (KeyValuePair<string, IPoint> site in sites)
                {
                    Insert(site.Value, site.Key);
                }
            });
        }

        /// <summary>
        /// A sanitary site at the point; housingEstate names the catchment of its estate, if any.
        /// </summary>
        public void CreateSite(IPoint point, string housingEstate)
        {
            InEditOperation(Resources.CREATING_SANITARY_SITE, () => Insert(point, housingEstate));
        }

        /// <summary>
        /// Success stops the operation under the given name; any exception aborts it and is
        /// rethrown.
        /// </summary>
        private void InEditOperation(string name, Action action)
        {
            var operation = FogWorkspaceEditingOperation.Create(Structure.Workspace);
            operation.StartEditing();
            try
            {
                action();
                operation.StopEditing(name);
            }
            catch
            {
                operation.AbortEditing();
                throw;
            }
        }

        private void Insert(IPoint point, string housingEstate)
        {
            IFogElement sources = PointSources;
            IPoint local = GeometryUtils.CopyAndProject(point, sources.ESRISpatialReference);
            // The ID and the nearest manhole are fixed before the insert cursor opens, and the
            // connection line later finds the source by this ID.
            string id = sources.GetNewUniqueId();
            string manhole = FindNearestManhole(local);

            using (var cursor = FOGCursor.MakeInsertCursor(sources.ESRIFeatureClass))
            {
                IFeatureBuffer buffer = GdbUtils.CreateFeatureBuffer(sources.ESRIFeatureClass);
                buffer.Shape = local;
                sources.SetRowValue(buffer, sources.Fields.IDFieldName, id);
                sources.SetRowValue(buffer, He7StructureConstants.PointSources.MANHOLE_ID, manhole);
                // For a site created alone, the estate value is whatever the caller passed.
                sources.SetRowValue(buffer, He7StructureConstants.PointSources.HOUSING_ESTATE, housingEstate);
                cursor.InsertFeature(buffer);
            }

            // The manhole is null when no manhole has a shape; the source is still stored, but no
            // line is built.
            if (manhole != null)
            {
                var lineType = new He7ConnectionLineType
                               {
                                   SourceElement = sources,
                                   TargetElement = Structure[StructureConstants.Manholes.ELEMENT_NAME],
                                   SourceForeignKeys = { He7StructureConstants.PointSources.MANHOLE_ID }
                               };
                // The line type reads MANHOLE_ID as the foreign key from the source to the
                // manhole.
                new He7ConnectionLineBuilder(Structure).UpdateConnectingLineForSingleSource(lineType, id, null);
            }
        }

        private string FindNearestManhole(IPoint point)
        {
            IFogElement manholes = Structure[StructureConstants.Manholes.ELEMENT_NAME];
            // The point is projected again into the manholes' spatial reference; a strict
            // comparison keeps the first manhole read when distances tie.
            IPoint local = GeometryUtils.CopyAndProject(point, manholes.ESRISpatialReference);
            var proximity = (IProximityOperator)local;
            string nearest = null;
            double nearestDistance = double.MaxValue;
            using (var cursor = FOGCursor.MakeSearchCursor(manholes.ESRIFeatureClass, null, true))
            {
                foreach (IFeature manhole in cursor.Features)
                {
                    if (manhole.Shape == null || manhole.Shape.IsEmpty)
                    {
                        continue;
                    }
                    double distance = proximity.ReturnDistance(manhole.Shape);
                    if (distance < nearestDistance)
                    {
                        nearestDistance = distance;
                        nearest = Convert.ToString(manholes.GetRowValue(manhole, manholes.Fields.IDFieldName));
                    }
                }
            }
            return nearest;
        }
    }
}
