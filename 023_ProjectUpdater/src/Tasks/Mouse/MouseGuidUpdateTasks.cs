/*
 * Registers six UpdateGuidTask entries, one for each row of the table in the class comment. They
 * are added in this order: Pipe cross section, Pipe material, Pump, Basin, Regulation, Catchment.
 * The inherited UpdateTaskCollection.DoPerform runs them in that order, sharing the collection's
 * Log and the same workspace name, and CreateExecutor supplies a DatabaseEditingTaskExecutor for
 * the collection.
 */
using FOG.Project.ProjectManagement.Update;
using FOG.Project.ProjectManagement.Update.Subtasks;
using ProjectUpdater.Properties;
using FOG.Project.ProjectManagement.Update.Abstract;

namespace ProjectUpdater.Tasks.Mouse
{
	/// <summary>
	/// This task will update all object identifiers with GUIDs
	/// on tables as follows
	/// </summary>
///<list type="table">
///<listheader>
///<term>Target Table</term>
///<definition>Target Column</definition>
///<definition>Dictionary Table</definition>
///<definition>Dictionary Table Column</definition>
///</listheader>
///<item>
///<definition>Pipe</definition>
///<definition>CRO_SEC_ID</definition>
///<definition>CrossSection</definition>
///<definition>ID</definition> 
///</item> 
///<item>
///<definition>Pipe</definition>
///<definition>MaterialID</definition>
///<definition>Material</definition>
///<definition>MaterialID</definition> 
///</item> 
///<item>
///<definition>Pump</definition>
///<definition>QMaxSetID</definition>
///<definition>TabularData</definition> 
///<definition>ID</definition> 
///</item>
///<item>
///<definition>Basin</definition>
///<definition>Bas_DatasetID</definition>
///<definition>TabularData</definition> 
///<definition>ID</definition> 
///</item> 
///<item> 
///<definition>Regulation</definition>
///<definition>DATASET_ID</definition>
///<definition>TabularData</definition>
///<definition>ID</definition>
///</item> 
///<item>
///<definition>Catchment</definition>
///<definition>A_TAC_CURVEID</definition>
///<definition>TabularData</definition>
///<definition>ID</definition> 
///</item> 
///</list>
	internal class MouseGuidUpdateTasks : UpdateTaskCollection
	{
		protected override TaskExecutor CreateExecutor()
		{
			return new DatabaseEditingTaskExecutor();
		}

		/// <summary>
		/// Nothing runs here: the tasks are only configured and queued, and the workspace is
		/// supplied later through DoPerform.
		/// </summary>
		public MouseGuidUpdateTasks()
		{
			// CrossSection and Material are opened with the single-argument DatasetConnection
			// constructor, while every other dataset in this class passes true as a second
			// argument.
			var pipeCrossSectionTask = new UpdateGuidTask
			                           	{
			                           		TargetDataset = new DatasetConnection("Pipe", true),
			                           		TargetFieldName = "CRO_SEC_ID",
											DictionaryTable = new DatasetConnection("CrossSection"),
											DictionaryIdField = "ID",
			                           		DictionaryGuidField = "GUID"
			                           	};
			// The target column and the dictionary id column share the name MaterialID but belong
			// to different tables.
			var pipeMaterialTask = new UpdateGuidTask
			                       	{
			                       		TargetDataset = new DatasetConnection("Pipe", true),
			                       		TargetFieldName = "MaterialID",
			                       		DictionaryTable = new DatasetConnection("Material"),
			                       		DictionaryIdField = "MaterialID",
			                       		DictionaryGuidField = "GUID"
			                       	};
			// The four remaining tasks all resolve ids against TabularData, from ID to GUID; only
			// the target dataset and field differ.
			var pumpSetTask = new UpdateGuidTask
								{
									TargetDataset = new DatasetConnection("Pump", true),
									TargetFieldName = "QMaxSetID",
									DictionaryTable = new DatasetConnection("TabularData", true),
									DictionaryIdField = "ID",
									DictionaryGuidField = "GUID"
								};
			var basinDatasetTask = new UpdateGuidTask()
								{
									TargetDataset = new DatasetConnection("Basin", true),
									TargetFieldName = "Bas_DatasetID",
									DictionaryTable = new DatasetConnection("TabularData", true),
									DictionaryIdField = "ID",
									DictionaryGuidField = "GUID"
								};
			var regulationDatasetTask = new UpdateGuidTask
								{
									TargetDataset = new DatasetConnection("Regulation", true),
									TargetFieldName = "DATASET_ID",
									DictionaryTable = new DatasetConnection("TabularData", true),
									DictionaryIdField = "ID",
									DictionaryGuidField = "GUID"
								};
			var catchmentDatasetTask = new UpdateGuidTask
									   {
										   TargetDataset = new DatasetConnection("Catchment", true),
										   TargetFieldName = "A_TAC_CURVEID",
										   DictionaryTable = new DatasetConnection("TabularData", true),
										   DictionaryIdField = "ID",
										   DictionaryGuidField = "GUID"
									   };

			// The tasks are built first and added afterwards, so the run order is exactly the
			// order of these six calls, and reordering the calls reorders the run.
			Add(pipeCrossSectionTask);
			Add(pipeMaterialTask);
			Add(pumpSetTask);
			Add(basinDatasetTask);
			Add(regulationDatasetTask);
			Add(catchmentDatasetTask);
		}

		/// <summary>
		/// The name comes from the Resources class in FOG.Common, not from this project's
		/// Properties.Resources.
		/// </summary>
		public override string TaskName
		{
			get
			{
				return FOG.Common.Properties.Resources.REMOVE_GUIDS_TASK_NAME;
			}
		}
	}
}
