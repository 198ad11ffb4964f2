/*
 * Update subtask that runs a list of update tasks in the order they were added, giving all of them
 * the collection's log.
 */
using System.Collections;
using System.Collections.Generic;
using FOG.Project.ProjectManagement.Update.Subtasks;

namespace FOG.Project.ProjectManagement.Update.Abstract
{
    public abstract class UpdateTaskCollection : ProjectUpdateSubTask, IEnumerable<IUpdateTask>
    {
        /// <summary>
        /// Duplicates are allowed, and a task added twice runs twice.
        /// </summary>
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

        /// <summary>
        /// Log is created if missing before being given to each task. An exception from one task
        /// stops the rest from running.
        /// </summary>
        protected override void DoPerform(ICalveNiaWorkspaceName workspaceName)
        {
            InitializeLogByDefaultIfNull();
            foreach (var task in this)
            {
                task.Log = Log;
                task.Perform(workspaceName);
            }
        } 
    }
}
