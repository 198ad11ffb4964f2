/*
 * Lists recent projects, readable by index or as an array, and removable by map document path.
 */
using ESRI.ArcGIS.SystemUI;

namespace FOG.Interfaces
{
  public interface IFOGRecentProjects
  {
    IFogRecentProject[] GetAllProjects();
    IFogRecentProject GetProject(int index);
    bool AddProject(IFogRecentProject newProject);
    bool RemoveProjectByMxdPath(string mxdFilePath);
  }
}
