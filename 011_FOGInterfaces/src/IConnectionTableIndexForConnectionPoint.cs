using System;

namespace FOG.Interfaces
{
    /// <summary>
    /// Provides a means of retrieving large numbers of connection table rows against a connection point.
    /// </summary>
    public interface IConnectionTableIndexForConnectionPoint : IDisposable
    {
        /// <summary>
        /// Find connection table rows that link to the specified connection point.
        /// </summary>
        IFogConnectionTableRowCollection FindItemsByConnectionPointID(string connectionPointID);
    }
}
