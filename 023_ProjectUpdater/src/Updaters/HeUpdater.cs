using ProjectUpdater.Tasks.HystemExtran.HeRenaming;

namespace ProjectUpdater.Updaters
{
    /// <summary>
    /// Base for Hystem Extran updaters. It moves data from English-named tables into their
    /// German-named template tables before the standard structure update.
    /// </summary>
    public abstract class HeUpdater : FogExternalProjectUpdator
    {
        private readonly TranslateHeToGermanTask m_translateToGerman = new TranslateHeToGermanTask();

        protected HeUpdater()
        {
            Caption = "Hystem Extran";
            UpdateTasks.Add(m_translateToGerman);
        }

        /// <summary>
        /// The translation runs first, so the base structure update sees the German tables with the
        /// data already moved into them.
        /// </summary>
        protected override void UpdateDatabaseStructure()
        {
            if (m_translateToGerman.IsIncluded)
            {
                m_translateToGerman.TemplateDataset = TemplateDataset;
                PerformTask(m_translateToGerman);
            }

            base.UpdateDatabaseStructure();
        }
    }

    public class He6Updater : HeUpdater
    {
        public He6Updater()
        {
            Caption = "Hystem Extran 6";
            TypeName = "HystemExtran6";
            ProjectType = FOG.Interfaces.ProjectTypes.Hystem6;
            TemplateDataset = new TemplateDataset(TypeName, Caption)
            {
                MapDocument = "HystemExtran6.mxd",
            };
            ((TemplateDataset)TemplateDataset).AddSpatialReferenceSynonim("GCS_Deutsches_Hauptdreiecksnetz", "WGS");
        }
    }

    public class He7Updater : HeUpdater
    {
        public He7Updater()
        {
            Caption = "Hystem Extran 7";
            TypeName = "HystemExtran7";
            ProjectType = FOG.Interfaces.ProjectTypes.Hystem7;
            TemplateDataset = new TemplateDataset(TypeName, Caption)
            {
                MapDocument = "HystemExtran7.mxd",
            };
            ((TemplateDataset)TemplateDataset).AddSpatialReferenceSynonim("GCS_WGS_1984", "WGS");
        }
    }
}
