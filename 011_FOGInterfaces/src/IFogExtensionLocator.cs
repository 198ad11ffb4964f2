using ESRI.ArcGIS.Framework;

namespace FOG.Interfaces
{
    /// <summary>
    /// Finds an extension in the host application.
    /// </summary>
    public interface IFogExtensionLocator
    {
        IFogExtension GetExtension(IApplication application);
    }
}
