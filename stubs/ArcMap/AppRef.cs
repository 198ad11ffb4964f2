// Plain stand-in for the ArcMap host: makes the stand-in AppRefClass answer the running application,
// through the shared property AppRefClass keeps for it.
using System.Linq;
using System.Reflection;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;

namespace ArcMap
{
    /// <summary>Hands the running application to AppRefClass.</summary>
    internal static class AppRef
    {
        /// <summary>Sets (or with null clears) the application AppRefClass answers.</summary>
        internal static void Set(IApplication application)
        {
            System.Type appRef = typeof(UIDClass).Assembly.GetType("ESRI.ArcGIS.Framework.AppRefClass");
            PropertyInfo hook = appRef?.GetProperties(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(p => p.CanWrite && p.PropertyType == typeof(IApplication));
            if (hook == null)
            {
                Registrar.Log("AppRefClass has no shared IApplication property: AppRefClass answers no application");
                return;
            }
            hook.SetValue(null, application);
        }
    }
}
