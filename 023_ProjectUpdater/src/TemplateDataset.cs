/*
 * Resolves on-disk template locations for one model family identified by Name. Paths are built
 * under the common application data folder as <subpath>\Templates\<Name>\<spatial reference
 * name>\Model, where a registered synonym can replace the spatial reference name.
 * OpenTemplateWorkspace appends Model.gdb and opens it as a geodatabase, while
 * GetPathToDefaultTemplateMapDocument appends the MapDocument file name. Missing folders or files
 * raise FogInstallationIsInvalidExcepion.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.ProjectManagement.Update;
using FOG.Project.ProjectManagement.Update.Abstract;
using ProjectUpdater.Properties;

namespace ProjectUpdater
{
	/// <summary>
	/// Represent a set of method to access templates for the given dataset.
	/// </summary>
	public class TemplateDataset : ICalveNiaTemplateDataset
	{
		#region project types
		public const string MOUSE = "Mouse";
		public const string EPANET = "Epanet";
		public const string HYSTEM_EXTRAN = "HystemExtran";
		public const string HYSTEM_EXTRAN_7 = "HystemExtran7";
		public const string HYSTEM_EXTRAN_6 = "HystemExtran6";
		#endregion
		#region constants of FOG Install path
		// i.e. C:\ProgramData\evdania\FOG\7.1
		private const string APPLICATION_DATA_FOLDER_NAME = @"evdania\FOG\7.1";
		// Templates folder name inside of app data
		private const string TEMPLATES_FOLDER_NAME = "Templates";
		// subfolder with map
		private const string TEMPLATES_MODEL_FOLDER_NAME = "Model";
		private const string GDB_DATASET_FOLDER = "Model.gdb";
		#endregion
		/// <summary>
		/// Name is required because it becomes a path segment; a null caption falls back to Name.
		/// </summary>
		public TemplateDataset(string name, string caption)
		{
			if (name == null)
				throw new ArgumentNullException("name");
			ApplicationDirectorySubpath = APPLICATION_DATA_FOLDER_NAME;
			Name = name;
			Caption = caption ?? name;
			SpatialReferenceSynonims = new SpatialReferenceSynonyms();
		}

		public string Caption { get; private set; }
		public string Name { get; private set; }
		private SpatialReferenceSynonyms SpatialReferenceSynonims { get; set; }
		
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

		private class SpatialReferenceSynonyms : Dictionary<string, SpatialReferenceSynonym>
		{
			public void AddSynonym(SpatialReferenceSynonym synonim)
			{
				Add(synonim.UsualName, synonim);
			}
		}

		/// <summary>
		/// Synonyms are keyed by the usual name with the default case-sensitive comparer, so
		/// registering a second synonym for the same name throws ArgumentException from
		/// Dictionary.Add.
		/// </summary>
		public void AddSpatialReferenceSynonim(string usualName, string synonim)
		{
			SpatialReferenceSynonims.AddSynonym(new SpatialReferenceSynonym(usualName, synonim));
		}

		public string MapDocument { get; set; }
		private string ApplicationDirectorySubpath { get; set; }

		/// <summary>
		/// All three checks run before any disk access: a null template name, a missing main
		/// spatial reference or ProjectTypes.NotSpecified each throw.
		/// </summary>
		public IWorkspace OpenTemplateWorkspace(ICalveNiaTemplateName templateName)
		{
			if (templateName == null)
			{
				throw new ArgumentNullException("templateName");
			}
			if (templateName.MainSpatialReference == null)
			{
				throw new ArgumentException("templateName.MainSpatialReference is not specified", "templateName");
			}
			if (templateName.ProjectType == ProjectTypes.NotSpecified)
			{
				throw new ArgumentException("templateName.ProjectType is not specified", "templateName");
			}
			// construct templates root directory
			string templatesDirectory = GetSpatialReferenceTemplatePath(templateName.MainSpatialReference);
			// Model.gdb is tested with Directory.Exists because a file geodatabase is stored as a
			// folder. The error message names the spatial reference and this dataset.
			if (!Directory.Exists(templatesDirectory))
			{
				throw new FogInstallationIsInvalidExcepion(
					string.Format(Resources.NO_APPROPRIATE_TEMPLATE_TEMPLATE, 
					templateName.MainSpatialReference.Name,
					Name, 
					"FOG"));
			}
			IWorkspace templatesWorkspace = GdbUtils.OpenWorkspaceFromFile(templatesDirectory, WorkspaceType.Geodatabase);
			return templatesWorkspace;
		}

		private string GetSpatialReferenceTemplatePath(ESRI.ArcGIS.Geometry.ISpatialReference spatialReference)
		{
			string path = GetTemplateModelDirectoryPath(spatialReference);
			path = Path.Combine(path, GDB_DATASET_FOLDER);
			return path;
		}

		public string GetPathToDefaultTemplateMapDocument(ProjectTypes projectType)
		{
			// use unknown CS for deriving path as projects don't support mixed references
			// for model and templates.
			ESRI.ArcGIS.Geometry.ISpatialReference unknownSpatialReference = 
				new ESRI.ArcGIS.Geometry.UnknownCoordinateSystemClass();
			// The directory is derived from an UnknownCoordinateSystemClass, so its
			// spatial-reference segment is that object's Name, or its synonym if one was
			// registered.
			string modelDirPath = GetTemplateModelDirectoryPath(unknownSpatialReference);
			// MapDocument must be set beforehand; it is only the file name appended to the Model
			// folder.
			string mapDocument = Path.Combine(modelDirPath, MapDocument);
			if (!File.Exists(mapDocument))
			{
				throw new FogInstallationIsInvalidExcepion(Resources.NO_MAP_FOR_DEFAULT_SPATIAL_REFERENCE);
			}
			return mapDocument;
		}

		/// <summary>
		/// Example: with Name "Mouse" and a spatial reference named "SR1" that has no synonym, the
		/// result is &lt;root&gt;\Templates\Mouse\SR1\Model, and GetSpatialReferenceTemplatePath
		/// then adds Model.gdb.
		/// </summary>
		private string GetTemplateModelDirectoryPath(ESRI.ArcGIS.Geometry.ISpatialReference spatialReference)
		{
			string rootPath = GetAllTemplatesRootPath();
			// family + synonim
			string templatePath = Path.Combine(rootPath, Name);
			// spatial reference name
			string spatialReferenceName = DeriveSpatialReferenceName(spatialReference);
			templatePath = Path.Combine(templatePath, spatialReferenceName);
			// model root directory
			templatePath = Path.Combine(templatePath, TEMPLATES_MODEL_FOLDER_NAME);
			return templatePath;
		}

		private string DeriveSpatialReferenceName(ESRI.ArcGIS.Geometry.ISpatialReference spatialReference)
		{
			string spatialReferenceName = spatialReference.Name;
			// The lookup is exact and case-sensitive; names without a synonym pass through
			// unchanged.
			if (SpatialReferenceSynonims.ContainsKey(spatialReferenceName))
			{
				spatialReferenceName = SpatialReferenceSynonims[spatialReferenceName].FogSynonim;
			}
			return spatialReferenceName;
		}

		private string GetAllTemplatesRootPath()
		{
			string commonAppDataRoot = 
				Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), 
					ApplicationDirectorySubpath);
			// Only the application data subfolder is checked here. A missing Templates folder
			// shows up later, as a failed directory or file check in the callers.
			if (!Directory.Exists(commonAppDataRoot))
			{
				throw new FogInstallationIsInvalidExcepion(Resources.FOG_REGISTRY_IS_INVALID);
			}
			string templatesRootPath = Path.Combine(commonAppDataRoot, TEMPLATES_FOLDER_NAME);
			return templatesRootPath;
		}
	}
}
