using FOG.Project.DorneTia.Project.Updater;
using FOG.Project.ProjectManagement.Update;
using ProjectUpdater.Template;

namespace ProjectUpdater.Updaters
{
    // The Hystem Extran updater base (the translation of English-named tables into the German-named
    // template tables before the structure update) is 019's HeExternalProjectUpdater.

    public class He6Updater : HeExternalProjectUpdater
    {
        public He6Updater()
        {
            Caption = "Hystem Extran 6";
            TypeName = "HystemExtran6";
            ProjectType = FOG.Interfaces.ProjectTypes.Hystem6;
            TemplateDataset = new ExternalTemplateDataset(TypeName, Caption)
            {
                MapDocument = "HystemExtran6.mxd",
            };
            ((ExternalTemplateDataset)TemplateDataset).AddSpatialReferenceSynonim("GCS_Deutsches_Hauptdreiecksnetz", "WGS");
        }

        /// <summary>
        /// The template dataset the collector creates gets the map document and synonym the constructor gives.
        /// </summary>
        protected override void InitializeTemplateDataset(ICalveNiaTemplateDatasetInitialize templateDatasetInitialize)
        {
            templateDatasetInitialize.MapDocument = "HystemExtran6.mxd";
            ((ICalveNiaTemplateSynonims) templateDatasetInitialize).AddSpatialReferenceSynonim("GCS_Deutsches_Hauptdreiecksnetz", "WGS");
        }
    }

    public class He7Updater : HeExternalProjectUpdater
    {
        public He7Updater()
        {
            Caption = "Hystem Extran 7";
            TypeName = "HystemExtran7";
            ProjectType = FOG.Interfaces.ProjectTypes.Hystem7;
            TemplateDataset = new ExternalTemplateDataset(TypeName, Caption)
            {
                MapDocument = "HystemExtran7.mxd",
            };
            ((ExternalTemplateDataset)TemplateDataset).AddSpatialReferenceSynonim("GCS_WGS_1984", "WGS");
        }

        /// <summary>
        /// The template dataset the collector creates gets the map document and synonym the constructor gives.
        /// </summary>
        protected override void InitializeTemplateDataset(ICalveNiaTemplateDatasetInitialize templateDatasetInitialize)
        {
            templateDatasetInitialize.MapDocument = "HystemExtran7.mxd";
            ((ICalveNiaTemplateSynonims) templateDatasetInitialize).AddSpatialReferenceSynonim("GCS_WGS_1984", "WGS");
        }
    }
}
