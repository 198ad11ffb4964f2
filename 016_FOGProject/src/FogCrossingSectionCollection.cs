/*
 * Abstract base for cross-section collections. Its constructor fills the inherited field-name
 * metadata with cross-section structure constants and marks the data as having no Z values. The
 * editor window GUID comes from the type that the application's dockable windows register for
 * ICrossSectionEditorFormSetting.
 */
using System;
using FOG.Interfaces;
using FOG.Interfaces.Settings;
using Fog.Application;

namespace FOG.Project
{
    public abstract class FogCrossingSectionCollection : FogSpecificObjectCollection
    {
        protected FogCrossingSectionCollection (ICalveNia project)
            : base (project)
        {
            //Metadata content
            m_fogFClassName = StructureConstants.CrossSections.ELEMENT_NAME;

            m_fogIDFieldName          = StructureConstants.CrossSections.CROSS_SECTION_ID;
            m_fogGUIDFieldName        = StructureConstants.CrossSections.GUID;
            m_fogTypeFieldName        = "Type";
            m_fogDescriptionFieldName = StructureConstants.CrossSections.DESCRIPTION;

            m_hasZ = false;
        }

        protected override string CreateEditorDocableWindowGuid()
        {
            // A fresh application object is obtained from the factory on each call.
            IFogApplication fogApplication = new FogApplicationFactory().CreateApplication();

            Type type = ((IDockableWindows)fogApplication.ExtensionEnvironment).GetImplementatingType<ICrossSectionEditorFormSetting>();

            // The "B" format gives the GUID as hyphenated hex digits enclosed in braces.
            return type.GUID.ToString("B");
        }
    }
}
