using System;

namespace FOG.Interfaces
{
    /// <summary>
    /// Versions of the application and of ArcMap, and the application's update check.
    /// </summary>
    public interface IFogApplicationVersion
    {
        /// <summary>
        /// Full product version.
        /// </summary>
        Version FullApplicationVersion { get; }

        Version ApplicationVersion { get; }

        /// <summary>
        /// Main release version as "major.minor".
        /// </summary>
        string MainApplicationReleaseVersionName { get; }

        Version ArcMapVersion { get; }

        /// <summary>
        /// When true, project version checks are strict.
        /// </summary>
        bool IsStrictProjectVersionValidation { get; }

        void CheckForApplicationUpdates();
    }
}
