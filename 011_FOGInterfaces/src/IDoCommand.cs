/*
 * Named command whose Do call returns an IDoCommand.
 */
namespace FOG.Interfaces
{
    public interface IDoCommand
    {
        IDoCommand Do();

        string CommandName { get; }
    }
}
