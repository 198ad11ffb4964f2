/*
 * Holds eighteen UpdateGuidTask entries, all registered in the constructor. Each entry pairs one
 * target dataset field with a dictionary table, its id field and its GUID field. At run time the
 * inherited UpdateTaskCollection.DoPerform walks the entries in the order they were added, gives
 * each the collection's Log and calls Perform with the same workspace name. CreateExecutor
 * supplies a DatabaseEditingTaskExecutor for the collection as a whole.
 */
using FOG.Project.ProjectManagement.Update;
using FOG.Project.ProjectManagement.Update.Subtasks;
using ProjectUpdater.Properties;
using ProjectUpdater.Tasks.Abstract;

namespace ProjectUpdater.Tasks
{
	/// <summary>
	/// This task will update all object identifiers with GUIDs.
	/// </summary>
	internal class EpanetGuidUpdateTasks : UpdateTaskCollection
	{
		/// <summary>
		/// The collection as a whole is driven by a DatabaseEditingTaskExecutor; the child tasks
		/// are not given an executor here.
		/// </summary>
		protected override TaskExecutor CreateExecutor()
		{
			return new DatabaseEditingTaskExecutor();
		}

		/// <summary>
		/// Add order is run order, because DoPerform iterates the list from first to last. An
		/// exception escaping one child's Perform ends that loop, so later entries do not run. Ten
		/// entries resolve against TabularData by CURVEID, two against DemandType by
		/// TYPENAME/TYPEGUID, and six against TimeSeries by ID.
		/// </summary>
		public EpanetGuidUpdateTasks()
		{
			Add(new UpdateGuidTask
				{
					TargetDataset = new DatasetConnection("Pump", true),
					TargetFieldName = "PU_PCURVE",
					DictionaryTable = new DatasetConnection("TabularData", true),
					DictionaryIdField = "CURVEID",
					DictionaryGuidField = "GUID"
				});
			Add(new UpdateGuidTask
				{
					TargetDataset = new DatasetConnection("Tank", true),
					TargetFieldName = "B_VOL_CURVE",
					DictionaryTable = new DatasetConnection("TabularData", true),
					DictionaryIdField = "CURVEID",
					DictionaryGuidField = "GUID"
				});
			// Pipe contributes three separate entries, P_CF, P_CV and P_CQ, because each
			// UpdateGuidTask names a single TargetFieldName.
			Add(new UpdateGuidTask
				{
					TargetDataset = new DatasetConnection("Pipe", true),
					TargetFieldName = "P_CF",
					DictionaryTable = new DatasetConnection("TabularData", true),
					DictionaryIdField = "CURVEID",
					DictionaryGuidField = "GUID"
				});
			Add(new UpdateGuidTask
				{
					TargetDataset = new DatasetConnection("Pipe", true),
					TargetFieldName = "P_CV",
					DictionaryTable = new DatasetConnection("TabularData", true),
					DictionaryIdField = "CURVEID",
					DictionaryGuidField = "GUID"
				});
			Add(new UpdateGuidTask
				{
					TargetDataset = new DatasetConnection("Pipe", true),
					TargetFieldName = "P_CQ",
					DictionaryTable = new DatasetConnection("TabularData", true),
					DictionaryIdField = "CURVEID",
					DictionaryGuidField = "GUID"
				});
			// Node has five curve-reference fields, again one entry each, all resolved against the
			// same TabularData dictionary.
			Add(new UpdateGuidTask
				{
					TargetDataset = new DatasetConnection("Node", true),
					TargetFieldName = "N_CP",
					DictionaryTable = new DatasetConnection("TabularData", true),
					DictionaryIdField = "CURVEID",
					DictionaryGuidField = "GUID"
				});
			Add(new UpdateGuidTask
				{
					TargetDataset = new DatasetConnection("Node", true),
					TargetFieldName = "N_CSP",
					DictionaryTable = new DatasetConnection("TabularData", true),
					DictionaryIdField = "CURVEID",
					DictionaryGuidField = "GUID"
				});
			Add(new UpdateGuidTask
				{
					TargetDataset = new DatasetConnection("Node", true),
					TargetFieldName = "N_CH",
					DictionaryTable = new DatasetConnection("TabularData", true),
					DictionaryIdField = "CURVEID",
					DictionaryGuidField = "GUID"
				});
			Add(new UpdateGuidTask
				{
					TargetDataset = new DatasetConnection("Node", true),
					TargetFieldName = "N_CD",
					DictionaryTable = new DatasetConnection("TabularData", true),
					DictionaryIdField = "CURVEID",
					DictionaryGuidField = "GUID"
				});
			Add(new UpdateGuidTask
				{
					TargetDataset = new DatasetConnection("Node", true),
					TargetFieldName = "N_CQ",
					DictionaryTable = new DatasetConnection("TabularData", true),
					DictionaryIdField = "CURVEID",
					DictionaryGuidField = "GUID"
				});
			// Demand types use a different dictionary layout: the id column is TYPENAME and the
			// GUID column is TYPEGUID. The DemandType connection is built with false, where most
			// connections here pass true.
			Add(new UpdateGuidTask
				{
					TargetDataset = new DatasetConnection("DemandNodeTable", true),
					TargetFieldName = "D_TYPE",
					DictionaryTable = new DatasetConnection("DemandType", false),
					DictionaryIdField = "TYPENAME",
					DictionaryGuidField = "TYPEGUID"
				});
			// PATID on DemandNodeTable, Population, Meter and Industry is mapped through
			// TimeSeries by ID, and DemandZone does the same for its Zpattern field.
			Add(new UpdateGuidTask
				{
					TargetDataset = new DatasetConnection("DemandNodeTable", true),
					TargetFieldName = "PATID",
					DictionaryTable = new DatasetConnection("TimeSeries", true),
					DictionaryIdField = "ID",
					DictionaryGuidField = "GUID"
				});
			Add(new UpdateGuidTask
				{
					TargetDataset = new DatasetConnection("Population", true),
					TargetFieldName = "PATID",
					DictionaryTable = new DatasetConnection("TimeSeries", true),
					DictionaryIdField = "ID",
					DictionaryGuidField = "GUID"
				});
			Add(new UpdateGuidTask
				{
					TargetDataset = new DatasetConnection("Meter", true),
					TargetFieldName = "PATID",
					DictionaryTable = new DatasetConnection("TimeSeries", true),
					DictionaryIdField = "ID",
					DictionaryGuidField = "GUID"
				});
			Add(new UpdateGuidTask
				{
					TargetDataset = new DatasetConnection("Industry", true),
					TargetFieldName = "PATID",
					DictionaryTable = new DatasetConnection("TimeSeries", true),
					DictionaryIdField = "ID",
					DictionaryGuidField = "GUID"
				});
			Add(new UpdateGuidTask
			{
				TargetDataset = new DatasetConnection("DemandZone", true),
				TargetFieldName = "Zpattern",
				DictionaryTable = new DatasetConnection("TimeSeries", true),
				DictionaryIdField = "ID",
				DictionaryGuidField = "GUID"
			});
			// DemandZoneTable is the only target dataset here constructed with false; its two
			// fields use the DemandType and TimeSeries dictionaries respectively.
			Add(new UpdateGuidTask
				{
					TargetDataset = new DatasetConnection("DemandZoneTable", false),
					TargetFieldName = "DemType",
					DictionaryTable = new DatasetConnection("DemandType", false),
					DictionaryIdField = "TYPENAME",
					DictionaryGuidField = "TYPEGUID"
				});
			Add(new UpdateGuidTask
				{
					TargetDataset = new DatasetConnection("DemandZoneTable", false),
					TargetFieldName = "D_Patid",
					DictionaryTable = new DatasetConnection("TimeSeries", true),
					DictionaryIdField = "ID",
					DictionaryGuidField = "GUID"
				});
		}

		public override string TaskName
		{
			get
			{
				return Resources.REMOVE_GUIDS_TASK_NAME;
			}
		}
	}
}
