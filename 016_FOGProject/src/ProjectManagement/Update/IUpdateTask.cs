/*
 * A named update step that runs against a workspace name and has a settable event log.
 */
namespace FOG.Project.ProjectManagement.Update {

    
    public interface IUpdateTask
    {
        void Perform( ICalveNiaWorkspaceName workspaceName );

        IEventLog Log { get; set; }

        string TaskName { get; }
    }
}
