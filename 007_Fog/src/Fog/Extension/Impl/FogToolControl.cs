using System;
using System.Diagnostics;

namespace Fog.Extension.Impl
{
    using System.Windows.Forms;
    using ESRI.ArcGIS.SystemUI;
    using FOG.Common;
    using FOG.Interfaces;

    /// <summary>
    /// Fog Toolcontrol
    /// </summary>
    public abstract class FogToolControl
        : FogMxGuiEntity, ICommand, IToolControl, IFogToolControl, ICalveNiaChangeListener
    {
        private Control m_internalControl;
        protected ICompletionNotify m_completionNotify;
        /// <summary>
        /// The icon is loaded with a transparent background whenever BitmapName is set.
        /// </summary>
        private readonly FogBitmap m_iconBitmap = new FogBitmap { IsTransparentBackground = true };
        private string m_bitmapName = string.Empty;

        #region public methods

        /// <summary>
        /// Determines whether this instance is enabled.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance is enabled; otherwise, <c>false</c>.
        /// </returns>
        protected virtual bool IsEnabled()
        {
            // By default the control is enabled only while a project is open. Derived classes may
            // narrow this further.
            return CurrentProject != null;
        }

        /// <summary>
        /// Gets or sets the name of the bitmap.
        /// </summary>
        /// <value></value>
        /// <returns>The name of the bitmap.</returns>
        public string BitmapName
        {
            get { return m_bitmapName; }
            set
            {
                m_bitmapName = value;
                try
                {
                    // The bitmap is resolved by resource name relative to this type's assembly
                    // hierarchy. A failure is traced and clears the bitmap, so the control runs
                    // without an icon.
                    m_iconBitmap.LoadFromAssemblyHierarchy(
                        GetType(),
                        m_bitmapName);
                }
                catch (Exception ex)
                {
                    // A null name is shown as empty in the trace category.
                    Trace.WriteLine(ex.Message, string.Format("Invalid Bitmap: '{0}'", value ?? string.Empty));
                    // do not give up -> run without icons
                    m_iconBitmap.Bitmap = null;
                }
            }
        }
        #endregion

        #region abstract protected methods

        public abstract void ReloadControlView();

        #endregion

        #region ICommand implementation

        int ICommand.Bitmap
        {
            get
            {
                // No bitmap handle is given to the host, so the toolbar shows no command icon.
                return 0;
            }
        }

        int ICommand.HelpContextID
        {
            get
            {
                return 0;
            }
        }

        string ICommand.HelpFile
        {
            get
            {
                return string.Empty;
            }
        }

        string ICommand.Caption
        {
            get
            {
                // Caption, message and tooltip are computed on every call, so they follow the
                // current project type.
                return GetCaptionByProjectType();
            }
        }

        string ICommand.Category
        {
            get { return Category; }
        }

        public string Message
        {
            get { return GetMessageByProjectType(); }
        }

        string ICommand.Tooltip
        {
            get { return GetTooltipByProjectType(); }
        }

        string ICommand.Name
        {
            get { return CommandName; }
        }

        bool ICommand.Checked
        {
            get
            {
                return false;
            }
        }

        bool ICommand.Enabled
        {
            get
            {
                try
                {
                    // Before OnCreate, Extension can still be null. Any exception while evaluating
                    // reports the control as disabled.
                    return Extension != null &&
                           Extension.Enabled &&
                           IsEnabled();
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        #endregion

        void ICommand.OnCreate(object hook)
        {
            // A hook that is not an IMxApplication is passed on as null.
            OnMxEntityCreate(hook as ESRI.ArcGIS.ArcMapUI.IMxApplication);

            // This runs after OnMxEntityCreate, which has to make Extension available before the
            // control registers with the button manager.
            Extension.ButtonManager.AddToolControl(this);
        }

        /// <summary>
        /// Clicking does nothing, because interaction happens in the hosted control.
        /// </summary>
        void ICommand.OnClick()
        {
        }

        #region protected methods

        protected void SetControl(Control control)
        {
            // SetControl must be called before the host asks for hWnd, or the host receives 0.
            m_internalControl = control;
        }

        #endregion

        #region IToolControl members

        public bool OnDrop(esriCmdBarType barType)
        {
            if (barType == esriCmdBarType.esriCmdBarTypeToolbar)
            {
                return true;
            }

            return false;
        }

        public void OnFocus(ICompletionNotify complete)
        {
            m_completionNotify = complete;
        }

        public int hWnd
        {
            get
            {
                if (m_internalControl == null)
                {
                    return 0;
                }

                // Reading Handle creates the control's window handle if it does not exist yet.
                return m_internalControl.Handle.ToInt32();
            }
        }

        #endregion

        #region ArcGIS Component Category Registrar generated code

        /// <summary>
        /// Required method for ArcGIS Component Category registration -
        ///  Do not modify the contents of this method with the code editor.
        /// </summary>
        /// <param name="registerType">The register type.</param>
        [System.Runtime.InteropServices.ComVisible(false)]
        [System.Runtime.InteropServices.ComRegisterFunction]
        private static void RegisterFunction(Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryRegistration(registerType);
        }

        /// <summary>
        /// Required method for ArcGIS Component Category unregistration -
        ///  Do not modify the contents of this method with the code editor.
        /// </summary>
        /// <param name="registerType">The register type.</param>
        [System.Runtime.InteropServices.ComUnregisterFunction(),
         System.Runtime.InteropServices.ComVisible(false)]
        private static void UnregisterFunction(Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryUnregistration(registerType);
        }

        /// <summary>
        /// ArcGIS category registration.
        /// </summary>
        /// <param name="registerType">The register type.</param>
        private static void ArcGISCategoryRegistration(Type registerType)
        {
            string guid = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            // The type is registered in both the MxCommands and ControlsCommands categories, and
            // unregistration removes it from both.
            ESRI.ArcGIS.ADF.CATIDs.MxCommands.Register(guid);
            ESRI.ArcGIS.ADF.CATIDs.ControlsCommands.Register(guid);
        }

        /// <summary>
        /// ArcGIS category unregistration.
        /// </summary>
        /// <param name="registerType">The register type.</param>
        private static void ArcGISCategoryUnregistration(Type registerType)
        {
            string guid = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            ESRI.ArcGIS.ADF.CATIDs.MxCommands.Unregister(guid);
            ESRI.ArcGIS.ADF.CATIDs.ControlsCommands.Unregister(guid);
        }

        #endregion ArcGIS Component Category Registrar generated code
    }
}
