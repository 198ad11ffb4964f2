namespace Fog.Extension
{
    using System;
    using ESRI.ArcGIS.esriSystem;
    using ESRI.ArcGIS.Framework;
    using ESRI.ArcGIS.SystemUI;
    using FOG.Common;
    using Fog.Extension.Dockables;
    using FOG.Interfaces;

    /// <summary>
    /// Default FOGProjektweit Extension Frontend.
    /// </summary>
    public abstract class FogExtensionEnvironment
    : IFogExtensionEnvironment, IDockableWindows
    {
        #region Private fields and methods

        /// <summary>
        /// Every GetExtension call is delegated to this locator, which is supplied by the derived
        /// class.
        /// </summary>
        private IFogExtensionLocator m_extensionLocator;
        #endregion

        #region Protected methods

        /// <summary>
        /// Initializes a new instance of the <see cref="FogExtensionEnvironment"/> class.
        /// </summary>
        /// <param name="extensionLocator">
        /// Frontend provider for application extensions.
        /// </param>
        protected FogExtensionEnvironment(IFogExtensionLocator extensionLocator)
        {
            // Each environment owns its own registry. Derived classes fill it through the
            // Dockables property.
            Dockables = new DockableWindowRegistry();
            m_extensionLocator = extensionLocator;
        }

        /// <summary>
        /// Gets the dockables.
        /// </summary>
        protected DockableWindowRegistry Dockables { get; private set; }
        #endregion

        #region IFogExtensionEnvironment Members

        /// <summary>
        /// Gets the extension category, that determines the position within the
        /// Arc/Info Gui.
        /// </summary>
        public abstract string ExtensionCategory { get; }

        /// <summary>
        /// Gets the name of the extension.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Gets the GUID of the coordinate tool, used for providing snapping behaviour.
        /// </summary>
        public abstract string CoordinateToolGuid { get; }

        /// <summary>
        /// Gets the GUID of the selection tool provided by ArcGIS.
        /// </summary>
        public abstract string SelectionToolGuid { get; }

        /// <summary>
        /// Gets the extension for the provided application.
        /// </summary>
        /// <param name="application">Arc/Info application.</param>
        /// <returns>Interface for the project-wide extension.</returns>
        public IFogExtension GetExtension(IApplication application)
        {
            return m_extensionLocator.GetExtension(application);
        }

        /// <summary>
        /// Gets an instance of the implementation registered for the provided type.
        /// </summary>
        /// <typeparam name="T">Type to lookup an implementation for.</typeparam>
        /// <returns>
        /// Instance of an implementation of <typeparamref name="T"/> interface.
        /// </returns>
        public IDockableWindowDef GetImplementation<T>()
        {
            // The lookup for T goes through the registry filled via Dockables.
            return Dockables.GetImplementation<T>();
        }

        /// <summary>
        /// Gets the type of an implementation registered for the provided type.
        /// </summary>
        /// <typeparam name="T">Type to lookup an implementation for.</typeparam>
        /// <returns>Type of the implementation.</returns>
        public Type GetImplementatingType<T>()
        {
            return Dockables.GetImplementingType<T>();
        }

        /// <summary>
        /// Gets the Dockable Window for the provided doctable type.
        /// </summary>
        /// <typeparam name="T">Type to lookup an implementation for.</typeparam>
        /// <param name="application">The application context.</param>
        /// <returns>
        /// Instance of the dockable window, which implementation can be found in
        /// <c>Fog.Extension.Dockables</c> namespace.
        /// </returns>
        public IDockableWindow GetDockableWindow<T>(IApplication application)
        {
            // The registered implementing type, not T itself, supplies the GUID. This matches how
            // FogDockableWindow finds its own window, so both return the same ArcMap window. The
            // application must also implement IDockableWindowManager, or the cast throws.
            Type type = GetImplementatingType<T>();
            UID guid = new UIDClass { Value = type.GUID.ToString("B") };
            return ((IDockableWindowManager)application).GetDockableWindow(guid);
        }

        /// <summary>
        /// Creates a time series window collection
        /// </summary>
        /// <param name="application">Application context.</param>
        /// <returns>
        /// A <see cref="IFogWindowCollection"/> that contains time series windows.
        /// </returns>
        public IFOGWindowCollection CreateTimeSeriesWindowCollection(IApplication application)
        {
            // Each call creates a new collection, so callers that need a single shared one must
            // keep it themselves.
            return new FOG.GraphControls.Controls.TS.FogTimeViewerWindowCollection(application);
        }

        /// <summary>
        /// Creates a direction line renderer.
        /// </summary>
        /// <returns>
        /// Instance of direction line renderer.
        /// </returns>
        public abstract IFOGDirectionLineRenderer CreateDirectionLineRenderer();

        /// <summary>
        /// Creates the dynamic live link result layer.
        /// </summary>
        /// <returns>instance of dynamic live link result layer.
        /// </returns>
        public abstract IDynamicResultLayer CreateDynamicLiveLinkResultLayer();

        /// <summary>
        /// Creates the dynamic preset data result layer.
        /// </summary>
        /// <returns>instance of dynamic preset data result layer.
        /// </returns>
        public abstract IDynamicResultLayer CreateDynamicPresetDataResultLayer();

        /// <summary>
        /// Creates the directed line symbol.
        /// </summary>
        /// <returns>instance of directed line symbol.</returns>
        public abstract IFOGDirectedLineSymbol CreateDirectedLineSymbol();

        /// <summary>
        /// Creates an independent profile graphic element.
        /// </summary>
        /// <returns>instance of independent profile graphic element.</returns>
        public abstract IIndependentProfileGraphicElement CreateLongitudinalProfileDispayElement();

        #endregion IFogExtensionEnvironment Members
    }
}
