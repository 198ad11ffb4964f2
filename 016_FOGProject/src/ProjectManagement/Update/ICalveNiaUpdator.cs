using FOG.Interfaces;

namespace FOG.Project.ProjectManagement.Update
{
    /// <summary>
    /// Updates the database of one project workspace to the current structure; entries of the run
    /// go to Log.
    /// </summary>
    public interface ICalveNiaUpdator
    {
        string Caption { get; }

        string TypeName { get; }

        ICalveNiaWorkspaceName WorkspaceName { get; set; }

        FogInvariantRepositoryDescription RepositoryLayout { get; set; }

        IFogProgressBar ProgressBar { get; set; }

        IEventLog Log { get; set; }

        void Perform();
    }
}
