using System;

namespace FOG.Interfaces
{
    /// <summary>
    /// Add-in application info, about box and update check.
    /// </summary>
    public interface IFogApplication
    {
        IFogApplicationDescription Description { get; }
        void ShowAbout(IFogExtension extension);
        void CheckForApplicationUpdates();

        Version ApplicationVersion { get; }
        Version ArcMapVersion { get; }

        /// <summary>
        /// When true, project version checks are strict.
        /// </summary>
        bool IsStrictProjectVersionValidation { get; }
    }
}
