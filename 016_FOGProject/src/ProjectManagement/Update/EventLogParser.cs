using System.Collections.Generic;
using System.Linq;

namespace FOG.Project.ProjectManagement.Update
{
    /// <summary>
    /// Turns an update log into the report the results dialog shows: the entries grouped by task,
    /// most severe first, with a count per severity.
    /// </summary>
    public class EventLogParser
    {
        public LogReport Report { get; private set; }

        public void ParseLog(IEventLog log)
        {
            var entries = log == null ? new List<ILogEntry>() : log.ToList();
            var tasks = entries
                .GroupBy(entry => entry.Task)
                .Select(group => new LogReportTask(group.Key, group.OrderByDescending(entry => entry.Type).ToList()))
                .OrderByDescending(task => task.Severity)
                .ToList();
            Report = new LogReport(tasks,
                                   entries.Count(entry => entry.Type == EventType.Critical),
                                   entries.Count(entry => entry.Type == EventType.Warning),
                                   entries.Count(entry => entry.Type == EventType.Info),
                                   log == null ? string.Empty : log.ToReport());
        }
    }
}
