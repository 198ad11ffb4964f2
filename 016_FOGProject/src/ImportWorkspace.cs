/*
 * Opens an ESRI workspace of the given import type and indexes its feature classes and tables in
 * FeatureClasses, keyed first by containing feature dataset name (empty for standalone items) and
 * then by table name. The path constructor clears earlier state, opens the workspace through a
 * factory chosen by type, and then loads either every dataset or only the feature classes of one
 * named feature dataset. For the MDB type, tables whose names contain a backslash, hyphen or slash
 * are first copied through Jet OLE DB to sanitized names, and m_renamedTables links each copy to
 * its original. The copies are indexed under the original names while the originals are skipped.
 * Clear, or RepairOriginalMdbTables directly, drops those copies again, and Clear also releases
 * the COM objects the index holds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Threading;
using ESRI.ArcGIS.DataSourcesGDB;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;
using FOG.Project.DataTransfer.Workspaces;

namespace FOG.Project
{
    /// <summary>
    /// One instance serves both import interfaces: lookup by dataset and table name, and access to
    /// the field association rules for the workspace type.
    /// </summary>
    public class ImportWorkspace : ICalveNiaDataImportWorkspace, ICalveNiaDataImportDataSource
    {
        /// <summary>
        /// Maps sanitized copy name (key) to original MDB table name (value); filled only by
        /// RenameIncorrectMdbTables and emptied by RepairOriginalMdbTables.
        /// </summary>
        private readonly Dictionary<string, string> m_renamedTables;

        /// <summary>
        /// Supplies Structure, which provides the association rules and the window handle passed to
        /// the workspace factories.
        /// </summary>
        private readonly ICalveNia m_project;

        /// <summary>
        /// Opening happens inside the constructor, so a path that does not exist throws from here,
        /// while an empty path leaves Workspace null with no error.
        /// </summary>
        public ImportWorkspace(ICalveNia project, ImportWorkspaceType type, string path)
        {
            m_project = project;
            WorkspaceType = type;
            FeatureClasses = new Dictionary<string, IDictionary<string, ITable>>();
            m_renamedTables = new Dictionary<string, string>();
            Open(path);
        }

        /// <summary>
        /// Wraps an already open IWorkspace and skips the path check, the MDB renaming and the
        /// factory, so m_renamedTables stays empty for such instances.
        /// </summary>
        private ImportWorkspace(ICalveNia project, ImportWorkspaceType type, IWorkspace externalWorkspace)
        {
            m_project = project;
            WorkspaceType = type;
            FeatureClasses = new Dictionary<string, IDictionary<string, ITable>>();
            m_renamedTables = new Dictionary<string, string>();
            OpenForTest(externalWorkspace);
        }

        /// <summary>
        /// Entry point for the private workspace-wrapping constructor; WorkspaceType still decides
        /// whether one feature dataset or all datasets are loaded.
        /// </summary>
        public static ImportWorkspace CreateForTest(ICalveNia project, ImportWorkspaceType type, IWorkspace externalWorkspace)
        {
            return new ImportWorkspace(project, type, externalWorkspace);
        }

        /// <summary>
        ///     Gets or sets ESRI Workspace object
        /// </summary>
        public IWorkspace Workspace { get; set; }

        /// <summary>
        ///     Gets or sets source path in workspace
        /// </summary>
        public string WorkspaceDirectory { get; set; }

        /// <summary>
        ///     Gets database association. This object is used for determination field maps
        ///     from source database to output FOG-database
        /// </summary>
        public IAssociationsFactory Rules { get; private set; }

        /// <summary>
        ///     Gets type of workspace
        /// </summary>
        public ImportWorkspaceType WorkspaceType { get; private set; }

        /// <summary>
        ///     Gets FOG database structure in which results of import are contained
        /// </summary>
        private IFogStructure Structure
        {
            // Read on every call rather than cached, so it reflects whatever structure the project
            // currently holds.
            get { return m_project.Structure; }
        }

        /// <summary>
        ///     Gets available feature classes in current workspace
        /// </summary>
        /// <remarks>
        ///     Key - name of feature dataset in which feature class is contained; for standalone feature class is empty afer calling
        ///     'LoadAllDatasets'
        ///     Value pair:
        ///     key - dataset name
        ///     value - ESRI dataset object
        /// </remarks>
        public IDictionary<string, IDictionary<string, ITable>> FeatureClasses { get; private set; }
        /// <summary>
        /// Reverse lookup over m_renamedTables: given an original name such as "Pipe-Line", returns
        /// the copy name "PipeLine" under which the table really exists; names that were never
        /// renamed, and null or empty input, come back unchanged.
        /// </summary>
        public string GetRealMdbTableName(string internalTableName)
        {
            if (!string.IsNullOrEmpty(internalTableName))
            {
                foreach (KeyValuePair<string, string> kvp in m_renamedTables)
                {
                    if (internalTableName.Equals(kvp.Value))
                    {
                        return kvp.Key;
                    }
                }
            }
            return internalTableName;
        }
        /// <summary>
        ///     Try to get table by dataset name and table name
        /// </summary>
        /// <param name="datasetName">Name of dataset in which table is contained (Optional; can be empty)</param>
        /// <param name="tableName">Table name</param>
        /// <returns></returns>
        public ITable GetTable(string datasetName, string tableName)
        {
            // Returns null when either the dataset key or the table name is absent; standalone
            // items live under the empty-string key, and a null datasetName makes the dictionary
            // lookup throw.
            IDictionary<string, ITable> datasets;
            ITable table = null;
            if (FeatureClasses.TryGetValue(datasetName, out datasets))
            {
                datasets.TryGetValue(tableName, out table);
            }
            return table;
        }
        
        /// <summary>
        /// Gets all tables in dataset
        /// </summary>
        /// <param name="datasetName">Name of dataset (Optional; can be empty)</param>
        /// <returns></returns>
        public IDictionary<string, ITable> GetDatasetsTables (string datasetName)
        {
            // Returns null, not an empty dictionary, when no table was loaded under that dataset
            // name.
            IDictionary<string, ITable> datasets;
            FeatureClasses.TryGetValue(datasetName, out datasets);
            return datasets;
        }

        /// <summary>
        /// Copies tables with awkward names to sanitized names so the ESRI workspace opened
        /// afterwards lists them; any failure, including a duplicate name in the schema or an
        /// unreachable file, is swallowed and the completion line is still logged.
        /// </summary>
        public void RenameIncorrectMdbTables(string path)
        {
            FOGLogger.Log("Renaming of incorrect table names was started", ActiveLoggerFlags.FILE);
            try
            {
                using (var conn =
                       new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"" + path + "\""))
                {
                    conn.Open();
                    // The restriction array filters catalog, schema, table name and table type in
                    // that order, so only user tables of type TABLE are returned; column 2 of each
                    // row is the table name.
                    DataTable tableSchemas = conn.GetOleDbSchemaTable(
                                                         OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" })
                                            ?? throw new InvalidDataException("Can't access schema table for mdb");

                    Dictionary<string, object> tableNames = new Dictionary<string, object>();
                    foreach (DataRow row in tableSchemas.Rows)
                    {
                        // Names are collected before any copy is made so that the new tables
                        // created below are not enumerated and the collision check sees the file's
                        // original names.
                        tableNames.Add((string)row[2], null);
                    }
                    foreach (var name in tableNames.Keys)
                    {
                        // Example: "Pipe-Line/2" becomes "PipeLine2"; a name without these
                        // characters keeps its length and is skipped by the next check.
                        string newName = name.Replace("\\", "").Replace("-", "").Replace("/", "");
                        // A copy is made only if the name changed and the sanitized name is
                        // neither an existing table nor already taken: for "A-B" and "A/B", only
                        // the first becomes "AB" and the second stays unrenamed.
                        if ((name.Length != newName.Length) && (!tableNames.ContainsKey(newName)) && (!m_renamedTables.ContainsKey(newName)))
                        {
                            using (var commandRename = conn.CreateCommand())
                            {
                                try
                                {
                                    // SELECT INTO creates the new table and copies the rows,
                                    // leaving the original in place; both names are bracket-quoted
                                    // because the originals contain characters Jet would otherwise
                                    // misparse.
                                    commandRename.CommandText = "SELECT * INTO " + QuoteIdentifier(newName) + " FROM " + QuoteIdentifier(name);
                                    commandRename.ExecuteNonQuery();
                                    // Recorded only after the copy succeeds; a failed copy is
                                    // ignored and that table keeps its original name.
                                    m_renamedTables.Add(newName, name);
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    conn.Close();
                }
                //wait while changes will be save for current mdb
                if (m_renamedTables.Count > 0)
                {
                    // Blocks until a copy is visible through the ESRI Access workspace, so the
                    // workspace opened next can enumerate the new tables.
                    WaitMDBForPendingChanges(path);
                }
            }
            catch
            {
            }
            // Logged whether renaming succeeded or threw, since the outer catch swallows every
            // error.
            FOGLogger.Log("Renaming of incorrect table names was completed", ActiveLoggerFlags.FILE);
        }

        public void RepairOriginalMdbTables()
        {
            // Copies exist only for the MDB type (the Access file the Jet connection opens),
            // because only OpenWorkspace renames for it. It reuses WorkspaceDirectory, which is
            // the same path that was passed to RenameIncorrectMdbTables.
            if ((!string.IsNullOrEmpty(WorkspaceDirectory)) && (WorkspaceType == ImportWorkspaceType.MDB))
            {
                try
                {
                    using (var conn =
                           new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"" + WorkspaceDirectory + "\""))
                    {
                        conn.Open();
                        // Drops only the copies (the keys), never the originals, so the MDB
                        // returns to the set of tables it had before opening.
                        foreach (string name in m_renamedTables.Keys)
                        {
                            using (OleDbCommand commandRename = new OleDbCommand()
                            {
                                Connection = conn,
                                CommandText = "DROP TABLE " + QuoteIdentifier(name)
                            })
                            {
                                // An error on one DROP stops the remaining drops, because the
                                // catch surrounds the whole loop.
                                commandRename.ExecuteNonQuery();
                            }
                        }

                        conn.Close();
                    }
                }
                catch
                {
                }
                // The map is emptied even if some drops failed, so later lookups no longer
                // translate names.
                m_renamedTables.Clear();
            }
        }

        /// <summary>
        ///     Clean all resources capturing by current instance
        /// </summary>
        public void Clear()
        {
            // Returns before RepairOriginalMdbTables when no workspace was opened, so copies made
            // by a rename whose workspace did not open stay in the file.
            if (Workspace == null)
            {
                return;
            }
            // Runs before the tables are released, since it needs WorkspaceDirectory and the
            // rename map but not the COM objects.
            RepairOriginalMdbTables();
            foreach (var tables in FeatureClasses.Values)
            {
                foreach (var table in tables.Values)
                {
                    // Each table was handed out by the ESRI workspace, so it is released here, and
                    // references held by callers of GetTable become unusable.
                    CommonUtils.ReleaseComObject(table);
                }
            }
            FeatureClasses.Clear();
            Rules = null;
            CommonUtils.ReleaseComObject(Workspace);
            Workspace = null;
        }

        private void Open(string path)
        {
            // Resets any previously opened workspace; in the constructors Workspace is still null,
            // so this returns at once.
            Clear();
            FOGLogger.Log(
                string.Format("Workspace opening was started ('{0}')", path), ActiveLoggerFlags.FILE);
            if (WorkspaceType == ImportWorkspaceType.GdbFeatureClass)
            {
                // For a single feature dataset the path names the dataset inside its geodatabase,
                // so its parent folder is opened as the workspace and the last path segment is the
                // dataset name.
                WorkspaceDirectory = Path.GetDirectoryName(path);
                OpenWorkspace();
                // Loads only that dataset's feature classes; standalone classes and tables in the
                // same geodatabase are not indexed.
                LoadFeatureClass(Path.GetFileName(path));
            }
            else
            {
                // All other types open the path itself and index every feature class, feature
                // dataset member and table found.
                WorkspaceDirectory = path;
                OpenWorkspace();
                LoadAllDatasets();
            }

            FOGLogger.Log(
                "Workspace opening was completed", ActiveLoggerFlags.FILE);
        }

        private void OpenForTest(IWorkspace workspace)
        {
            Clear();
            // Mirrors Open, but takes the directory and dataset name from the workspace's own
            // PathName.
            if (WorkspaceType == ImportWorkspaceType.GdbFeatureClass)
            {
                WorkspaceDirectory = Path.GetDirectoryName(workspace.PathName);
                OpenWorkspaceForTest(workspace);
                LoadFeatureClass(Path.GetFileName(workspace.PathName));
            }
            else
            {
                WorkspaceDirectory = workspace.PathName;
                OpenWorkspaceForTest(workspace);
                LoadAllDatasets();
            }

            FOGLogger.Log("Workspace opening was completed", ActiveLoggerFlags.FILE);
        }

        private void OpenWorkspace()
        {
            // An empty directory silently leaves Workspace and Rules null, which later makes
            // LoadAllDatasets and LoadFeatureClass return without loading anything.
            if (string.IsNullOrEmpty(WorkspaceDirectory))
            {
                return;
            }
            // Accepts either a file (such as an .mdb) or a folder (such as a file geodatabase or
            // shapefile directory), and throws after logging otherwise.
            if (!(File.Exists(WorkspaceDirectory) || (Directory.Exists(WorkspaceDirectory))))
            {
                FOGLogger.Log(string.Format("Error: {0}", Resources.INVALID_PATH_WARNING), ActiveLoggerFlags.FILE);
                throw new Exception(Resources.INVALID_PATH_WARNING);
            }
            // The association rules are chosen by the numeric value of the workspace type.
            Rules = Structure.ExternalDBFieldNames.GetDatabaseAssociations((int)WorkspaceType);
            // Renaming must happen before the ESRI workspace opens, otherwise the sanitized copies
            // would not be among its datasets.
            if (WorkspaceType == ImportWorkspaceType.MDB)
                RenameIncorrectMdbTables(WorkspaceDirectory);
            IWorkspaceFactory factory = GetWorkspaceFactory();
            if (factory != null)
            {
                // A type with no factory leaves Workspace null without an error.
                Workspace = factory.OpenFromFile(WorkspaceDirectory, Structure.Application.hWnd);
                FOGLogger.Log(string.Format("ESRI workspace was opened"), ActiveLoggerFlags.FILE);
            }
        }

        private void OpenWorkspaceForTest(IWorkspace workspace)
        {
            // Same guard as OpenWorkspace, but the workspace is taken as given with no existence
            // check.
            if (string.IsNullOrEmpty(WorkspaceDirectory))
            {
                return;
            }
            Rules = Structure.ExternalDBFieldNames.GetDatabaseAssociations((int)WorkspaceType);
            Workspace = workspace;
        }

        private void LoadAllDatasets()
        {
            if (Workspace == null)
            {
                return;
            }
            // First pass: standalone feature classes go under the empty key.
            IEnumDataset datasetEnum = Workspace.Datasets[esriDatasetType.esriDTFeatureClass];
            if (datasetEnum != null)
            {
                IDataset featureClass;
                while ((featureClass = datasetEnum.Next()) != null)
                {
                    AddTable(string.Empty, featureClass);
                    FOGLogger.Log(
                        string.Format("Feature class '{0}' was founded", featureClass.Name),
                        ActiveLoggerFlags.FILE);
                }
                CommonUtils.ReleaseComObject(datasetEnum);
            }

            // Second pass: feature classes nested in feature datasets go under their dataset's
            // name; other subset types are only logged.
            datasetEnum = Workspace.Datasets[esriDatasetType.esriDTFeatureDataset];
            if (datasetEnum != null)
            {
                IDataset featureDataser;
                while ((featureDataser = datasetEnum.Next()) != null)
                {
                    string featureDatasetName = featureDataser.Name;
                    FOGLogger.Log(
                        string.Format("Feature dataset '{0}' was founded", featureDatasetName),
                        ActiveLoggerFlags.FILE);
                    // Subsets lists every dataset inside the feature dataset, which is why each
                    // one's type is checked below.
                    IEnumDataset enumDatasetName = ((IFeatureDataset)featureDataser).Subsets;
                    if (enumDatasetName != null)
                    {
                        IDataset featureClass;
                        while ((featureClass = enumDatasetName.Next()) != null)
                        {
                            if (featureClass.Type == esriDatasetType.esriDTFeatureClass)
                            {
                                AddTable(featureDatasetName, featureClass);
                                FOGLogger.Log(
                                    string.Format("Feature class '{0}' was founded", featureClass.Name),
                                    ActiveLoggerFlags.FILE);
                            }
                            else
                            {
                                FOGLogger.Log(
                                    string.Format("Dataset '{0}' is not feature class", featureClass.Name),
                                    ActiveLoggerFlags.FILE);
                            }
                        }
                        CommonUtils.ReleaseComObject(enumDatasetName);
                    }
                }
                CommonUtils.ReleaseComObject(datasetEnum);
            }

            // Third pass: plain tables go under the empty key, alongside standalone feature
            // classes.
            datasetEnum = Workspace.Datasets[esriDatasetType.esriDTTable];
            if (datasetEnum != null)
            {
                // The try sits inside the loop so a table that fails to open is logged and
                // enumeration continues with the next one; the loop ends only when Next returns
                // null.
                while (true)
                {
                    try
                    {
                        IDataset table;
                        if ((table = datasetEnum.Next()) != null)
                        {
                            string datasetName = table.Name;
                            FOGLogger.Log(string.Format("Table '{0}' was founded", datasetName),
                                    ActiveLoggerFlags.FILE);
                            // Originals that were copied are skipped; their copies are indexed
                            // under the original name by AddTable, so callers see each name once.
                            if (!m_renamedTables.ContainsValue(datasetName))
                            {
                                AddTable(string.Empty, table);
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                    catch
                    {
                        FOGLogger.Log("Error during openning table", ActiveLoggerFlags.FILE);
                    }
                }
                CommonUtils.ReleaseComObject(datasetEnum);
            }
        }

        /// <summary>
        ///     Load feature dataset if exist
        /// </summary>
        /// <param name="featureDatasetName">Name of dataset</param>
        private void LoadFeatureClass(string featureDatasetName)
        {
            // Returns without loading anything if the workspace does not support opening feature
            // datasets.
            IFeatureWorkspace workspace = Workspace as IFeatureWorkspace;
            if (workspace == null)
            {
                return;
            }
            // The dataset name is used both to open the dataset and as the FeatureClasses key for
            // its classes.
            IFeatureDataset dataset = workspace.OpenFeatureDataset(featureDatasetName);
            if (dataset == null)
            {
                return;
            }
            FOGLogger.Log(
                string.Format("Feature dataset '{0}' was founded", featureDatasetName), ActiveLoggerFlags.FILE);
            IEnumDataset enumDataset = dataset.Subsets;
            if (enumDataset == null)
            {
                return;
            }
            IDataset datasetName;
            // Non-feature-class subsets are logged but not indexed, matching the nested pass of
            // LoadAllDatasets.
            while ((datasetName = enumDataset.Next()) != null)
            {
                if (datasetName.Type == esriDatasetType.esriDTFeatureClass)
                {
                    AddTable(featureDatasetName, datasetName);
                    FOGLogger.Log(
                        string.Format("Feature class '{0}' was founded", datasetName.Name),
                        ActiveLoggerFlags.FILE);
                }
                else
                {
                    FOGLogger.Log(
                        string.Format("Dataset '{0}' is not feature class", datasetName.Name),
                        ActiveLoggerFlags.FILE);
                }
            }
            CommonUtils.ReleaseComObject(enumDataset);
        }

        /// <summary>
        ///     Get workspace factory specified for needed workspace type
        /// </summary>
        /// <returns></returns>
        private IWorkspaceFactory GetWorkspaceFactory()
        {
            // Builds a factory only for the types in this array; any other type gets null, and
            // OpenWorkspace then leaves Workspace unset.
            WorkspaceFactoryListConstructor constructor = new WorkspaceFactoryListConstructor();
            ImportWorkspaceType[] exceptTypes = new[]
                           {
                               ImportWorkspaceType.GdbPersonalGeodatabase,
                               ImportWorkspaceType.FileGeodatabase,
                               ImportWorkspaceType.AccessPathSingleTable,
                               ImportWorkspaceType.GdbFeatureClass,
                               ImportWorkspaceType.AccessSingleTable,
                               ImportWorkspaceType.ShapeFile,
                               ImportWorkspaceType.Autocad,
                           };
            if (exceptTypes.Contains(WorkspaceType))
            {
                return constructor.CreateWorkspaceFactory(WorkspaceType);
            }
            return null;
        }

        /// <summary>
        ///     Add table into collection of feature classes if table presented in discrete dataset
        /// </summary>
        /// <param name="featureDatasetName">Name of dataset</param>
        /// <param name="dataset">Instance of ESRI dataset</param>
        private void AddTable(string featureDatasetName, IDataset dataset)
        {
            // Datasets that are not ITable are silently dropped, and the per-dataset dictionary is
            // created on first use.
            ITable table = dataset as ITable;
            if (table != null)
            {
                IDictionary<string, ITable> foundedTables;
                if (!FeatureClasses.TryGetValue(featureDatasetName, out foundedTables))
                {
                    foundedTables = new Dictionary<string, ITable>();
                    FeatureClasses.Add(featureDatasetName, foundedTables);
                }
                string realName;
                // A sanitized copy such as "PipeLine" is stored under its original name
                // "Pipe-Line"; a later item with the same key overwrites the earlier one.
                string key = m_renamedTables.TryGetValue(dataset.Name, out realName) ? realName : dataset.Name;
                foundedTables[key] = table;
            }
        }

        /// <summary>
        ///     Wait while one of changed mdb tables will be present in mdb view
        /// </summary>
        /// <param name="path">Path to mdb workspace</param>
        private void WaitMDBForPendingChanges(string path)
        {
            // Checks just one of the copies, on the assumption that the others become visible
            // together with it.
            string firstMdbTable = m_renamedTables.Keys.FirstOrDefault();
            if (!string.IsNullOrEmpty(firstMdbTable))
            {
                // A separate Access workspace is opened just for polling, independent of the
                // workspace GetWorkspaceFactory later creates.
                IWorkspaceFactory workspaceFactory = (IWorkspaceFactory)new AccessWorkspaceFactoryClass();
                IWorkspace2 lWorkspace = (IWorkspace2)workspaceFactory.OpenFromFile(path, Structure.Application.hWnd);
                if (!string.IsNullOrEmpty(firstMdbTable))
                {
                    // Polls until the copy exists as a table, with no upper limit on the number of
                    // attempts.
                    while (!lWorkspace.get_NameExists(esriDatasetType.esriDTTable, firstMdbTable))
                    {
                        // Joining the current thread on itself never completes, so each call
                        // simply blocks for the full 1000 ms.
                        Thread.CurrentThread.Join(1000);
                    }
                }
            }
        }

        /// <summary>
        /// Get workspace factories for all supported types
        /// </summary>
        /// <returns></returns>
        protected static Dictionary<ImportWorkspaceType, IWorkspaceFactory> GetWorkspaceFactories()
        {
            // A fresh constructor builds one factory per supported type on every call.
            WorkspaceFactoryListConstructor constructor = new WorkspaceFactoryListConstructor();
            return constructor.CreateWorkspacesForAllSupportedTypes();
        }

        private static string QuoteIdentifier(string name)
        {
            // Wraps a name in brackets for Jet SQL and doubles any closing bracket inside it:
            // "a]b" becomes "[a]]b]".
            return "[" + name.Replace("]", "]]") + "]";
        }
    }
}
