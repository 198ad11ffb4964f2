namespace FOG.Interfaces
{
    /// <summary>
    /// Provides access to list of plugin factories.
    /// </summary>
    public interface IFogPluginFactoriesProvider
    {
        /// <summary>
        /// Settable, so the host can supply the factories it uses.
        /// </summary>
        IFogPluginFactories PluginFactories { get; set; }

        /// <summary>
        /// Triggers the project types add to an application session.
        /// </summary>
        IFogApplicationTrigger[] CreateApplicationTriggers();
    }
}
