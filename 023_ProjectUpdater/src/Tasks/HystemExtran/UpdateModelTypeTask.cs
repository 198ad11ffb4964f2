/*
 * Sets the value attribute of the Engine property in the metadata.xml file beside the workspace to
 * ModelType, which must be assigned before Perform runs.
 */
using System;
using System.IO;
using System.Xml;
using FOG.Common;
using FOG.Project.ProjectManagement.Update;
using FOG.Project.ProjectManagement.Update.Subtasks;
using ProjectUpdater.Properties;

namespace ProjectUpdater.Tasks.HystemExtran
{
	/// <summary>
	/// Updates metadata file so that it specifies 
	/// the model type of the project.
	/// </summary>
	public class UpdateModelTypeTask : ProjectUpdateSubTask
	{
		private const string METADATA_FILE_NAME = "metadata.xml";

		public string ModelType { get; set; }

		protected override void DoPerform(ICalveNiaWorkspaceName workspaceName)
		{
			string parentDir = Path.GetDirectoryName(workspaceName.Workspace.PathName);
			if (string.IsNullOrEmpty(parentDir))
			{
				throw new Exception("Can't access parent directory for workspace");
			}
			string metadataFile = Path.Combine(parentDir, METADATA_FILE_NAME);
			UpdateModelTypeInMetadata(metadataFile);
		}

		private void UpdateModelTypeInMetadata(string metadataFile)
		{
			// A missing metadata file is logged as a failure and the task returns without
			// throwing, whereas a missing Engine node further down does throw.
			if (!File.Exists(metadataFile))
			{
				Log.AddEntry(TaskName,
				             string.Format(Resources.CANT_FIND_METADATA_FILE_TEMPLATE, metadataFile),
				             EventType.Failed);
				return;
			}
			// The file is made writable before loading because the same path is saved back in
			// place.
			FileSystemContext.Default.MakeFileWritable(metadataFile);

			var document = new XmlDocument();
			document.Load(metadataFile);

			// Specify model type
			XmlNode modelType =
				document.SelectSingleNode("//TASKS/TASK[@id='Metadata fields']/SIMPLE_PROPERTY[@name='Engine']");
			// The XPath searches the whole document for a TASKS element whose TASK child has the
			// id 'Metadata fields', and takes that TASK's SIMPLE_PROPERTY named 'Engine'.
			if (modelType == null || modelType.Attributes == null)
			{
				throw new Exception("Engine property is not specified or has no value");
			}
			modelType.Attributes["value"].Value = ModelType;

			document.Save(metadataFile);
		}

		public override string TaskName
		{
			get
			{
				return Resources.UPDATE_MODEL_TYPE_TASK_NAME;
			}
		}
	}
}
