/*
 * Runs an update task through IUpdateTaskImpl.Perform. The database variant wraps the run in one
 * workspace edit session and edit operation, saving the edits on success. On an exception it
 * aborts the edit operation, stops editing without saving, and rethrows.
 */
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Project.ProjectManagement.Update.Subtasks
{
  public class TaskExecutor
  {
    public virtual void PerformTask(IUpdateTask task, ICalveNiaWorkspaceName workspaceName)
    {
      ((IUpdateTaskImpl) task).Perform(workspaceName);
    }
  }

  public class DatabaseEditingTaskExecutor : TaskExecutor
  {
    /// <summary>
    /// StartEditing(false) opens the session without undo and redo. The workspace must implement
    /// IWorkspaceEdit.
    /// </summary>
    public override void PerformTask(IUpdateTask task, ICalveNiaWorkspaceName workspaceName)
    {
      ((IWorkspaceEdit) workspaceName.Workspace).StartEditing(false);
      ((IWorkspaceEdit) workspaceName.Workspace).StartEditOperation();
      try {
        base.PerformTask(task, workspaceName);
        ((IWorkspaceEdit) workspaceName.Workspace).StopEditOperation();
        ((IWorkspaceEdit) workspaceName.Workspace).StopEditing(true);
      }
      catch {
        ((IWorkspaceEdit) workspaceName.Workspace).AbortEditOperation();
        ((IWorkspaceEdit) workspaceName.Workspace).StopEditing(false);
        throw;
      }
    }
  }
}
