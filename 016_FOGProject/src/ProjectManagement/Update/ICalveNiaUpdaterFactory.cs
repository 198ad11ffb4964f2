/*
 * Declares a factory that builds an updater for a project within an application context.
 */
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.ProjectManagement.Update {

    public interface ICalveNiaUpdaterFactory {

        ICalveNiaUpdator CreateUpdater( ICalveNia project, ApplicationContext applicationContext );
    }
}
