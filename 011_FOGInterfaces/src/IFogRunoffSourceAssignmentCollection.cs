using System.Collections.Generic;

namespace FOG.Interfaces
{
    /// <summary>
    /// Runoff source assignments indexed by inlet and by source, keeping removed rows for saving.
    /// </summary>
    public interface IFogRunoffSourceAssignmentCollection : IFogList<IFogRunoffSourceAssignment>, IEnumerable<IFogRunoffSourceAssignment>
    {
        IEnumerable<IFogRunoffSourceAssignment> GetAssignmentsForParticipant(string elementName, string id);

        IEnumerable<IFogRunoffSourceAssignment> GetAssignmentsForSource(string elementName, string sourceId);

        IEnumerable<IFogRunoffSourceAssignment> CollectRowsOfStatus(FogRowStatuses status);

        IFogRunoffSourceAssignmentCollection Clone();

        void ReplaceConnectionsWithSameSourceAndTarget(IEnumerable<IFogRunoffSourceAssignment> newConnections);
    }
}
