/*
 * Declares a clearable task list read by index or by ID, with lookup by name.
 */
namespace FOG.Interfaces
{
    public interface IFOGTasks
    {
        bool Contains(string name);
        void Clear();
        int Count { get; }
        IFogTask GetTask(int index);
        void AddTask(IFogTask task);
        IFogTask GetTaskByID(string taskId);
    }
}
