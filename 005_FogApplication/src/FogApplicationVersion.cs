using System;
using System.Reflection;
using ESRI.ArcGIS.Framework;
using FOG.Interfaces;

namespace Fog.Application
{
    /// <summary>
    /// This abstract class is common for teh all FOG-based applications. It assists to determine current version of
    /// ArcMap, current application and ArcMap update feed URL
    /// </summary>
    public abstract class FogApplicationVersion : IFogApplicationVersion
    {
        #region Fields

        /// <summary>
        /// The string representation of the main release version of the application
        /// </summary>
        private string m_mainApplicationReleaseVersionName;

        #endregion

        #region Constructors

        /// <summary>
        /// Main constructor
        /// </summary>
        protected FogApplicationVersion()
        {
            // Determine ArcMap version
            DeriveArcMapVersion();

            // Determine Application Version
            DeriveFullApplicationVersion();

            // set program version
            ApplicationVersion = FullApplicationVersion;

            // Project versions are checked strictly unless a derived class clears this flag.
            IsStrictProjectVersionValidation = true;
        }

        #endregion

        #region Methods

        /// <summary>
        /// This method determines current ArcMap version
        /// </summary>
        private void DeriveArcMapVersion()
        {
            // The host version is taken from the name of the loaded assembly that defines
            // IApplication.
            AssemblyName arcMapAssemblyName = new AssemblyName(typeof(IApplication).Assembly.FullName);
            ArcMapVersion = arcMapAssemblyName.Version;
        }

        /// <summary>
        /// This method determines full version of current application
        /// </summary>
        private void DeriveFullApplicationVersion()
        {
            // The assembly of the runtime type is that of the derived application, not the
            // assembly containing this base class.
            Assembly executingAssembly = GetType().Assembly;
            FullApplicationVersion = executingAssembly.GetName().Version;
            if (FullApplicationVersion.Major == 0)
            {
                throw new Exception("Can't derive version values");
            }
        }

        #endregion

        #region Abstract methods

        /// <summary>
        /// This method assist to application to check it's update
        /// </summary>
        public abstract void CheckForApplicationUpdates();

        #endregion

        #region Properties

        /// <summary>
        /// Current product version
        /// </summary>
        public Version FullApplicationVersion { get; protected set; }

        /// <summary>
        /// Current main release version
        /// </summary>
        public Version ApplicationVersion { get; protected set; }

        /// <summary>
        /// Current main release version name in format "major.minor".
        /// E.g, version of 3.0.23076.12 will have string representation as "3.0"
        /// </summary>
        public string MainApplicationReleaseVersionName
        {
            get
            {
                Version releaseVersion = ApplicationVersion;

                if (releaseVersion == null)
                {
                    return string.Empty;
                }

                // The text is built once and cached, so a later change to ApplicationVersion does
                // not alter it. A null version returns an empty string and is not cached.
                if (string.IsNullOrEmpty(m_mainApplicationReleaseVersionName))
                {
                    m_mainApplicationReleaseVersionName = string.Format("{0}.{1}", releaseVersion.Major, releaseVersion.Minor);
                }
                return m_mainApplicationReleaseVersionName;
            }
        }

        /// <summary>
        /// This is an actually used version of ArcMap
        /// </summary>
        public Version ArcMapVersion { get; private set; }

        public bool IsStrictProjectVersionValidation { get; protected set; }

        #endregion
    }
}
