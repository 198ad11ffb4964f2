namespace Fog.Extension.Dockables
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using ESRI.ArcGIS.ADF.CATIDs;
    using ESRI.ArcGIS.esriSystem;
    using ESRI.ArcGIS.Framework;
    using FOG.Interfaces;

    /// <summary>
    /// An FOG Dockable window that can react to project changes.
    /// </summary>
    public abstract class FogDockableWindow
    : IDockableWindowDef
    {
        #region Fields

        /// <summary>
        /// The container is created once per window instance, and its handle is what ArcGIS hosts
        /// through ChildHWND. Implementations are swapped inside it, so the hosted handle stays the
        /// same across project changes.
        /// </summary>
        private readonly Control m_dockableWindowContainer = new FogDockableWindowContainer();
        private IFogExtension m_fogExtension;
        private IFogDockableWindowImpl m_implementation;
        private readonly FogDockableWindowUserDataProxy m_userDataProxy = new FogDockableWindowUserDataProxy();
        private IFogApplication m_fogApplication;
        private IApplication m_application;

        #endregion

        #region Protected methods

        /// <summary>
        /// Provides a default implementation that is used, when there is no project.
        /// </summary>
        /// <returns>A default implementation.</returns>
        protected abstract IFogDockableWindowImpl ProvideDefaultImplementation();

        /// <summary>
        /// Gets the implementation for the project.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <returns>An implementation for the current project type.</returns>
        protected abstract IFogDockableWindowImpl GetProjectSpecificImplementation(
            ICalveNia project);

        #endregion

        /// <summary>
        /// Called when the Dockable Window is created.
        /// </summary>
        /// <param name="hook">The hook.</param>
        public void OnCreate(object hook)
        {
            // esri uses null to pass an unknown argument
            m_application = hook as IApplication;
            // Without an IApplication, no extension is looked up and no project-change
            // subscription is made.
            if (m_application == null)
            {
                return;
            }

            m_fogApplication = new Fog.Application.FogApplicationFactory().CreateApplication();
            IFogExtensionEnvironment extensionEnvironment = m_fogApplication.ExtensionEnvironment;
            m_fogExtension = extensionEnvironment.GetExtension(m_application);

            // we must always react to project changes
            m_fogExtension.ProjectRepository.OnCurrentProjectChanged +=
                OnCurrentProjectChanged;
            // The subscription comes first, so that building the first implementation covers a
            // project that is already open when the window is created.
            UpdateImplementationAccordingToProjectType();
        }

        /// <summary>
        /// Gets the corresponding esri window.
        /// </summary>
        private IDockableWindow CorrespondingEsriWindow
        {
            get
            {
                if (m_application == null)
                {
                    return null;
                }

                // The window is found by the COM GUID of the concrete derived type, in braced "B"
                // format. The same type GUID is also written to the registry in
                // ArcGISCategoryRegistration.
                var guid = new UIDClass { Value = GetType().GUID.ToString("B") };
                return ((IDockableWindowManager)m_application).GetDockableWindow(guid);
            }
        }

        /// <summary>
        /// Called when [current project changed].
        /// </summary>
        private void OnCurrentProjectChanged()
        {
            // in case the project is closed,
            // implementations might not want to be visible
            if (m_implementation != null && m_implementation.CloseWindowOnProjectChange)
            {
                // Don't care about the implementations aquiesence
                CorrespondingEsriWindow.Show(false);
            }

            // The old implementation may already be hidden at this point. Its controls are
            // disposed in the next step.
            UpdateImplementationAccordingToProjectType();
        }

        private void UpdateImplementationAccordingToProjectType()
        {
            IFogDockableWindowImpl implementation = null;

            // The children are copied to an array and the collection is cleared before disposal.
            // Disposing a control detaches it from its parent, which would change the collection
            // while it is being iterated.
            if (m_dockableWindowContainer.HasChildren)
            {
                Control[] controls = new Control[m_dockableWindowContainer.Controls.Count];
                m_dockableWindowContainer.Controls.CopyTo(controls, 0);
                m_dockableWindowContainer.Controls.Clear();

                foreach (var control in controls)
                {
                    control.Dispose();
                }
            }

            var currentProject = m_fogExtension.ProjectRepository.CurrentProject;
            if (currentProject != null)
            {
                implementation = GetProjectSpecificImplementation(currentProject);
            }

            // This path is taken both when there is no project and when the project-specific
            // lookup returns null.
            if (implementation == null)
            {
                System.Diagnostics.Trace.WriteLine(
                    string.Format(
                        "Dockable window {0} falls back to default implementation",
                        GetType().FullName));
                implementation = ProvideDefaultImplementation();
            }

            ApplyImplementation(implementation);
        }

        private void ApplyImplementation(IFogDockableWindowImpl implementation)
        {
            // The proxy is pointed at the new implementation before anything else. UserData handed
            // out earlier then follows the switch.
            m_implementation = implementation;

            // notify the user data proxy also
            m_userDataProxy.Implementation = implementation;

            System.Diagnostics.Trace.WriteLine(
                string.Format(
                    "New dockable window {0} implementation {1} is about to be set",
                    GetType().FullName,
                    m_implementation.GetType().FullName));

            // The control is docked and parented before Initialize runs, so Initialize sees it
            // already inside the hosted container.
            var implementingControl = m_implementation.ImplementingControl;
            implementingControl.Dock = DockStyle.Fill;
            m_dockableWindowContainer.Controls.Add(implementingControl);

            m_implementation.Initialize(m_fogApplication, m_application);
        }

        #region Public interface

        /// <summary>
        /// Called when the Dockable Window is destroyed.
        /// </summary>
        public void OnDestroy()
        {
            if (m_fogExtension != null)
            {
                m_fogExtension.ProjectRepository.OnCurrentProjectChanged -=
                    OnCurrentProjectChanged;
            }

            m_fogExtension = null;
            m_implementation = null;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets the child HWND.
        /// </summary>
        public int ChildHWND
        {
            // Reading Handle creates the container's window handle if it does not exist yet.
            get { return m_dockableWindowContainer.Handle.ToInt32(); }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name { get; protected set; }

        /// <summary>
        /// Gets the caption.
        /// </summary>
        public string Caption
        {
            // The caption always comes from the implementation applied last.
            get { return m_implementation.Caption; }
        }

        /// <summary>
        /// Gets the user data.
        /// </summary>
        public object UserData
        {
            // The proxy is returned rather than the implementation's data. Holders of this object
            // therefore see the data of whichever implementation is current.
            get { return m_userDataProxy; }
        }

        #endregion

        #region Registration methods, derived from ESRI template

        /// <summary>
        /// Registers the function.
        /// </summary>
        /// <param name="registerType">Type of the register.</param>
        [ComRegisterFunction, ComVisible(false)]
        private static void RegisterFunction(Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryRegistration(registerType);
        }

        /// <summary>
        /// Unregisters the function.
        /// </summary>
        /// <param name="registerType">Type of the register.</param>
        [ComUnregisterFunction, ComVisible(false)]
        private static void UnregisterFunction(Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryUnregistration(registerType);
        }

        /// <summary>
        /// ArcGISs the category registration.
        /// </summary>
        /// <param name="registerType">Type of the register.</param>
        private static void ArcGISCategoryRegistration(Type registerType)
        {
            // The doubled braces are escapes, so the key reads CLSID\{guid}. The type is
            // registered in the ArcMap dockable-window category, and unregistration must use the
            // same key.
            string guid = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxDockableWindows.Register(guid);
        }

        /// <summary>
        /// ArcGISs the category unregistration.
        /// </summary>
        /// <param name="registerType">Type of the register.</param>
        private static void ArcGISCategoryUnregistration(Type registerType)
        {
            string guid = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxDockableWindows.Unregister(guid);
        }
        #endregion

        /// <summary>
        ///  private class
        /// </summary>
        private class FogDockableWindowUserDataProxy : IFogDockableWindowUserDataProxy
        {
            /// <summary>
            /// Gets or sets the implementation.
            /// </summary>
            public IFogDockableWindowImpl Implementation { get; set; }

            public object UserData
            {
                // Forwards to the implementation set by the last ApplyImplementation call.
                get { return Implementation.WindowUserData; }
            }
        }
    }
}
