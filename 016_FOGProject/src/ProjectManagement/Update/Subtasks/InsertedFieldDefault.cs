/*
 * Pairs a dataset and a field name with the value to fill into that field.
 */
namespace FOG.Project.ProjectManagement.Update.Subtasks {
    public class InsertedFieldDefault {
        public DatasetConnection Dataset { get; set; }
        public string FieldName { get; set; }
        public object DefaultValue { get; set; }
    }
}
