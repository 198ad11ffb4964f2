/*
 * Builds the object groups of a HystemExtran 7 project in a fixed order. The network groups come
 * first, then the catchments, one site-area group per area element, the point sources, and finally
 * any groups the plug-in factories add. Group controls and the dataset rows updater are then
 * served from this factory.
 */
using FOG.Interfaces;
using FOG.Project.DorneTia;
using DorneTiaResources = FOG.Project.DorneTia.Properties.Resources;

namespace FOG.Project.HystemExtran7
{
    /// <summary>
    /// The object groups of a HystemExtran 7 project.
    /// </summary>
    public sealed class He7ObjectGroupFactory : HeCoreObjectGroupFactory
    {
        public He7ObjectGroupFactory(ICalveNia project)
        {
            m_objectGroups.Add(new He7ManholeObjectGroup(project, this));
            m_objectGroups.Add(new He7PipeObjectGroup(project, this));
            m_objectGroups.Add(new He7WeirObjectGroup(project, this));
            m_objectGroups.Add(new He7PumpObjectGroup(project, this));
            m_objectGroups.Add(new He7OrificeObjectGroup(project, this));
            m_objectGroups.Add(new He7OutletObjectGroup(project, this));
            m_objectGroups.Add(new He7BasinObjectGroup(project, this));
            m_objectGroups.Add(new He7ConnectionPointObjectGroup(project, this));
            m_objectGroups.Add(new He7CatchmentObjectGroup(project, this));
            // Site areas share one group class and differ only in the element, the display names
            // and the ID field passed here.
            m_objectGroups.Add(new He7SiteAreaObjectGroup(project, this, He7StructureConstants.Buildings.ELEMENT_NAME,
                DorneTiaResources.BUILDING_GROUP_NAME, DorneTiaResources.BUILDING_EDITOR_TITLE, He7StructureConstants.Buildings.ID));
            m_objectGroups.Add(new He7SiteAreaObjectGroup(project, this, He7StructureConstants.Roads.ELEMENT_NAME,
                DorneTiaResources.ROAD_GROUP_NAME, DorneTiaResources.ROAD_EDITOR_TITLE, He7StructureConstants.Roads.ID));
            m_objectGroups.Add(new He7SiteAreaObjectGroup(project, this, He7StructureConstants.Greens.ELEMENT_NAME,
                DorneTiaResources.GREEN_GROUP_NAME, DorneTiaResources.GREEN_EDITOR_TITLE, He7StructureConstants.Greens.ID));
            m_objectGroups.Add(new He7SiteAreaObjectGroup(project, this, He7StructureConstants.Waters.ELEMENT_NAME,
                DorneTiaResources.WATER_GROUP_NAME, DorneTiaResources.WATER_EDITOR_TITLE, He7StructureConstants.Waters.ID));
            // Point sources reuse the site-area group but key on their own POINT_SOURCE_ID field.
            m_objectGroups.Add(new He7SiteAreaObjectGroup(project, this, He7StructureConstants.PointSources.ELEMENT_NAME,
                DorneTiaResources.SANITARY_GROUP_NAME, DorneTiaResources.SANITARY_EDITOR_TITLE, He7StructureConstants.PointSources.POINT_SOURCE_ID));

            // The groups of the plug-ins (the 2D flooding elements) join those of the project type.
            var provider = project.ConfigurationManager as IFogPluginFactoriesProvider;
            // Without a provider or its factories, only the project type's own groups are listed.
            if (provider != null && provider.PluginFactories != null)
            {
                m_objectGroups.AddRange(provider.PluginFactories.GetListObjectGroups(project.Structure, this));
            }

            // Init runs once every group is in the list.
            Init(project);
        }

        /// <summary>
        /// The project type's groups are edited in the common object control; the plug-ins give
        /// the controls of theirs.
        /// </summary>
        public override IFogGroupObjectControl GetGroupControl(string groupName)
        {
            // A null m_extension or a missing provider falls back to the base control. Once
            // plug-in factories exist, every group name is passed to them, not only those of the
            // plug-in groups.
            var provider = m_extension == null ? null : m_extension.ConfigurationManager as IFogPluginFactoriesProvider;
            return provider != null && provider.PluginFactories != null
                       ? provider.PluginFactories.GetObjectControl(groupName)
                       : base.GetGroupControl(groupName);
        }

        protected override IFogDatasetRowsUpdater InstantiateDatasetRowsUpdater()
        {
            // Gives the rows updater of this project type, a new instance on every call.
            return new He7DatasetRowsUpdater();
        }
    }
}
