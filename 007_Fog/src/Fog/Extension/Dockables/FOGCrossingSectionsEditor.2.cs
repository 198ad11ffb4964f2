/*
 * Exposes the cross-section editor to ArcMap as a COM-registered dockable window. When the
 * assembly is registered or unregistered for COM, static hooks add or remove this class's CLSID
 * key in the ArcMap dockable-window category. Each IDockableWindowDef member forwards to a single
 * FOGCrossingSectionEditor instance created together with this object. As a result, the caption,
 * window handle, name, create/destroy lifetime and user data all come from that editor.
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
    [Guid("BD2CCB37-8EED-46b3-A48E-3199A093E07C")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("FOG.GraphControls.CrossingSectionsEditor")]	
    public sealed class FOGCrossingSectionsEditor : IDockableWindowDef
    {
        #region Open/UnOpen
        /// <summary>
        /// Runs during COM registration of the assembly. ComVisible(false) keeps this hook out of
        /// the exposed COM surface.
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
            // The doubled braces produce literal braces, so a GUID g becomes
            // HKEY_CLASSES_ROOT\CLSID\{g}, the usual CLSID key path.
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxDockableWindows.Register(regKey);
        }

        private static void ArcGISCategoryUnregistration(Type registerType)
        {
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxDockableWindows.Unregister(regKey);
        }
        #endregion

        #region Implementation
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
            // ArcMap passes its hook here when it builds the window, and the editor receives it
            // unchanged.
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

        /// <summary>
        /// Редактор поперечных сечений
        /// </summary>
        private FOGCrossingSectionEditor m_baseForm = new FOGCrossingSectionEditor();
    }
}
