/*
 * Maps a group's element name to the editor control for that group, but only while the shared
 * structure's object group factory is an He7ObjectGroupFactory. Each control is built without an
 * object and is bound to its group through the name and factory.
 */
using FOG.Interfaces;
using CalveNia.HE7Flooding2D.Structure;
using FOG.Project.HystemExtran7;

namespace CalveNia.HE7Flooding2D.Objects
{
    class GroupObjectControlProvider : IGroupObjectControlProvider
    {
        public PluginMethodType MethodType
        {
            get { return PluginMethodType.GroupObjectControlProvider; }
        }

        public IFogGroupObjectControl GetObjectControl(string groupName)
        {
            var groupFactory = Fog2DStructureContext.Instance.Structure.ObjectGroupFactory;
            // For any other factory type, no control is created and the method falls through to
            // return null.
            if (groupFactory is He7ObjectGroupFactory)
            {
                if (groupName == Flooding2DStructureConstants.Boundaries.ELEMENT_NAME)
                    return new Boundary.He7BoundaryControl(null, groupName, groupFactory);

                if (groupName == Flooding2DStructureConstants.Breaklines.ELEMENT_NAME)
                    return new Breakline.He7BreaklineControl(null, groupName, groupFactory);

                if (groupName == Flooding2DStructureConstants.GroundclassAreas.ELEMENT_NAME)
                    return new GroundclassArea2D.He7Groundclass2DAreaControl(null, groupName, groupFactory);

                if (groupName == Flooding2DStructureConstants.Inlets.ELEMENT_NAME)
                    return new Inlet.He7InletControl(null, groupName, groupFactory);

                if (groupName == Flooding2DStructureConstants.Measures.ELEMENT_NAME)
                    return new Measure.He7MeasureControl(null, groupName, groupFactory);
            }

            // Unknown group names also end here, so callers must handle a null result.
            return null;
        }
    }
}
