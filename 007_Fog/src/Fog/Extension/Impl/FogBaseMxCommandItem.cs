/*
 * Base for ArcMap commands. It answers the host's ICommand queries from the texts, icon and state
 * kept in the GUI entity, and passes creation on to OnMxEntityCreate. The Enabled and Checked
 * queries first need a resolved and enabled extension, or AlwaysActive. They then ask the virtual
 * IsEnabled and CheckedState and report the result to the extension's button manager, and any
 * exception becomes false. Derived classes supply OnClick and the text reset, while
 * GetDemoModeUsage and ValidateDemoMode give them the demo-license result and the default rule for
 * which demo modes block an action.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Diagnostics;
using ESRI.ArcGIS.ADF.BaseClasses;
using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.SystemUI;
using FOG.Common;
using FOG.Interfaces;
using FOG.License;

namespace Fog.Extension.Impl
{
    /// <summary>
	/// Ёлемент меню (команда)
	/// </summary>
	/// <remarks>
    ///  лассы создающие элементы меню (команды),
    ///  должны наследовать этот класс.
	/// </remarks>
    public abstract class  FogBaseMxCommandItem: FogMxGuiEntity, ICommand, IFogCommand, ICalveNiaChangeListener
    {
        #region Implements ICommand

        ///<summary>
        /// »дентификатор картинки в ресурсах библиотеки.
        /// Ётот id указывает на €вно загружаемую в команду картинку
        /// как ресурс.
        ///</summary>
        private readonly FogBitmap	m_iconBitmap = new FogBitmap() {IsTransparentBackground = true};

        /// <summary>
        /// »м€ пикчи в сборке (например <code>FOG.Base.res.FOGExtensionBase.bmp</code>).
        /// </summary>
        private string m_bitmapName = string.Empty;
        /// <summary>
        /// Setting the name loads the icon at once from the assembly hierarchy of the runtime type;
        /// a failed load is traced and leaves no bitmap instead of throwing.
        /// </summary>
        [XmlIgnore]
        public string BitmapName
        {
            get { return m_bitmapName; }
            protected set
            {
                m_bitmapName = value;
                try
                {
                    m_iconBitmap.LoadFromAssemblyHierarchy(GetType(), m_bitmapName);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.Message, string.Format("Invalid Bitmap: '{0}'", value ?? string.Empty));
                    m_iconBitmap.Bitmap = null;
                }
            }
        }

        /// <summary>
        /// When true, Enabled and Checked are still evaluated while the extension itself is
        /// disabled.
        /// </summary>
        [XmlIgnore]
        protected bool AlwaysActive { get; set; }

        [XmlIgnore]
        public virtual bool CheckedState { get; set; }

        
        /// <summary>
        /// Shows the message for the current project type in the host status bar; does nothing
        /// before OnMxEntityCreate has set Context.
        /// </summary>
        public void ShowArcGISStatusString()
        {
            if (Context == null) return;
            
            Context.StatusBarText = ((ICommand)this).Message ?? string.Empty;
        }

        /// <summary>
        /// The caption for the current project type, as the host shows it.
        /// </summary>
        protected string Caption
        {
            get { return GetCaptionByProjectType(); }
        }

        #region Implements ICommand Members

        /// <summary>
        /// Handle of the icon loaded by BitmapName.
        /// </summary>
        int ICommand.Bitmap { get { return	m_iconBitmap.Hbitmap; }}

		int ICommand.HelpContextID { get { return 0; } }
		string ICommand.HelpFile { get { return String.Empty; } }
        string ICommand.Caption { get { return GetCaptionByProjectType(); } }
		string  ICommand.Category { get { return Category; } }

        string ICommand.Message { get { return GetMessageByProjectType(); } }
		string  ICommand.Name { get { return CommandName; } }
        bool ICommand.Checked
        {
            get
            {
                try
                {
                    // && binds tighter than ||, so this is false when there is no extension, or
                    // when the extension is disabled and the command is not AlwaysActive.
                    if (Extension == null || !Extension.Enabled && !AlwaysActive)
                    {
                        return false;
                    }

                    var result = CheckedState;

                    // A checked tool is also marked as the checked tool button in the button
                    // manager.
                    if (result && this is IFOGTool)
                    {
                        Extension.ButtonManager.CheckToolButton(ButtonProgID);
                    }

                    return result;
                }
                catch (Exception)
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
                    if (Extension == null || !Extension.Enabled && !AlwaysActive)
                    {
                        return false;
                    }

                    var enabled = IsEnabled();

                    // IFOGTool is tested first, so a class that implements both interfaces is
                    // reported only as a tool.
                    if (this is IFOGTool)
                    {
                        Extension.ButtonManager.SetToolButtonEnableState(ButtonProgID, enabled);
                    }
                    else if (this is IFOGButton)
                    {
                        Extension.ButtonManager.SetButtonEnableState(ButtonProgID, enabled);
                    }

                    return enabled;
                }
                catch(Exception)
                {
                    return false;
                }
            }
        }

        void ICommand.OnCreate(object hook)
        {
            // A hook that is not an IMxApplication arrives as null, and OnMxEntityCreate then
            // returns without doing anything.
            OnMxEntityCreate(hook as ESRI.ArcGIS.ArcMapUI.IMxApplication);
        }
        string ICommand.Tooltip { get { return GetTooltipByProjectType(); } }

        public abstract void ResetCaptionMessageTooltip();

        #endregion

        #endregion Implements ICommand

        #region Stub methods for OnClick()
         

        public abstract void OnClick();

        /// <summary>
        /// If the license check throws, the project is treated as demo. The project must then
        /// implement ICalveNiaLicense, or the cast throws. With no project, or a full license,
        /// the result is Full.
        /// </summary>
        protected DemoModeUsage GetDemoModeUsage()
        {
            bool demoLicense = false;
            try
            {
                demoLicense = Extension.License.IsDemoLicense(CurrentProjectType);
            }
            catch
            {
                demoLicense = true;
            }

            // Example: a license check that throws while no project is open still yields Full,
            // because the project cast is reached only with a current project.
            if (demoLicense && CurrentProject != null)
            {
                var projectLicense = (ICalveNiaLicense) CurrentProject;
                return projectLicense.GetDemoModeUsage();
            }
            return DemoModeUsage.Full;
        }
        #endregion Stub methods for OnClick()

        #region Methods for implementing specific onClick behaviour in derived classes 

        /// <summary>
        /// Limited-action demo mode and total prohibition both throw DemoLicenseException, which
        /// FogMxCommand.OnClick shows as an info message; every other mode passes, and overrides
        /// may let one mode through.
        /// </summary>
        protected virtual void ValidateDemoMode(DemoModeUsage demoMode)
        {
            if (demoMode == DemoModeUsage.AvailableLimitedActionCount)
            {
                throw new DemoLicenseException(FOG.Common.Properties.Resources.DEMO_VERSION_LIMIT_EXCEEDED);
            }

            if (demoMode == DemoModeUsage.AllProhibitsed)
            {
                throw new DemoLicenseException(FOG.Common.Properties.Resources.DEMO_VERSION_FULL_PROHIBITION);
            }
        }

        protected virtual void OnClicked()
        {
        }

        #endregion Methods for implementing specific onClick behaviour in derived classes

        #region Methods for implementing specific behaviour for enabling in derived classes

        /// <summary>
        /// Default rule: a command is usable only while a current project exists.
        /// </summary>
        protected virtual bool IsEnabled()
        {
            return CurrentProject != null;
        }

        #endregion Methods for implementing specific behaviour for enabling in derived classes
    }

}
