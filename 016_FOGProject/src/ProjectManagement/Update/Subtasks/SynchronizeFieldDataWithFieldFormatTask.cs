/*
 * Runs two child tasks in a fixed order. The first fills newly inserted fields with their
 * defaults, and the second expands string fields to match the template. Each child gets its input
 * from this task's properties just before it runs, so both properties must be set before this task
 * is performed.
 */
using System.Collections.Generic;

namespace FOG.Project.ProjectManagement.Update.Subtasks {
    public class SynchronizeFieldDataWithFieldFormatTask : CompositeUpdateTask {
        public ICalveNiaTemplateDataset TemplateDataset { get; set; }
        private readonly InitializeInsertedFieldsWithDefaultsTask m_intializeFieldsWithDefaultsTask = new InitializeInsertedFieldsWithDefaultsTask();
        private readonly ExpandStringFieldTask m_expandStringFieldTask = new ExpandStringFieldTask();

        public SynchronizeFieldDataWithFieldFormatTask() {
           
            IsIncluded = true;
        }

        /// <summary>
        /// Handed as is to the defaults task on every run; it is not copied or checked here.
        /// </summary>
        public IList<InsertedFieldDefault> DefaultsForNewFields { get; set; }

        protected override void DoPerform(ICalveNiaWorkspaceName workspaceName) {
            
            m_intializeFieldsWithDefaultsTask.DefaultsToInsert = DefaultsForNewFields;
            PerformTask(m_intializeFieldsWithDefaultsTask, workspaceName);
            m_expandStringFieldTask.TemplateDataset = TemplateDataset;
            PerformTask(m_expandStringFieldTask, workspaceName);
        }

        public override string TaskName {
            get
            {
                return FOG.Common.Properties.Resources.SYNCHRONIZE_FIELD_FORMAT_AND_DATA_TASK;
            }
        }
    }
}
