/*
 * Gives updaters a map to work on when they run outside a host application. OpenMap finds the .mxd
 * files in the folder that contains the target workspace, opens the first one and returns its
 * first map. The open document is kept in a field so that SaveMap can save and close it later.
 * OpenMap must therefore come first, and SaveMap does nothing if no document was opened.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using ESRI.ArcGIS.Carto;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Common.Controls;
using FOG.Project.ProjectManagement.Update;
using FOG.Project.ProjectManagement.Update.Abstract;
using ProjectUpdater.Properties;
using Path = System.IO.Path;

namespace ProjectUpdater
{
    public class ExternalProjectUpdaterProjectContext : CalveNiaUpdaterProjectContext
    {
        private IMapDocument m_mapDocument;

        public ExternalProjectUpdaterProjectContext(FOG.Interfaces.IFogApplication fogApplication) : base(fogApplication)
        {
        }

        /// <summary>
        /// For a workspace at C:\Projects\A\data.gdb, the search covers C:\Projects\A only, not
        /// subfolders. The first file in the returned order is opened. An empty or null result
        /// becomes a validation error.
        /// </summary>
        public override IMap OpenMap(ICalveNiaWorkspaceName workspaceName)
        {
            string[] mapFilesForTargetDataset = GetMapFilesForTargetDataset(workspaceName);
            if (mapFilesForTargetDataset == null || mapFilesForTargetDataset.Length == 0)
                throw new FogValidationException(Resources.CAN_T_FIND_MAP_DOCUMENT_TO_UPDATE);
            m_mapDocument = new MapDocumentClass();
            m_mapDocument.Open(mapFilesForTargetDataset.First(), string.Empty);

            // Only the first data frame is returned, so any other frames in the document are not
            // updated.
            var map = m_mapDocument.Map[0]; // return first map
            return map;
        }

        public override void SaveMap()
        {
            if (m_mapDocument != null)
            {
                // Saves the document in place, then closes it.
                m_mapDocument.Save(true, true);
                m_mapDocument.Close();
            }
        }


        private string[] GetMapFilesForTargetDataset(ICalveNiaWorkspaceName workspaceName)
        {
            string workspaceDirectory = workspaceName.Workspace.PathName;
            string workspaceParentDirectory = Path.GetDirectoryName(workspaceDirectory);
            // GetDirectoryName returns null for a root path such as C:\, so a workspace at a drive
            // root is rejected here.
            if (string.IsNullOrEmpty(workspaceParentDirectory))
                throw new InvalidOperationException("Can't locate parent directory for target workspace");
            return FileSystemContext.Default.GetFilesFromDirectory(
                workspaceParentDirectory, "*.mxd", SearchOption.TopDirectoryOnly);
        }
    }
}
