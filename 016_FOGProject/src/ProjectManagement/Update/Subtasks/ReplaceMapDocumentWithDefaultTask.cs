/*
 * Overwrites each map document in the workspace's parent directory with the default template map
 * document for the project type. It then runs the task that sets the metadata Initialized flag to
 * False, sharing this task's log.
 */
using System;
using System.IO;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Project.ProjectManagement.Update.Subtasks {
    public class ReplaceMapDocumentWithDefaultTask : ProjectUpdateSubTask {
        private const string MAP_DOCUMENT_FILTER = "*.mxd";

        public ICalveNiaTemplateDataset TemplateDataset { get; set; }

        protected override void DoPerform(ICalveNiaWorkspaceName workspaceName) {
            
            string defaultMapDocummentLocation = TemplateDataset.GetPathToDefaultTemplateMapDocument(workspaceName.ProjectType);
            var repositoryPath = Path.GetDirectoryName(workspaceName.Workspace.PathName);
            if (repositoryPath == null)
                throw new Exception("Can't get parent directory path for workspace");

            // Only .mxd files directly in that directory match, and subdirectories are not
            // searched. When none are found, nothing is copied, but the metadata flag is still
            // reset.
            string[] repositoryMapDocuments = Directory.GetFiles(repositoryPath, MAP_DOCUMENT_FILTER);
            foreach (string mapDocument in repositoryMapDocuments) {
                // Each file is made writable before it is deleted, and the template is copied in
                // under the same name, so the document keeps its file name.
                FOG.Common.FileSystemContext.Default.MakeFileWritable(mapDocument);
                FOG.Common.FileSystemContext.Default.DeleteFile(mapDocument);
                FOG.Common.FileSystemContext.Default.CopyFile(defaultMapDocummentLocation, mapDocument);
            }

            // The map document isn't really enough to bring the app up
            // with only valid changes. Also have to set the metadata Initialized flag 
            // to be false.
            var updateMetadataTask = new UpdateIsInitializedFlagInMetadataTask {Log = Log};
            updateMetadataTask.Perform(workspaceName);
        }

        public override string TaskName {
            get { return FOG.Common.Properties.Resources.REPLACE_MAP_DOCUMENT_TASK_NAME; }
        }
    }
}
