/*
 * A task node with type, ID and caption, simple, complex and array properties, and its own list of
 * sub-tasks, so tasks can nest into a tree.
 */
namespace FOG.Interfaces
{
    public interface IFogTask
    {
        IFOGTasks SubTasks { get; }
        string TaskType { get; set; }
        string ID { get; set; }
        string Caption { get; set; }
        IFOGSimpleProperties SimpleProperties { get; }
        IFOGComplexProperties ComplexProperties { get; }
        IFOGArrayProperties ArrayProperties { get; }
    }
}
