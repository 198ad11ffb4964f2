/*
 * Replaces the map step with UpdateExternalMapContentTask, which opens the first .mxd found
 * directly in the workspace's parent folder, and runs it through PerformTask.
 */
using FOG.Project.ProjectManagement.Update;
using FOG.Project.ProjectManagement.Update.Subtasks;

namespace ProjectUpdater.Tasks
{
	public class ExternalUpdateFieldsAndDatasetsTask : UpdateFieldsAndDatasetsTask
	{
		public ExternalUpdateFieldsAndDatasetsTask()
		{
			m_addMissingDatasetsToMapTask = new UpdateExternalMapContentTask();
		}

		protected override void PerformAddMissingDatasetsToMapTask(ICalveNiaWorkspaceName workspaceName)
		{
			PerformTask(m_addMissingDatasetsToMapTask, workspaceName);
		}
	}
}
