/*
 * Registers the longitudinal profile form as an ArcMap dockable window via COM. During COM
 * registration and unregistration, the static hooks place or remove the class's CLSID key in the
 * ArcMap dockable-window category. All IDockableWindowDef members delegate to one
 * FormLongitudalProfile instance. The form's ChildHwnd property is exposed under the interface
 * name ChildHWND. Caption, name, user data and the create/destroy calls likewise come from or go
 * to that form.
 */
using System;
using FOG.Common;
using System.Windows.Forms;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ADF.CATIDs;
using System.Runtime.InteropServices;
using FOG.GraphControls;
using FOG.Extension.Properties;
using FOG.Common.ArcGisSystem;
using FOG.Extension.LongitudinalProfile;
using FOG.Interfaces;

namespace FOG.Extension
{
    /// <summary>
    /// Продольный профиль.
    /// </summary>
    [Guid("7DF5450D-59A4-4b54-8CD8-EB0D1AD552C7")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("FOG.GraphControls.LongitudinalProfile")]
    public sealed class FOGLongitudinalProfile : IDockableWindowDef
    {
        /// <summary>
        /// Readonly and created with this object, so the same form backs every call for the
        /// object's whole lifetime.
        /// </summary>
        readonly FormLongitudalProfile m_baseForm = new FormLongitudalProfile();

        #region Open/UnOpen
        /// <summary>
        /// Called when the assembly is registered for COM. ComVisible(false) stops this static hook
        /// from appearing on the COM side.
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
            // The doubled braces emit literal braces around the GUID, forming
            // HKEY_CLASSES_ROOT\CLSID\{guid}.
            String regKey = String.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}",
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
            // Maps the form's ChildHwnd onto the interface's ChildHWND name.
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
            // Forwards ArcMap's hook so the form can initialise against the host application.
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
