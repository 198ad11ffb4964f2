/*
 * Callback taking a database name, set on IViewer2Fog through a write-only property.
 */
namespace Evdania.Viewer.ManagerInterface
{
    public delegate void SetGuiForActiveDatabase(string db);
}
