using System;
using FOG.Interfaces;
using Fog.Application;
using FOG.Common;

namespace Fog.Evdania.Application
{
    /// <summary>
    /// Implementation of the IFogApplicationDescription
    /// </summary>
    public class FogApplicationDescription: AbstractApplicationDescription
    {
        /// <summary>
        /// Information about the Application Version
        /// </summary>
        private readonly IFogApplicationVersion m_applicationVersion;

        /// <summary>
        /// Constructor with application information
        /// </summary>
        /// <param name="applicationVersion" type="IFogApplicationVersion">
        /// <para>
        /// Information about the version of the Application
        /// </para>
        /// </param>
        public FogApplicationDescription(IFogApplicationVersion applicationVersion)
            :base()
        {
            // The field is assigned before the null check, but the throw below prevents a
            // half-built instance from being used.
            m_applicationVersion = applicationVersion;
            if (applicationVersion == null)
            {
                throw new ArgumentNullException("applicationVersion");
            }

            // Both paths end in the release version name, so each release has its own program data
            // folder and registry key. For example, release name "X" gives "evdania\FOG\X".
            CommonProgramDataSubpath = "evdania\\FOG\\" +
                                       applicationVersion.MainApplicationReleaseVersionName;

            // This is a registry subkey path relative to a hive chosen elsewhere. It is used to
            // find the read-only license folder.
            RegistryKeyPath = "Software\\evdania GmbH\\FOG\\" +
                              applicationVersion.MainApplicationReleaseVersionName;
        }

        /// <summary>
        /// A short to description of this application (used in the licence dialogue)
        /// </summary>
        public override string ApplicationDescription
        {
            get
            {
                string validationBreak = Environment.NewLine;
                // The resource template takes the release name as {0} and line breaks as {1} to
                // {5}. Removing an argument here breaks any template that refers to it.
                string overallProperty = string.Format(FOG.Common.Properties.Resources.EXTENSION_EVDANIA_INFO_SUFFIX,
                    m_applicationVersion.MainApplicationReleaseVersionName,
                    validationBreak,
                    validationBreak,
                    validationBreak,
                    validationBreak,
                    validationBreak
                    );

                // The application name goes first, separated from the formatted suffix by one
                // space.
                string description = AbstractApplicationDescription.ApplicationName + ' ' + overallProperty;

                return description;
            }
        }
    }
}
