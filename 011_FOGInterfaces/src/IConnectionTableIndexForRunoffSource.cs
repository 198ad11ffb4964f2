using System;

namespace FOG.Interfaces
{
    /// <summary>
    /// Provides a means of retrieving large numbers of connection table rows agains a runoff source.
    /// </summary>
    public interface IConnectionTableIndexForRunoffSource : IDisposable
    {
        /// <summary>
        /// Find connection table rows that link to the specified runoff source.
        /// </summary>
        IFogConnectionTableRowCollection FindItemsByRunoffSourceID(string connectionPointID);
    }
}
