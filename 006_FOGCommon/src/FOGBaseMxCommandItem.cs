namespace FOG.Common
{
    #region Directives

    using System;
    using System.Runtime.InteropServices;
    using System.Xml.Serialization;
    using ESRI.ArcGIS.ADF.CATIDs;
    using ESRI.ArcGIS.ArcMapUI;
    using ESRI.ArcGIS.esriSystem;
    using ESRI.ArcGIS.Framework;
    using ESRI.ArcGIS.SystemUI;
    using FOG.Common.Properties;
    using FOG.Interfaces;
    #endregion

    /// <summary>
    /// Base for ArcMap command items: puts ICommand on top of the per-project-type texts and gates
    /// Checked and Enabled on the extension state.
    /// </summary>
    public abstract class FOGBaseMxCommandItem : FogMxGuiEntity, ICommand, IFogCommand, ICalveNiaChangeListener
    {
        // The bitmap name must be MANIFEST stream identifier.
        // In general it must be relative url to the root project location
        // with '.' instead of '/' and supported file extensions.
        // Example: Icons.Export.bmp where:
        // - Icons - folder name
        // - Export - is the file name
        // - bmp - is the extension
        private string m_bitmapName = string.Empty;
        /// <summary>
        /// The icon is loaded once, when BitmapName is set; ICommand.Bitmap only hands back the
        /// handle already held.
        /// </summary>
        private readonly FogBitmap m_iconBitmap = new FogBitmap {IsTransparentBackground = true};

        [XmlIgnore]
        protected bool AlwaysActive { get; set; }

        [XmlIgnore]
        public string BitmapName
        {
            get
            {
                return this.m_bitmapName;
            }
            // Setting the bitmap name will reload the image immediately.
            protected set
            {
                this.m_bitmapName = value;

                // Try load the bitmap
                try
                {
                    // The name has to match a manifest resource of the concrete subclass's
                    // assembly; a wrong name gives a null stream, the Bitmap constructor throws,
                    // and the failure is only traced, leaving the command without an icon.
                    this.m_iconBitmap.Bitmap =
                        new System.Drawing.Bitmap(this.GetType().Assembly.GetManifestResourceStream(this.m_bitmapName));
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex.Message, string.Format("Invalid Bitmap: '{0}'", this.ButtonProgID));
                }
            }
        }

        [XmlIgnore]
        public virtual bool CheckedState { get; set; }

        /// <summary>
        /// Shows the ArcGIS StatusBar "Help Message" for command.
        /// </summary>
        public void ShowArcGISStatusString()
        {
            if (this.Context == null)
                return;

            this.Context.StatusBarText = ((ICommand)this).Message ?? string.Empty;
        }

        #region ICommand members

        int ICommand.Bitmap
        {
            get { return this.m_iconBitmap.Hbitmap; }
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
            get { return this.GetCaptionByProjectType(); }
        }

        string ICommand.Category
        {
            get { return this.m_category; }
        }

        string ICommand.Message
        {
            get { return this.GetMessageByProjectType(); }
        }

        string ICommand.Name
        {
            get { return this.m_commandName; }
        }

        bool ICommand.Checked
        {
            get
            {
                try
                {
                    // AlwaysActive lets a command stay live while the extension is disabled, but
                    // it still needs an extension instance.
                    if (this.Extension == null || (!this.Extension.Enabled && !AlwaysActive))
                        return false;

                    bool @checked = this.CheckedState;
                    // Every time the host polls the checked state, a checked tool is pushed back
                    // into the button manager to keep the two in step.
                    if (@checked && this is IFOGTool)
                        this.Extension.ButtonManager.CheckToolButton(this.ButtonProgID);
                    return @checked;
                }
                catch(Exception)
                {
                    return false;
                }
            }
        }

        bool ICommand.Enabled
        {
            get
            {
                try
                {
                    if (this.Extension == null || (!this.Extension.Enabled && !AlwaysActive))
                        return false;

                    bool enabled = this.IsEnabled();
                    // Enabled is reported to the button manager on every poll, so the manager
                    // mirrors whatever state the host last read.
                    if (this is IFOGTool)
                        this.Extension.ButtonManager.SetToolButtonEnableState(this.ButtonProgID, enabled);
                    else if (this is IFOGButton)
                        this.Extension.ButtonManager.SetButtonEnableState(this.ButtonProgID, enabled);
                    return enabled;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        void ICommand.OnCreate(object hook)
        {
            this.OnMxEntityCreate(hook as IMxApplication);
        }

        string ICommand.Tooltip
        {
            get { return this.GetTooltipByProjectType(); }
        }

        #endregion

        /// <summary>
        /// If the licence query throws, the command is treated as running under a demo licence, so
        /// the project's own demo limits apply. With no current project the result is Full.
        /// </summary>
        protected DemoModeUsage GetDemoModeUsage()
        {
            bool isDemoLicense;

            try
            {
                isDemoLicense = this.Extension.License.IsDemoLicense(this.CurrentProjectType);
            }
            catch
            {
                isDemoLicense = true;
            }

            if (isDemoLicense && this.CurrentProject != null)
            {
                var projectLicense = (ICalveNiaLicense)this.CurrentProject;
                return projectLicense.GetDemoModeUsage();
            }
            
            return DemoModeUsage.Full;
        }

        /// <summary>
        /// ViewOnly and Never stop the command with a DemoLicenseException, which OnClick shows as
        /// an info message, not an error.
        /// </summary>
        protected virtual void ValidateDemoMode(DemoModeUsage demoMode)
        {
            if (demoMode == DemoModeUsage.ViewOnly)
                throw new License.DemoLicenseException(Resources.DEMO_VERSION_LIMIT_EXCEEDED);
            if (demoMode == DemoModeUsage.Never)
                throw new License.DemoLicenseException(Resources.DEMO_VERSION_FULL_PROHIBITION);
        }

        #region IFogCommand Members

        /// <summary>
        /// Resets the caption, help message and tooltip of the command item 
        /// by current resources localized by current project type.
        /// </summary>
        public abstract void ResetCaptionMessageTooltip();

        /// <summary>
        /// Called when button or command is clicked.
        /// </summary>
        public abstract void OnClick();
        #endregion
        
        #region Helpers
        
        /// <summary>
        /// Called after the MxEntity is clicked in MxMenu or on MxToolbar.
        /// Can add UI action logic: start modal dialog, context menu etc.
        /// </summary>
        protected virtual void OnClicked()
        {
        }

        /// <summary>
        /// Determines whether this instance command is enabled.
        /// </summary>
        protected virtual bool IsEnabled()
        {
            // By default a command is enabled only while a project is open.
            return this.CurrentProject != null;
        }

        #endregion
    }
}
