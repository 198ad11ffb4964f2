namespace FOG.Interfaces
{
    /// <summary>
    /// Notifications the extension gives the application: start, shutdown, logon and logoff.
    /// </summary>
    public interface IFogApplicationLifeCycle
    {
        void OnExtensionInitializing(IFogExtension extension);

        void OnExtensionShutdown();

        void OnLogon();

        void OnLogoff();

        /// <summary>
        /// Current opened application session.
        /// </summary>
        IFogApplicationSession Session { get; }
    }
}
