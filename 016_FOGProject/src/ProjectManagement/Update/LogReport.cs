/*
 * Holds a parsed update log for display: its tasks with their entries, per-severity counts given
 * by the caller, and the full text. The counts are not computed from the entries, so keeping them
 * consistent is the caller's job. Summary and HasCriticalEntries are derived from the counts only.
 */
using System.Collections.Generic;
using System.Linq;

namespace FOG.Project.ProjectManagement.Update
{
    /// <summary>
    /// Parsed update log, bound by the results dialog.
    /// </summary>
    public class LogReport
    {
        public LogReport(IList<LogReportTask> tasks, int criticalCount, int warningCount, int infoCount, string text)
        {
            Tasks = tasks;
            CriticalCount = criticalCount;
            WarningCount = warningCount;
            InfoCount = infoCount;
            Text = text;
        }

        public IList<LogReportTask> Tasks { get; private set; }

        public IEnumerable<ILogEntry> Entries
        {
            // Flattened afresh on each enumeration, tasks in list order and each task's entries in
            // its own order.
            get { return Tasks.SelectMany(task => task.Entries); }
        }

        public int CriticalCount { get; private set; }

        public int WarningCount { get; private set; }

        public int InfoCount { get; private set; }

        public bool HasCriticalEntries
        {
            get { return CriticalCount > 0; }
        }

        /// <summary>
        /// The whole log as plain text.
        /// </summary>
        public string Text { get; private set; }

        public string Summary
        {
            // With counts 1, 2 and 0 this gives "Critical: 1   Warning: 2   Info: 0", using the
            // enum member names.
            get { return string.Format("{0}: {1}   {2}: {3}   {4}: {5}", EventType.Critical, CriticalCount, EventType.Warning, WarningCount, EventType.Info, InfoCount); }
        }
    }

    /// <summary>
    /// The entries one update step wrote.
    /// </summary>
    public class LogReportTask
    {
        public LogReportTask(string taskName, IList<ILogEntry> entries)
        {
            TaskName = taskName;
            Entries = entries;
        }

        public string TaskName { get; private set; }

        public IList<ILogEntry> Entries { get; private set; }

        /// <summary>
        /// The most severe type among the entries.
        /// </summary>
        public EventType Severity
        {
            // Max compares the enum's underlying values, so the entry type with the greatest value
            // wins; a task with no entries reports Info instead of letting Max throw on an empty
            // sequence.
            get { return Entries.Count == 0 ? EventType.Info : Entries.Max(entry => entry.Type); }
        }
    }
}
