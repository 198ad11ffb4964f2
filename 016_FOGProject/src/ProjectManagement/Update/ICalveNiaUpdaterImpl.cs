/*
 * Exposes a settable project context for an updater implementation.
 */
namespace FOG.Project.ProjectManagement.Update {

    public interface ICalveNiaUpdaterImpl {

        CalveNiaUpdaterProjectContext ProjectContext { get; set; }
    }
}
