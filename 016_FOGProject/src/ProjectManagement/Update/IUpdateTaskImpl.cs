
/*
 * Holds only the perform step, without a log or a task name.
 */
namespace FOG.Project.ProjectManagement.Update {

    public interface IUpdateTaskImpl {

        void Perform( ICalveNiaWorkspaceName workspaceName );

    }
}
