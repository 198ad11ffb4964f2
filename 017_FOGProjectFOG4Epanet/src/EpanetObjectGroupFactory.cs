/*
 * Registers the Epanet object groups with the base factory, then maps group names to editor
 * controls and picks which object governs another object's extent. The constructor fills
 * m_objectGroups before it calls Init(project), so initialisation sees the complete list of
 * groups. GetGroupControl tests the name against constants in a fixed order and returns null when
 * nothing matches. GetTopObject sends manholes to an associated tank or reservoir and pipes to an
 * associated pump or control valve, and otherwise returns the object it was given. GetOIDByExtent
 * is a private spatial query that returns one intersecting feature id or a negative code.
 */
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.Objects;
using FOG.Project.Objects;

namespace FOG.Project.FOG4Epanet
{
    /// <summary>
    /// Object group factory for the FOG4Epanet project
    /// </summary>
    internal sealed class EpanetObjectGroupFactory : FogObjectGroupFactory
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public EpanetObjectGroupFactory(ICalveNia project)
        {
            // Each group gets the project and this factory, so every group can reach back to the
            // factory that owns it.
            m_objectGroups.Add(new EpanetManholeObjectGroup(project, this));
            m_objectGroups.Add(new EpanetTankObjectGroup(project, this)); 
            m_objectGroups.Add(new EpanetReservoirObjectGroup(project, this));
            m_objectGroups.Add(new FOGEpanetHydrantObjectGroup(project, this));
            m_objectGroups.Add(new EpanetPipeObjectGroup(project, this));
            m_objectGroups.Add(new EpanetPumpObjectGroup(project, this));
            m_objectGroups.Add(new EpanetControlValveObjectGroup(project, this));
            m_objectGroups.Add(new EpanetValveObjectGroup(project, this));
            m_objectGroups.Add(new FOGEpanetConnectionPointObjectGroup(project, this));
            m_objectGroups.Add(new FOGEpanetCatchmentObjectGroup(project, this));
            
            // The same consumer group class is used three times. Each instance is told apart by
            // its element name and by resource strings for its group name and editor title. These
            // three element names are the same ones that GetGroupControl sends to
            // EpanetConsumerControl.
            m_objectGroups.Add(
                    new EpanetConsumerObjectGroup(project, this,
                        EpanetStructureConstants.Meters.ELEMENT_NAME,
                        FOG.Project.FOG4Epanet.Properties.Resources.METER_GROUP_NAME,
                        FOG.Project.FOG4Epanet.Properties.Resources.METER_EDITOR_TITLE));

            m_objectGroups.Add(
                    new EpanetConsumerObjectGroup(project, this,
                        EpanetStructureConstants.Industries.ELEMENT_NAME,
                        FOG.Project.FOG4Epanet.Properties.Resources.INDUSTRY_GROUP_NAME,
                        FOG.Project.FOG4Epanet.Properties.Resources.INDUSTRY_EDITOR_TITLE));

            m_objectGroups.Add(
                    new EpanetConsumerObjectGroup(project, this,
                        EpanetStructureConstants.Populations.ELEMENT_NAME,
                        FOG.Project.FOG4Epanet.Properties.Resources.POPULATION_GROUP_NAME,
                        FOG.Project.FOG4Epanet.Properties.Resources.POPULATION_EDITOR_TITLE));

            // Init runs last so that it works on every group added above; moving it earlier would
            // leave the later groups out.
            Init(project);
        }

        /// <summary>
        /// Create the default dataset rows updater
        /// </summary>
        /// <returns>Dateset rows updater</returns>
        protected override IFogDatasetRowsUpdater InstantiateDatasetRowsUpdater()
        {
            // A new updater is built on each call; no instance is cached here.
            return new EpanetDatasetRowsUpdater();
        }

        /// <summary>
        /// Get the group editor control for the specified object group name
        /// </summary>
        /// <param name="groupName">The name of the object group</param>
        /// <returns>The group editor control or null</returns>
        public override IFogGroupObjectControl GetGroupControl(string groupName)
        {
            // Only the first matching name is used. Every control is built with null as its first
            // argument and with this factory.
            if (groupName == EpanetStructureConstants.ControlValves.ELEMENT_NAME)
            {
                return new EpanetControlValveControl(null, groupName, this);
            }
            else if (groupName == FOG.Interfaces.StructureConstants.Manholes.ELEMENT_NAME)
            {
                return new EpanetManholeControl(null, groupName, this);
            }
            else if (groupName == FOG.Interfaces.StructureConstants.Pipes.ELEMENT_NAME)
            {
                return new EpanetPipeControl(null, groupName, this);
            }
            else if (groupName == FOG.Interfaces.StructureConstants.Pumps.ELEMENT_NAME)
            {
                return new EpanetPumpControl(null, groupName, this);
            }
            else if (groupName == FOG.Interfaces.StructureConstants.Reservoirs.ELEMENT_NAME)
            {
                return new EpanetReservoirControl(null, groupName, this);
            }
            else if (groupName == EpanetStructureConstants.Tanks.ELEMENT_NAME)
            {
                return new EpanetTankControl(null, groupName, this);
            }
            else if (groupName == EpanetStructureConstants.Populations.ELEMENT_NAME ||
                groupName == EpanetStructureConstants.Industries.ELEMENT_NAME ||
                groupName == EpanetStructureConstants.Meters.ELEMENT_NAME)
            {
                // One control class serves all three consumer groups and gets groupName to know
                // which of them it edits.
                return new EpanetConsumerControl(null, groupName, this);
            }
            // Registered groups with no branch above, such as hydrants, plain valves, connection
            // points and catchments, get null here, as do unknown names.
            return null;
        }

        /// <summary>
        /// Get the Object that manages the extent of the passed in object
        /// </summary>
        /// <param name="obj">Object to get manager for</param>
        /// <returns>Object that will manage the extent of the passed in object</returns>
        /// <remarks>This might be different than simply getting the object linked to the object</remarks>
        public override IFogObject GetTopObject(IFogObject obj)
        {
            // A null argument skips all lookups and comes back as null from the final return.
            if (obj != null)
            {
                
                // For a manhole, tanks are checked before reservoirs, and the first associated
                // object whose status is Active or PendingDelete wins. For example, a manhole with
                // an inactive tank and an active reservoir returns the reservoir.
                if (obj.Group.GroupName == FOG.Interfaces.StructureConstants.Manholes.ELEMENT_NAME)
                {
                    var tanks = obj.GetAssociatedObjects(EpanetStructureConstants.Tanks.ELEMENT_NAME);
                    foreach (var d in tanks)
                    {
                        // PendingDelete is accepted along with Active, so an object already marked
                        // for deletion still counts as the top object. Any other status is
                        // skipped.
                        if (d.Status == FogObjectStatus.Active || d.Status == FogObjectStatus.PendingDelete)
                        {
                            return d;
                        }
                    }
                    var reservoirs = obj.GetAssociatedObjects(FOG.Interfaces.StructureConstants.Reservoirs.ELEMENT_NAME);
                    foreach (var d in reservoirs)
                    {
                        if (d.Status == FogObjectStatus.Active || d.Status == FogObjectStatus.PendingDelete)
                        {
                            return d;
                        }
                    }
                }
                else if (obj.Group.GroupName == FOG.Interfaces.StructureConstants.Pipes.ELEMENT_NAME)
                {
                    // For a pipe, pumps come before control valves. The general valve group is not
                    // checked here.
                    var pumps = obj.GetAssociatedObjects(FOG.Interfaces.StructureConstants.Pumps.ELEMENT_NAME);
                    foreach (var d in pumps)
                    {
                        if (d.Status == FogObjectStatus.Active || d.Status == FogObjectStatus.PendingDelete)
                        {
                            return d;
                        }
                    }
                    var valves = obj.GetAssociatedObjects(EpanetStructureConstants.ControlValves.ELEMENT_NAME);
                    foreach (var d in valves)
                    {
                        if (d.Status == FogObjectStatus.Active || d.Status == FogObjectStatus.PendingDelete)
                        {
                            return d;
                        }
                    }
                }
            }
            // The object itself is returned when it is not a manhole or pipe, or when none of its
            // associated objects qualifies.
            return obj;
        }

        /// <summary>
        /// Get the oid of the feature that intersects the polygon
        /// </summary>
        /// <param name="polygon">Polygon to check within</param>
        /// <param name="name">Element to check for intersection</param>
        /// <returns></returns>
        private int GetOIDByExtent(
            ESRI.ArcGIS.Geometry.IPolygon polygon,
            string name
            )
        {
            // The result is -1 when nothing intersects or an exception is thrown before any hit,
            // and -2 when more than one feature with a shape intersects. Otherwise it is the OID
            // of the single hit.
            int oid = -1;
            ESRI.ArcGIS.Geometry.IGeometry geom = null;
            try
            {
                var element = Project.Structure[name];
                var fc = element.ESRIFeatureClass;
                // A copy of the polygon, not the caller's polygon, is projected to match the
                // feature class. The spatial filter then compares geometries in the same
                // reference.
                geom = Common.GeometryUtils.Project<ESRI.ArcGIS.Geometry.IPolygon>(Common.GeometryUtils.CreateCopy<ESRI.ArcGIS.Geometry.IPolygon>(polygon), fc);
                var spatialFilter = Common.GdbUtils.CreateSpatialFilter(
                    string.Empty,
                    string.Empty,
                    geom,
                    fc.ShapeFieldName,
                    ESRI.ArcGIS.Geodatabase.esriSpatialRelEnum.esriSpatialRelIntersects);
                // The using block disposes the cursor on every exit, including the early return of
                // -2.
                using (var cursor = Common.FOGCursor.MakeSearchCursor(fc, spatialFilter, true))
                {
                    foreach (ESRI.ArcGIS.Geodatabase.IFeature feature in cursor.Features)
                    {
                        // Features with a null or empty shape are passed over and don't count as
                        // hits.
                        if (!Common.GeometryUtils.IsNullOrEmpty(feature.Shape))
                        {
                            if (oid >= 0)
                            {
                                // The loop stops at the second hit. For example, two intersecting
                                // features give 1 for the first, then -2 here.
                                return -2;
                            }
                            else
                            {
                                oid = feature.OID;
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
            }
            finally
            {
                // This runs on every path, including the early return and a swallowed exception,
                // so the projected copy is always released. The caller's polygon is not released
                // here.
                Common.CommonUtils.ReleaseComObject(geom);
            }
            return oid;
        }
    }
}
