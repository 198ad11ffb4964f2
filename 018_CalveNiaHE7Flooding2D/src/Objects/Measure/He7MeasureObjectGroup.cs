using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Common.Controls;
using FOG.Interfaces;
using FOG.Project.HystemExtran7;
using FOG.Project.Objects;
using CalveNia.HE7Flooding2D.Properties;
using CalveNia.HE7Flooding2D.Structure;

namespace CalveNia.HE7Flooding2D.Objects.Measure
{
    /// <summary>
    /// Contains methods and properties to work with <see cref="He7MeasureObject"/>.
    /// </summary>
    internal class He7MeasureObjectGroup : FogObjectGroup
    {
        /// <summary>
        /// Initializes a new instance of <see cref="He7MeasureObjectGroup"/>.
        /// </summary>
        /// <param name="project">The project this group is related to.</param>
        /// <param name="groupFactory">The object group factory to use.</param>
        public He7MeasureObjectGroup(ICalveNia project, IFogObjectGroupFactory groupFactory)
        {
            // Measures are named by their NAME field; the last argument is passed as null.
            Init(project, groupFactory, this,
                Flooding2DStructureConstants.Measures.ELEMENT_NAME,
                Resources.MEASURE_GROUP_NAME, Resources.MEASURE_EDITOR_TITLE,
                Flooding2DStructureConstants.Measures.NAME, null);
            // Stops measures from being created through the simple create path.
            CanSimpleCreate = false;
            // Ties the group to its own element name as an associated group.
            m_associatedGroupNames.Add(Flooding2DStructureConstants.Measures.ELEMENT_NAME);

        }
        
        /// <summary>
        /// Wraps existing features; this is the only place He7MeasureObject instances are made.
        /// </summary>
        protected override IFogObject CreateObjectAsExisting(string parentGroup, IFeature feature, IFogObjectGroup objectGroup, ICalveNia project)
        {
            return new He7MeasureObject(parentGroup, feature, objectGroup, project);
        }
      
    }
}
