/*
 * Keeps the time-series viewer windows of the current project and keeps their displayed time in
 * step with the simulation timer. Setting Application connects the collection to the FOG extension
 * and resets its settings to defaults. The first CreateNewWindow on an empty collection loads user
 * settings and subscribes to the result manager; that first window is placed in a dockable pane,
 * and later ones open as dialogs. A time change in any viewer is written to the simulation timer
 * and then pushed to every window, and a timer change coming from the simulation is pushed the
 * same way. Removing a window detaches its handlers before it is disposed, and a project change
 * disposes the whole collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;

using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;

using FOG.Interfaces;
using FOG.Interfaces.Settings;
using FOG.Interfaces.Exceptions;
using FOG.Interfaces.Events;
using FOG.Common.Enums;
using FOG.Common.ControlsUtils;

using FOG.GraphControls.Settings;

namespace FOG.GraphControls.Controls.TS
{
    public class FOGTimeViewerWindowCollection : FOG.Common.FOGWindowCollection, IFogControlled, ICalveNiaChangeListener, IFOGTimeSeriesViewerWindowCollection
    {
        #region Const

        private const string NAME_TASK_SETTINGS = "fogTS";
        /// <summary>
        /// Upper bound of the numbering search in FindFreeWindowCaption, so only the numbers 1 to
        /// 999 are tried.
        /// </summary>
        private const int MAX_WINDOW_SUPPORTED = 1000;

        #endregion

        #region Member variables

        private IApplication m_application;
        private IFogExtension m_fogExtension;
        private ICalveNia m_project;
        private ITSEditorFormSetting m_settings;

        private IFogUser m_user;
        private string m_newWindowNameTemplate = FOG.Common.Properties.Resources.CAPTION_TIME_SERIES_TEMPLATE;

        /// <summary>
        /// When true, every new window gets the template text as its caption, with no number
        /// inserted.
        /// </summary>
        private bool m_isNameTemplateImmutable;

        #endregion

        #region Constructor

        public FOGTimeViewerWindowCollection(IApplication application)
        {
            this.Application = application;
        }

        #endregion

        #region ICalveNiaChangeListener

        public void CurrentProjectChanged()
        {
            // Handlers are detached from the current windows and the collection is disposed before
            // the new project is read; the user is cleared here and is read again when a new
            // collection is initialized.
            Dispose();
            m_user = null;
            m_project = m_fogExtension.ProjectRepository.CurrentProject;
        }

        #endregion

        #region IFogControlled

        public void ChangeEnableState(bool enabled)
        {

        }

        #endregion

        #region IFOGTimeSeriesViewerWindowCollection

        public IApplication Application
        {
            get
            {
                return m_application;
            }
            set
            {
                // All setup happens here, and the constructor relies on it: until Application is
                // assigned there is no extension, project or settings.
                m_application = value;
                m_fogExtension = FOG.Common.ApplicationContext.Current.GetFogExtension();
                m_fogExtension.ButtonManager.AddControl(this);
                m_project = m_fogExtension.ProjectRepository.CurrentProject;
                m_settings = new TSEditorFormSetting(NAME_TASK_SETTINGS);
                // Settings start from defaults each time the application is set.
                m_settings.DiscardAllValuesToDefaults();
            }
        }

        public void SetNewWindowNamesTemplate(string nameTemplate, bool isTemplateImmutable)
        {
            this.m_newWindowNameTemplate = nameTemplate;
            this.m_isNameTemplateImmutable = isTemplateImmutable;
        }


        public override void Dispose()
        {
            foreach (IFOGTimeViewerWindow window in AvailableWindows)
            {
                // The per-window try keeps one failing window from stopping the detachment of the
                // others.
                try
                {
                    window.ViewerControl.OnTimeMomentModified -= new TimeMomentModified(ViewerControl_OnTimeMomentModified);
                    ((IFOGWindow)window).WindowClosing -= new CancelEventHandler(Window_WindowClosing);
                }
                catch
                { }
            }

            base.Dispose();
        }

        public override IFOGWindow CreateNewWindow()
        {
            if (m_project == null)
                return null;

            // Only the first window of a collection loads user settings and subscribes to the
            // simulation timer and the result manager.
            if (IsEmpty)
                InitializeNewCollection();

            IFOGWindow newWindow;
            // Initialization adds no window, so while IsEmpty the new window wraps the dockable
            // viewer pane; every later window opens as a dialog.
            if (!IsEmpty)
                newWindow = new Controls.TS.TSViewerWindowDialog();
            else
                newWindow = new TSViewerDockableWindowWrapper(TimeSeriesViewerDockableWindow);

            AvailableWindows.Add(newWindow);

            ITimeSerieViewerControl control = m_project.GuiConfiguration.TimeSeriesViewerControl;

            // A project whose GUI configuration provides no viewer control raises an exception
            // here.
            if (control == null)
                throw new Exception("Project doesn't support viewer controls");

            control.Project = m_project;
            control.ParentWindow = (IFOGTimeViewerWindow)newWindow;
            control.Settings = m_settings.TSEditor;
            ((IFOGTimeViewerWindow)newWindow).ViewerControl = control;

            ((IFOGTimeViewerWindow)newWindow).ViewerControl.OnTimeMomentModified += new TimeMomentModified(ViewerControl_OnTimeMomentModified);
            newWindow.WindowClosing += new CancelEventHandler(Window_WindowClosing);

            if (m_isNameTemplateImmutable)
                newWindow.WindowCaption = m_newWindowNameTemplate;
            else 
                newWindow.WindowCaption = FindFreeWindowCaption();

            // A new window starts at the simulation's current time only when results exist;
            // otherwise CurrentTimeStep is not touched.
            if (m_project.Structure != null && m_project.Structure.Simulation != null && m_project.Structure.Simulation.ResultManager.SimulationResultExists)
            {
                ((IFOGTimeViewerWindow)newWindow).ViewerControl.CurrentTimeStep = m_project.Structure.Simulation.ResultManager.SimulationTimer.CurrentTimeStepAsSeconds;
            }

            return newWindow;
        }

        private string FindFreeWindowCaption()
        {
            for (int i = 1; i < MAX_WINDOW_SUPPORTED; i++)
            {
                // Example: with template "Series {0}" and windows "Series 1" and "Series 2" open,
                // i=1 and i=2 are taken and "Series 3" is returned.
                string suggestedCaption = string.Format(m_newWindowNameTemplate, i.ToString(CultureInfo.InvariantCulture)); 
                if (this.AvailableWindows.All( w => w.WindowCaption != suggestedCaption))
                {
                    return suggestedCaption;
                }
            }

            // If every number up to 999 is taken, number 1 is returned even though a window
            // already has that caption.
            return string.Format(m_newWindowNameTemplate, 1.ToString(CultureInfo.InvariantCulture));
        }

        private void Window_WindowClosing(object sender, CancelEventArgs e)
        {
            // Senders that are not viewer windows are not cleaned up here.
            if (sender is IFOGTimeViewerWindow)
                OnWindowRemoving(sender as IFOGTimeViewerWindow);
        }

        private void ResultManager_CurrentTimeStepChanged(long currentTimeStep)
        {
            try
            {
                // Each window is set from the timer's CurrentTimeStepAsSeconds; the first
                // exception ends the loop silently, so the remaining windows are not updated.
                foreach (IFOGTimeViewerWindow window in AvailableWindows)
                {
                    window.ViewerControl.CurrentTimeStep = m_project.Structure.Simulation.ResultManager.SimulationTimer.CurrentTimeStepAsSeconds;
                }
            }
            catch
            { }
        }

        private void ResultManager_CurrentResultManagerObjectChanged(object sender, EventArgs e)
        {
            // Removes the entry at index 1 Count-1 times; each removal shifts the list down, so
            // only the entry at index 0 remains. Example: 4 windows give 3 removals.
            for (int i = AvailableWindows.Count, j = 1; j < i; j++)
                RemoveWindow((IFOGTimeViewerWindow)AvailableWindows[1]);
            ((IFOGTimeViewerWindow)MainWindow).ViewerControl.Reset();

            // The 0 passed here only triggers the resync, because the windows take their value
            // from the timer.
            if (m_project.Structure.Simulation.ResultManager.SimulationResultExists)
                this.ResultManager_CurrentTimeStepChanged(0);

        }

        private void ViewerControl_OnTimeMomentModified(long newTimeMoment)
        {
            if (m_project.Structure.Simulation.ResultManager.SimulationResultExists)
            {
                // The viewer's moment is written into the timer first, then the timer's value is
                // pushed to all windows, including the one that raised the event.
                m_project.Structure.Simulation.ResultManager.SimulationTimer.CurrentTimeStepAsSeconds = newTimeMoment;
                this.ResultManager_CurrentTimeStepChanged(m_project.Structure.Simulation.ResultManager.SimulationTimer.CurrentTimeStep);
            }
        }

        private void RemoveWindow(IFOGTimeViewerWindow window)
        {
            // Handlers are detached first, so if CloseWindow raises WindowClosing, this collection
            // does not clean up the window a second time.
            OnWindowRemoving(window);
            ((IFOGWindow)window).CloseWindow();
        }

        private void OnWindowRemoving(IFOGTimeViewerWindow window)
        {
            ((IFOGWindow)window).WindowClosing -= new CancelEventHandler(Window_WindowClosing);
            window.ViewerControl.OnTimeMomentModified -= new TimeMomentModified(ViewerControl_OnTimeMomentModified);

            AvailableWindows.Remove((IFOGWindow)window);
            // References are compared as objects; CurrentWindow is cleared so it does not keep
            // pointing at the disposed window.
            if ((object)this.CurrentWindow == (object)window)
                this.CurrentWindow = null;
            ((IFOGWindow)window).DisposeWindow();
        }

        #endregion

        private void InitializeNewCollection()
        {
            m_user = m_fogExtension.ConfigurationManager.CurrentUser;
            LoadUserSettings();

            try
            {
                // Subscription fails silently when the project has no structure, simulation or
                // result manager; the windows then get no timer updates.
                m_project.Structure.Simulation.ResultManager.SimulationTimer.CurrentTimeStepChanged += new ChangeCurrentTimeStep(ResultManager_CurrentTimeStepChanged);
                m_project.Structure.Simulation.ResultManager.CurrentResultManagerObjectChanged += new EventHandler(ResultManager_CurrentResultManagerObjectChanged);
            }
            catch
            { }
        }

        private void LoadUserSettings()
        {
            try
            {
                if(m_user != null)
                    m_user.LoadSettings();
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Looks up the dockable window with a fixed UID through the application's
        /// IDockableWindowManager; returns null when there is no project or the lookup throws.
        /// </summary>
        private IDockableWindow TimeSeriesViewerDockableWindow
        {
            get
            {
                if (m_project == null)
                    return null;

                try
                {
                    IApplication application = m_project.ConfigurationManager.Application;
                    UID pDckUID = new UIDClass();
                    pDckUID.Value = "{BC510692-0B70-4df7-8A61-7E0EC28DB8CD}";
                    return ((IDockableWindowManager)application).GetDockableWindow(pDckUID);
                }
                catch (Exception)
                { }

                return null;
            }
        }
    }
}
