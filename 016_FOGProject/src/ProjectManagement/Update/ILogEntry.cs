/*
 * One log entry made of a task, a message and an event type, all of them settable.
 */
using FOG.Common;

namespace FOG.Project.ProjectManagement.Update {

    public interface ILogEntry {

        string Task { get; set; }

        string Message { get; set; }

        EventType Type { get; set; }

    }
}
