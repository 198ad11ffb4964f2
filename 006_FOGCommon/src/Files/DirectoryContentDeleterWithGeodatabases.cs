using ESRI.ArcGIS.Geodatabase;
using FOG.Common.ArcGisSystem;

namespace FOG.Common.Files
{
    /// <summary>
    /// A deleter that removes a file geodatabase folder as a whole through its workspace, so that
    /// the geodatabase and its locks go together; other folders are deleted as usual.
    /// </summary>
    public class DirectoryContentDeleterWithGeodatabases : DirectoryContentDeleter
    {
        protected override void DeleteDirectoryContent(RelativeDirectory targetDirectory)
        {
            IWorkspaceFactory factory = WorkspaceFactoryContext.Default.GetOrCreateFileGdbWorkspaceFactory();
            if (factory.IsWorkspace(targetDirectory.AbsolutePath))
            {
                var geodatabase = (IDataset)factory.OpenFromFile(targetDirectory.AbsolutePath, 0);
                if (geodatabase.CanDelete())
                {
                    geodatabase.Delete();
                    return;
                }
            }
            base.DeleteDirectoryContent(targetDirectory);
        }
    }
}
