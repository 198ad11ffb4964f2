using System;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.ADF.BaseClasses;
using ESRI.ArcGIS.ADF.CATIDs;

namespace Fog.Extension.Impl
{
    /// <summary>
    /// Представляет штатную оболочку для стандаратного меню ArcMap -  только для программного
    /// управления видимостью эл. <see cref="ESRI.ArcGIS.SystemUI.ICommandItem"/> а. Состав эл. см. в <see cref="MxCommandBars"/> и <see cref="MenuDef"/>.
    /// </summary>
    public abstract class FogToolbar : BaseToolbar
    {
        // The functions are called when the assembly is registered for COM.
        [ComVisible(false)]
        [ComRegisterFunction]
        private static void RegisterFunction(Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryRegistration(registerType);
        }

        /// <summary>
        /// Must mirror RegisterFunction so that unregistering removes the category entry that
        /// registration added.
        /// </summary>
        [ComUnregisterFunction]
        [ComVisible(false)]
        private static void UnregisterFunction(Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryUnregistration(registerType);
        }

        #region ArcGIS Component Category Registrar generated code
        /// <summary>
        /// Add Desktop categories for ToolbarMenus and ContolToolbar
        /// </summary>
        /// <param name="registerType"><see cref="Type"/> of class that registered in COM</param>
        private static void ArcGISCategoryRegistration(Type registerType)
        {
            // The doubled braces are literal, so GUID g gives HKEY_CLASSES_ROOT\CLSID\{g}.
            // Registering under MxCommandBars makes ArcMap list the toolbar.
            var regKey = $"HKEY_CLASSES_ROOT\\CLSID\\{{{registerType.GUID}}}";
            MxCommandBars.Register(regKey);
        }
        private static void ArcGISCategoryUnregistration(Type registerType)
        {
            var regKey = $"HKEY_CLASSES_ROOT\\CLSID\\{{{registerType.GUID}}}";
            MxCommandBars.Unregister(regKey);
        }
        #endregion
    }
}
