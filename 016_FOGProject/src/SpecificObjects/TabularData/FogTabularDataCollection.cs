using System;

using FOG.Interfaces;
using FOG.Project.SpecificObjects.TabularData;
using Fog.Application;

namespace FOG.Project.SpecificObjects.TabularData
{
    /// <summary>
    /// A container to pull together TabularData relationship classes so that they can be interacted with en masse.
    /// </summary>
    public abstract class FogTabularDataCollection :
        FogSpecificObjectCollection,
        IFogTabularDataCollection
    {
        #region Constructor

        /// <summary>
        /// Constructs a tabular data collection to be used for the calvenia.
        /// </summary>
        /// <param name="project">The project this data is a part of</param>
        protected FogTabularDataCollection(ICalveNia project) : base(project)
        {
            m_fogFClassName = StructureConstants.TabularData.ELEMENT_NAME;
            m_fogIDFieldName = StructureConstants.TabularData.CURVE_ID;
            m_fogGUIDFieldName = StructureConstants.TabularData.GUID;
            m_fogTypeFieldName = StructureConstants.TabularData.TYPE;
            m_fogDescriptionFieldName = StructureConstants.TabularData.DESCRIPTION;
            // Tabular data elements are treated as having Z values.
            m_hasZ = true;
        }

        #endregion

        /// <summary>
        /// Gets the type registered for IFogTabularDataCollection from the extension environment
        /// rather than using this class's own type. The window identifier then comes from that
        /// registered type's GUID.
        /// </summary>
        protected override string CreateEditorDocableWindowGuid()
        {
            IFogApplication app = new FogApplicationFactory().CreateApplication();
            Type type = app.ExtensionEnvironment.GetImplementatingType<IFogTabularDataCollection>();
            // The "B" format writes the GUID in braces, for example
            // {xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx}.
            return type.GUID.ToString("B");
        }
    }
}
