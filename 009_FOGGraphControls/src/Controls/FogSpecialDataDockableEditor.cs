using System.ComponentModel;
using ESRI.ArcGIS.Framework;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.GraphControls.Controls
{
    /// <summary>
    /// Base of the dockable editors of a project's special data (tabular data, cross sections).
    /// The editor is shown and hidden through its dockable window: it loads the current project's
    /// data before it is shown and drops it when it is hidden, and hides itself when the project
    /// changes.
    /// </summary>
    public class FogSpecialDataDockableEditor : IndependentLocalizableControl, IFogControlled, IFogSpecificDatasetEditor
    {
        protected IFogExtension m_fogExtension;
        protected ApplicationContext m_appContext;
        protected ICalveNia m_project;
        protected IFogUser m_user;

        private IFOGEditorEvents_OnStopEditingEventHandler m_stopEditingHandler;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string Caption
        {
            get { return string.Empty; }
        }

        protected override IHelpFactory HelpFactory
        {
            get { return m_fogExtension != null ? m_fogExtension.HelpFactory : null; }
        }

        /// <summary>
        /// Called once by the dockable window implementation: binds the editor to the extension of
        /// the application.
        /// </summary>
        public void Initialize(IFogApplication fogApplication, IApplication application)
        {
            m_appContext = new ApplicationContext(application);
            m_fogExtension = fogApplication.ExtensionEnvironment.GetExtension(application);
            m_fogExtension.ButtonManager.AddControl(this);
            PerformProjectIndependentControlInitialization();
        }

        /// <summary>
        /// Set-up that needs the extension but no project.
        /// </summary>
        protected virtual void PerformProjectIndependentControlInitialization()
        {
        }

        /// <summary>
        /// Releases what Initialize bound; runs when the editor is disposed.
        /// </summary>
        protected virtual void OnDestroy()
        {
            UnbindStartStopEditorEvents();
            m_fogExtension = null;
            m_appContext = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                OnDestroy();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The dockable window showing the editor; null when there is none (no project).
        /// </summary>
        protected virtual IDockableWindow GetDockableWindow()
        {
            return null;
        }

        #region IFogSpecificDatasetEditor Members

        /// <summary>
        /// Showing loads the data only when the window is hidden, so a visible editor keeps its
        /// state; hiding always drops the data.
        /// </summary>
        public void ShowWindow(bool value)
        {
            IDockableWindow window = GetDockableWindow();
            if (window == null)
                return;
            bool isVisible = window.IsVisible();
            if (value)
            {
                if (!isVisible)
                {
                    OnBeforeShowEditor();
                    window.Show(true);
                }
            }
            else
            {
                if (isVisible)
                    window.Show(false);
                OnAfterCloseEditor();
            }
        }

        public void ShowWindow(int oid)
        {
            ShowWindow(true);
            SelectItem(oid);
        }

        public void ShowWindow(short type)
        {
            ShowWindow(true);
            SelectItemsType(type);
        }

        public void ShowWindow(string id)
        {
            ShowWindow(true);
            SelectItem(id);
        }

        public event DatasetChanged OnChangeDatabase;

        FogHelpCodes IFogSpecificDatasetEditor.HelpCode
        {
            get { return HelpCode; }
        }

        #endregion

        #region IFogControlled Members

        void ICalveNiaChangeListener.CurrentProjectChanged()
        {
            ShowWindow(false);
        }

        void IFogControlled.ChangeEnableState(bool enabled)
        {
        }

        #endregion

        /// <summary>
        /// Takes the current user and project before the window is shown; derived editors load
        /// their data after calling this.
        /// </summary>
        protected virtual void OnBeforeShowEditor()
        {
            m_user = m_fogExtension.ConfigurationManager.CurrentUser;
            m_project = m_fogExtension.ProjectRepository.CurrentProject;
        }

        /// <summary>
        /// Derived editors clear their controls and drop their data here.
        /// </summary>
        protected virtual void OnAfterCloseEditor()
        {
        }

        protected virtual void SelectItemsType(short typeCode)
        {
        }

        protected virtual void SelectItem(string id)
        {
        }

        protected virtual void SelectItem(int oid)
        {
        }

        protected void OnDatabaseChanged(short type, string guid)
        {
            if (OnChangeDatabase != null)
                OnChangeDatabase(type, guid);
        }

        /// <summary>
        /// Floats the window at a default place, but only while it is hidden: a shown window keeps
        /// the position the user gave it.
        /// </summary>
        protected void SetDefaultWindowPositionIfNecessary()
        {
            IDockableWindow window = GetDockableWindow();
            if (window != null && !window.IsVisible())
            {
                window.Dock(esriDockFlags.esriDockFloat);
                ((IWindowPosition)window).Move(200, 200, 800, 600);
            }
        }

        /// <summary>
        /// While shown, the editor reloads its data when an edit session stops, so it shows what
        /// stays after it. Starting a session changes no data: the edits not yet applied stay (Apply
        /// starts a session and then saves them).
        /// </summary>
        protected void BindStartStopEditorEvents()
        {
            UnbindStartStopEditorEvents();
            if (m_fogExtension == null)
                return;
            m_stopEditingHandler = save => ReloadEditor();
            m_fogExtension.Editor.EditorEvents.OnStopEditing += m_stopEditingHandler;
        }

        protected void UnbindStartStopEditorEvents()
        {
            if (m_fogExtension != null && m_stopEditingHandler != null)
                m_fogExtension.Editor.EditorEvents.OnStopEditing -= m_stopEditingHandler;
            m_stopEditingHandler = null;
        }

        private void ReloadEditor()
        {
            IDockableWindow window = GetDockableWindow();
            if (window == null || !window.IsVisible())
                return;
            OnAfterCloseEditor();
            OnBeforeShowEditor();
        }
    }
}
