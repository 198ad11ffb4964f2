/*
 * Binds each object group of a HystemExtran 7 project to the object class it creates for an
 * existing feature. Manholes, pipes and connection points get classes of their own, and all other
 * groups use the generic He7Object. The objects load their editable properties from
 * He7ObjectProperties for the element named by their group and show them in He7ObjectControl.
 * Connection points also carry a changed ID over to the connection table.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.DorneTia;
using DorneTiaResources = FOG.Project.DorneTia.Properties.Resources;

namespace FOG.Project.HystemExtran7
{
    // The object groups of a HystemExtran 7 project: the shared HystemExtran groups made concrete,
    // each creating the objects of its element.

    public sealed class He7ManholeObjectGroup : HystemExtranManholeObjectGroup
    {
        public He7ManholeObjectGroup(ICalveNia project, IFogObjectGroupFactory groupFactory)
            : base(project, groupFactory)
        {
        }

        protected override IFogObject CreateObjectAsExisting(string parentGroup, IFeature feature, IFogObjectGroup objectGroup, ICalveNia project)
        {
            // He7ManholeObject has the same properties and control as He7Object.
            return new He7ManholeObject(parentGroup, feature, objectGroup, project);
        }
    }

    public sealed class He7PipeObjectGroup : HeCorePipeObjectGroup
    {
        public He7PipeObjectGroup(ICalveNia project, IFogObjectGroupFactory groupFactory)
            : base(project, groupFactory)
        {
        }

        protected override IFogObject CreateObjectAsExisting(string parentGroup, IFeature feature, IFogObjectGroup objectGroup, ICalveNia project)
        {
            // He7PipeObject keeps the pipe behaviour of HeCorePipeObject and adds the same
            // property list and control as He7Object.
            return new He7PipeObject(parentGroup, feature, objectGroup, project);
        }
    }

    public sealed class He7WeirObjectGroup : HystemExtranWeirObjectGroup
    {
        public He7WeirObjectGroup(ICalveNia project, IFogObjectGroupFactory groupFactory)
            : base(project, groupFactory)
        {
        }

        protected override IFogObject CreateObjectAsExisting(string parentGroup, IFeature feature, IFogObjectGroup objectGroup, ICalveNia project)
        {
            // Weirs use the generic He7Object, as do pumps, orifices, outlets, basins, catchments
            // and site areas.
            return new He7Object(parentGroup, feature, objectGroup, project);
        }
    }

    public sealed class He7PumpObjectGroup : HystemExtranPumpObjectGroup
    {
        public He7PumpObjectGroup(ICalveNia project, IFogObjectGroupFactory groupFactory)
            : base(project, groupFactory)
        {
        }

        protected override IFogObject CreateObjectAsExisting(string parentGroup, IFeature feature, IFogObjectGroup objectGroup, ICalveNia project)
        {
            return new He7Object(parentGroup, feature, objectGroup, project);
        }
    }

    public sealed class He7OrificeObjectGroup : HystemExtranOrificeObjectGroup
    {
        public He7OrificeObjectGroup(ICalveNia project, IFogObjectGroupFactory groupFactory)
            : base(project, groupFactory)
        {
        }

        protected override IFogObject CreateObjectAsExisting(string parentGroup, IFeature feature, IFogObjectGroup objectGroup, ICalveNia project)
        {
            return new He7Object(parentGroup, feature, objectGroup, project);
        }
    }

    public sealed class He7OutletObjectGroup : HystemExtranOutletObjectGroup
    {
        public He7OutletObjectGroup(ICalveNia project, IFogObjectGroupFactory groupFactory)
            : base(project, groupFactory)
        {
        }

        protected override IFogObject CreateObjectAsExisting(string parentGroup, IFeature feature, IFogObjectGroup objectGroup, ICalveNia project)
        {
            return new He7Object(parentGroup, feature, objectGroup, project);
        }
    }

    public sealed class He7BasinObjectGroup : HystemExtranBasinObjectGroup
    {
        public He7BasinObjectGroup(ICalveNia project, IFogObjectGroupFactory groupFactory)
            : base(project, groupFactory)
        {
        }

        protected override IFogObject CreateObjectAsExisting(string parentGroup, IFeature feature, IFogObjectGroup objectGroup, ICalveNia project)
        {
            return new He7Object(parentGroup, feature, objectGroup, project);
        }
    }

    public sealed class He7ConnectionPointObjectGroup : HeConnectionPointObjectGroup
    {
        public He7ConnectionPointObjectGroup(ICalveNia project, IFogObjectGroupFactory groupFactory)
            : base(project, groupFactory)
        {
        }

        protected override IFogObject CreateObjectAsExisting(string parentGroup, IFeature feature, IFogObjectGroup objectGroup, ICalveNia project)
        {
            // He7ConnectionPointObject carries a change of its ID over to the connection table.
            return new He7ConnectionPointObject(parentGroup, feature, objectGroup, project);
        }
    }

    public sealed class He7CatchmentObjectGroup : FOGHystemExtranCatchmentObjectGroup
    {
        public He7CatchmentObjectGroup(ICalveNia project, IFogObjectGroupFactory groupFactory)
            : base(project, groupFactory)
        {
        }

        protected override IFogObject CreateObjectAsExisting(string parentGroup, IFeature feature, IFogObjectGroup objectGroup, ICalveNia project)
        {
            return new He7Object(parentGroup, feature, objectGroup, project);
        }
    }

    /// <summary>
    /// One group per kind of site area (buildings, roads, greens, waters) and for the point sources.
    /// </summary>
    public sealed class He7SiteAreaObjectGroup : FOGHystemExtranAreaObjectGroup
    {
        /// <summary>
        /// Uses the base's parameterless constructor and does the set-up through Init instead, so
        /// one class serves every area element named by elementName.
        /// </summary>
        public He7SiteAreaObjectGroup(ICalveNia project, IFogObjectGroupFactory groupFactory, string elementName,
                                      string groupDisplayName, string editorDisplayName, string idField)
        {
            // The same idField fills both of Init's field arguments.
            Init(project, groupFactory, this, elementName, groupDisplayName, editorDisplayName, idField, idField);
            CanSimpleCreate = true;
            // The group lists its own element among its associated group names.
            m_associatedGroupNames.Add(elementName);
        }

        protected override IFogObject CreateObjectAsExisting(string parentGroup, IFeature feature, IFogObjectGroup objectGroup, ICalveNia project)
        {
            return new He7Object(parentGroup, feature, objectGroup, project);
        }
    }

    /// <summary>
    /// An object of a group that has no editor of its own; it is shown in the common object
    /// control of the project type, a row for each of its values.
    /// </summary>
    public class He7Object : FogObject
    {
        public He7Object(string parentGroup, IFeature feature, IFogObjectGroup objectGroup, ICalveNia project)
            : base(parentGroup, feature, objectGroup, project)
        {
            // The property list comes from the structure element named by the group's GroupName,
            // so that name has to be an element of the structure.
            foreach (IObjectProperty property in He7ObjectProperties.Of(project.Structure[objectGroup.GroupName]))
            {
                AddProperty(property);
            }
            // InitKeepingNulls runs after all properties are added, so it covers the whole list.
            InitKeepingNulls();
        }

        protected override IFogObjectControl InstantiateControl()
        {
            return new He7ObjectControl(this);
        }
    }

    /// <summary>
    /// A manhole of a HystemExtran 7 network.
    /// </summary>
    public class He7ManholeObject : He7Object
    {
        public He7ManholeObject(string parentGroup, IFeature feature, IFogObjectGroup objectGroup, ICalveNia project)
            : base(parentGroup, feature, objectGroup, project)
        {
        }
    }

    /// <summary>
    /// A pipe of a HystemExtran 7 network.
    /// </summary>
    public class He7PipeObject : HeCorePipeObject
    {
        public He7PipeObject(string parentGroup, IFeature feature, IFogObjectGroup objectGroup, ICalveNia project)
            : base(parentGroup, feature, objectGroup, project)
        {
            // This repeats the property loading of He7Object because this class derives from
            // HeCorePipeObject instead.
            foreach (IObjectProperty property in He7ObjectProperties.Of(project.Structure[objectGroup.GroupName]))
            {
                AddProperty(property);
            }
            InitKeepingNulls();
        }

        protected override IFogObjectControl InstantiateControl()
        {
            return new He7ObjectControl(this);
        }
    }

    /// <summary>
    /// A connection point; when it gets a new ID its rows in the connection table follow.
    /// </summary>
    public class He7ConnectionPointObject : HeConnectionPointObject
    {
        public He7ConnectionPointObject(string parentGroup, IFeature feature, IFogObjectGroup objectGroup, ICalveNia project)
            : base(parentGroup, feature, objectGroup, project)
        {
        }

        /// <summary>
        /// Renames every connection-table row whose CONNECTION_POINT_ID equals oldId. Rows with
        /// other IDs are not touched, and if none match, nothing changes.
        /// </summary>
        protected override void UpdateConnections(string oldId, string newId)
        {
            IFogElement connections = Project.Structure[StructureConstants.ConnectionTable.ELEMENT_NAME];
            string where = FOG.Common.ArcGisSystem.FogQueryConstructor.FieldEquals(connections, StructureConstants.ConnectionTable.CONNECTION_POINT_ID, oldId);
            using (var cursor = FOGCursor.MakeUpdateCursor(connections.ESRITable, GdbUtils.CreateQueryFilter(string.Empty, where)))
            {
                foreach (IRow row in cursor.Rows)
                {
                    connections.SetRowValue(row, StructureConstants.ConnectionTable.CONNECTION_POINT_ID, newId);
                    // UpdateCurrent stores each changed row through the update cursor before it
                    // moves on.
                    cursor.UpdateCurrent();
                }
            }
        }
    }
}
