/*
 * Pairs a geodatabase workspace with its project type and can return a template name.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.ProjectManagement.Update {
    public interface ICalveNiaWorkspaceName {

        IWorkspace Workspace { get; set; }

        ProjectTypes ProjectType { get; set; }

        ICalveNiaTemplateName GetTemplateName();
    }
}
