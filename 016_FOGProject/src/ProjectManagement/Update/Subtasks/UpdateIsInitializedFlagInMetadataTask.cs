/*
 * Sets the Initialized property in the workspace's metadata file to False, locating the file
 * beside the workspace and editing it in place through the metadata editor.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Common.Controls;
using FOG.Common.Properties;

namespace FOG.Project.ProjectManagement.Update.Subtasks {
    public class UpdateIsInitializedFlagInMetadataTask : ProjectUpdateSubTask {
        
        private readonly FogMetadataFileLocator m_metadataFileLocator = new FogMetadataFileLocator();


        protected override void DoPerform(ICalveNiaWorkspaceName workspaceName) {
            
            string metadataFile = m_metadataFileLocator.GetMetadataFilePath(workspaceName);
            ResetIsInitializedFlagInMetadata(metadataFile);
        }

        /// <summary>
        /// Only a validation failure, such as a missing metadata file, is logged as critical here.
        /// Other errors, like a missing metadata fields section or a missing directory from the
        /// locator, propagate to the caller.
        /// </summary>
        private void ResetIsInitializedFlagInMetadata(string metadataFile) {
            try {
                var editor = new FogMetadataExternalEditor(metadataFile);
                editor.InsertOrUpdateSingleProperty("Initialized", "False");
            } catch (FogValidationException ex) {
                Log.AddEntry(TaskName, ex.Message, EventType.Critical);
            }
        }

        public override string TaskName {
            get
            {
                return Resources.UPDATE_IS_INITIALIZED_STATUS_TASK;
            }
        }
    }
}
