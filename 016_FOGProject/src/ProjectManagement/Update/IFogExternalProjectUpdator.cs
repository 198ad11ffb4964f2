/*
 * An updater bound to one project type, whose template dataset is built by a factory the caller
 * supplies, which takes two strings.
 */
using FOG.Interfaces;

namespace FOG.Project.ProjectManagement.Update {
    public interface IFogExternalProjectUpdator : ICalveNiaUpdator {

        ProjectTypes ProjectType { get; }

        void InitializeTemplateDatasetViaFactory( System.Func<string, string, ICalveNiaTemplateDataset> factoryMethod );

    }
}
