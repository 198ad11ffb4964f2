/*
 * Builds the path of the metadata XML file that sits in the workspace's parent directory, using a
 * file name from a repository description that is created on first use and then reused.
 */
using System.IO;
using ESRI.ArcGIS.Geodatabase;


namespace FOG.Project.ProjectManagement.Update.Subtasks {
    public class FogMetadataFileLocator {
        private FogInvariantRepositoryDescription m_repositoryDescription;

        private FogInvariantRepositoryDescription RepositoryDescription {
            get { return m_repositoryDescription ?? (m_repositoryDescription = new FogInvariantRepositoryDescription()); }
        }

        public string GetMetadataFilePath(ICalveNiaWorkspaceName workspaceName) {
            string repositoryPath = Path.GetDirectoryName(workspaceName.Workspace.PathName);
            // An empty or missing parent directory throws; a null path is reported with an empty
            // message.
            if (string.IsNullOrEmpty(repositoryPath) || !Directory.Exists(repositoryPath))
                throw new DirectoryNotFoundException(repositoryPath ?? string.Empty);
            return Path.Combine(repositoryPath, RepositoryDescription.MetadataXmlFileName);
        }
    }
}
