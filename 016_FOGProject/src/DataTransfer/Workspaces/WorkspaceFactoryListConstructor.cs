/*
 * Creates ArcGIS workspace factories for the supported import source types. CreateWorkspaceFactory
 * maps one type to a new factory object. The list methods call it for each requested type and
 * collect the results in a dictionary keyed by type. They cover the given types, all five
 * supported types, or all of them except Autocad.
 */
namespace FOG.Project.DataTransfer.Workspaces {
    using System;
    using System.Collections.Generic;
    using ESRI.ArcGIS.DataSourcesFile;
    using ESRI.ArcGIS.DataSourcesGDB;
    using ESRI.ArcGIS.DataSourcesOleDB;
    using ESRI.ArcGIS.Geodatabase;
    using FOG.Interfaces;

    /// <summary>
    /// Creates workspace factories for the import source types.
    /// </summary>
    public class WorkspaceFactoryListConstructor {
        #region Public methods
        /// <summary>
        /// A repeated type overwrites its entry with a second new factory, and an empty argument
        /// list gives an empty dictionary. Every call creates new factory objects, so separate
        /// results share nothing.
        /// </summary>
        public Dictionary<ImportWorkspaceType, IWorkspaceFactory> CreateWorkspacesFor(params ImportWorkspaceType[] workspaceTypes) {
            var result = new Dictionary<ImportWorkspaceType, IWorkspaceFactory>();
            foreach (var type in workspaceTypes) {
                result[type] = this.CreateWorkspaceFactory(type);
            }
            return result;
        }

        public Dictionary<ImportWorkspaceType, IWorkspaceFactory> CreateWorkspacesForAllSupportedTypes() {
            return this.CreateWorkspacesFor(
                ImportWorkspaceType.ShapeFile,
                ImportWorkspaceType.AccessDatabase,
                ImportWorkspaceType.FileGeodatabase,
                ImportWorkspaceType.Autocad,
                ImportWorkspaceType.Spreadsheet);
        }

        /// <summary>
        /// The same list as the method above, minus Autocad.
        /// </summary>
        public Dictionary<ImportWorkspaceType, IWorkspaceFactory> CreateWorkspacesForAllButCad() {
            return this.CreateWorkspacesFor(new[] {
                                               ImportWorkspaceType.ShapeFile,
                                               ImportWorkspaceType.AccessDatabase,
                                               ImportWorkspaceType.FileGeodatabase,
                                               ImportWorkspaceType.Spreadsheet
                                           });
        }

        /// <summary>
        /// Each call returns a new factory instance of the class that matches the type.
        /// </summary>
        public IWorkspaceFactory CreateWorkspaceFactory(ImportWorkspaceType workspaceType) {
            switch (workspaceType) {
            case ImportWorkspaceType.FileGeodatabase:
                return (IWorkspaceFactory)new FileGDBWorkspaceFactoryClass();
            case ImportWorkspaceType.AccessDatabase:
                return (IWorkspaceFactory)new AccessWorkspaceFactoryClass();
            case ImportWorkspaceType.Autocad:
                return (IWorkspaceFactory)new CadWorkspaceFactoryClass();
            case ImportWorkspaceType.ShapeFile:
                return (IWorkspaceFactory)new ShapefileWorkspaceFactoryClass();
            case ImportWorkspaceType.Spreadsheet:
                return (IWorkspaceFactory)new ExcelWorkspaceFactoryClass();
            default:
                // Any enum value without a case here throws, including values cast from integers
                // outside the listed members.
                throw new ArgumentOutOfRangeException(nameof(workspaceType));
            }
        }
        #endregion
    }
}
