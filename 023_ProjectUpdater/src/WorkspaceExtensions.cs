using ESRI.ArcGIS.Geodatabase;

namespace ProjectUpdater
{
    /// <summary>
    /// The workspace views the update tasks take of a project workspace.
    /// </summary>
    public static class WorkspaceExtensions
    {
        public static IWorkspaceEdit ToWorkspaceEdit(this IWorkspace workspace)
        {
            return (IWorkspaceEdit) workspace;
        }

        public static IFeatureWorkspace ToFeatureWorkspace(this IWorkspace workspace)
        {
            return (IFeatureWorkspace) workspace;
        }
    }
}
