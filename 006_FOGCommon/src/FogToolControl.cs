/*
 * Base for toolbar-hosted WinForms controls that ArcMap treats as commands. Through ICommand it
 * takes caption, message and tooltip from the current project type. It enables itself only when
 * the extension is enabled and IsEnabled agrees. Through IToolControl it gives ArcMap the window
 * handle of a control that a derived class supplies with SetControl. OnCreate initialises the
 * entity from the application hook and then registers the control with the extension's button
 * manager.
 */
using System;
using System.Windows.Forms;
using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.SystemUI;
using FOG.Interfaces;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace FOG.Common
{
    public abstract class FogToolControl : FogMxGuiEntity, ICommand, IToolControl, IFogToolControl
    {
        #region FIELDS

        private Control m_internalControl;
        /// <summary>
        /// Loaded by BitmapName with a transparent background; ICommand.Bitmap still reports 0.
        /// </summary>
        private FogBitmap m_iconBitmap = new FogBitmap { IsTransparentBackground = true };
        private string m_bitmapName = string.Empty;

        /// <summary>
        /// Protected so that derived controls can signal completion for the focus given through
        /// OnFocus.
        /// </summary>
        protected ICompletionNotify m_completionNotify = null;

        #endregion

        #region CONSTRUCTORS
        
        protected FogToolControl()
        {
        }

        #endregion

        #region PROPERTIES

        public string BitmapName
        {
            get { return m_bitmapName; }
            set
            {
                m_bitmapName = value;

                try
                {
                    // The bitmap is read from a manifest resource in the concrete type's assembly.
                    // On failure the message is traced and the earlier bitmap is kept.
                    m_iconBitmap.Bitmap = new System.Drawing.Bitmap(this.GetType().Assembly.GetManifestResourceStream(m_bitmapName));
                }
                catch (System.Exception ex)
                {
                    Trace.WriteLine(ex.Message, "Invalid Bitmap: '" + m_bitmapName + "'");
                }
            }
        }

        #endregion

        #region ICommand Members

        int ICommand.Bitmap
        {
            get { return 0; }
        }

        int ICommand.HelpContextID
        {
            get { return 0; }
        }

        string ICommand.HelpFile
        {
            get { return string.Empty; }
        }

        string ICommand.Caption
        {
            get { return GetCaptionByProjectType();}
        }

        string ICommand.Category
        {
            get { return m_category; }
        }

        public string Message
        {
            get { return GetMessageByProjectType(); }
        }

        string ICommand.Name
        {
            get { return m_commandName; }
        }

        bool ICommand.Checked
        {
            get { return false; }
        }

        /// <summary>
        /// A missing or disabled extension disables the control. Any exception while deciding also
        /// yields disabled rather than reaching ArcMap.
        /// </summary>
        bool ICommand.Enabled
        {
            get
            {
                try
                {
                    if (this.Extension == null || !this.Extension.Enabled)
                        return false;

                    return IsEnabled();
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        void ICommand.OnCreate(object hook)
        {
            // A hook that is not an IMxApplication is passed on as null. Registration with the
            // button manager follows entity creation.
            this.OnMxEntityCreate(hook as ESRI.ArcGIS.ArcMapUI.IMxApplication);
            this.Extension.ButtonManager.AddToolControl(this);
        }

        protected virtual bool IsEnabled()
        {
            // The default rule enables the control whenever a project is open; derived controls
            // may narrow it.
            return this.CurrentProject != null;
        }

        string ICommand.Tooltip
        {
            get { return GetTooltipByProjectType(); }
        }

        /// <summary>
        /// Clicking does nothing; interaction happens inside the hosted control.
        /// </summary>
        void ICommand.OnClick()
        {
        }

        #endregion

        protected void SetControl(Control control)
        {
            m_internalControl = control;
        }

        #region IToolControl Members

        public bool OnDrop(ESRI.ArcGIS.SystemUI.esriCmdBarType barType)
        {
            return barType == esriCmdBarType.esriCmdBarTypeToolbar;
        }

        public void OnFocus(ESRI.ArcGIS.SystemUI.ICompletionNotify complete)
        {
            m_completionNotify = complete;
        }

        public int hWnd
        {
            // Reports 0 until a derived class has called SetControl. Otherwise, reading Handle
            // forces the control's window to be created.
            get { return m_internalControl != null ? m_internalControl.Handle.ToInt32() : 0; }
        }

        /// <summary>
        /// Each derived control decides how to refresh its displayed content.
        /// </summary>
        public abstract void ReloadControlView();

        #endregion

        #region COM Registration Function(s)

        [ComRegisterFunction(), ComVisible(false)]
        private static void RegisterFunction(Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryRegistration(registerType);
        }

        [ComVisible(false), ComUnregisterFunction()]
        private static void UnregisterFunction(Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryUnregistration(registerType);
        }

        private static void ArcGISCategoryRegistration(Type registerType)
        {
            // Builds the same CLSID key form as the tool base, with the type's GUID in literal
            // braces, and registers it in the ArcMap and Controls command categories.
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxCommands.Register(regKey);
            ControlsCommands.Register(regKey);
        }

        private static void ArcGISCategoryUnregistration(Type registerType)
        {
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxCommands.Unregister(regKey);
            ControlsCommands.Unregister(regKey);
        }

        #endregion
    }
}
