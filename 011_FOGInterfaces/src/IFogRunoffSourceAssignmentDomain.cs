using System.Collections.Generic;

namespace FOG.Interfaces
{
    /// <summary>
    /// The assignments loaded for the participants (inlets and runoff sources) of a manual
    /// assignment, with the user's pending changes.
    /// </summary>
    public interface IFogRunoffSourceAssignmentDomain
    {
        IFogRunoffSourceAssignmentCollection AssignmentCollection { get; }

        /// <summary>
        /// Loads the assignments of the given participants of an element.
        /// </summary>
        IEnumerable<IFogRunoffSourceAssignment> AppendParticipants(string elementName, IEnumerable<string> ids);

        IFogRunoffSourceAssignment AddNewAssignment(IFogRunoffSourceAssignment assignment);

        void Clear();
    }
}
