/*
 * Abstract group for connection points, set up entirely in its constructor. The constructor names
 * the group, its editor title and its ID fields, and makes pipes the parent group. It links the
 * group to pipes by matching the connection-point ID to the pipe ID, and ties its geometry to pipe
 * vertices.
 */
using FOG.Interfaces;

namespace FOG.Project.DorneTia
{
    public abstract class HeConnectionPointObjectGroup : FOGBaseConnectionPointObjectGroup
    {
        public HeConnectionPointObjectGroup(ICalveNia project, IFogObjectGroupFactory groupFactory)
        {
            Init(project, groupFactory, this, StructureConstants.ConnectionPoints.ELEMENT_NAME, Properties.Resources.CONNECTION_POINT_GROUP_NAME, 
                Properties.Resources.CONNECTION_POINT_EDITOR_TITLE, 
                StructureConstants.ConnectionPoints.CONNECTION_POINT_ID, 
                StructureConstants.ConnectionPoints.CONNECTION_POINT_ID);
            ParentGroupName = StructureConstants.Pipes.ELEMENT_NAME;
            CanSimpleCreate = false;
            // Allows at most one connection point object, which cannot be created through simple
            // creation.
            MaxCountObjects = 1;
            NeedTabs = false;

            m_associatedGroupNames.Add(StructureConstants.ConnectionPoints.ELEMENT_NAME);
            // The association runs from the base group: a connection point's CONNECTION_POINT_ID
            // is matched against a pipe's PIPE_ID.
            AddAssociatedGroup(StructureConstants.Pipes.ELEMENT_NAME,
                StructureConstants.ConnectionPoints.CONNECTION_POINT_ID,
                StructureConstants.Pipes.PIPE_ID, fogGroupAssociationType.AssociationFromBaseGroup);

            LinkGeometry(StructureConstants.Pipes.ELEMENT_NAME, fogGeometricallyLinkType.Vertex);
        }
    }
}
