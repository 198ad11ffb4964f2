namespace Fog.Extension.Dockables
{
    using ESRI.ArcGIS.Framework;
    using FOG.Project.Dockables;

    /// <summary>
    /// The dockable window registry.
    /// </summary>
    public class DockableWindowRegistry
    : TypeImplementationRegistry<IDockableWindowDef>
    {
    }
}
