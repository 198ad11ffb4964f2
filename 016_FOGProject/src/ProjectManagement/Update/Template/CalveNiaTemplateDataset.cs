/*
 * Describes a named template dataset and finds its template material on disk.
 * OpenTemplateWorkspace checks the template name and requires ConfigurationManager to be set. It
 * then asks a template constructor for the matching template folder and opens that folder as a
 * file-system workspace. GetPathToDefaultTemplateMapDocument takes the folder of the configured
 * default model geodatabase for a project type and returns the first .mxd map document found
 * there. A missing template folder or map document raises an installation exception.
 */
using System;
using System.IO;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.ProjectManagement.Update.Abstract;

namespace FOG.Project.ProjectManagement.Update.Template
{
    public class CalveNiaTemplateDataset : ICalveNiaTemplateDataset
    {
        public CalveNiaTemplateDataset(string name, string caption)
        {
            if (name == null)
            {
                throw new System.ArgumentNullException("name");
            }

            Name = name;
            // Caption falls back to the name, so a null caption still gives display text, e.g.
            // name "Pipes" with a null caption gives Caption "Pipes".
            Caption = caption ?? name;
        }

        /// <summary>
        /// Must be set before OpenTemplateWorkspace is called. It is also used directly by
        /// GetPathToDefaultTemplateMapDocument.
        /// </summary>
        public IFogConfigurationManager ConfigurationManager { get; set; }

        public string Caption { get; private set; }
        public string Name { get; private set; }

        public IWorkspace OpenTemplateWorkspace(ICalveNiaTemplateName templateName)
        {
            if (templateName == null)
            {
                throw new System.ArgumentNullException("templateName");
            }
            if (templateName.MainSpatialReference == null)
            {
                throw new System.ArgumentException("templateName.MainSpatialReference is not specified", "templateName");
            }
            if (templateName.ProjectType == ProjectTypes.Unknown)
            {
                throw new System.ArgumentException("templateName.ProjectType is not specified", "templateName");
            }

            // Runs after the argument checks, so a bad template name is reported before a missing
            // configuration manager.
            Validate();

            var contructor = new CalveNiaTemplateConstructor { ConfigurationManager = ConfigurationManager };
            // The template name is wrapped as a new-template name before the constructor resolves
            // a folder for it.
            DirectoryInfo datasetTemplateDir = contructor.GetCreateModelTemplate(new CalveNiaNewTemplateName(templateName));

            // A null result and a folder that is not on disk are treated alike. The message names
            // the requested spatial reference and this dataset.
            if (datasetTemplateDir == null || !FileSystemContext.Default.DirectoryExists(datasetTemplateDir.FullName))
            {
                throw new FogInstallationIsInvalidExcepion(
                    string.Format(FOG.Common.Properties.Resources.NO_APPROPRIATE_TEMPLATE_TEMPLATE, templateName.MainSpatialReference.Name, Name));
            }

            return GdbUtils.OpenWorkspaceFromFile(datasetTemplateDir.FullName, WorkspaceType.FileSystemWorkspace);
        }

        private void Validate()
        {
            if (ConfigurationManager == null)
            {
                throw new InvalidOperationException("ConfigurationManager is not specified");
            }
        }

        public string GetPathToDefaultTemplateMapDocument(ProjectTypes projectType)
        {
            string defaultMapTemplate = ConfigurationManager.GetTemplateWGSModelGDBPath(projectType);

            if (string.IsNullOrEmpty(defaultMapTemplate))
            {
                // No spatial reference applies here, so the message uses the name of an unknown
                // coordinate system.
                ISpatialReference unknownSystem = new UnknownCoordinateSystemClass();
                throw new FogInstallationIsInvalidExcepion(
                    string.Format(FOG.Common.Properties.Resources.NO_APPROPRIATE_TEMPLATE_TEMPLATE, unknownSystem.Name, Name));
            }

            // The configured path points at a model geodatabase, and its parent folder is searched
            // for the map document.
            defaultMapTemplate = Path.GetDirectoryName(defaultMapTemplate);

            // Only the top folder is searched. When several .mxd files exist, the first one in
            // enumeration order wins.
            string mapDocumentPath = FileSystemContext.Default.GetFilesFromDirectory(defaultMapTemplate, "*.mxd", SearchOption.TopDirectoryOnly)
                .FirstOrDefault();

            if (!FileSystemContext.Default.FileExists(mapDocumentPath))
            {
                throw new FogIncorrectInstallationException(FOG.Common.Properties.Resources.NO_MAP_FOR_DEFAULT_SPATIAL_REFERENCE);
            }

            return mapDocumentPath;
        }
    }
}
