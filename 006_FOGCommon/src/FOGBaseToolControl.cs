/*
 * Serves as the abstract base for ArcMap toolbar tool controls, combining ICommand and
 * IToolControl on top of FogMxGuiEntity. ArcMap calls OnCreate with its hook, which is passed on
 * as an IMxApplication, and caption, tooltip and message come from the base class's project-type
 * lookups. A subclass supplies its Windows Forms control through SetControl, and hWnd hands that
 * control's window handle to the toolbar. COM registration adds the type's CLSID to the ArcMap and
 * controls command categories.
 */
namespace FOG.Common
{
using System;
using System.Reflection;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.SystemUI;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ADF.CATIDs;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Windows.Forms;

/// <summary>
/// Base class for tool controls hosted on ArcMap toolbars.
/// </summary>  
public abstract class FOGBaseToolControl : FogMxGuiEntity, ICommand, IToolControl, FOG.Interfaces.IFogToolControl
{
    /// <summary>
    /// The internal control instance.
    /// </summary>
    Control m_internalControl = null;
    /// <summary>
    /// The instance that will notify the application when the tool is done.
    /// </summary>
    protected ICompletionNotify m_completionNotify = null;
    /// <summary>
    /// The bitmap used for the control.
    /// </summary>
    FogBitmap m_iconBitmap = new FogBitmap() { IsTransparentBackground = true };
    /// <summary>
    /// The resource path for the bitmap to be used for the control.
    /// </summary>
    string m_bitmapName = string.Empty;
    protected FOGBaseToolControl()
    {
    }

    public abstract void ReloadControl();

    protected virtual bool IsEnabled()
    {
        // By default the tool is enabled only while a current project exists; ICommand.Enabled
        // also requires an enabled extension before calling this.
        return CurrentProject != null;
    }

    public string BitmapName
    {
        get
        {
            return m_bitmapName;
        }

        set
        {
            m_bitmapName = value;
            // A name with no matching manifest resource makes the Bitmap constructor throw; the
            // error is traced, the new name is kept and the previous bitmap stays in place.
            try
            {
                m_iconBitmap.Bitmap =
                    new System.Drawing.Bitmap(GetType().Assembly.GetManifestResourceStream(m_bitmapName));
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message, "Invalid Bitmap: '" + m_bitmapName + "'");
            }
        }
    }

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
        get { return GetCaptionByProjectType(); }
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
    bool ICommand.Enabled
    {
        get
        {
            // Any exception while checking the extension or project disables the tool instead of
            // reaching ArcMap.
            try
            {
                if (Extension == null || !Extension.Enabled)
                    return false;
                return IsEnabled();
            }
            catch
            {
                return false;
            }
        }
    }
    void ICommand.OnCreate(Object hook)
    {
        // A hook that is not an IMxApplication reaches OnMxEntityCreate as null.
        OnMxEntityCreate(hook as IMxApplication);
    }
    string ICommand.Tooltip
    {
        get { return GetTooltipByProjectType(); }
    }
    void ICommand.OnClick()
    {
    }
    #endregion

    protected void SetControl(Control control)
    {
        m_internalControl = control;
    }

    #region IToolControl Members
    public bool OnDrop(esriCmdBarType barType)
    {
        // Only toolbars accept the control; menus and context menus refuse the drop.
        return barType == esriCmdBarType.esriCmdBarTypeToolbar;
    }
    public void OnFocus(ICompletionNotify complete)
    {
        // The notifier is kept so that subclasses can tell the application when the tool is done.
        m_completionNotify = complete;
    }
    public int hWnd
    {
        get
        {
            // Returns 0 until SetControl has supplied a control; reading Handle creates the window
            // if it does not exist yet.
            return m_internalControl != null ? m_internalControl.Handle.ToInt32() : 0;
        }
    }
    #endregion

    // Register the method below in order to do code process when user pressed ArcGIS customize mode 
    #region Registration Methods
    [ComRegisterFunction(), ComVisible(false)]
    static void RegisterFunction(Type registerType)
    {
        ArcGISCategoryRegistration(registerType);
    }
    [ComVisible(false), ComUnregisterFunction()]
    static void UnregisterFunction(Type registerType)
    {
        ArcGISCategoryUnregistration(registerType);
    }
    static void ArcGISCategoryRegistration(Type registerType)
    {
        // The doubled braces produce literal braces, so the path ends in CLSID\{<type GUID>}.
        string registryPath = string.Format(@"HKEY_CLASSES_ROOT\CLSID\{{{0}}}", registerType.GUID);
        MxCommands.Register(registryPath);
        ControlsCommands.Register(registryPath);
    }
    static void ArcGISCategoryUnregistration(Type registerType)
    {
        // Builds the same path as registration, so the same category entries are removed.
        string registryPath = string.Format(@"HKEY_CLASSES_ROOT\CLSID\{{{0}}}", registerType.GUID);
        MxCommands.Unregister(registryPath);
        ControlsCommands.Unregister(registryPath);
    }
    #endregion
}
}
