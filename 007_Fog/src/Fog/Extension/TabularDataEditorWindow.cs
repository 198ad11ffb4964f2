/*
 * Exposes an older tabular-function editor to ArcMap as a dockable window registered through COM.
 * The static COM hooks add or remove the class's CLSID key in the ArcMap dockable-window category
 * when the assembly is registered or unregistered. Every IDockableWindowDef member forwards to a
 * single FogOldTabularDataEditor created with this object. That editor supplies the caption,
 * handle, name and user data, and it receives the create and destroy calls.
 */
using System;
using FOG.Common;
using System.Windows.Forms;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ADF.CATIDs;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.ArcMapUI;
using FOG.Interfaces;
using FOG.GraphControls;
using FOG.GraphControls.Controls;


namespace FOG.Extension
{
    /// <summary>
    /// Редактор табличной функции.
    /// </summary>
    [Guid("43CB4C7A-9701-4ff6-8B53-B7D24CD7D1A4")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("FOG.GraphControls.TabularDatasEditor")]
    public sealed class TabularDataEditorWindow : IDockableWindowDef
    {
        /// <summary>
        /// Readonly and initialised with the object, so every interface call goes to the same
        /// editor instance and it cannot be swapped later.
        /// </summary>
        readonly FOG.GraphControls.FogOldTabularDataEditor
            m_baseForm = new FOG.GraphControls.FogOldTabularDataEditor();

        #region Open/UnOpen
        /// <summary>
        /// Triggered by COM registration of the assembly. ComVisible(false) hides this hook from
        /// COM clients.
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
            // With doubled braces, the format places literal braces around the GUID, giving
            // HKEY_CLASSES_ROOT\CLSID\{guid}.
            string regKey = String.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}",
                registerType.GUID);
            MxDockableWindows.Register(regKey);
        }

        private static void ArcGISCategoryUnregistration(Type registerType)
        {
            String regKey = String.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}",
                registerType.GUID);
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
            // The editor names its handle ChildHwnd, and the interface's ChildHWND exposes it
            // unchanged.
            get { return m_baseForm.ChildHwnd; }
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
        public void OnCreate(Object hook)
        {
            // ArcMap's hook is passed straight to the editor, which performs the window
            // initialisation.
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
        public Object UserData
        {
            get { return m_baseForm.UserData; }
        }

        #endregion
    }
}
