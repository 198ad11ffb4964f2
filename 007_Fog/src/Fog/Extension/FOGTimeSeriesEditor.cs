/*
 * Publishes a time-series editor to ArcMap as a dockable window registered through COM. The
 * register and unregister hooks add or remove this class's CLSID key in the ArcMap dockable-window
 * category. Every IDockableWindowDef member forwards to one FOG.GraphControls.FOGTimeSeriesEditor.
 * That editor has the same simple name as this wrapper class, so the field uses the full type
 * name.
 */
using System;
using FOG.Common;
using System.Windows.Forms;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ADF.CATIDs;
using System.Runtime.InteropServices;
using FOG.GraphControls;
using FOG.GraphControls.Controls;
using FOG.Extension.Dockables;


namespace FOG.Extension
{
    /// <summary>
    /// Редактор временного ряда.
    /// </summary>
    [Guid("659D5867-2D00-4524-982F-3D1980BE2695")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("FOG.GraphControls.TimeSeriesEditor")]
    public sealed class FOGTimeSeriesEditor : IDockableWindowDef
    {
        /// <summary>
        /// The full namespace is needed here because the unqualified name FOGTimeSeriesEditor would
        /// resolve to this wrapper class itself.
        /// </summary>
        FOG.GraphControls.FOGTimeSeriesEditor m_baseForm = new FOG.GraphControls.FOGTimeSeriesEditor();

        #region Open/UnOpen
        /// <summary>
        /// Called during COM registration. It is marked non-visible so it does not become part of
        /// the COM interface.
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
            // Produces HKEY_CLASSES_ROOT\CLSID\{guid}, where the doubled braces in the format
            // string become literal braces.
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
            // Exposes the inner editor's ChildHwnd under the ChildHWND name that the interface
            // requires.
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
            // Passes ArcMap's hook unchanged to the inner editor when the window is created.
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
