using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.CatalogUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Editor;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.SystemUI;

namespace FOG.Common
{
    /// <summary>
    /// The facade for ArcObjects application elements (e.g. IApplication, IDocument, IMap, ...)
    /// </summary>
    public partial class ApplicationContext
    {
        #region Constructor, static field and property

        /// <summary>
        /// Gets singleton application context
        /// </summary>
        public static ApplicationContext Current
        {
            get
            {
                // Lazily created on first access and never reset, so every later caller shares the
                // context bound to the application found at that moment. The check and the
                // assignment are not synchronized.
                if (SingletonAppContext.Instance == null)
                {
                    SingletonAppContext.Instance = new ApplicationContext(GetCurrentApplication());
                }
                return SingletonAppContext.Instance;
            }
        }

        /// <summary>
        /// Gets current running application
        /// </summary>
        public static IApplication GetCurrentApplication()
        {
            // AppRef is the COM object that hands back the running host application. Outside a
            // host process the cast yields null, and the constructor then throws
            // ArgumentNullException.
            return new AppRefClass() as IApplication;
        }

        #endregion
        #region Constants

        public const string EDITOR_EXTENSION_NAME = "ESRI Object Editor";
        public const string EDITOR_EXTENSION_PROG_ID = "esriEditor.Editor";
        public const string FOG_HIDDEN_COMMAND_BAR_PROG_ID = "FOGHidden";

        #endregion
        #region Fields

        private IEditor m_editor;
        private IWin32Window m_appWin32Window;
        private MapContext m_mapContext;

        #endregion
        #region Public properties

        /// <summary>
        /// Gets instance of IApplication interface
        /// </summary>
        public IApplication Application { get; private set; }

        /// <summary>
        /// Gets whether the application is MxApplication
        /// </summary>
        public bool IsMxApplication
        {
            get { return Application is IMxApplication; }
        }

        /// <summary>
        /// Gets whether the application is GxApplication
        /// </summary>
        public bool IsGxApplication
        {
            get { return Application is IGxApplication; }
        }

        /// <summary>
        /// Gets MxApplication instance (may be null)
        /// </summary>
        public IMxApplication MxApplication
        {
            get { return Application as IMxApplication; }
        }

        /// <summary>
        /// Gets GxApplication instance (may be null)
        /// </summary>
        public IGxApplication GxApplication
        {
            get { return Application as IGxApplication; }
        }

        /// <summary>
        /// Gets IDocument instance in the application
        /// </summary>
        public IDocument Document
        {
            get { return Application.Document; }
        }

        /// <summary>
        /// Gets MxDocument instance in the application (may be null)
        /// </summary>
        public IMxDocument MxDocument
        {
            get { return IsMxApplication ? Application.Document as IMxDocument : null; }
        }

        /// <summary>
        /// Gets active view from MxDocument (may be null)
        /// </summary>
        public IActiveView ActiveView
        {
            get { return MxDocument?.ActiveView; }
        }

        /// <summary>
        /// Gets focus map from MxDocument (may be null)
        /// </summary>
        public IMap FocusMap
        {
            get { return MxDocument?.FocusMap; }
        }

        /// <summary>
        /// Gets page layout from MxDocument (may be null)
        /// </summary>
        public IPageLayout PageLayout
        {
            get { return MxDocument?.PageLayout; }
        }

        /// <summary>
        /// Gets Win32 window instance for the application (hWnd is set)
        /// Instance of this "fake" window is created on the first accessing to this property
        /// </summary>
        public IWin32Window ApplicationWnd
        {
            // Wraps the host's window handle so that Windows Forms dialogs can take the
            // application as owner. It is built once and reused.
            get { return m_appWin32Window ?? (m_appWin32Window = new Win32Window(Application.hWnd)); }
        }

        /// <summary>
        /// Gets MapContext for default map
        /// </summary>
        public MapContext DefaultMapContext
        {
            get
            {
                // The context is created once and then re-pointed at the current focus map on each
                // access, because the user can switch the focus map between calls.
                if (m_mapContext == null)
                {
                    m_mapContext = GetMapContext(FocusMap);
                }
                else
                {
                    m_mapContext.UpdateMap(FocusMap);
                }
                return m_mapContext;
            }
        }

        /// <summary>
        /// Gets usable instance of IMouseCursor interface for specified cursor type
        /// </summary>
        public IMouseCursor GetMouseCursor(MouseCursorType mouseCursorType)
        {
            // A new cursor object is made on every call, so callers never share cursor state.
            IMouseCursor cursor = new MouseCursorClass();
            cursor.SetCursor((int) mouseCursorType);
            return cursor;
        }

        /// <summary>
        /// Gets or sets text in the status bar of the application (empty string is the default value)
        /// </summary>
        public string StatusBarText
        {
            get
            {
                IStatusBar statusBar = Application.StatusBar;
                // Pane 0 is the main message pane. An absent status bar reads as an empty string
                // rather than null.
                return statusBar != null ? statusBar.get_Message(0) : String.Empty;
            }
            set
            {
                IStatusBar statusBar = Application.StatusBar;
                if (statusBar != null)
                {
                    // Null is turned into an empty string before it reaches the COM setter.
                    statusBar.set_Message(0, value ?? String.Empty);
                }
            }
        }

        /// <summary>
        /// Shows progress bar in the application status bar
        /// </summary>
        /// <param name="message">progress message</param>
        /// <param name="min">minimal progress bar position</param>
        /// <param name="max">maximal progress bar position</param>
        /// <returns>step progress bar instance to adjust progress bar (null on fail)</returns>
        public IStepProgressor ShowProgressBar(string message, int min, int max)
        {
            IStatusBar statusBar = Application.StatusBar;
            if (statusBar == null)
            {
                return null;
            }

            IStepProgressor progressBar = statusBar.ProgressBar;
            if (progressBar == null)
            {
                return null;
            }

            // The position is reset before showing, so a bar left over from an earlier run does
            // not start part-way. The step is fixed at 1 and progress text is shown.
            progressBar.Position = 0;
            statusBar.ShowProgressBar(message ?? string.Empty, min, max, 1, true);

            return progressBar;
        }

        /// <summary>
        /// Steps progress bar in the application status bar
        /// </summary>
        public void StepProgressBar()
        {
            IStatusBar statusBar = Application.StatusBar;
            if (statusBar != null)
            {
                statusBar.StepProgressBar();
            }
        }

        /// <summary>
        /// Changes progress bar position in the application status bar
        /// </summary>
        /// <param name="position">new position</param>
        public void SetProgressBarPosition(int position)
        {
            IStatusBar statusBar = Application.StatusBar;
            if (statusBar == null)
            {
                return;
            }

            IStepProgressor progressBar = statusBar.ProgressBar;
            if (progressBar != null)
            {
                progressBar.Position = position;
            }
        }

        /// <summary>
        /// Steps progress bar in the application status bar
        /// </summary>
        /// <param name="stepAmount">position change</param>
        public void StepProgressBar(int stepAmount)
        {
            IStatusBar statusBar = Application.StatusBar;
            if (statusBar == null)
            {
                return;
            }

            IStepProgressor progressBar = statusBar.ProgressBar;
            if (progressBar != null)
            {
                // This is a relative move. For example, position 10 with stepAmount 5 gives 15,
                // and a negative amount moves the bar back.
                progressBar.Position += stepAmount;
            }
        }

        /// <summary>
        /// Hides progress bar in the applicaion status bar
        /// </summary>
        public void HideProgressBar()
        {
            IStatusBar statusBar = Application.StatusBar;
            if (statusBar == null)
            {
                return;
            }

            // The message pane is cleared as well, so the progress text does not stay after the
            // bar is hidden.
            statusBar.HideProgressBar();
            statusBar.set_Message(0, String.Empty);
        }

        #endregion
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="app">ArcObjects application instance</param>
        /// <exception cref="ArgumentNullException:">app has null argument</exception>
        public ApplicationContext(IApplication app)
        {
            if (app == null)
            {
                throw new ArgumentNullException("app");
            }

            Application = app;
        }

        #endregion
        #region Editing utils

        public IEditor Editor
        {
            get
            {
                // Found by extension name and cached after the first successful lookup. A null
                // result is looked up again on the next access.
                return m_editor ?? (m_editor = Application.FindExtensionByName(EDITOR_EXTENSION_NAME) as IEditor);
            }
        }

        public void StartEditing(IWorkspace workspace)
        {
            if (workspace == null)
            {
                throw new ArgumentNullException("workspace");
            }

            // Throws only when this same workspace is already in an edit session. Whether the
            // editor accepts a different workspace while one is being edited is left to the editor
            // itself.
            if (IsWorkspaceInEditState(workspace))
            {
                throw new InvalidOperationException("Can't start editing session: a workspace is being edited");
            }

            Editor.StartEditing(workspace);
        }

        public void StopEditing(IWorkspace workspace, bool saveEdits)
        {
            if (workspace == null)
            {
                throw new ArgumentNullException("workspace");
            }

            // Throws unless this workspace is the one being edited. The stop itself acts on the
            // editor's session, not on the argument.
            if (!IsWorkspaceInEditState(workspace))
            {
                throw new InvalidOperationException("Can't stop editing session: no one workspace is being edited");
            }

            Editor.StopEditing(saveEdits);
        }

        /// <summary>
        /// Starts edit operation 
        /// </summary>
        public void StartEditOperation()
        {
            if (Editor.EditState == esriEditState.esriStateNotEditing)
            {
                throw new InvalidOperationException("Can't start editing operation outside editing session");
            }

            // The cast is used without a null check, so this assumes the edit workspace implements
            // IWorkspaceEdit2. Operations must not nest: a second start while one is open throws.
            IWorkspaceEdit2 workspaceEdit = Editor.EditWorkspace as IWorkspaceEdit2;
            if (workspaceEdit.IsInEditOperation)
            {
                throw new InvalidOperationException("Can't start editing operation while another one is started");
            }

            Editor.StartOperation();
        }

        /// <summary>
        /// Stops edit operation
        /// </summary>
        /// <param name="title">name of edits</param>
        public void StopEditOperation(string title)
        {
            if (title == null)
            {
                throw new ArgumentNullException("title");
            }

            if (Editor.EditState == esriEditState.esriStateNotEditing)
            {
                throw new InvalidOperationException("Editing session is not started");
            }

            IWorkspaceEdit2 workspaceEdit = Editor.EditWorkspace as IWorkspaceEdit2;
            // Stop and abort both require an open operation, so each start must be paired with
            // exactly one stop or abort.
            if (!workspaceEdit.IsInEditOperation)
            {
                throw new InvalidOperationException("There is no started editing operation");
            }

            Editor.StopOperation(title);
        }

        /// <summary>
        /// Aborts edit operation
        /// </summary>
        public void AbortEditOperation()
        {
            if (Editor.EditState == esriEditState.esriStateNotEditing)
            {
                throw new InvalidOperationException("Editing session is not started");
            }

            IWorkspaceEdit2 workspaceEdit = Editor.EditWorkspace as IWorkspaceEdit2;
            if (!workspaceEdit.IsInEditOperation)
            {
                throw new InvalidOperationException("There is no started editing operation");
            }

            Editor.AbortOperation();
        }

        /// <summary>
        /// Gets whether the application is in the editing session
        /// </summary>
        public bool IsInEditState
        {
            get { return Editor.EditState != esriEditState.esriStateNotEditing; }
        }

        public bool IsWorkspaceInEditState(IWorkspace workspace)
        {
            if (workspace == null)
            {
                throw new ArgumentNullException("workspace");
            }

            // Both the workspace match and an active edit state are needed, because EditWorkspace
            // may still refer to a workspace after editing has stopped.
            return GdbUtils.Equals(workspace, Editor.EditWorkspace) &&
                   Editor.EditState != esriEditState.esriStateNotEditing;
        }

        #endregion
        #region Commands utils

        /// <summary>
        /// Gets application command item by command guid (command must be registered in application)
        /// </summary>
        /// <param name="guid">guid of command</param>
        /// <param name="noRecurse">whether to look in subbars (bars children)</param>
        /// <param name="noCreate">whether to avoid creation of command when it isn't found in the application</param>
        /// <param name="subtype">additional UID parameter</param>
        /// <returns>null on fail</returns>
        public ICommandItem GetCommandItem(string guid, bool noRecurse, bool noCreate, int subtype)
        {
            if (guid == null)
            {
                throw new ArgumentNullException("guid");
            }

            guid = guid.Trim();
            if (guid.Length == 0)
            {
                throw new ArgumentException("Argument cannot be empty string", "guid");
            }

            // Only strings that contain a dash are treated as class GUIDs and get braces added,
            // e.g. "1234-..." becomes "{1234-...}". Strings without a dash, such as ProgIDs, are
            // passed through unchanged.
            if (guid.Contains("-"))
            {
                if (!guid.StartsWith("{"))
                {
                    guid = "{" + guid;
                }

                if (!guid.EndsWith("}"))
                {
                    guid += "}";
                }
            }

            ICommandBars appBars = Document.CommandBars;
            try
            {
                IUID uid = new UIDClass { Value = guid };

                // A negative subtype means none is set on the UID.
                if (subtype >= 0)
                {
                    uid.SubType = subtype;
                }

                // Any COM failure during the lookup is swallowed and reported as null.
                return appBars.Find(uid, noRecurse, noCreate);
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Gets application command item by command guid (command must be registered in application)
        /// </summary>
        /// <param name="guid">guid of command</param>
        /// <returns>null on fail</returns>
        public ICommandItem GetCommandItem(string guid)
        {
            return GetCommandItem(guid, -1);
        }

        /// <summary>
        /// Gets command item for UID (command must be registered in application)
        /// </summary>
        /// <param name="guid">guid of command</param>
        /// <param name="subType">UID subtype</param>
        /// <returns>null on fail</returns>
        public ICommandItem GetCommandItem(string guid, int subType)
        {
            // This looks in the application's bars first. If nothing is found, the command is
            // added to a hidden shortcut menu so that a command item exists and can be executed
            // even when it sits on no visible bar.
            ICommandItem commandItem = GetCommandItem(guid, false, false, subType);

            if (commandItem == null)
            {
                ICommandBars commandBars = Document.CommandBars;
                ICommandBar fogCommandBar = null;
                try
                {
                    // Find can throw when the bar is missing, so an exception is treated the same
                    // as not found, and the bar is then created.
                    fogCommandBar = (ICommandBar) commandBars.Find(FOG_HIDDEN_COMMAND_BAR_PROG_ID, false, false);
                }
                catch (Exception)
                {
                    // nothing to do
                }

                if (fogCommandBar == null)
                {
                    // A shortcut-menu bar is used so that the added commands are never shown on a
                    // toolbar.
                    fogCommandBar = commandBars.Create(FOG_HIDDEN_COMMAND_BAR_PROG_ID, esriCmdBarType.esriCmdBarTypeShortcutMenu);
                }

                if (fogCommandBar != null)
                {
                    try
                    {
                        UID uid = new UIDClass();
                        // Unlike the lookup path, the guid here is not trimmed or given braces.
                        uid.Value = guid;

                        if (subType >= 0)
                        {
                            uid.SubType = subType;
                        }

                        // Passed as the insertion index, so the command goes to position 0 on the
                        // hidden bar.
                        object dummy = 0;
                        commandItem = fogCommandBar.Add(uid, ref dummy);
                        return commandItem;
                    }
                    catch
                    {
                    }
                }
            }

            return commandItem;
        }

        /// <summary>
        /// Executes command in the application
        /// </summary>
        /// <param name="guid">command UID</param>
        public void ExecuteCommand(string guid)
        {
            // Nothing happens when the command cannot be found or added.
            ICommandItem commandItem = GetCommandItem(guid);
            if (commandItem != null)
            {
                commandItem.Execute();
            }
        }

        /// <summary>
        /// Gets or sets current tool
        /// </summary>
        public ICommandItem CurrentTool
        {
            get { return Application.CurrentTool; }
            set { Application.CurrentTool = value; }
        }

        #endregion
        #region Common UI utils

        /// <summary>
        /// Shows message box with the application as the owner (parent window)
        /// </summary>
        /// <param name="text">Message box text</param>
        /// <param name="caption">Message box caption</param>
        /// <param name="buttons">Message box buttons</param>
        /// <param name="icon">Message box icon</param>
        public DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons,
                                        MessageBoxIcon icon)
        {
            return CommonUtils.ShowMessage(ApplicationWnd, text, caption, buttons, icon);
        }

        /// <summary>
        /// Shows message box with the application as the owner (parent window)
        /// </summary>
        /// <param name="text">Message box text</param>
        /// <param name="caption">Message box caption</param>
        /// <param name="buttons">Message box buttons</param>
        /// <param name="icon">Message box icon</param>
        /// <param name="defaultButton">Message box default button</param>
        public DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons,
                                        MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return CommonUtils.ShowMessage(ApplicationWnd, text, caption, buttons, icon, defaultButton);
        }

        /// <summary>
        /// Shows error message box with OK button (with the application as the parent window)
        /// </summary>
        /// <param name="text">Message box text</param>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
        public DialogResult ShowErrorMessage(string text)
        {
            return CommonUtils.ShowErrorMessage(ApplicationWnd, text);
        }

        /// <summary>
        /// Shows warning message box with OK button (with the application as the parent window)
        /// </summary>
        /// <param name="text">Message box text</param>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
        public DialogResult ShowWarningMessage(string text)
        {
            return CommonUtils.ShowWarningMessage(ApplicationWnd, text);
        }

        /// <summary>
        /// Shows info message box with OK button (with the application ail the parent window)
        /// </summary>
        /// <param name="text">Message box text</param>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
        public DialogResult ShowInfoMessage(string text)
        {
            return CommonUtils.ShowInfoMessage(ApplicationWnd, text);
        }

        /// <summary>
        /// Shows question message box with Yes and No buttons (with the application as the parent window)
        /// </summary>
        /// <param name="text">Message box text</param>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
        public DialogResult ShowYesNoQuestion(string text)
        {
            return CommonUtils.ShowYesNoQuestion(ApplicationWnd, text);
        }

        /// <summary>
        /// Shows Select spatial reference dialog (all controls are enabled, the application is parent window)
        /// </summary>
        /// <param name="initialSpatRef"> initial spatial reference for dialog (null to use default)</param>
        /// <returns>selected spatial reference or null on fail</returns>
        public ISpatialReference SelectSpatialReference(ISpatialReference initialSpatRef)
        {
            // Z and M pages are disabled, the coordinate page is editable and the domain page is
            // read-only. This differs from the summary above, which says all controls are enabled.
            return GeometryUtils.SelectSpatialReference(initialSpatRef, false, false,
                                                        false, true, Application.hWnd);
        }

        /// <summary>
        /// Shows Select spatial reference dialog (with the application as parent window)
        /// </summary>
        /// <param name="initialSpatRef"> initial spatial reference for dialog (null to use default)</param>
        /// <param name="hasZ">true to enable Z coordinates pages</param>
        /// <param name="hasM">true to enable M coordinates pages</param>
        /// <param name="coordPageReadOnly">true to disable modifying parameters of coordinates systems on coordinates pages</param>
        /// <param name="domainPageReadOnly">true to disable modifying parameters of domains on domain pages</param>
        /// <returns>selected spatial reference or null on fail</returns>
        public ISpatialReference SelectSpatialReference(ISpatialReference initialSpatRef,
                                                        bool hasZ, bool hasM,
                                                        bool coordPageReadOnly, bool domainPageReadOnly)
        {
            return GeometryUtils.SelectSpatialReference(initialSpatRef, hasZ, hasM,
                                                        coordPageReadOnly, domainPageReadOnly, Application.hWnd);
        }

        #endregion
        #region Collections utils

        public MapContext GetMapContext(IMap map)
        {
            // A new MapContext is made on every call. Only DefaultMapContext caches one.
            return new MapContext(this, map);
        }

        #endregion
        #region Misc

        /// <summary>
        /// Brings to top Z-order the application window (just call ActivateWindow for appWnd)
        /// </summary>
        public void ActivateApplicationWindow()
        {
            CommonUtils.ActivateWindow(ApplicationWnd.Handle);
        }

        #endregion

        /// <summary>
        /// Holds the instance used by Current. A nested class keeps the field out of the public
        /// surface.
        /// </summary>
        private sealed class SingletonAppContext
        {
            internal static ApplicationContext Instance;
        }
    }
}
