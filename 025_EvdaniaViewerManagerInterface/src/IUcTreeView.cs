/*
 * Write-only setters hand a tree view its viewer manager and display flag.
 */
namespace Evdania.Viewer.ManagerInterface
{
    public interface IUcTreeView
    {
        IViewer2Fog ViewerManager { set; }
        bool IsInterneDarstellung { set; }
    }
}
