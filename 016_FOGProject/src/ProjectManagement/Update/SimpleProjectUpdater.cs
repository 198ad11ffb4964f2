using FOG.Project.ProjectManagement.Update.Template;

namespace FOG.Project.ProjectManagement.Update
{
    /// <summary>
    /// Base type for a project updated.
    /// Specific updaters for sewerage and wateras need to be
    /// derived from that class.
    /// </summary>
    public class SimpleProjectUpdater : CalveNiaUpdator
    {
        public SimpleProjectUpdater()
        {
            Caption = string.Empty;
            TypeName = string.Empty;
            // Built from the empty caption and type name; subclasses that set these later still
            // get a template made from the empty values.
            TemplateDataset = new CalveNiaTemplateDataset(TypeName,Caption);

            //Set default update
            m_missingDatasetsAndFieldsTask.IsIncluded = true;
            m_recreateAttributeIndicesTask.IsIncluded = true;
        }
    }
}
