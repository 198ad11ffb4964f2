/*
 * Collects update log entries in memory as private LogEntry objects built by AddEntry. The entries
 * can be enumerated directly or rendered by ToReport as one tab-separated line each. Clear empties
 * the list.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace FOG.Project.ProjectManagement.Update
{
    /// <summary>
    /// Event log kept in memory, in the order the entries were added.
    /// </summary>
    public class SimpleEventLog : IEventLog
    {
        private readonly List<ILogEntry> m_entries = new List<ILogEntry>();

        /// <summary>
        /// Adds an entry with no checks: duplicates are kept, and null task or message values are
        /// stored as given.
        /// </summary>
        public void AddEntry(string task, string message, EventType type)
        {
            m_entries.Add(new LogEntry { Task = task, Message = message, Type = type });
        }

        public void Clear()
        {
            m_entries.Clear();
        }

        public int EntriesCount
        {
            get { return m_entries.Count; }
        }

        /// <summary>
        /// One line per entry: severity, task and message.
        /// </summary>
        public string ToReport()
        {
            var report = new StringBuilder();
            foreach (ILogEntry entry in m_entries)
            {
                // AddEntry("Fields", "Done", EventType.Info) gives the line "Info\tFields\tDone";
                // tabs inside a message are not escaped.
                report.AppendFormat("{0}\t{1}\t{2}", entry.Type, entry.Task, entry.Message).AppendLine();
            }
            return report.ToString();
        }

        public IEnumerator<ILogEntry> GetEnumerator()
        {
            // Enumerates the live list, so adding an entry during enumeration makes the List
            // enumerator throw InvalidOperationException.
            return m_entries.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private class LogEntry : ILogEntry
        {
            public string Task { get; set; }

            public string Message { get; set; }

            public EventType Type { get; set; }
        }
    }
}
