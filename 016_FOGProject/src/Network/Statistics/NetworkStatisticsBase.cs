namespace FOG.Project.Network.Statistics
{
    /// <summary>
    /// Abstract instance for statistics
    /// </summary>
    public abstract class NetworkStatisticsBase
    {
        /// <summary>
        /// Create instance of <see cref="NetworkStatisticsBase"/>
        /// </summary>
        protected NetworkStatisticsBase()
        {
        }
    }
}
