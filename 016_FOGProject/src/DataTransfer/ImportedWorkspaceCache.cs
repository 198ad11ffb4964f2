using ESRI.ArcGIS.Geodatabase;
using System.Collections.Generic;
namespace FOG.Project.DataTransfer
{
	/// <summary>
	/// Must be created at several importers from the same source. Therefore, workspaces can be accessed faster, if already opened
	/// Use ImportedWorkspaceCache.Clear(), when you want to release file locks (at the end of import process)
	/// </summary>
	public class ImportedWorkspaceCache
	{
		private Dictionary<string, ImportWorkspace> m_workspaceCache;
		public ImportedWorkspaceCache()
		{
			m_workspaceCache = new Dictionary<string, ImportWorkspace>();
		}
		/// <summary>
		/// Returns null for a path that was never added, instead of throwing.
		/// </summary>
		public ImportWorkspace this[string path]
		{
			get
			{
				ImportWorkspace ret = null;
				m_workspaceCache.TryGetValue(path, out ret);
				return ret;
			}
		}

		public bool Contains(string path)
		{
			return m_workspaceCache.ContainsKey(path);
		}

		public void Add(string path, ImportWorkspace workspace)
		{
			// Adding an already cached path is ignored, so the first workspace stored for that
			// path is kept.
			if (!m_workspaceCache.ContainsKey(path))
			{
				m_workspaceCache.Add(path, workspace);
			}
		}

		/// <summary>
		/// Remove releases all the workspace links to ITables. 
		/// </summary>
		/// <param name="workspace">Workspace, which object are to be released</param>
		public void Remove(ImportWorkspace workspace)
		{
			if(workspace != null)
			{
				// Removes the entry keyed by the workspace's directory, so the key used when
				// adding must be that directory.
				Remove(workspace.WorkspaceDirectory);
			}
		}
		/// <summary>
		/// Remove releases all the workspace links to ITables. 
		/// </summary>
		/// <param name="workspacePath">Id key for workspace which must be released</param>
		public void Remove(string workspacePath)
		{
			ImportWorkspace workspace;
			if (m_workspaceCache.TryGetValue(workspacePath, out workspace))
			{
				// The workspace is cleared before it is dropped from the cache, which releases its
				// table references.
				workspace.Clear();
				m_workspaceCache.Remove(workspacePath);
			}
		}

		public void Clear()
		{
			// Clears every workspace to release file locks, then empties the cache; call this at
			// the end of the import.
			foreach (var workspace in m_workspaceCache.Values)
			{
				workspace.Clear();
			}
			m_workspaceCache.Clear();
		}
	}
}
