/*
 * A MEF-exported updater for Epanet projects whose constructor registers the GUID update tasks
 * with UpdateTasks. After the database structure update it runs those tasks, but only when
 * IsIncluded is true, and then calls the base handling. Validation runs the base checks first and
 * then adds a spatial reference synonym on the template dataset.
 */
using System.ComponentModel.Composition;
using FOG.Interfaces;
using FOG.Project.ProjectManagement.Update;

namespace FOG.Project.FOG4Epanet.Project.Updater
{
    /// <summary>
    /// The Export attribute lets MEF discover this class as an IFogExternalProjectUpdator.
    /// </summary>
    [Export(typeof (IFogExternalProjectUpdator))]
    public class EpanetExternalProjectUpdater : FogExternalProjectUpdator
    {
        private readonly EpanetGuidUpdateTasks m_guidTasks = new EpanetGuidUpdateTasks();

        public EpanetExternalProjectUpdater()
        {
            Caption = "Epanet";
            TypeName = "Epanet";
            ProjectType = ProjectTypes.Epanet;
            UpdateTasks.Add(m_guidTasks);
        }

        protected override void InitializeTemplateDataset(ICalveNiaTemplateDatasetInitialize templateDatasetInitialize)
        {
            templateDatasetInitialize.MapDocument = "Epanet.mxd";
        }

        protected override void Validate()
        {
            base.Validate();

            ((ICalveNiaTemplateSynonims) TemplateDataset).AddSpatialReferenceSynonim("GCS_WGS_1984", "WGS");
        }

        protected override void OnDatabaseStructureUpdated()
        {
            // The GUID tasks run before the base post-update handling, and they are skipped
            // entirely when they are not included.
            if (m_guidTasks.IsIncluded)
            {
                PerformTask(m_guidTasks);
            }

            base.OnDatabaseStructureUpdated();
        }
    }
}
