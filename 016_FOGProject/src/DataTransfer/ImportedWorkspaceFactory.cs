/*
 * Turns a catalog selection or a typed path into an ImportedWorkspaceLayer that sits on a cached
 * ImportWorkspace. For a dialog selection, ExternalDatasetsParser walks the chosen objects into a
 * list of dataset names. WorkspaceAnalyzer then derives the workspace type from the first name's
 * factory, along with its path. For a string path, the analyzer checks the path on disk and may
 * split off a feature dataset name. Either way the workspace is looked up by path in a static
 * cache shared by all factories and created on a miss, so one path maps to one ImportWorkspace
 * until Clear is called.
 */
namespace FOG.Project.DataTransfer {
	using System;
	using System.Collections.Generic;

	using FOG.Common;
	using FOG.Common.Properties;
	using FOG.Interfaces;
	using FOG.Project.DataTransfer.Workspaces;

	using ESRI.ArcGIS.CatalogUI;
	using ESRI.ArcGIS.Catalog;
	using ESRI.ArcGIS.Geodatabase;
	using ESRI.ArcGIS.Geoprocessing;
	using ESRI.ArcGIS.Geoprocessor;

	public class ImportedWorkspaceFactory {
		protected ICalveNia m_project;
		/// <summary>
		/// Each parser is handed this analyzer, so both entry points use the same type and path
		/// detection; the constructor assigns a fresh one again.
		/// </summary>
		protected WorkspaceAnalyzer m_workspaceAnalyzer = new WorkspaceAnalyzer();

		 /// <summary>
		 /// Static, so every factory instance shares the same path-keyed workspaces; Clear is the
		 /// only shown way to empty it.
		 /// </summary>
		 protected static ImportedWorkspaceCache m_workspaceCache = new ImportedWorkspaceCache();

		 protected class ImportedWorkspaceName {
			 public ImportWorkspaceType Type { get; set; }
			 public string WorkspacePath { get; set; }
		 }

		 public ImportedWorkspaceFactory(ICalveNia project) {
			 m_project = project;
			 m_workspaceAnalyzer = new WorkspaceAnalyzer();
		 }

		 /// <summary>
		 /// The caller shows the dialog, and its selection is what
		 /// OpenWorkspaceLayer(IEnumGxObject) expects. The filters offer feature datasets, feature
		 /// classes and personal geodatabases.
		 /// </summary>
		 public virtual IGxDialog GetOpenDialog() {
			 IGxDialog gxOpenDialog = CreateMultiselectOpenDialog();
			 IGxObjectFilterCollection filerCollection = (IGxObjectFilterCollection)gxOpenDialog;
			 filerCollection.AddFilter(new GxFilterFeatureDatasetsAndFeatureClassesClass(), false);
			 filerCollection.AddFilter(new GxFilterPersonalGeodatabasesClass(), false);
			 return gxOpenDialog;
		 }

		 protected static IGxDialog CreateMultiselectOpenDialog() {
			 IGxDialog gxOpenDialog = new GxDialogClass();
			 gxOpenDialog.Title = Resources.CAPTION_CHOOSE_FEATURE_CLASSES;
			 gxOpenDialog.AllowMultiSelect = true;
			 return gxOpenDialog;
		 }

		/// <summary>
		/// Each Parse call resets the three result properties, so an instance holds only the latest
		/// result.
		/// </summary>
		private class ExternalDatasetsParser {
			private readonly WorkspaceAnalyzer m_workspaceAnalyzer;

			public ExternalDatasetsParser(WorkspaceAnalyzer workspaceAnalyzer) {
				m_workspaceAnalyzer = workspaceAnalyzer;
			}

			public string WorkspacePath { get; private set; }
			public IList<IDatasetName> SelectedTables { get; private set; }
			public ImportWorkspaceType WorkspaceType { get;  private set; }

			/// <summary>
			/// When nothing is found, SelectedTables ends as null rather than empty and
			/// WorkspaceType as Undefined. Otherwise type and path come from the first selected
			/// name only, so a selection spanning several workspaces is treated as the first one's.
			/// </summary>
			public void Parse(IEnumGxObject enumGxObject) {
				FOGLogger.Log("enumGxObject parsing was started");
				WorkspacePath = null;
				SelectedTables = new List<IDatasetName>();
				WorkspaceType = ImportWorkspaceType.Undefined;
				DoParse(enumGxObject);
				if (SelectedTables.Count > 0) {
					WorkspaceType = DetectWorkspaceType(SelectedTables[0].WorkspaceName.WorkspaceFactory);
					WorkspacePath = DetectWorkspacePath(WorkspaceType, SelectedTables);
					FOGLogger.Log(string.Format("Workspace path is '{0}'. {1} datasets were selected", WorkspacePath, SelectedTables.Count));
				} else {
					WorkspaceType = ImportWorkspaceType.Undefined;
					FOGLogger.Log("Workspace was not founded");
					SelectedTables = null;
				}
				FOGLogger.Log("enumGxObject parsing was completed");
			}

			/// <summary>
			/// A direct dataset is taken as is. A container contributes its direct children, but
			/// inside a folder only feature classes are taken, while a geodatabase container gives
			/// every child dataset. Iteration stops at the first null or invalid object, and each
			/// top-level object is released in the finally whether or not it was used.
			/// </summary>
			private void DoParse(IEnumGxObject enumGxObject) {
				if (enumGxObject == null) return;
				int i = 1;
				IGxObject gxObject;
				while ((gxObject = enumGxObject.Next()) != null && gxObject.IsValid) {
					try {
						FOGLogger.Log("GxObject #" + i++);
						IGxDataset gxDataset;
						if ((gxDataset = gxObject as IGxDataset) != null) {
							SelectedTables.Add(gxDataset.DatasetName);
							FOGLogger.Log(string.Format("Dataset '{0}' was founded", gxDataset.DatasetName.Name));
						} else {
							IGxObjectContainer objectContainer;
							if ((objectContainer = gxObject as IGxObjectContainer) != null && objectContainer.HasChildren) {
								FOGLogger.Log("GxContainer was founded");
								IEnumGxObject objects = objectContainer.Children;
								bool isFolder = objectContainer is IGxFolder;
								if (objects == null) return;
								IGxObject childObject;
								while ((childObject = objects.Next()) != null && childObject.IsValid) {
									try {
										if ((gxDataset = childObject as IGxDataset) != null &&
												(!isFolder || gxDataset.Type == esriDatasetType.esriDTFeatureClass)) {
											SelectedTables.Add(gxDataset.DatasetName);
											FOGLogger.Log(string.Format("Dataset '{0}' was founded", gxDataset.DatasetName.Name));
										} else {
											FOGLogger.Log("GxObject is not dataset");
										}
									} catch { continue; }
								}
							} else {
								FOGLogger.Log("GxObject is not dataset or container");
							}
						}
					} catch(Exception exc) {
						FOGLogger.Log(string.Format("Error '{0}'", exc.Message));
					} finally {
						CommonUtils.ReleaseComObject(gxObject);
					}
				}
				// Rewinds the enumeration so the caller can walk it again.
				enumGxObject.Reset();
			}

			/// <summary>
			/// Follows the same result rules as the IEnumGxObject overload, for names supplied by
			/// code rather than by a dialog.
			/// </summary>
			public void Parse(IEnumDatasetName datasetNames) {
				FOGLogger.Log("enumGxObject parsing was started");
				WorkspacePath = null;
				SelectedTables = new List<IDatasetName>();
				WorkspaceType = ImportWorkspaceType.Undefined;
				DoParse(datasetNames);
				if (SelectedTables.Count > 0) {
					WorkspaceType = DetectWorkspaceType(SelectedTables[0].WorkspaceName.WorkspaceFactory);
					WorkspacePath = DetectWorkspacePath(WorkspaceType, SelectedTables);
					FOGLogger.Log(string.Format("Workspace path is '{0}'. {1} datasets were selected", WorkspacePath, SelectedTables.Count));
				} else {
					WorkspaceType = ImportWorkspaceType.Undefined;
					FOGLogger.Log("Workspace was not founded");
					SelectedTables = null;
				}
				FOGLogger.Log("enumGxObject parsing was completed");
			}

			/// <summary>
			/// Every name is accepted without a type filter, and each one is released after being
			/// added.
			/// </summary>
			private void DoParse(IEnumDatasetName datasetNames) {
				if (datasetNames == null) return;
				IDatasetName datasetName;
				while ((datasetName = datasetNames.Next()) != null) {
					try {
						SelectedTables.Add(datasetName);
					} finally {
						CommonUtils.ReleaseComObject(datasetName);
					}
				}
				datasetNames.Reset();
			}

			private ImportWorkspaceType DetectWorkspaceType(IWorkspaceFactory workspaceFactory) {
				return m_workspaceAnalyzer.DetectWorkspaceType(workspaceFactory);
			}

			private string DetectWorkspacePath(ImportWorkspaceType workspaceType, IList<IDatasetName> selectedNames) {
				return m_workspaceAnalyzer.DetectWorkspacePath(workspaceType, selectedNames);
			}
		}

		/// <summary>
		/// Returns null when nothing usable was selected. Throws when a path was found but the type
		/// is Undefined. Otherwise it returns a layer limited to the selected datasets.
		/// </summary>
		public ImportedWorkspaceLayer OpenWorkspaceLayer(IEnumGxObject enumGxObject) {
			ExternalDatasetsParser parser = new ExternalDatasetsParser(m_workspaceAnalyzer);
			parser.Parse(enumGxObject);
			IList<IDatasetName> datasets = parser.SelectedTables;
			ImportWorkspaceType type = parser.WorkspaceType;
			string path = parser.WorkspacePath;
			// An empty selection leaves the path null, so the method returns null instead of
			// throwing.
			if (string.IsNullOrEmpty(path)) return null;
			if (type == ImportWorkspaceType.Undefined) {
				throw new FogImportFromWorkspaceException(Resources.ERROR_NOT_SUPPORTED_WORKSPACE_TYPE);
			}
			ImportWorkspace workspace;
			// try to get cached workspace.
			if (m_workspaceCache.Contains(path)) {
				workspace = m_workspaceCache[path];
			} else {
				// or create new.
				workspace = new ImportWorkspace(m_project, type, path);
				m_workspaceCache.Add(path, workspace);
			}
			return InstantiateWorkspaceLayer(workspace, datasets);
		}

		/// <summary>
		/// Virtual so that subclasses can return a derived layer type from either entry point.
		/// </summary>
		protected virtual ImportedWorkspaceLayer InstantiateWorkspaceLayer(ImportWorkspace workspace, IList<IDatasetName> datasets) {
			return new ImportedWorkspaceLayer(workspace, datasets);
		}

		protected virtual ImportedWorkspaceLayer InstantiateWorkspaceLayer(ImportWorkspace workspace, string datasetName) {
			return new ImportedWorkspaceLayer(workspace, datasetName);
		}

		/// <summary>
		/// Returns null for a null or empty path. TrySeparateDatasetName may rewrite the path
		/// before it is used as the cache key, so a feature dataset path and its geodatabase path
		/// share one cached workspace.
		/// </summary>
		public ImportedWorkspaceLayer OpenWorkspaceLayer(string path) {
			ImportedWorkspaceLayer workspace = null;
			if (!string.IsNullOrEmpty(path)) {
				string datasetName;
				// For example, a path ending in db.mdb\Roads, where Roads is a feature dataset,
				// becomes the db.mdb path with datasetName "Roads". A plain workspace path keeps
				// its value and yields a null datasetName, which makes the layer load the whole
				// workspace.
				ImportWorkspaceType type = TrySeparateDatasetName(ref path, out datasetName);
				ImportWorkspace newWorkspace;
				if (m_workspaceCache.Contains(path)) {
					newWorkspace = m_workspaceCache[path];
				} else {
					m_workspaceCache.Add(path, newWorkspace = new ImportWorkspace(m_project, type, path));
				}
				workspace = InstantiateWorkspaceLayer(newWorkspace, datasetName);
			}
			return workspace;
		}

		private ImportWorkspaceType TrySeparateDatasetName(ref string workspacePath, out string datasetName) {
			return m_workspaceAnalyzer.TrySeparateDatasetName(ref workspacePath, out datasetName);
		}

		protected class WorkspaceAnalyzer {
			/// <summary>
			/// Matches by COM class ID against each supported factory. When nothing matches it
			/// falls back to Cad rather than Undefined.
			/// </summary>
			public virtual ImportWorkspaceType DetectWorkspaceType(IWorkspaceFactory workspaceFactory) {
				foreach(var supportedFactory in GetSupportedFactories()) {
					if (Equals(workspaceFactory.GetClassID().Value, supportedFactory.Value.GetClassID().Value)) {
						return supportedFactory.Key;
					}
				}
				return ImportWorkspaceType.Cad;
			}

			/// <summary>
			/// The path always comes from the first name's workspace; workspaceType is not
			/// consulted.
			/// </summary>
			public virtual string DetectWorkspacePath(ImportWorkspaceType workspaceType, IList<IDatasetName> selectedNames) {
				IDatasetName datasetName = selectedNames[0];
				IWorkspaceName workspaceName = datasetName.WorkspaceName;
				return workspaceName.PathName;
			}

			/// <summary>
			/// The order is an existence check, then each supported factory's IsWorkspace test,
			/// then opening the path as a dataset through the geoprocessing utilities. Only a
			/// feature dataset sets datasetName; a feature class path still rewrites workspacePath
			/// to its workspace but leaves datasetName null. The finally releases the freshly built
			/// factories on success and on exception alike.
			/// </summary>
			public virtual ImportWorkspaceType TrySeparateDatasetName(ref string workspacePath, out string datasetName) {
				if (!System.IO.File.Exists(workspacePath) && !System.IO.Directory.Exists(workspacePath)) {
					throw new FogImportFromWorkspaceException(Resources.INVALID_PATH_WARNING);
				}
				var supportedWorkspaceFactories = GetSupportedFactories();
				try {
					datasetName = null;
					foreach (var supportedFactory in supportedWorkspaceFactories) {
						if (supportedFactory.Value.IsWorkspace(workspacePath)) {
							return supportedFactory.Key;
						}
					}
					IGPUtilities gpUtilities = new GPUtilitiesClass();
					IDataset dataset = gpUtilities.OpenDatasetFromLocation(workspacePath);
					if (dataset != null) {
						ImportWorkspaceType importWorkspaceType = DetectWorkspaceType(dataset.Workspace.WorkspaceFactory);
						if (importWorkspaceType != ImportWorkspaceType.Undefined) {
							if (dataset.Type == esriDatasetType.esriDTFeatureDataset) {
								datasetName = System.IO.Path.GetFileName(workspacePath);
							}
							workspacePath = dataset.Workspace.PathName;
							return importWorkspaceType;
						}
					}
					throw new FogImportFromWorkspaceException(Resources.ERROR_NOT_SUPPORTED_WORKSPACE_TYPE);
				} finally {
					foreach(var supportedFactory in supportedWorkspaceFactories) {
						CommonUtils.ReleaseComObject(supportedFactory.Value);
					}
				}
			}

			/// <summary>
			/// Builds a new set of factory objects on each call; TrySeparateDatasetName releases
			/// its set when done.
			/// </summary>
			protected virtual Dictionary<ImportWorkspaceType, IWorkspaceFactory> GetSupportedFactories() {
				return new Workspaces.WorkspaceFactoryListConstructor().CreateWorkspacesForAllButCad();
			}
		}

		/// <summary>
		/// Empties the shared cache for every factory instance.
		/// </summary>
		public static void Clear() {
			m_workspaceCache.Clear();
		}
	}
}
