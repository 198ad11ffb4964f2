/*
 * Sets up a database update that, for eighteen reference fields in the Epanet datasets, pairs the
 * field with a dictionary table that maps an identifier column to a guid column. Each field is
 * registered as its own UpdateGuidTask in the constructor, in the order shown. The base collection
 * stores the tasks and hands them to the executor created by CreateExecutor. Curve fields look up
 * TabularData by CURVEID, pattern fields look up TimeSeries by ID, and demand type fields look up
 * DemandType by TYPENAME into TYPEGUID.
 */
using FOG.Common.Properties;
using FOG.Project.ProjectManagement.Update;
using FOG.Project.ProjectManagement.Update.Abstract;
using FOG.Project.ProjectManagement.Update.Subtasks;

namespace FOG.Project.FOG4Epanet.Project.Updater
{
    /// <summary>
    /// Task collection that replaces identifier references in the Epanet datasets with guids.
    /// </summary>
    /// <seealso cref="UpdateTaskCollection" />
    // ReSharper disable InconsistentNaming
    internal class EpanetGuidUpdateTasks : UpdateTaskCollection
    {
        #region Private methods and utilities

        /// <summary>
        /// Supplies the executor that runs the collected tasks; a DatabaseEditingTaskExecutor is
        /// returned here, so this collection's tasks go through database editing rather than the
        /// base class's default executor.
        /// </summary>
        protected override TaskExecutor CreateExecutor()
        {
            // A new executor is built on every call, so no executor state is shared between runs.
            return new DatabaseEditingTaskExecutor();
        }
    
        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="EpanetGuidUpdateTasks"/> class.
        /// </summary>
        public EpanetGuidUpdateTasks()
        {
            #region Pumps

            // Each task below names four things: the dataset and field holding the reference, and
            // the dictionary dataset with its identifier and guid columns. All curve references
            // use the same TabularData dictionary keyed by CURVEID.
            Add(new UpdateGuidTask()
            {
                TargetDataset = new DatasetConnection("Pump", true),
                TargetFieldName = "PU_PCURVE",
                DictionaryTable = new DatasetConnection("TabularData", true),
                DictionaryIdField = "CURVEID",
                DictionaryGuidField = "GUID"
            });

            #endregion

            #region Tank

            // Tank volume curve reference, resolved through the same TabularData curve dictionary
            // as the pump curve above.
            Add(new UpdateGuidTask()
            {
                TargetDataset = new DatasetConnection("Tank", true),
                TargetFieldName = "B_VOL_CURVE",
                DictionaryTable = new DatasetConnection("TabularData", true),
                DictionaryIdField = "CURVEID",
                DictionaryGuidField = "GUID"
            });

            #endregion

            #region Pipe

            // Pipe has three separate curve fields (P_CF, P_CV, P_CQ); each gets its own task
            // because a task targets exactly one field.
            Add(new UpdateGuidTask()
            {
                TargetDataset = new DatasetConnection("Pipe", true),
                TargetFieldName = "P_CF",
                DictionaryTable = new DatasetConnection("TabularData", true),
                DictionaryIdField = "CURVEID",
                DictionaryGuidField = "GUID"
            });

            Add(new UpdateGuidTask()
            {
                TargetDataset = new DatasetConnection("Pipe", true),
                TargetFieldName = "P_CV",
                DictionaryTable = new DatasetConnection("TabularData", true),
                DictionaryIdField = "CURVEID",
                DictionaryGuidField = "GUID"
            });

            Add(new UpdateGuidTask()
            {
                TargetDataset = new DatasetConnection("Pipe", true),
                TargetFieldName = "P_CQ",
                DictionaryTable = new DatasetConnection("TabularData", true),
                DictionaryIdField = "CURVEID",
                DictionaryGuidField = "GUID"
            });

            #endregion

            #region Node

            // Node carries five curve fields, registered one task per field, all against the
            // TabularData curve dictionary.
            Add(new UpdateGuidTask()
            {
                TargetDataset = new DatasetConnection("Node", true),
                TargetFieldName = "N_CP",
                DictionaryTable = new DatasetConnection("TabularData", true),
                DictionaryIdField = "CURVEID",
                DictionaryGuidField = "GUID"
            });

            Add(new UpdateGuidTask()
            {
                TargetDataset = new DatasetConnection("Node", true),
                TargetFieldName = "N_CSP",
                DictionaryTable = new DatasetConnection("TabularData", true),
                DictionaryIdField = "CURVEID",
                DictionaryGuidField = "GUID"
            });

            Add(new UpdateGuidTask()
            {
                TargetDataset = new DatasetConnection("Node", true),
                TargetFieldName = "N_CH",
                DictionaryTable = new DatasetConnection("TabularData", true),
                DictionaryIdField = "CURVEID",
                DictionaryGuidField = "GUID"
            });

            Add(new UpdateGuidTask()
            {
                TargetDataset = new DatasetConnection("Node", true),
                TargetFieldName = "N_CD",
                DictionaryTable = new DatasetConnection("TabularData", true),
                DictionaryIdField = "CURVEID",
                DictionaryGuidField = "GUID"
            });

            Add(new UpdateGuidTask()
            {
                TargetDataset = new DatasetConnection("Node", true),
                TargetFieldName = "N_CQ",
                DictionaryTable = new DatasetConnection("TabularData", true),
                DictionaryIdField = "CURVEID",
                DictionaryGuidField = "GUID"
            });

            #endregion

            #region DemandNodeTable

            // Demand type references use a different dictionary: DemandType, keyed by TYPENAME and
            // mapped to TYPEGUID instead of the GUID column, and opened with false as the second
            // DatasetConnection argument, unlike the datasets above.
            Add(new UpdateGuidTask()
            {
                TargetDataset = new DatasetConnection("DemandNodeTable", true),
                TargetFieldName = "D_TYPE",
                DictionaryTable = new DatasetConnection("DemandType", false),
                DictionaryIdField = "TYPENAME",
                DictionaryGuidField = "TYPEGUID"
            });

            // Pattern references (PATID) are resolved against TimeSeries keyed by ID; the same
            // pairing repeats for Population, Meter and Industry below.
            Add(new UpdateGuidTask()
            {
                TargetDataset = new DatasetConnection("DemandNodeTable", true),
                TargetFieldName = "PATID",
                DictionaryTable = new DatasetConnection("TimeSeries", true),
                DictionaryIdField = "ID",
                DictionaryGuidField = "GUID"
            });

            #endregion

            #region Population

            Add(new UpdateGuidTask()
            {
                TargetDataset = new DatasetConnection("Population", true),
                TargetFieldName = "PATID",
                DictionaryTable = new DatasetConnection("TimeSeries", true),
                DictionaryIdField = "ID",
                DictionaryGuidField = "GUID"
            });

            #endregion

            #region Meter

            Add(new UpdateGuidTask()
            {
                TargetDataset = new DatasetConnection("Meter", true),
                TargetFieldName = "PATID",
                DictionaryTable = new DatasetConnection("TimeSeries", true),
                DictionaryIdField = "ID",
                DictionaryGuidField = "GUID"
            });

            #endregion

            #region Industry

            Add(new UpdateGuidTask()
            {
                TargetDataset = new DatasetConnection("Industry", true),
                TargetFieldName = "PATID",
                DictionaryTable = new DatasetConnection("TimeSeries", true),
                DictionaryIdField = "ID",
                DictionaryGuidField = "GUID"
            });

            #endregion

            #region Demand zone

            // DemandZone stores its pattern reference in Zpattern rather than PATID, but still
            // maps through TimeSeries by ID.
            Add(new UpdateGuidTask()
            {
                TargetDataset = new DatasetConnection("DemandZone", true),
                TargetFieldName = "Zpattern",
                DictionaryTable = new DatasetConnection("TimeSeries", true),
                DictionaryIdField = "ID",
                DictionaryGuidField = "GUID"
            });

            // DemandZoneTable is opened with false as the second argument, the same as the
            // DemandType dictionary, unlike every other target dataset here.
            Add(new UpdateGuidTask()
            {
                TargetDataset = new DatasetConnection("DemandZoneTable", false),
                TargetFieldName = "DemType",
                DictionaryTable = new DatasetConnection("DemandType", false),
                DictionaryIdField = "TYPENAME",
                DictionaryGuidField = "TYPEGUID"
            });

            // The pattern field of DemandZoneTable is D_Patid; it uses the TimeSeries dictionary
            // like the other pattern references.
            Add(new UpdateGuidTask()
            {
                TargetDataset = new DatasetConnection("DemandZoneTable", false),
                TargetFieldName = "D_Patid",
                DictionaryTable = new DatasetConnection("TimeSeries", true),
                DictionaryIdField = "ID",
                DictionaryGuidField = "GUID"
            });

            #endregion
        }

        /// <summary>
        /// Gets the name of the task.
        /// </summary>
        /// <value>The name of the task.</value>
        public override string TaskName
        {
            // The display name comes from the shared resource string REMOVE_GUIDS_TASK_NAME.
            get { return Resources.REMOVE_GUIDS_TASK_NAME; }
        }
        #endregion
    }
}
