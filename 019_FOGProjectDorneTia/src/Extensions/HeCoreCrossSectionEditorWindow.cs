/*
 * Exposes the name of an editor user control, and registers or unregisters the class in the ArcGIS
 * dockable window component category during COM registration. Both registration paths build the
 * same CLSID key from the type's GUID. InitializeControl must be called before Name is read.
 */
namespace FOG.Project.DorneTia.Extensions
{
    using System;
    using System.Windows.Forms;
    using ESRI.ArcGIS.ADF;
    using FOG.Interfaces;
    using Microsoft.Win32;
    using CATLib = ESRI.ArcGIS.ADF.CATIDs;

    public class HeCoreCrossSectionEditorWindow
    {
        private UserControl m_baseForm;

        protected void InitializeControl(UserControl editorControl)
        {
            // Until this runs, m_baseForm is null and reading Name throws NullReferenceException.
            m_baseForm = editorControl;
        }

        #region Properties

        public string Name => m_baseForm.Name;

        #endregion

        #region ArcGIS extension registration

        /// <summary>
        /// Runs when the assembly is registered for COM and passes the type whose GUID forms the
        /// key.
        /// </summary>
        [System.Runtime.InteropServices.ComRegisterFunction]
        [System.Runtime.InteropServices.ComVisible(false)]
        private static void RegisterFunction(Type registerType)
        {
            ArcGISCategoryRegistration(registerType);
        }

        [System.Runtime.InteropServices.ComUnregisterFunction]
        [System.Runtime.InteropServices.ComVisible(false)]
        private static void UnregisterFunction(Type registerType)
        {
            ArcGISCategoryUnregistration(registerType);
        }

        #region ArcGIS Component Category Registrar generated code

        private static void ArcGISCategoryRegistration(Type registerType)
        {
            // The triple braces produce literal braces around the GUID, giving a key such as
            // HKEY_CLASSES_ROOT\CLSID\{guid}.
            string keyName = $"HKEY_CLASSES_ROOT\\CLSID\\{{{registerType.GUID}}}";
            CATLib.MxDockableWindows.Register(keyName);
        }

        private static void ArcGISCategoryUnregistration(Type registerType)
        {
            string keyName = $"HKEY_CLASSES_ROOT\\CLSID\\{{{registerType.GUID}}}";
            CATLib.MxDockableWindows.Unregister(keyName);
        }

        #endregion
        #endregion
    }
}
