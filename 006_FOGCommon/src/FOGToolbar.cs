/*
 * Serves as an abstract base for toolbars that adds each derived COM class to the ArcMap command
 * bars category when the assembly is registered for COM, and removes it on unregistration.
 */
using System;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.ADF;
using ESRI.ArcGIS.ADF.BaseClasses;
using ESRI.ArcGIS.ADF.CATIDs;

namespace FOG.Common
{
    public abstract class FogToolbar : BaseToolbar
    {
        #region Register/Unregister ArcGIS Category

        /// <summary>
        /// Required method for ArcGIS Component Category registration.
        /// </summary>
        /// <param name="registerType">Type.</param>
        [ComRegisterFunction]
        [ComVisible(false)]
        private static void RegisterFunction(Type registerType)
        {
            ArcGISCategoryRegistration(registerType);
        }

        [ComVisible(false)]
        [ComUnregisterFunction]
        private static void UnregisterFunction(Type registerType)
        {
            // Mirrors RegisterFunction so unregistering the assembly removes the same key that
            // registration added.
            ArcGISCategoryUnregistration(registerType);
        }

        private static void ArcGISCategoryRegistration(Type registerType)
        {
            // The doubled braces in the format string produce literal braces, giving a key of the
            // form HKEY_CLASSES_ROOT\CLSID\{guid}.
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxCommandBars.Register(regKey);
        }

        private static void ArcGISCategoryUnregistration(Type registerType)
        {
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxCommandBars.Unregister(regKey);
        }

        #endregion
    }
}
