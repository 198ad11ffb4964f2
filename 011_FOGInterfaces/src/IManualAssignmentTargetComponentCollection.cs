using System.Collections.Generic;

namespace FOG.Interfaces
{
    /// <summary>
    /// The target components of one manual assignment source.
    /// </summary>
    public interface IManualAssignmentTargetComponentCollection : IManualAssignmentComponentCollection, IEnumerable<IManualAssignmentTarget>
    {
        void Add(IManualAssignmentTarget item);
    }
}
