/*
 * Abstract object group for catchments. Its constructor configures the inherited group for the
 * catchment element and turns off simple creation. It also records the catchment element as an
 * associated group.
 */
using FOG.Interfaces;
using FOG.Project.DorneTia.Properties;

namespace FOG.Project.DorneTia
{
    /// <summary>
    /// Class FOGHystemExtranCatchmentObjectGroup.
    /// </summary>
    /// <seealso cref="FOG.Project.DorneTia.FOGHystemExtranAreaObjectGroup" />
    public abstract class FOGHystemExtranCatchmentObjectGroup : FOGHystemExtranAreaObjectGroup
    {
        protected FOGHystemExtranCatchmentObjectGroup(ICalveNia project, IFogObjectGroupFactory groupFactory)
        {
            // The same catchment id constant is passed as both of the last two arguments, so one
            // field serves both id roles that Init takes.
            Init(project, groupFactory, this,
                StructureConstants.Catchments.ELEMENT_NAME, Resources.CATCHMENT_GROUP_NAME, Resources.CACHMENT_EDITOR_TITLE,
                StructureConstants.Catchments.CATCHMENT_ID, StructureConstants.Catchments.CATCHMENT_ID);
            CanSimpleCreate = false;

            m_associatedGroupNames.Add(StructureConstants.Catchments.ELEMENT_NAME);
        }
    }
}
