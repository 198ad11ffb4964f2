/*
 * Sets up a collection base whose feature class and its ID, GUID, type and description field names
 * all come from the TabularData structure constants, with Z values enabled.
 */
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project
{
    public abstract class FogTabularDataCollection : FogSpecificObjectCollection
    {
        protected FogTabularDataCollection(ICalveNia project)
            : base(project)
        {
            m_fogFClassName = StructureConstants.TabularData.ELEMENT_NAME;
            m_fogIDFieldName = StructureConstants.TabularData.CURVE_ID;
            m_fogGUIDFieldName = StructureConstants.TabularData.GUID;
            m_fogTypeFieldName = StructureConstants.TabularData.TYPE;
            m_fogDescriptionFieldName = StructureConstants.TabularData.DESCRIPTION;

            // Identifies the dockable window tied to this collection. The value is used exactly as
            // given.
            m_dockableWindowUID = "{43CB4C7A-9701-4ff6-8B53-B7D24CD7D1A4}";

            m_hasZ = true;
        }
    }
}
