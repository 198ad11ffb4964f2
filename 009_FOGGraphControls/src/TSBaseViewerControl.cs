/*
 * Base control for time series viewers. It holds the project, the data set, graph settings and the
 * help factory, and leaves the graph itself to subclasses through GraphViewerControl and
 * OnProjectSetting. Closing goes out as OnWindowCloseRequested, which the hosting window handles.
 * Helpers take the time converter and default line settings from the data set and switch the
 * application to the time series identify tool.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Framework;
using FOG.Common;
using ApplicationContext = FOG.Common.ApplicationContext;
using FOG.Common.Controls;
using FOG.Common.Properties;
using FOG.GraphControls;
using FOG.GraphControls.Settings;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls
{
    public partial class TSBaseViewerControl : IndependentLocalizableControl
    {
        ICalveNia m_project;
        protected IFOGTimeSeriesSet m_timeSeriesDataSet;
        protected ApplicationContext m_appContext;
        ITSEditorControlSetting m_settings;
        IHelpFactory m_helpFactory;

        public TSBaseViewerControl()
        {
            InitializeComponent();

            HelpCode = FogHelpCodes.TsViewer;
        }

        public event EventHandler OnWindowCloseRequested;

        protected void InitializeSettings()
        {
            // Defaults are loaded under this name and then applied through the Settings setter,
            // which passes them on to the graph control.
            string settingName = "TimeSeriesViewerSettings";

            ITSEditorControlSetting settings = new TSEditorControlSetting(settingName);
            settings.DiscardAllValuesToDefaults();

            this.Settings = settings;
        }

        public void SetHelpFactory(IHelpFactory helpFactory)
        {
            m_helpFactory = helpFactory;
        }

        protected override IHelpFactory HelpFactory
        {
            get { return m_helpFactory; }
        }

        #region Public access to properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICalveNia Project
        {
            get { return m_project; }
            set
            {
                m_project = value;
                // The application context is rebuilt from the new project, or cleared along with
                // it, before OnProjectSetting runs, so overrides can use it.
                m_appContext = m_project != null ? new ApplicationContext(m_project.ConfigurationManager.Application) : null;
                OnProjectSetting();
            }
        }

        /// <summary>
        /// Hook for subclasses, called after every Project assignment, null included.
        /// </summary>
        protected virtual void OnProjectSetting() { }

        protected void CloseWindow()
        {
            // With no subscriber, a close request does nothing.
            if (OnWindowCloseRequested != null)
            {
                OnWindowCloseRequested(this, EventArgs.Empty);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual ITSEditorControlSetting Settings
        {
            get // ensure settings are never null
            {
                if (m_settings == null)
                {
                    InitializeSettings();
                }
                return m_settings;
            }
            set
            {
                m_settings = value;
                // The setter dereferences GraphViewerControl, so a subclass must return a control
                // before Settings is read or assigned.
                GraphViewerControl.Settings = m_settings != null ? m_settings.GraphControl : null;
            }
        }

        protected virtual TSAdvancedGraphControl GraphViewerControl
        {
            // The base class returns null; subclasses that draw a graph override it.
            get { return null; }
        }

        protected static IFogTimeInfoConverter GetInfoConverter(IFOGTimeSeriesSet timeSeriesSet)
        {
            if (timeSeriesSet == null) return null;

            try
            {
                // Returns the converter of the first item only; returns null for a null or empty
                // set, or when reading fails.
                foreach (IFOGTimeSeries item in timeSeriesSet.GetItems())
                {
                    return item.Converter;
                }
            }
            catch { }
            return null;
        }

        public virtual IFOGTimeSeriesSet TimeSeriesDataSet
        {
            get { return m_timeSeriesDataSet; }
            set { m_timeSeriesDataSet = value; }
        }

        protected void AssignLineSettingsToTimeSeries()
        {
            int index = 0;
            foreach (IFOGTimeSeries item in TimeSeriesDataSet.GetItems())
            {
                // Existing settings are kept, and missing ones come from the graph control by item
                // position. Example: with three items where only the first has a setting, the
                // others get GetNextLineSettings(1) and GetNextLineSettings(2).
                item.LineSetting = item.LineSetting ?? GraphViewerControl.GetNextLineSettings(index);
                index++;
            }
        }

        public IFOGTimeViewerWindow ParentWindow { get; set; }

        /// <summary>
        /// Current time step of the graph (in its absolute coordinates)
        /// </summary>
        public virtual long CurrentTimeStep
        {
            // Reads give 0 without a graph control; writes need one.
            get { return GraphViewerControl == null ? 0 : GraphViewerControl.CurrentTimeStep; }
            set { GraphViewerControl.CurrentTimeStep = value; }
        }

        protected virtual void ActivateIdentifyTimeSeriesTool()
        {
            if (Project != null)
            {
                // Looks up the toolbar by its ID; if it is not found, the tool is not activated
                // either.
                var toolbar = Project.Structure.Application.Document.CommandBars.Find
                    ("FOGResultsToolbar", false, true) as ICommandBar;
                if (toolbar == null)
                    return;
                if (!toolbar.IsVisible())
                {
                    // A hidden toolbar is shown floating before its tool is selected.
                    toolbar.Dock(
                        ESRI.ArcGIS.Framework.esriDockFlags.esriDockFloat,
                        null);
                }

                var tool = Project.Structure.Application.Document.CommandBars.Find
                    ("FOG_Extension_Simulation_TimeSeriesViewerTool", false, true);
                if (tool != null)
                {
                    // The found command becomes the application's current tool.
                    Project.Structure.Application.CurrentTool = tool;
                }
            }
        }
        #endregion
    }
}
