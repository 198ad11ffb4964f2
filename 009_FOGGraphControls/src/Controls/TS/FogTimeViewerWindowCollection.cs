/*
 * Keeps the time-series viewer windows of the current project and keeps their time position in
 * step with the simulation timer. The first window created goes into a dockable pane and later
 * ones open as dialogs. Each window gets the project's viewer control, the shared editor settings
 * and a caption built from a template. Moving the time in any viewer writes it to the timer and
 * copies the timer's value to every window. A new result-manager object trims the set back to the
 * first window, and closing or removing a window detaches its handlers and drops it from the list.
 */
namespace FOG.GraphControls.Controls.TS
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using ESRI.ArcGIS.Framework;
    using FOG.Common;
    using FOG.Interfaces;
    using FOG.Interfaces.Settings;
    using Fog.Application;
    using System.Globalization;
    public class FogTimeViewerWindowCollection : FogWindowCollection, IFogControlled, ICalveNiaChangeListener, IFOGTimeSeriesViewerWindowCollection
    {
        /// <summary>
        /// When true, every new window takes the template text as its caption unchanged instead of
        /// having a free number filled in.
        /// </summary>
        bool m_isNameTemplateImmutable;
        string m_newWindowNameTemplate = Common.Properties.Resources.CAPTION_TIME_SERIES_TEMPLATE;


        const string NAME_TASK_SETTINGS = "fogTS";
        /// <summary>
        /// Upper bound of the caption number search; numbers 1 to 999 are tried.
        /// </summary>
        const int MAX_WINDOW_SUPPORTED = 1000;

        public FogTimeViewerWindowCollection(IApplication application)
        {
            Application = application;
        }

        #region <<< ICalveNiaChangeListener Members >>>

        /// <summary>
        /// Tears down the current windows, forgets the cached user and picks up the repository's
        /// new current project, so the next created window starts a fresh collection.
        /// </summary>
        public void CurrentProjectChanged()
        {
            Dispose();

            m_user = null;
            m_project = ((IFOGRepository)m_fogExtension.ProjectRepository).CurrentProject;
        }

        #endregion

        #region <<< IFogControlled Members >>>

        public void ChangeEnableState(bool enabled)
        {
        }

        #endregion

        #region "--- Properties ---"

        public IApplication Application
        {
            get { return m_application; }
            // The extension must be resolved first, because the project and the button
            // registration both come from it; settings are rebuilt and reset to defaults each time
            // the application is assigned.
            set
            {
                m_application = value;

                IFogApplication fogApp = new FogApplicationFactory().CreateApplication();
                m_fogExtension = fogApp.ExtensionEnvironment.GetExtension(m_application);
                m_fogExtension.ButtonManager.AddControl(this);

                m_project = ((IFOGRepository)m_fogExtension.ProjectRepository).CurrentProject;

                m_settings = new Settings.TSEditorFormSetting(NAME_TASK_SETTINGS);
                ((IBaseSetting)m_settings).DiscardAllValuesToDefaults();
            }
        }

        IApplication m_application;
        IFogExtension m_fogExtension;
        ICalveNia m_project;
        ITSEditorFormSetting m_settings;
        IFogUser m_user;

        #endregion

        /// <summary>
        /// When the template is not immutable, it should contain a format slot for the window
        /// number, as FindFreeWindowCaption formats it with one argument.
        /// </summary>
        public void SetNewWindowNamesTemplate(string nameTemplate, bool isTemplateImmutable)
        {
            m_newWindowNameTemplate = nameTemplate;

            m_isNameTemplateImmutable = isTemplateImmutable;
        }

        /// <summary>
        /// Handler removal is wrapped per window so a failure on one window does not stop the
        /// others or skip the base dispose.
        /// </summary>
        public override void Dispose()
        {
            foreach (IFOGTimeViewerWindow window in AvailableWindows)
            {
                try
                {
                    window.ViewerControl.OnTimeMomentModified -= ViewerControl_OnTimeMomentModified;
                    ((IFOGWindow)window).WindowClosing -= Window_WindowClosing;
                }
                catch
                {
                }
            }

            base.Dispose();
        }

        /// <summary>
        /// Returns null when no project is loaded; throws if the project offers no viewer control.
        /// </summary>
        public override IFOGWindow CreateNewWindow()
        {
            if (m_project == null)
            {
                return null;
            }

            // An empty collection means this is the first window, so user settings are loaded and
            // the timer events are hooked once here.
            if (IsEmpty)
            {
                InitializeNewCollection();
            }

            IFOGWindow newWindow = null;

            // IsEmpty is checked again before anything is added: the first window goes into the
            // dockable pane and every later one is a dialog.
            if (!IsEmpty)
            {
                newWindow = new TSViewerWindowDialog();
            }
            else
            {
                newWindow = new TSViewerDockableWindowWrapper(TimeSeriesViewerDockableWindow);
            }

            // The window is listed before its caption is chosen, so the caption search also sees
            // it.
            AvailableWindows.Add(newWindow);

            var ctrl = m_project.GuiConfiguration.TimeSeriesViewerControl;
            if (ctrl == null)
            {
                throw new Exception("Project doesn't support viewer controls");
            }

            var timeViewerWindow = (IFOGTimeViewerWindow)newWindow;

            ctrl.Project = m_project;
            ctrl.ParentWindow = timeViewerWindow;
            ctrl.Settings = m_settings.TSEditor;

            timeViewerWindow.ViewerControl = ctrl;
            timeViewerWindow.ViewerControl.OnTimeMomentModified += ViewerControl_OnTimeMomentModified;

            newWindow.WindowClosing += Window_WindowClosing;


            newWindow.WindowCaption = m_isNameTemplateImmutable
                                          ? m_newWindowNameTemplate
                                          : FindFreeWindowCaption();


            // Only when results exist does the new viewer start at the timer's current time in
            // seconds; otherwise it keeps the control's own value.
            if (m_project.Structure != null && m_project.Structure.Simulation != null
                && m_project.Structure.Simulation.ResultManager.SimulationResultExists)
            {
                timeViewerWindow.ViewerControl.CurrentTimeStep = m_project.Structure.Simulation.ResultManager.SimulationTimer.CurrentTimeStepAsSeconds;
            }            

            return newWindow;
        }

        /// <summary>
        /// Example: with windows captioned by the template for 1 and 2, numbers 1 and 2 are taken
        /// and the caption for 3 is returned.
        /// </summary>
        private string FindFreeWindowCaption()
        {
            for (int windowNumber = 1 ; windowNumber < MAX_WINDOW_SUPPORTED ; windowNumber++)
            {
                string suggestedCaption = string.Format(m_newWindowNameTemplate,
                                                        windowNumber.ToString(System.Globalization.CultureInfo.InvariantCulture));
                if(AvailableWindows.All(w => w.WindowCaption != suggestedCaption))
                {
                    return suggestedCaption;
                }
            }

            // Reached only when every number up to 999 is in use; the caption for 1 is then
            // reused.
            return string.Format(m_newWindowNameTemplate, 1.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// A user closing a window runs the same cleanup as a removal by code, so the list and the
        /// handlers stay consistent.
        /// </summary>
        void Window_WindowClosing(object sender, CancelEventArgs e)
        {
            if (sender is IFOGTimeViewerWindow)
            {
                OnWindowRemoving(sender as IFOGTimeViewerWindow);
            }
        }

        /// <summary>
        /// The step argument is not used; each window is set from the timer's value in seconds, and
        /// any exception ends the update quietly.
        /// </summary>
        void ResultManager_CurrentTimeStepChanged(long currentTimeStep)
        {
            try
            {
                foreach (IFOGTimeViewerWindow window in AvailableWindows)
                {
                    window.ViewerControl.CurrentTimeStep = m_project.Structure.Simulation.ResultManager.SimulationTimer.CurrentTimeStepAsSeconds;
                }
            }
            catch
            {
            }        
        }

        void ResultManager_CurrentResultManagerObjectChanged(object sender, EventArgs e)
        {
            // The count is read once and index 1 is removed each pass, so with 4 windows three
            // removals leave only the first window.
            for (int i = AvailableWindows.Count, index = 1 ; index < i ; index++)
            {
                RemoveWindow((IFOGTimeViewerWindow)AvailableWindows[1]);
            }
            ((IFOGTimeViewerWindow)MainWindow).ViewerControl.Reset();

            // Viewers are only resynced when the new result manager has results.
            if (m_project.Structure.Simulation.ResultManager.SimulationResultExists)
            {
                    ResultManager_CurrentTimeStepChanged(0L);
            }
        }

        /// <summary>
        /// A time change made in one viewer is pushed to the timer and then to all windows,
        /// including the one that raised it.
        /// </summary>
        void ViewerControl_OnTimeMomentModified(long newTimeMoment)
        {
            if (m_project.Structure.Simulation.ResultManager.SimulationResultExists)
            {
                m_project.Structure.Simulation.ResultManager.SimulationTimer.CurrentTimeStepAsSeconds = newTimeMoment;
                ResultManager_CurrentTimeStepChanged(m_project.Structure.Simulation.ResultManager.SimulationTimer.CurrentTimeStep);
            }
        }

        void RemoveWindow(IFOGTimeViewerWindow window)
        {
            OnWindowRemoving(window);
            ((IFOGWindow)window).CloseWindow();
        }

        /// <summary>
        /// Handlers are detached before the window is disposed, and CurrentWindow is cleared if it
        /// pointed at this window.
        /// </summary>
        void OnWindowRemoving(IFOGTimeViewerWindow window)
        {
            ((IFOGWindow)window).WindowClosing -= Window_WindowClosing;
            window.ViewerControl.OnTimeMomentModified -= ViewerControl_OnTimeMomentModified;
            AvailableWindows.Remove((IFOGWindow)window);
            // Casting both sides to object makes this a reference comparison.
            if ((object)CurrentWindow == (object)window)
            {
                CurrentWindow = null;
            }
            ((IFOGWindow)window).DisposeWindow();
        }

        void InitializeNewCollection()
        {
            m_user = m_fogExtension.ConfigurationManager.CurrentUser;
            LoadUserSettings();

            try
            {
                // Any failure while reaching the timer or result manager leaves the windows
                // without timer sync, and the exception is not rethrown.
                m_project.Structure.Simulation.ResultManager.SimulationTimer.CurrentTimeStepChanged +=
                    ResultManager_CurrentTimeStepChanged;
                m_project.Structure.Simulation.ResultManager.CurrentResultManagerObjectChanged +=
                    ResultManager_CurrentResultManagerObjectChanged;
            }
            catch 
            {            
            }
        }
        void LoadUserSettings()
        {
            try
            {
                if (m_user != null) m_user.LoadSettings();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns null when there is no project or when the lookup throws.
        /// </summary>
        IDockableWindow TimeSeriesViewerDockableWindow
        {
            get
            {
                if (m_project == null)
                {
                    return null;
                }

                try
                {
                    IDockableWindows dockableWindows = (IDockableWindows)m_fogExtension.FogApplication.ExtensionEnvironment;
                    return dockableWindows.GetDockableWindow<IFOGTimeSeriesViewer>(m_project.ConfigurationManager.Application);
                }
                catch (Exception )
                {
                }

                return null;
            }
        }
    }
}
