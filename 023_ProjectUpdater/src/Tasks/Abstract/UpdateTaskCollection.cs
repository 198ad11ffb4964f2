using System.Collections;
using System.Collections.Generic;
using FOG.Project.ProjectManagement.Update;
using FOG.Project.ProjectManagement.Update.Subtasks;

namespace ProjectUpdater.Tasks.Abstract
{
	/// <summary>
	/// Composite update task allows to combine
	/// few update tasks into a single one.
	/// </summary>
	public abstract class UpdateTaskCollection : ProjectUpdateSubTask, IEnumerable<IUpdateTask>
	{
		private readonly List<IUpdateTask> m_updateTasks = new List<IUpdateTask>();

		public void Add(IUpdateTask task)
		{
			m_updateTasks.Add(task);
		}

        public IEnumerator<IUpdateTask> GetEnumerator()
        {
			return m_updateTasks.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
	        return GetEnumerator();
        }

        protected override void DoPerform(ICalveNiaWorkspaceName workspaceName)
        {
			// ReSharper disable PossibleMultipleEnumeration
			InitializeLogByDefaultIfNull();
            // Subtasks run in the order they were added, each on the same workspace, so a later
            // subtask sees the changes an earlier one made.
            foreach (var task in this)
            {
				// Every subtask writes to the composite's log, so one run yields one combined log.
				task.Log = Log;
                task.Perform(workspaceName);
            }
			// ReSharper restore PossibleMultipleEnumeration
        }
	}
}
