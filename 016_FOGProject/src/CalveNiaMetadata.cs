/*
 * Loads a project's metadata XML into an in-memory field set, exposes the fields by name with
 * domain checks, and writes them back. The constructor builds the metadata, MXD and projection
 * file paths from the project folder and loads the XML at once. Reads go through GetValue, which
 * resolves the name through the configured table structure and returns null for values outside a
 * field's domain; SetValue applies the same check before changing a field. Changes stay in memory
 * until SaveLastModifiedNow serializes them, optionally stamping time and user first. Update
 * recomputes folder-derived and default values and saves only when one changed or a timestamp is
 * requested.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Xml.Schema;
using System.Xml.Serialization;

using ESRI.ArcGIS.Geometry;

using FOG.Common;
using FOG.Project.ProjectManagement;
using FOG.Interfaces;
using FOG.Common.Properties;


namespace FOG.Project
{
	public class CalveNiaMetadata : ICalveNiaMetadata, ICalveNiaWorkspaceLocation
	{
		#region Nested classes

		/// <summary>
		/// Sometimes the FOGMetadata file is readonly,
		/// so we must check the file's attributes and remove the readonly if so before writing it again
		/// </summary>
		private class MetadataSerializer : UsualXmlSerializer
		{
			/// <summary>
			/// Binds the serializer to FogMetadataFields, the same type MetadataDeserializer reads.
			/// </summary>
			public MetadataSerializer()
				: base(typeof(FogMetadataFields))
			{ }
			public override void Open(string serializationFilePath, bool append)
			{
				// prepairing input file
				FileInfo inputFileInfo = new FileInfo(serializationFilePath);
				inputFileInfo.Refresh();
				if ((inputFileInfo.Attributes & FileAttributes.ReadOnly) != 0)
				{
					// Inside this branch the bit is known to be set, so XOR clears only that bit
					// and keeps the others; e.g. ReadOnly|Archive becomes Archive.
					inputFileInfo.Attributes ^= FileAttributes.ReadOnly;
					inputFileInfo.Refresh();
				}

				base.Open(serializationFilePath, append);
			}
		}
		private class MetadataDeserializer : UsualXmlDeserializer
		{
			public MetadataDeserializer()
				: base(typeof(FogMetadataFields))
			{ }
		}

		#endregion

		#region Fields

		/// <summary>
		/// Source of the table structure, the repository time format, the current and last user,
		/// and the application version used below.
		/// </summary>
		private readonly IFogConfigurationManager m_configurationManager;
		/// <summary>
		/// Describes each field by name: its internal name and, for domain fields, the allowed
		/// entries; every lookup by name goes through it.
		/// </summary>
		private readonly IFogMetadataTableStructure m_metadataTableStructure;

		// data
		private IFogMetadataFields m_fields;

		// file info
		private readonly FileInfo m_xmlFile;
		/// <summary>
		/// Normally the project folder plus the folder's own name and .mxd; the alternate
		/// constructor replaces it. Used as Model Path and in error messages.
		/// </summary>
		private readonly string m_mxdFilePath;
		/// <summary>
		/// Projection files in the project folder; the spatial reference properties read and write
		/// them directly, not through the XML.
		/// </summary>
		private readonly string m_mapProjectionFile, m_distanceProjectionFile;
		internal const string DISTANCE_PRJ_FILE_NAME = "distance.prj";
		internal const string MAP_PRJ_FILE_NAME = "map.prj";
		#endregion

		#region Constructors & destructors

		/// <summary>
		/// Example: projectPath C:\Work\Alpha gives C:\Work\Alpha\Alpha.mxd, C:\Work\Alpha\map.prj
		/// and C:\Work\Alpha\distance.prj; the metadata file location comes from the helper and the
		/// configuration.
		/// </summary>
		public CalveNiaMetadata(string projectPath, IFogConfigurationManager configManager)
		{
			m_configurationManager = configManager;
			m_metadataTableStructure = m_configurationManager.MetadataTableStructure;

			string metadataXmlFile = CalveNiaFileStructureHelper.GetMetadataFileLocation(projectPath, configManager);

			try
			{
				m_xmlFile = new FileInfo(metadataXmlFile);

				DirectoryInfo projectDir = new DirectoryInfo(projectPath);
				m_mxdFilePath = Path.Combine(projectDir.FullName, projectDir.Name + ".mxd"); //by name project
				m_mapProjectionFile = Path.Combine(projectDir.FullName, MAP_PRJ_FILE_NAME);
				m_distanceProjectionFile = Path.Combine(projectDir.FullName, DISTANCE_PRJ_FILE_NAME);
			}
			catch
			{
				// If a path cannot be built, m_xmlFile stays null, XmlFileExists then reports
				// false, and loading ends in the FileNotFoundException caught below.
				m_xmlFile = null;
			}

			try
			{
				// Loading data
				InitializeFromXml();
			}
			catch (FileNotFoundException) // neccessaryly .xml file was deleted
			{
				// Only the missing-file case is translated here; other load errors already arrive
				// from InitializeFromXml as FOGException.
				throw new FOGException(string.Format(Resources.CANT_FIND_FOR_PROJECT, 
					metadataXmlFile, projectPath), null, true);
			}
		}
		/// <summary>
		/// The chained constructor runs first and loads the XML, so the given MXD path replaces the
		/// derived one only afterwards and plays no part in loading.
		/// </summary>
		public CalveNiaMetadata(String projectPath, string mxdPath, IFogConfigurationManager configManager)
            : this(projectPath, configManager)
		{
			// Alt directory path to MXD file - may contain metadata.xml file
			m_mxdFilePath = mxdPath;
		}
		
		#endregion

		#region FOGMetadata implementation

		/// <summary>
		/// The missing-file check sits outside the try, so FileNotFoundException reaches the caller
		/// unchanged, while any other load failure is rethrown as a FOGException naming the XML
		/// file. Reload calls this too and replaces the current fields.
		/// </summary>
		protected void InitializeFromXml()
		{
			// Establish structures
			if (!XmlFileExists())
				throw new FileNotFoundException();

			try
			{
				// LoadXml can leave m_fields null when the file does not deserialize to
				// IFogMetadataFields; the next step covers that case.
				LoadXml();

				InitializeFieldsByDefaultIfRequired();

				// Allows fields object to reset some additional information
				// for some fields
				m_fields.OnAfterDeserialize();
			}
			catch (Exception e)
			{
				throw new FOGException(Resources.ERROR_METADATA_LOAD
					+ " '" + m_xmlFile.FullName + "' : " + e.Message, null, true);
			}
		}

		private void InitializeFieldsByDefaultIfRequired()
		{
			// If fields doesn't yet exist, they should be created explicitly
			if (m_fields == null)
			{
				m_fields = new FogMetadataFields();
				m_fields.InitializeByDefault();
			}
		}

		public void Reload()
		{
			InitializeFromXml();
		}

		///<summary>
		///	You must call this method after any change project metadata
		///</summary>
		public void SaveLastModifiedNow(bool needUpdateTimeStamp)
		{
			try
			{
				// If time stamps must be updated
				if (needUpdateTimeStamp)
				{
					// Timestamp and user both come from the configuration manager, so this branch
					// needs it set.
					if (m_configurationManager == null)
						throw new InvalidOperationException("SaveLastModifiedNow can't be executed when m_fields is null");

					SetValue(ProjectMetadataNames.LAST_MODIFIED, m_configurationManager.RepositoryDescription.GetTimeString());

					IFogUser user = m_configurationManager.CurrentUser;
					// The user name falls back from the current user to the last known user name,
					// then to an empty string.
					string userName = (user != null) ? user.UserName : m_configurationManager.LastUserName ?? string.Empty;
					SetValue (ProjectMetadataNames.LAST_USER, userName);
				}
				
				// Saving
				if (m_fields == null)
					throw new InvalidOperationException("SaveLastModifiedNow can't be executed when m_fields is null");
				// Runs before every SaveXml, as OnAfterDeserialize runs after every load.
				m_fields.OnBeforeSerialize();

				SaveXml();
			}
			catch (Exception e)
			{
				// Any failure, including one from SaveXml, is wrapped with the MXD path and kept
				// as the inner exception.
				throw new Exception(Resources.ERROR_METADATA_SAVE + " \n'" + m_mxdFilePath + "'", e);
			}
		}

		public ProjectTypes GetEngineTypeFromMetadata()
		{
			// An undefined engine is passed on as an empty string.
			return m_configurationManager.GetProjectTypeByEngineName(GetStringValueOrEmpty(ProjectMetadataNames.ENGINE));
		}

		/// <summary>
		/// Builds one value per field key, in the order the table structure returns them: plain
		/// fields give their stored value, domain fields the alias of their stored value. Any
		/// exception discards the whole array and yields null.
		/// </summary>
		public object[] GetAllVisibleValues()
		{
			try
			{
				string[] metadataFieldCodes = m_metadataTableStructure.GetAllFieldKeys();
				object[] resultArray = new object[metadataFieldCodes.Length];

				for (int i = 0; i < metadataFieldCodes.Length; ++i)
				{
					string key = metadataFieldCodes[i];
					IMetadataFieldDescription fieldSetting = GetMetadataField(key);

					// For non-domain value getting corresponding value
					if (!fieldSetting.IsDomain)
						resultArray[i] = GetValue(key);

					else //for domain value getting domain description
					{
						// An undefined value is looked up as an empty string.
						resultArray[i] = (fieldSetting.Domain).GetAliasByValue(GetStringValueOrEmpty(key));
					}
				}
				return resultArray;
			}
			catch (Exception)
			{ }
			return null;
		}

		/// <summary>
		/// Resolves the name to the field's internal name when the table structure knows it,
		/// otherwise uses it as given, then reads from m_fields. Null means undefined, outside the
		/// field's domain, or a failed read, since every exception is swallowed.
		/// </summary>
		public object GetValue(string internalName)
		{
			try
			{
				string resolvedFieldName = internalName;

				IMetadataFieldDescription fieldDescription = GetMetadataField(internalName);
				if (fieldDescription != null)
					resolvedFieldName = fieldDescription.InternalName;

				object result = m_fields.GetValue(resolvedFieldName);
				if (!IsValueValid(fieldDescription, result))
					result = null;

				return result;
			}
			catch (Exception)
			{ }
			return null;
		}
		
		/// <summary>
		/// True also for a stored value that fails the domain check, since GetValue returns null
		/// for it.
		/// </summary>
		public bool IsUndefinedValue(string internalName)
		{
			return GetValue(internalName) == null;
		}
		public string GetStringValueOrEmpty(string internalName)
		{
			object resultValue = GetValue(internalName);
			return resultValue == null? String.Empty: resultValue.ToString();
		}

		///<returns>
		///Is value has changed (false=value wasn't changed)</returns>
		public bool SetValue(string internalName, object value)
		{
			// An unknown name leaves the fields untouched and returns false; the FOGException
			// objects below are created but not thrown.
			IMetadataFieldDescription fieldDescription = GetMetadataField(internalName);

			if (fieldDescription == null)
			{
				if (internalName != null) // save message about incorrect definition
					new FOGException(Resources.ERROR_METADATA_FIND_FIELD
					+ " '" + internalName + "'", null, true); //tests should throw the exception, ARCGIS stores exceptions in memory
				else
					new FOGException(Resources.ERROR_METADATA_NOT_FIND_FIELD);
				return false; //operation failed
			}

			bool isValueChanged = false;

			try
			{
				string resolvedFieldName = fieldDescription.InternalName;

				// A value outside the domain is stored as null, so the field becomes undefined.
				if (!IsValueValid(fieldDescription, value))
					value = null;

				// Compared before writing so the flag reflects the old value; Update ORs these
				// flags to decide whether to save.
				isValueChanged = m_fields.IsDifferentValue(resolvedFieldName, value);
				m_fields.SetValue(resolvedFieldName, value);
			}
			catch (Exception)
			{
				// Write failures are not rethrown; the change flag computed so far is returned.
				new FOGException (Resources.ERROR_METADATA_UPDATE + 
					" '" + fieldDescription.InternalName + "' " + "\nProject: '" + m_mxdFilePath + "'", null, true);
			}
			return isValueChanged; //operation succeed, value changed flag returned
		}

		private IMetadataFieldDescription GetMetadataField(string internalName)
		{
			return m_metadataTableStructure.GetFieldDescription(internalName);
		}

		/// <summary>
		/// The name must be known to the table structure; for an unknown one the description is
		/// null and dereferencing it throws.
		/// </summary>
		public IMetadataDomainDescription GetDomain(string internalName)
		{
			return GetMetadataField(internalName).Domain;
		}

		/// <summary>
		/// Returns the value of the domain's first entry, or an empty string when the domain has no
		/// entries; Update uses it to default Version.
		/// </summary>
		private string GetFirstDomainValue(string metadataFieldName)
		{
			foreach (IMetadataDomainEntry metadataDomainEntry in GetMetadataField(metadataFieldName).Domain)
				return metadataDomainEntry.Value;
			return string.Empty;
		}

		/// <summary>
		/// Updates the values derived from the project location and saves them if changed
		/// </summary>
		public bool Update(bool isWorkspace, bool updateTimestamp)
		{
			try
			{
				// When m_xmlFile is null this throws and the method returns false; every derived
				// name starts from the metadata file's folder.
				DirectoryInfo metadataDirInfo = m_xmlFile.Directory;

				#region Update model path
				
				bool valueUpdate = false;
				
				// Check if the file is in project\computation_xxx folder;
				if (isWorkspace)
				{
					DirectoryInfo prjDirInfo = null;
					try
					{
						// Example: for metadata in D:\Hive\CityA\Models\Cat1\Model1, Model
						// Catalogue becomes Cat1 and City Catalogue becomes CityA, two levels
						// above Cat1.
						prjDirInfo = metadataDirInfo.Parent;
						valueUpdate |= SetValue("Model Catalogue", prjDirInfo.Name);
					}
					catch (Exception) { }
					// If the parent lookup failed, prjDirInfo is null and this throws into the
					// empty catch, leaving City Catalogue unchanged.
					try
					{
						valueUpdate |= SetValue("City Catalogue", prjDirInfo.Parent.Parent.Name);
					}
					catch (Exception) { }
				}
				else // Set workspace params to default
				{
					// Outside a workspace all eight catalogue, sub catalogue and folder name
					// fields for city, model, computation and site are cleared.
					valueUpdate |= SetValue("City Catalogue", string.Empty);
					valueUpdate |= SetValue("Model Catalogue", string.Empty);
					valueUpdate |= SetValue("Computation Catalogue", string.Empty);
					valueUpdate |= SetValue("Computation Sub Catalogue", string.Empty);
					valueUpdate |= SetValue("Computation (Folder) Name", string.Empty);
					valueUpdate |= SetValue("Site Catalogue", string.Empty);
					valueUpdate |= SetValue("Site Sub Catalogue", string.Empty);
					valueUpdate |= SetValue("Site (Folder) Name", string.Empty);
				}
				try
				{
					// In both branches Model (Folder) Name becomes the metadata folder's name and
					// Model Path the MXD path.
					valueUpdate |= SetValue("Model (Folder) Name", metadataDirInfo.Name);
				}
				catch (Exception) { }
				try
				{
					valueUpdate |= SetValue("Model Path", m_mxdFilePath);
				}
				catch (Exception) { }

				// Update version
				try
				{
					// Version, Build and Project ID are filled only when undefined, so existing
					// values, including a generated GUID, survive repeated calls.
					if (IsUndefinedValue("Version"))
						valueUpdate |= SetValue("Version", GetFirstDomainValue("Version"));
				}
				catch (Exception) { }

				// Update build
				try
				{
					if (IsUndefinedValue("Build"))
						valueUpdate |= SetValue("Build", m_configurationManager.FogApplicationVersion);
				}
				catch (Exception) { }

				// Update project GUID
				try
				{
					if (IsUndefinedValue("Project ID"))
						valueUpdate |= SetValue("Project ID", Guid.NewGuid().ToString());
				}
				catch (Exception) { }

				// A path that does not exist or is empty leaves comDirInfo null; the consistency
				// check then decides whether the stored computation fields are cleared.
				DirectoryInfo comDirInfo = null;
				FogWorkspaceFileSystem fogWorkspaceFS = new FogWorkspaceFileSystem(m_configurationManager);
				try
				{
					if (Directory.Exists(ComputationPath))
						comDirInfo = new DirectoryInfo(ComputationPath);
				}
				catch (Exception) { }
				if (!fogWorkspaceFS.IsComputationFolderConsistent(comDirInfo))
				{
					valueUpdate |= SetValue("Computation Catalogue", string.Empty);
					valueUpdate |= SetValue("Computation Sub Catalogue", string.Empty);
					valueUpdate |= SetValue("Computation (Folder) Name", string.Empty);
					valueUpdate |= SetValue("Computation Path", string.Empty);
				}
				try
				{
					// The variable is reused for the site folder, so it is reset before the check.
					comDirInfo = null;
					if (Directory.Exists(SitePath))
						comDirInfo = new DirectoryInfo(SitePath);
				}
				catch (Exception) { }
				if (!fogWorkspaceFS.IsSiteFolderConsistent(comDirInfo))
				{
					valueUpdate |= SetValue("Site Catalogue", string.Empty);
					valueUpdate |= SetValue("Site Sub Catalogue", string.Empty);
					valueUpdate |= SetValue("Site (Folder) Name", string.Empty);
					valueUpdate |= SetValue("Site Path", string.Empty);
				}

				#endregion

				#region Update raster dataset path

				ESRI.ArcGIS.Geodatabase.IRasterDataset rasterDataset = null;
				ESRI.ArcGIS.DataSourcesRaster.IRasterWorkspace rasterWorkspace = null;
				ESRI.ArcGIS.Geodatabase.IRasterWorkspaceEx geodatabaseRasterWorkspace = null;

				// Failures opening either source are swallowed, leaving the variable null and its
				// field cleared below. A file-based raster workspace is tried first, the
				// geodatabase one only when that returns null.
				try
				{
					rasterDataset = GdbUtils.GetRasterDataset(RasterDatasetWorkspacePath, RasterDatasetName);
					rasterWorkspace = GdbUtils.OpenRasterWorkspace(RasterDatasetWorkspacePath ?? string.Empty);
					if (rasterWorkspace == null)
						geodatabaseRasterWorkspace = GdbUtils.OpenGeodatabaseBasedRaterWorkspace(RasterDatasetWorkspacePath ?? string.Empty);
				} 
				catch (Exception) { }

				if (rasterDataset == null)
					valueUpdate |= SetValue("Raster dataset name", string.Empty);
				if (rasterWorkspace == null && geodatabaseRasterWorkspace == null)
					valueUpdate |= SetValue("Raster dataset workspace path", string.Empty);

				#endregion
				
				// Saves only when a field changed or a timestamp is requested; Last Modified and
				// Last User are set only in the second case.
				if (valueUpdate || updateTimestamp)
					SaveLastModifiedNow(updateTimestamp);
				
				// False comes only from exceptions outside the inner guards, such as a failed
				// save.
				return true;
			}
			catch (Exception)
			{}
			return false;
		}

		/// <summary>
		/// Copies only the keys the table structure marks for copying, each through SetValue so
		/// domain checks apply, then saves with a new timestamp. A save failure propagates;
		/// otherwise the result is true.
		/// </summary>
		public bool CopyValues(ICalveNiaMetadata metadata)
		{
			string[] keysToCopy = m_metadataTableStructure.GetFieldKeysToCopy();

			foreach (string key in keysToCopy)
			{
				SetValue(key, metadata.GetValue(key));
			}
			SaveLastModifiedNow(true);
			return true;	
		}

		/// <summary>
		/// Model (Folder) Name
		/// </summary>
		public string ModelName
		{
			// This and the string accessors below return an empty string when the field is
			// undefined or fails its domain check.
			get { return GetStringValueOrEmpty(ProjectMetadataNames.MODEL_FOLDER_NAME); }
		}

		public string Prefix
		{
			get { return GetStringValueOrEmpty(ProjectMetadataNames.PREFIX); }
		}
		public string SitePath
		{
			get { return GetStringValueOrEmpty(ProjectMetadataNames.SITE_PATH); }
		}
		public string RasterDatasetWorkspacePath
		{
			get { return GetStringValueOrEmpty(ProjectMetadataNames.RASTER_DATASET_WORKSPACE_PATH); }
		}
		public string RasterDatasetName
		{
			get { return GetStringValueOrEmpty(ProjectMetadataNames.RASTER_DATASET_NAME); }
		}
		public string ComputationPath
		{
			get { return GetStringValueOrEmpty(ProjectMetadataNames.COMPUTATION_PATH); }
		}
		/// <summary>
		/// Project ID
		/// </summary> 
		public string ProjectGuid
		{ 
			get { return GetStringValueOrEmpty(ProjectMetadataNames.PROJECT_ID); }
		}
		/// <summary>
		/// City Catalogue
		/// </summary>
		public string CityCatalogue
		{
			get { return GetStringValueOrEmpty(ProjectMetadataNames.CITY_CATALOGUE); }
		}
		/// <summary>
		/// Model Catalogue
		/// </summary>
		public string ModelCatalogue
		{
			get { return GetStringValueOrEmpty(ProjectMetadataNames.MODEL_CATALOGUE); }
		}
		/// <summary>
		/// Computation Store
		/// </summary>
		public string ComputationStore
		{
			get { return GetStringValueOrEmpty(ProjectMetadataNames.COMPUTATION_STORE); }
		}
		/// <summary>
		/// Computation Store interpreted as WorkspaceHiveType
		/// </summary>
		public WorkspaceHiveType ComputationStoreType
		{
			get { return ParseWorkspaceHiveType(ComputationStore); }
		}
		/// <summary>
		/// Computation Catalogue
		/// </summary>
		public string ComputationCatalogue
		{
			get { return GetStringValueOrEmpty(ProjectMetadataNames.COMPUTATION_CATALOGUE); }
		}
		/// <summary>
		/// Computation Sub Catalogue
		/// </summary>
		public string ComputationSubcatalogue 
		{ 
			get { return GetStringValueOrEmpty(ProjectMetadataNames.COMPUTATION_SUB_CATALOGUE); }
		}
		/// <summary>
		/// Site Store
		/// </summary>
		public string SiteStore
		{
			get { return GetStringValueOrEmpty(ProjectMetadataNames.SITE_STORE); }
		}
		/// <summary>
		/// Site Store interpreted as WorkspaceHiveType
		/// </summary>
		public WorkspaceHiveType SiteStoreType
		{
			get { return ParseWorkspaceHiveType(SiteStore); }
		}
		/// <summary>
		/// Site Catalogue
		/// </summary>
		public string SiteCatalogue 
		{ 
			get { return GetStringValueOrEmpty(ProjectMetadataNames.SITE_CATALOGUE); }
		}
		/// <summary>
		/// Base Group
		/// </summary>
		public string BaseGroup 
		{ 
			get { return GetStringValueOrEmpty(ProjectMetadataNames.BASE_GROUP); }
		}
		/// <summary>
		/// Scenario Group
		/// </summary>
		public string ScenarioGroup 
		{ 
			get { return GetStringValueOrEmpty(ProjectMetadataNames.SCENARIO_GROUP); }
		}
		/// <summary>
		/// Last Download
		/// </summary>
		public string LastDownload 
		{ 
			get { return GetStringValueOrEmpty(ProjectMetadataNames.LAST_DOWNLOAD); }
		}
		/// <summary>
		/// Last Upload
		/// </summary>
		public string LastUpload 
		{ 
			get { return GetStringValueOrEmpty(ProjectMetadataNames.LAST_UPLOAD); }
		}
		/// <summary>
		/// Version
		/// </summary>
		public string Version 
		{ 
			get { return GetStringValueOrEmpty(ProjectMetadataNames.VERSION); }
		}
		/// <summary>
		/// Build
		/// </summary>
		public string ProjectVersion 
		{ 
			get { return GetStringValueOrEmpty(ProjectMetadataNames.FOG_VERSION); }
		}
		/// <summary>
		/// Last Modified
		/// </summary>
		public string LastModified 
		{ 
			get { return GetStringValueOrEmpty(ProjectMetadataNames.LAST_MODIFIED); }
		}
		/// <summary>
		/// Last User
		/// </summary>
		public string LastUser 
		{ 
			get { return GetStringValueOrEmpty(ProjectMetadataNames.LAST_USER); } 
		}
		/// <summary>
		/// Site Sub Catalogue
		/// </summary>
		public string SiteSubcatalogue
		{
			get { return GetStringValueOrEmpty(ProjectMetadataNames.SITE_SUB_CATALOGUE); }
		}
		/// <summary>
		/// Site (Folder) Name
		/// </summary>
		public string SiteCatalogueName
		{
			get { return GetStringValueOrEmpty(ProjectMetadataNames.SITE_FOLDER_NAME); }
		}
		/// <summary>
		/// Computation (Folder) Name
		/// </summary>
		public string ComputationCatalogueName
		{
			get { return GetStringValueOrEmpty(ProjectMetadataNames.COMPUTATION_FOLDER_NAME); }
		}
		/// <summary>
		/// Map Spatial Reference
		/// </summary>
		public int MapSpatialReferenceCode
		{
			// TryParse sets 0 on failure, so -1 is reassigned: undefined, empty or non-integer
			// text all give -1, while "32633" gives 32633.
			get
			{
				int spatialReferenceCode = -1;
				try
				{
					string spatialReferenceCodeAsString = GetStringValueOrEmpty(ProjectMetadataNames.MAP_SPATIAL_REFERENCE_CODE);
					if (spatialReferenceCodeAsString == null || !Int32.TryParse(spatialReferenceCodeAsString, out spatialReferenceCode))
						spatialReferenceCode = -1;
				}
				catch (Exception e)
				{
					new FOGException("Unable to get map spatial reference code from metadata.xml", e, false);
				}
				return spatialReferenceCode;
			}
			set
			{
				// Stored as an int in memory only; it reaches the XML on the next save.
				SetValue(ProjectMetadataNames.MAP_SPATIAL_REFERENCE_CODE, value);
			}
		}
		public ISpatialReference MapSpatialReference
		{
			// map.prj takes priority; the stored code is used only when the file is missing, and a
			// code of -1 gives null.
			get
			{
				ISpatialReference spatialReference = null;
				ISpatialReferenceFactory2 spRefFactory = null;
				try
				{
					spRefFactory = (ISpatialReferenceFactory2)GeometryUtils.GetSpatialReferenceFactory();
					if (FileSystemContext.Default.FileExists(m_mapProjectionFile))
					{
						spatialReference = spRefFactory.CreateESRISpatialReferenceFromPRJFile(m_mapProjectionFile);
					}
				}
				finally
				{
					// The COM factory is released even when reading the file throws.
					CommonUtils.ReleaseComObject(spRefFactory);
				}
				if (spatialReference == null)
				{
					int spatialReferenceCode = MapSpatialReferenceCode;
					if (spatialReferenceCode > -1)
						spatialReference = GeometryUtils.CreateSpatialReference(spatialReferenceCode);
				}
				return spatialReference;
			}
			set
			{
				ISpatialReferenceFactory2 spRefFactory = null;
				try
				{
					spRefFactory = (ISpatialReferenceFactory2)GeometryUtils.GetSpatialReferenceFactory();
					// The file is written before the code is stored, so both describe the same
					// reference; the code reaches the XML only on the next save.
					spRefFactory.ExportESRISpatialReferenceToPRJFile(m_mapProjectionFile, value);
					MapSpatialReferenceCode = value.FactoryCode;
				}
				finally
				{
					CommonUtils.ReleaseComObject(spRefFactory);
				}
			}
		}
		public ISpatialReference DistanceSpatialReference
		{
			// Unlike the map reference there is no code fallback: without distance.prj the result
			// is null.
			get
			{
				ISpatialReference spatialReference = null;
				ISpatialReferenceFactory2 spRefFactory = null;
				try
				{
					spRefFactory = (ISpatialReferenceFactory2)GeometryUtils.GetSpatialReferenceFactory();
					if (FileSystemContext.Default.FileExists(m_distanceProjectionFile))
					{
						spatialReference = spRefFactory.CreateESRISpatialReferenceFromPRJFile(m_distanceProjectionFile);
					}
				}
				finally
				{
					CommonUtils.ReleaseComObject(spRefFactory);
				}
				return spatialReference;
			}
			set
			{
				ISpatialReferenceFactory2 spRefFactory = null;
				try
				{
					spRefFactory = (ISpatialReferenceFactory2)GeometryUtils.GetSpatialReferenceFactory();
					spRefFactory.ExportESRISpatialReferenceToPRJFile(m_distanceProjectionFile, value);
				}
				finally
				{
					CommonUtils.ReleaseComObject(spRefFactory);
				}
			}
		}
		/// <summary>
		/// The parameter specifying whether project was created with default name and 
		/// the renaming procedure is needed.
		/// </summary>
		public bool Initialized
		{
			get
			{
				bool initialized = false;
				try
				{
					// Boolean.TryParse accepts True or False in any letter case; empty or other
					// text gives false.
					string initializedAsString = GetStringValueOrEmpty(ProjectMetadataNames.INITIALIZED);
					if (initializedAsString == null || !Boolean.TryParse(initializedAsString, out initialized))
						initialized = false;
				}
				catch (Exception e)
				{
					new FOGException("Unable to get 'Initialized' parameter from metadata.xml", e, false);
				}
				return initialized;
			}

			set
			{
				// Stores the bool itself; the getter reads it back through its string form, True
				// or False.
				SetValue(ProjectMetadataNames.INITIALIZED, value);
			}
		}

        public string Description
        {
            get { return GetStringValueOrEmpty(ProjectMetadataNames.DESCRIPTION); }
        }


		#endregion

		#region IO

		/// <summary>
		/// Virtual like LoadXml and SaveXml; InitializeFromXml and SaveLastModifiedNow reach
		/// storage only through these three.
		/// </summary>
		protected virtual bool XmlFileExists()
		{
			return m_xmlFile != null && m_xmlFile.Exists;
		}

		protected virtual void LoadXml()
		{
			// Loading
            using (MetadataDeserializer deserializer = new MetadataDeserializer())
            {
                deserializer.Open(m_xmlFile.FullName);
                m_fields = deserializer.Deserialize() as IFogMetadataFields;
            }

        }

		protected virtual void SaveXml()
		{
            using (MetadataSerializer serializer = new MetadataSerializer())
            {
                // append false overwrites the file; MetadataSerializer.Open clears a read-only
                // flag first.
                serializer.Open(m_xmlFile.FullName, append: false);
                serializer.Serialize(m_fields);
            }
		}

		#endregion

		#region Internal

		/// <summary>
		/// Null is never valid. Fields without a domain, or unknown to the table structure, accept
		/// any other value. Domain fields accept an exact, case-sensitive match of an entry's
		/// Value, or an empty string when the domain has at least one entry; e.g. with entries 1.0
		/// and 2.0, "2.0" and "" pass, "3.0" fails. Exceptions count as invalid.
		/// </summary>
		private bool IsValueValid(IMetadataFieldDescription fieldDescription, object value)
		{
			try
			{
				if (value == null)
					return false;

				// If there are no necessity to check if value is in domain, return true immediatly
				if (fieldDescription == null || !fieldDescription.IsDomain)
					return true;

				// Is value exists in domain?
				string stringValue = value.ToString();
				foreach (IMetadataDomainEntry domainMember in fieldDescription.Domain)
				{
					if (domainMember.Value == stringValue || stringValue.Length == 0)
						return true;
				}
			}
			catch (Exception)
			{ }
			
			return false;
		}

		/// <summary>
		/// Exact, case-sensitive match on the store label; My PC, an empty string and any unknown
		/// text all give User.
		/// </summary>
		private WorkspaceHiveType ParseWorkspaceHiveType(string text)
		{
			if (text == "My PC")
				return WorkspaceHiveType.User;
			if (text == "Server")
				return WorkspaceHiveType.Server;
			if (text == "External")
				return WorkspaceHiveType.External;
			return WorkspaceHiveType.User;
		}
		
		#endregion
	}
}
