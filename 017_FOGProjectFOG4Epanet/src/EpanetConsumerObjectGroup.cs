using FOG.Project.Objects;
using FOG.Interfaces;
using ESRI.ArcGIS.Geodatabase;
using FOG.Project.FOG4Epanet.Catchment.Consumers;

namespace FOG.Project.FOG4Epanet
{
    /// <summary>
    /// Class for Consumer feature group in the project
    /// </summary>
    internal sealed class EpanetConsumerObjectGroup : FogObjectGroup
    {
        /// <summary>
        /// Class constructor. Creates new instance of the class
        /// </summary>
        /// <param name="project">ICalveNia: Parent Project</param>
        /// <param name="groupFactory">IFogObjectGroupFactory: Factory the group came from</param>
        /// <param name="consumerElementName">Consumer element name</param>
        /// <param name="consumerGroupDisplayName">Consumer group display name</param>
        /// <param name="consumerEditorTitle">Consumer group editor title</param>
        public EpanetConsumerObjectGroup(
            ICalveNia project, IFogObjectGroupFactory groupFactory,
            string consumerElementName, string consumerGroupDisplayName, string consumerEditorTitle)
        {
            // The consumer element's ID field is used as the group's key field.
            Init(project, groupFactory, this, consumerElementName, consumerGroupDisplayName, consumerEditorTitle,
                 project.Structure[consumerElementName].Fields.IDFieldName, null);
            // Consumers are not created by the simple-create path.
            CanSimpleCreate = false; //can't create consumers directly
            NeedTabs = false;
        }
        
        #region Base implementations

        /// <summary>
        /// Always passes this group and the stored project, not the objectGroup and project
        /// arguments.
        /// </summary>
        protected override IFogObject CreateObjectAsExisting(string parentGroup, IFeature feature, IFogObjectGroup objectGroup,
            ICalveNia project)
        { return new EpanetConsumerObject(parentGroup, feature, this, m_project); }

        /// <summary>
        /// Group edits use the consumer-specific editing manager.
        /// </summary>
        protected override IFogObjectGroupEditing InstantiateGroupEditingManager()
        { return new EpanetConsumerGroupEditing(); }
	
        #endregion Base implementations
    }
}
