/*
 * An enumerable log of entries that can add an entry from a task, message and type, count and
 * clear its entries, or render them as a report string.
 */
using System.Collections.Generic;

namespace FOG.Project.ProjectManagement.Update {

    public interface IEventLog : IEnumerable<ILogEntry> {

        string ToReport();

        void AddEntry( string task, string message, EventType type );

        void Clear();

        int EntriesCount { get; }
    }
}
