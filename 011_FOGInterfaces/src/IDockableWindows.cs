using System;
using ESRI.ArcGIS.Framework;

namespace FOG.Interfaces
{
    /// <summary>
    /// Dockable windows registered by type (the type a window shows).
    /// </summary>
    public interface IDockableWindows
    {
        IDockableWindowDef GetImplementation<T>();

        Type GetImplementatingType<T>();

        IDockableWindow GetDockableWindow<T>(IApplication application);
    }
}
