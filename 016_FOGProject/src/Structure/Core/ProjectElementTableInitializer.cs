/*
 * Locates the table for a project element definition. For a concrete element class marked
 * external, it first looks for a file geodatabase under the project's site folder. Otherwise, or
 * when that search yields no workspace, it uses the context's workspace. Such external tables may
 * be missing and come back as null, while any other missing table raises
 * FogDataInconsistencyException.
 */
using System;
using System.IO;
using FOG.Common;
using FOG.Interfaces;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Project.Structure.Core
{
    public class ProjectElementTableInitializer : IFogDataLayerInitializer
    {
        #region Implementation of IFogDataLayerInitializer
        public ITable LocateTable(IFogPublicDbSetDefinition definition, IFogDbContext structure)
        {
            FogPublicElementDefinition elementDefinition = definition as FogPublicElementDefinition;

            if (elementDefinition == null)
            {
                throw new ArgumentOutOfRangeException("definition", "FogPublicElementDefinition is expected");
            }

            var isConcreteObject = elementDefinition.ClassType == ObjectClassType.ConcreteElementClass;
            var isMissedObject = isConcreteObject && elementDefinition.IsExternal;

            IWorkspace workspace = null;
            if (isMissedObject)
            {
                // The context must be an IFogStructure here, or the cast throws
                // InvalidCastException.
                var project = ((IFogStructure)structure).Project;

                // The path is built from the site path, then the default urban folder, then the
                // geodatabase folder, all taken from the repository description.
                var projectPath = Path.Combine(project.Metadata.SitePath, project.ConfigurationManager.RepositoryDescription.DefaultUrbanFolderName);
                var gdbPath = Path.Combine(projectPath, project.ConfigurationManager.RepositoryDescription.GdbSiteFolderName);

                // If the folder is absent or TryOpenWorkspaceFromFile returns null, workspace
                // stays null and the context's workspace is used below.
                if (Directory.Exists(gdbPath))
                {
                    workspace = GdbUtils.TryOpenWorkspaceFromFile(gdbPath, Common.WorkspaceType.Gdb);
                }
            }

            if (workspace == null)
            {
                workspace = structure.Workspace;
            }

            ITable table = GdbUtils.OpenDatasetFromWorkspaceAsTable(workspace, definition.DBName);

            if (table == null && !isMissedObject)
            {
                throw new FogDataInconsistencyException(String.Format("Can't open the table/feature class for the name '{0}'.", definition.DBName));
            }

            return table as ITable;
        }


        public IFogPublicDbSetDefinition CreateDataLayerDefinition()
        {
            return new FogPublicElementDefinition();
        }
        #endregion
    }
}
