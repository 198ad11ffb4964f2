/*
 * Base class for tasks that run child tasks. PerformTask gives each child this task's Log, then
 * logs any exception the child throws as critical under the child's name instead of passing it on.
 */
using System;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Common.Controls;
using FOG.Project.ProjectManagement.Update.Abstract;

namespace FOG.Project.ProjectManagement.Update.Subtasks
{
    public abstract class CompositeUpdateTask : ProjectUpdateSubTask
    {
        protected void PerformTask(IUpdateTask task, ICalveNiaWorkspaceName workspace)
        {
            task.Log = Log;
            try
            {
                task.Perform(workspace);
            }
            catch (System.Exception ex)
            {
                Log.AddEntry(task.TaskName, ex.Message, EventType.Critical);
            }
            
        }
    }
}
