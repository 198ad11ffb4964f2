/*
 * Makes the time-series viewer form available to ArcMap as a dockable window registered through
 * COM. The register and unregister hooks build the class's CLSID key path and add it to, or remove
 * it from, the ArcMap dockable-window category. Every IDockableWindowDef member passes straight
 * through to one FormTimeSeriesViewer held for the life of this object. That form therefore
 * supplies the caption, child window handle, name and user data, and it handles creation and
 * destruction.
 */
using System;
using FOG.Common;
using System.Windows.Forms;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ADF.CATIDs;
using System.Runtime.InteropServices;
using FOG.GraphControls;

namespace FOG.Extension.Dockables
{
    /// <summary>
    /// Приемный буфер для временных рядов.
    /// Причем и для одного и для серии.
    /// </summary>
    [Guid("BC510692-0B70-4df7-8A61-7E0EC28DB8CD")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("FOG.GraphControls.TimeSeriesViewer")]	
    public sealed class FOGTimeSeriesViewer : IDockableWindowDef
    {
        /// <summary>
        /// Instantiated with this object, so property reads made before OnCreate still reach a live
        /// form.
        /// </summary>
        FormTimeSeriesViewer m_baseForm = new FormTimeSeriesViewer();

        #region Open/UnOpen
        /// <summary>
        /// Invoked by the COM registration tooling. Because it is hidden from COM, it is not part
        /// of the window's interface.
        /// </summary>
        [ComRegisterFunction, ComVisible(false)]
        private static void RegisterFunction(Type registerType)
        {
            ArcGISCategoryRegistration(registerType);
        }

        [ComUnregisterFunction, ComVisible(false)]
        private static void UnregisterFunction(Type registerType)
        {
            ArcGISCategoryUnregistration(registerType);
        }

        private static void ArcGISCategoryRegistration(Type registerType)
        {
            // The escaped braces wrap the GUID in literal braces, giving a key such as
            // HKEY_CLASSES_ROOT\CLSID\{guid}.
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxDockableWindows.Register(regKey);
        }

        private static void ArcGISCategoryUnregistration(Type registerType)
        {
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxDockableWindows.Unregister(regKey);
        }
        #endregion

        #region IDockableWindowDef Members

        /// <summary>
        /// Заголовок
        /// </summary>
        public string Caption
        {
            get { return m_baseForm.Caption; }
        }

        /// <summary>
        /// Хэндл окна
        /// </summary>
        public int ChildHWND
        {
            get { return m_baseForm.ChildHWND; }
        }

        /// <summary>
        /// Имя окна
        /// </summary>
        public string Name
        {
            get { return m_baseForm.Name; }
        }

        /// <summary>
        /// Создается при открытии окна
        /// </summary>
        /// <param name="hook"></param>
        public void OnCreate(object hook)
        {
            // Hands ArcMap's hook object to the form, which does the actual window setup.
            m_baseForm.OnCreate(hook);
        }

        /// <summary>
        /// Удаляется при закрытии окна
        /// </summary>
        public void OnDestroy()
        {
            m_baseForm.OnDestroy();
        }

        /// <summary>
        /// Пользовательские данные
        /// </summary>
        public object UserData
        {
            get { return m_baseForm.UserData; }
        }

        #endregion
    }
}
