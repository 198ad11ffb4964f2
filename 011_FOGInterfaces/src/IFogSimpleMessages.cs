using System.Collections.Generic;

namespace FOG.Interfaces
{
    /// <summary>
    /// A simplified abstraction for collecting messages
    /// </summary>
    public interface IFogSimpleMessages : IEnumerable<string>
    {
        /// <summary>
        /// Gives a new collection merging these messages with the others.
        /// </summary>
        IFogSimpleMessages UnionWithOtherMessages(params IFogSimpleMessages[] otherMessages);
        void AddMessages(IFogSimpleMessages messages);
        void Add(string message);
        int Count { get; }
    }
}
