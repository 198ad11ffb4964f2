/*
 * Finds template geodatabases and map documents installed under common application data. Paths
 * follow CommonApplicationData, then the versioned subpath, then Templates, Name, a spatial
 * reference folder and Model, with Model.gdb or the MapDocument file inside. The folder for a
 * spatial reference is its ArcGIS name, or a synonym registered through AddSpatialReferenceSynonim
 * before any lookup. A missing root, template folder or map file raises
 * FogInstallationIsInvalidExcepion.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.ProjectManagement.Update;
using FOG.Project.ProjectManagement.Update.Abstract;
using Path = System.IO.Path;
using Directory = System.IO.Directory;
using IWorkspace = ESRI.ArcGIS.Geodatabase.IWorkspace;
using File = System.IO.File;
using Environment = System.Environment;
using ProjectUpdater.Properties;

namespace ProjectUpdater.Template
{
    public class ExternalTemplateDataset :
        ICalveNiaTemplateDataset,
        ICalveNiaTemplateSynonims,
        ICalveNiaTemplateDatasetInitialize
    {
        /// <summary>
        /// Pairs the name ArcGIS reports for a spatial reference with the folder name used on disk.
        /// </summary>
        private class SpatialReferenceSynonym
        {
            public SpatialReferenceSynonym(string usualName, string synonim)
            {
                UsualName = usualName;
                FogSynonim = synonim;
            }

            public string UsualName { get; private set; }
            public string FogSynonim { get; private set; }
        }

        /// <summary>
        /// Keyed by the usual name; adding a second synonym for the same name throws
        /// ArgumentException.
        /// </summary>
        private class SpatialReferenceSynonyms : Dictionary<string, SpatialReferenceSynonym>
        {
            public void AddSynonym(SpatialReferenceSynonym synonim)
            {
                Add(synonim.UsualName, synonim);
            }
        }

        private const string TEMPLATES_FOLDER_NAME = "Templates";
        private const string TEMPLATES_MODEL_FOLDER_NAME = "Model";
        private const string GDB_DATASET_FOLDER = "Model.gdb";

        public ExternalTemplateDataset(
            string name, string caption)
        {
            // Only name is required; a null caption falls back to name.
            if (name == null)
                throw new ArgumentNullException("name");
            // The versioned subpath is fixed when the object is built, from this assembly's
            // version.
            ApplicationDirectorySubpath = ApplicationDescription.ApplicationDataFolderName;
            Name = name;
            Caption = caption ?? name;
            SpatialReferenceSynonims = new SpatialReferenceSynonyms();
        }

        public string Caption { get; private set; }
        public string Name { get; private set; }

        private SpatialReferenceSynonyms SpatialReferenceSynonims { get; set; }

        public void AddSpatialReferenceSynonim(string usualName, string synonim)
        {
            SpatialReferenceSynonims.AddSynonym(new SpatialReferenceSynonym(usualName, synonim));
        }

        /// <summary>
        /// File name of the map inside the default Model folder. It must be set before
        /// GetPathToDefaultTemplateMapDocument, because Path.Combine throws on null.
        /// </summary>
        public string MapDocument { get; set; }

        private string ApplicationDirectorySubpath { get; set; }

        public IWorkspace OpenTemplateWorkspace(ICalveNiaTemplateName templateName)
        {
            if (templateName == null)
                throw new ArgumentNullException("templateName");
            if (templateName.MainSpatialReference == null)
                throw new ArgumentException(@"templateName.MainSpatialReference is not specified", "templateName");
            // ProjectType is only validated; the path depends on Name and the spatial reference
            // alone.
            if (templateName.ProjectType == ProjectTypes.None)
                throw new ArgumentException(@"templateName.ProjectType is not specified", "templateName");

            // With Name "Base" and a reference named "SR_A" that has no synonym, this gives
            // ...\Templates\Base\SR_A\Model\Model.gdb.
            string templatePath = GetSpatialReferenceTemplatePath(templateName.MainSpatialReference);
            // A file geodatabase is a folder, so its existence is checked with Directory.Exists.
            if (!Directory.Exists(templatePath))
                throw new FogInstallationIsInvalidExcepion(
                    string.Format(Resources.NO_APPROPRIATE_TEMPLATE_TEMPLATE, templateName.MainSpatialReference.Name, Name, ApplicationDescription.APPLICATION_NAME));
            IWorkspace workspace = GdbUtils.OpenWorkspaceFromFile(templatePath, WorkspaceType.FileSystem);
            return workspace;
        }

        private string GetSpatialReferenceTemplatePath(ISpatialReference spatialReference)
        {
            string templateFolder = GetTemplateModelDirectoryPath(spatialReference);
            templateFolder = Path.Combine(templateFolder, GDB_DATASET_FOLDER);
            return templateFolder;
        }

        public string GetPathToDefaultTemplateMapDocument(ProjectTypes projectType)
        {
            // The map always comes from the folder of the geographic coordinate system with
            // factory code 4326, whatever projectType is.
            ISpatialReferenceFactory factory = new SpatialReferenceEnvironmentClass();
            ISpatialReference defaultSpatialReference = factory.CreateGeographicCoordinateSystem(4326);
            string templateFolder = GetTemplateModelDirectoryPath(defaultSpatialReference);

            string mapFilePath = Path.Combine(templateFolder, MapDocument);
            if (!File.Exists(mapFilePath))
                throw new FogInstallationIsInvalidExcepion(
                    Resources.NO_MAP_FOR_DEFAULT_SPATIAL_REFERENCE);
            return mapFilePath;
        }

        private string GetTemplateModelDirectoryPath(
            ISpatialReference spatialReference)
        {
            string templatesPath = GetAllTemplatesRootPath();
            string templateFolder = Path.Combine(templatesPath, Name);
            string spatialReferenceName = DeriveSpatialReferenceName(spatialReference);
            templateFolder = Path.Combine(templateFolder, spatialReferenceName);
            templateFolder = Path.Combine(templateFolder, TEMPLATES_MODEL_FOLDER_NAME);
            return templateFolder;
        }

        private string DeriveSpatialReferenceName(ISpatialReference spatialReference)
        {
            string spatialReferenceName = spatialReference.Name;
            // The lookup is case-sensitive, because the dictionary uses the default ordinal
            // comparer. Names with no synonym are used unchanged as folder names.
            if (SpatialReferenceSynonims.ContainsKey(spatialReferenceName))
                spatialReferenceName = SpatialReferenceSynonims[spatialReferenceName].FogSynonim;
            return spatialReferenceName;
        }

        private string GetAllTemplatesRootPath()
        {
            // Only the versioned root is checked here; the Templates subfolders are checked later,
            // at the final path.
            string templatesPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ApplicationDirectorySubpath);
            if (!Directory.Exists(templatesPath))
                throw new FogInstallationIsInvalidExcepion(Resources.FOG_REGISTRY_IS_INVALID);
            templatesPath = Path.Combine(templatesPath, TEMPLATES_FOLDER_NAME);
            return templatesPath;
        }
    }
}
