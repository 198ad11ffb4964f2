using System;
using System.IO;
using System.Linq;
using ESRI.ArcGIS.Carto;
using FOG.Common;
using FOG.Project.ProjectManagement.Update;
using FOG.Project.ProjectManagement.Update.Subtasks;
using ProjectUpdater.Properties;

namespace ProjectUpdater.Tasks
{
	internal class UpdateExternalMapContentTask : UpdateMapContentTask
	{
		private IMapDocument m_mapDocument;

		/// <summary>
		/// Only the first .mxd in the project root is opened. If none is found, a message is logged
		/// and null is returned.
		/// </summary>
		protected override IMap OpenMap(ICalveNiaWorkspaceName workspaceName)
		{
			// Locate the only map document that is in project root folder
			string[] mapFiles = GetMapFilesForTargetDataset(workspaceName);
			if (mapFiles == null || mapFiles.Length == 0)
			{
				Log.AddEntry(TaskName, Resources.CAN_T_FIND_MAP_DOCUMENT_TO_UPDATE, EventType.Message);
				return null;
			}
			m_mapDocument = new MapDocument();
			m_mapDocument.Open(mapFiles.First(), string.Empty);
			// Only the first data frame of the document is updated.
			return m_mapDocument.Map[0];
		}

		private string[] GetMapFilesForTargetDataset(ICalveNiaWorkspaceName workspaceName)
		{
			string mdbFilePath = workspaceName.Workspace.PathName;
			// map document is located in the folder higher one step
			string projectRoot = Path.GetDirectoryName(mdbFilePath);
			if (string.IsNullOrEmpty(projectRoot))
			{
				throw new InvalidOperationException("Can't locate parent directory for target workspace");
			}
			return FileSystemContext.Default.GetFilesFromDirectory(projectRoot, "*.mxd", SearchOption.TopDirectoryOnly);
		}

		/// <summary>
		/// The document is saved and closed only when OpenMap has already run.
		/// </summary>
		protected override void SaveMap()
		{
			if (m_mapDocument != null)
			{
				m_mapDocument.Save(true, true);
				m_mapDocument.Close();
			}
		}
	}
}
