using System;

namespace FOG.Interfaces
{
    /// <summary>
    /// Add-in application info, about box and update check.
    /// </summary>
    public interface IFogApplication
    {
        IFogApplicationDescription Description { get; }

        /// <summary>
        /// Versions of the application and of ArcMap, and the update check.
        /// </summary>
        IFogApplicationVersion Version { get; }

        IFogApplicationLicensing Licensing { get; }

        /// <summary>
        /// The open session, or null between logoff and logon.
        /// </summary>
        IFogApplicationSession Session { get; }

        IFogExtensionEnvironment ExtensionEnvironment { get; }

        ICalveNiaSettingsFilter SettingsFilter { get; }

        void ShowAbout();

        void RegisterExtensionEnvironment(IFogExtensionEnvironment extensionEnvironment);

        /// <summary>
        /// Opens the application session of the logged on user.
        /// </summary>
        void OnLogon();
    }
}
