/*
 * Declares a template dataset that has a caption and a name, opens a template workspace for a
 * template name and returns a default map document path for each project type; a second interface
 * sets the map document.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;

namespace FOG.Project.ProjectManagement.Update {
    public interface ICalveNiaTemplateDataset {

        string Caption { get; }

        string Name { get; }

        IWorkspace OpenTemplateWorkspace( ICalveNiaTemplateName templateName );

        string GetPathToDefaultTemplateMapDocument( ProjectTypes projectType );
    }

    public interface ICalveNiaTemplateDatasetInitialize {

        string MapDocument { get; set; }
    }
}
