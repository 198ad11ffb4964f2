using System.Collections.Generic;

namespace FOG.Interfaces
{
    /// <summary>
    /// The source components of a manual assignment.
    /// </summary>
    public interface IManualAssignmentSourceComponentCollection : IManualAssignmentComponentCollection, IEnumerable<IManualAssignmentSource>
    {
        /// <summary>
        /// Adds the items and raises one Changed event for all of them.
        /// </summary>
        void AddRange(IEnumerable<IManualAssignmentSource> items);

        void Clear();
    }
}
