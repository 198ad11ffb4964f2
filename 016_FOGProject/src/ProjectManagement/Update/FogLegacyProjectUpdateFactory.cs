/*
 * Finds the legacy extension in the ArcGIS application by its class ID, takes its project updater
 * factory, and passes attribute index updater creation on to it. The constructor throws
 * InvalidOperationException if the extension is missing, does not implement IFogLegacyExtension,
 * or supplies a null factory, so a constructed instance always holds a factory.
 */
using System;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using Fog.LegacySupport.Intefaces;


namespace FOG.Project.ProjectManagement.Update
{
    public class FogLegacyProjectUpdateFactory
    {
        private IFogLegacyProjectUpdaterFactory m_legacyProjectUpdaterFactory;

        public FogLegacyProjectUpdateFactory(IApplication application)
        {
            Initialize(application);
        }

        private void Initialize(IApplication application)
        {
            var extensionUid = new UIDClass()
            {
                Value = "{F3B0AF79-94A3-46CA-A738-905BA0815382}"
            };

            IExtension extension = application.FindExtensionByCLSID(extensionUid);
            if (extension == null)
            {
                throw new InvalidOperationException("No legacy extension is found");

            }
            if (!(extension is IFogLegacyExtension))
            {
                throw new InvalidOperationException("Legacy extension must implement IFogLegacyExtension");
            }
            m_legacyProjectUpdaterFactory = ((IFogLegacyExtension)extension).ProjectUpdaterFactory;
            if (m_legacyProjectUpdaterFactory == null)
            {
                throw new InvalidOperationException("Legacy extension does not provide not null project updater factory");
            }
        }

        /// <summary>
        /// Each call is handed straight to the legacy factory, which decides what is returned.
        /// </summary>
        public IAttributeIndicesUpdater CreateAttributeIndexUpdater()
        {
            return m_legacyProjectUpdaterFactory.CreateAttributeIndexUpdater();
        }
    }
}
