/*
 * Holds the tables that an import will read from one ImportWorkspace, keyed by table name,
 * together with the names of the feature datasets they came from. Each constructor resets state
 * through PrepareMembers. It then loads either the selected dataset names, one named feature
 * dataset, or the whole workspace when given neither. TryGetTable and GetDatasetNamesByType read
 * from the resulting dictionary.
 */
namespace FOG.Project.DataTransfer.Workspaces {
	using System.Collections.Generic;
	using System.Linq;

	using FOG.Project.DataTransfer;

	using ESRI.ArcGIS.Geodatabase;
	using FOG.Interfaces;

	public class ImportedWorkspaceLayer {
		public ImportedWorkspaceLayer(ImportWorkspace importWorkspace) {
			InitLayer(importWorkspace);
		}

		public ImportedWorkspaceLayer(ImportWorkspace importWorkspace, string datasetName) {
			this.InitLayer(importWorkspace, datasetName);
		}

		public ImportedWorkspaceLayer(ImportWorkspace importWorkspace, IEnumerable<IDatasetName> selectedDatasets) {
			this.InitLayer(importWorkspace, selectedDatasets);
		}

		public ImportWorkspace Workspace { get; private set; }
		public HashSet<string> FeatureDatasetsNames { get; private set; }
		/// <summary>
		/// Keys are the names passed to AddData; a repeated key makes Dictionary.Add throw.
		/// </summary>
		public IDictionary<string, ImportedDataset> ExternalFeatureClasses { get; private set; }

		/// <summary>
		/// Returns null for an unknown name rather than throwing.
		/// </summary>
		public ITable TryGetTable(string tableName) {
			ImportedDataset data;
			if (ExternalFeatureClasses.TryGetValue(tableName, out data)) {
				return data.Data;
			}
			return null;
		}

		/// <summary>
		/// This is a bitwise test, so a type combining several flags returns every dataset sharing
		/// any of them. For example, flags 1|2 match a dataset of type 2 but not one of type 4. The
		/// query is lazy and is evaluated on enumeration.
		/// </summary>
		public IEnumerable<string> GetDatasetNamesByType(ImportContentType type) {
			return ExternalFeatureClasses.Where(entity => (type & entity.Value.DataType) != 0).Select(entity => entity.Key);
		}

		/// <summary>
		/// A null selection loads the whole workspace. Each name is handled on its own, and any
		/// failure, such as a failed cast to IFeatureClass or a duplicate name, is only traced, so
		/// a bad entry skips just itself. Dataset types other than feature class, feature dataset
		/// and table are ignored.
		/// </summary>
		private void InitLayer(ImportWorkspace importWorkspace, IEnumerable<IDatasetName> selectedDatasets) {
			if (selectedDatasets == null) {
				InitLayer(importWorkspace);
				return;
			}
			this.PrepareMembers(importWorkspace);
			foreach (IDatasetName selectedDataset in selectedDatasets) {
				try {
					switch (selectedDataset.Type) {
						case esriDatasetType.esriDTFeatureClass:
							IFeatureClassName featClassName = (IFeatureClassName)selectedDataset;
							string featDatasetName =
								(featClassName.FeatureDatasetName != null) ?
									featClassName.FeatureDatasetName.Name : string.Empty;
							if (!string.IsNullOrEmpty(featDatasetName) && !this.FeatureDatasetsNames.Contains(featDatasetName))
								this.FeatureDatasetsNames.Add(featDatasetName);
							// An empty feature dataset name asks the workspace for a root-level
							// table.
							AddData(selectedDataset.Name, (IFeatureClass)this.Workspace.GetTable(featDatasetName, selectedDataset.Name));
							break;
						case esriDatasetType.esriDTFeatureDataset:
							IDictionary<string, ITable> datasetTablesDictionary = this.Workspace.GetDatasetsTables(selectedDataset.Name);
							// A missing or empty feature dataset adds nothing, not even its name.
							if (datasetTablesDictionary == null || datasetTablesDictionary.Count <= 0) continue;
							if (!this.FeatureDatasetsNames.Contains(selectedDataset.Name)) {
								this.FeatureDatasetsNames.Add(selectedDataset.Name);
							}
							foreach (KeyValuePair<string, ITable> datasetEntry in datasetTablesDictionary) {
								AddData(datasetEntry.Key, (IFeatureClass)datasetEntry.Value);
							}
							break;
						case esriDatasetType.esriDTTable:
							AddData(selectedDataset.Name, this.Workspace.GetTable(string.Empty, selectedDataset.Name));
							break;
					}
				} catch(System.Exception exc) {
					System.Diagnostics.Trace.WriteLine(exc.ToString());
				}
			}
		}
		/// <summary>
		/// A non-file-system workspace takes every table from every feature dataset group, where an
		/// empty key marks root tables. A file-system workspace is read only when it is a shapefile
		/// folder, and then only its root feature classes, so other file-system types give an empty
		/// layer.
		/// </summary>
		private void InitLayer(ImportWorkspace importWorkspace) {
			this.PrepareMembers(importWorkspace);
			if (this.Workspace.Workspace.Type != esriWorkspaceType.esriFileSystemWorkspace) {
				foreach (KeyValuePair<string, IDictionary<string, ITable>> datasetEntry in
							importWorkspace.FeatureClasses) {
					if (!string.IsNullOrEmpty(datasetEntry.Key)) {
						this.FeatureDatasetsNames.Add(datasetEntry.Key);
					}
					foreach (KeyValuePair<string, ITable> dataEntry in datasetEntry.Value) {
						AddData(dataEntry.Key, dataEntry.Value);
					}
				}
			} else if (this.Workspace.WorkspaceType == ImportWorkspaceType.ShapeFile) {
				IDictionary<string, ITable> tables;
				if (importWorkspace.FeatureClasses.TryGetValue(string.Empty, out tables)) {
					foreach (KeyValuePair<string, ITable> dataEntry in tables) {
						if (dataEntry.Value is IFeatureClass) {
							AddData(dataEntry.Key, (IFeatureClass)dataEntry.Value);
						}
					}
				}
			}
		}

		/// <summary>
		/// An empty name falls back to loading the whole workspace.
		/// </summary>
		private void InitLayer(ImportWorkspace importWorkspace, string datasetName) {
			if (string.IsNullOrEmpty(datasetName)) {
				this.InitLayer(importWorkspace);
				return;
			}
			this.PrepareMembers(importWorkspace);
			IDictionary<string, ITable> tables = this.Workspace.GetDatasetsTables(datasetName);
			if (tables != null && tables.Count > 0) {
				if (!this.FeatureDatasetsNames.Contains(datasetName)) {
					this.FeatureDatasetsNames.Add(datasetName);
				}
				foreach (KeyValuePair<string, ITable> tableEntry in tables) {
					AddData(tableEntry.Key, tableEntry.Value);
				}
			}
		}

		/// <summary>
		/// Null tables are skipped without any trace.
		/// </summary>
		private void AddData(string name, ITable table) {
			if (table != null)
				ExternalFeatureClasses.Add(name, new ImportedDataset(table));
		}

		private void AddData(string name, IFeatureClass featureClass) {
			if (featureClass != null)
				this.ExternalFeatureClasses.Add(name, new ImportedDataset(featureClass));
		}

		/// <summary>
		/// Throws on a null workspace before anything is assigned; the fresh collections discard
		/// any earlier content.
		/// </summary>
		private void PrepareMembers(ImportWorkspace importWorkspace) {
			if (importWorkspace == null) throw new System.ArgumentNullException("importWorkspace");
			ExternalFeatureClasses = new Dictionary<string, ImportedDataset>();
			Workspace = importWorkspace;
			FeatureDatasetsNames = new HashSet<string>();
		}
    }
}
