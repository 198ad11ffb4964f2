/*
 * Assigns a newly constructed area to a connection point on top of HeCoreDefaultAreaAssigner. The
 * public entry copies the constructed source into a simplified runoff source and passes it to the
 * overload that takes one. The overrides supply the candidates, which are compatible points within
 * the creator's distance. They connect the area to the nearest candidate unless the area already
 * has a connection, break site connections under a new geometry, and test site areas against the
 * catchments element. Creator must be set before any assignment, because its distance is read on
 * every search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.DorneTia;
using FOG.Project.DorneTia.Catchment;
using FOG.Project.DorneTia.Catchment.Assign;
using FOG.Project.HystemExtran7.Catchment.Assign;
using IHeSimplifiedConnectionPointDistance = FOG.Project.DorneTia.Catchment.Assign.IHeSimplifiedConnectionPointDistance;

namespace FOG.Project.HystemExtran7.Catchment
{
    /// <summary>
    /// Connects a newly constructed catchment or site area to the nearest connection point of a
    /// sewer type it may drain into, within the creator's automatic assignment distance.
    /// </summary>
    public sealed class He7DefaultAreaAssigner : HeCoreDefaultAreaAssigner, IHeDefaultAreaAssigner
    {
        /// <summary>
        /// The creator whose automatic assignment distance limits the search.
        /// </summary>
        public IFogCatchmentCreator Creator { get; set; }

        public void AssignAreaToConnectionPoint(IHeConstructedAreaRunoffSource runoffSource)
        {
            // Only the ID, geometry, area type, no-runoff flag and sewer type are carried over.
            AssignAreaToConnectionPoint(new HeSimplifiedRunoffSource(runoffSource.AreaId)
                                        {
                                            Geometry = runoffSource.Geometry,
                                            AreaType = runoffSource.AreaType,
                                            NoRunoff = runoffSource.NoRunoff,
                                            SewerType = runoffSource.SewerType
                                        });
        }

        /// <summary>
        /// The compatible connection points within the distance of the area, by ID.
        /// </summary>
        protected override Dictionary<string, IHeSimplifiedConnectionPointDistance> GetNearestConnectionPointIds(HeSimplifiedRunoffSource runoffSource)
        {
            var found = new Dictionary<string, IHeSimplifiedConnectionPointDistance>();
            double maxDistance = Creator.AutoAssignDistance;
            // The area is projected into the connection point element's reference, so the distance
            // and buffer work in that reference's units.
            IGeometry area = GeometryUtils.CopyAndProject(runoffSource.Geometry, m_connectionPointElement.ESRISpatialReference);
            // The buffered shape limits the filter to points near the area; each candidate's exact
            // distance is still checked below.
            IGeometry boundary = ((ITopologicalOperator)area).Buffer(maxDistance);
            var connectionPoints = new He7AssignableConnectionPoints();
            connectionPoints.Initialize(m_connectionPointElement);
            // Catchments take points by sewer type, site areas by the site layer type of their
            // element.
            if (runoffSource.AreaType.IsCatchment)
            {
                connectionPoints.PrepareSewerTypeCompatibleFilter(runoffSource.SewerType, boundary);
            }
            else
            {
                connectionPoints.PrepareSiteAreaTypeCompatibleFilter(runoffSource.AreaType.Element.SiteLayerType, boundary);
            }
            using (FOGCursor cursor = connectionPoints.Search())
            {
                foreach (IFeature feature in cursor.Features)
                {
                    string id = Convert.ToString(m_connectionPointElement.GetRowValue(feature, m_connectionPointElement.Fields.IDFieldName));
                    // The distance is measured to the shape the point set gives for this feature,
                    // and the same shape is stored as the anchor.
                    IGeometry shape = connectionPoints.GetGeometryForConnectionPoints(feature);
                    double distance = ((IProximityOperator)area).ReturnDistance(shape);
                    // Example: with a distance of 50, a point 49.9 away is kept and one 50.1 away
                    // is skipped. A point at exactly 50 stays, since only larger distances are
                    // dropped. Points without an ID are dropped too.
                    if (string.IsNullOrEmpty(id) || distance > maxDistance)
                    {
                        continue;
                    }
                    // A null TYPE becomes HeSewerType.Unknown.
                    short? type = m_connectionPointElement.GetNullableRowValue<short>(feature, HeStructureConstants.ConnectionPoints.TYPE);
                    // If two features share an ID, the one read last replaces the earlier entry.
                    found[id] = new HeSimplifiedConnectionPointDistance(id)
                                {
                                    Distance = distance,
                                    SewerType = type.HasValue ? (HeSewerType)type.Value : HeSewerType.Unknown,
                                    AnchorOnConnectionPoint = shape
                                };
                }
            }
            return found;
        }

        /// <summary>
        /// The area is connected to the nearest of the connection points, unless it keeps a
        /// connection of its own (the area kept by a join).
        /// </summary>
        protected override IFogRunoffAreaAssignment AddConnectionIfRequired(HeSimplifiedRunoffSource runoffSource,
            Dictionary<string, IHeSimplifiedConnectionPointDistance> connectionPointIds)
        {
            // The dictionary must hold at least one point, since First throws when it is empty.
            // Example: distances 12, 4 and 9 pick the point at 4. OrderBy is stable, so on a tie
            // the first in the dictionary's order wins.
            IHeSimplifiedConnectionPointDistance nearest = connectionPointIds.Values.OrderBy(point => point.Distance).First();
            IFogConnectionRowEditingSession session = Catchment.ConnectionRowDataset.EditAllConnections();
            // Any existing row for this dataset name and area ID ends the assignment with null,
            // and nothing is saved.
            if (((HeConnectionTableRowCollection)session.Connections).FindItemsByAreaID(runoffSource.AreaType.Element.DBName, runoffSource.AreaId).Any())
            {
                return null;
            }
            // The new row names the nearest point, the area element's dataset name and the area
            // ID.
            session.Connections.Add(new HeConnectionVisualizationRow(-1, nearest.Id, runoffSource.AreaType.Element.DBName, runoffSource.AreaId, false, true));
            session.SaveChanges();
            // The result reports the chosen point's ID and its sewer type.
            return new HePartialRunoffAreaAssignment(runoffSource.AreaId) { InletId = nearest.Id, ConnectionPointType = nearest.SewerType };
        }

        /// <summary>
        /// The site areas under a new catchment lose their own connections: the catchment drains
        /// them.
        /// </summary>
        protected override void BreakConflictingDirectConnections(IGeometry geometry, IFogRunoffSourceAreaType areaType)
        {
            // Site layers without an element are skipped; for every other one,
            // BreakSiteConnections is called with its element and the new geometry.
            foreach (IFogSiteLayer siteLayer in Structure.RunoffDataset.Layers.Where(layer => layer.Element != null))
            {
                Catchment.BreakSiteConnections(siteLayer.Element, geometry);
            }
        }

        protected override bool IsSiteForIntersectingWithSomeCatchment(IFogElement siteAreaElement, IGeometry siteGeometry)
        {
            // A site counts when its geometry intersects the catchments element.
            return HasIntersectionWithCatchmentElement(siteGeometry, Structure[StructureConstants.Catchments.ELEMENT_NAME]);
        }
    }
}
