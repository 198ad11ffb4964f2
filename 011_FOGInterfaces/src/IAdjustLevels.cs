/*
 * Six level-adjustment operations for manholes and pipes. Each takes a caption, three also take a
 * height, and all return an ICommandResult carrying a name, a message and a success flag.
 */
namespace FOG.Interfaces
{
    public interface IAdjustLevels
    {
        ICommandResult AdjustManholeTopLevelToGroundLevel(string caption);
        ICommandResult AdjustManholeBottomLevelToGroundLevel(string caption, double height);
        ICommandResult AdjustManholeTopLevelToBottomLevel(string caption, double height);
        ICommandResult AdjustManholeBottomLevelToTopLevel(string caption, double height);
        ICommandResult AdjustManholeLevelsToPipeLevels(string caption);
        ICommandResult AdjustPipeLevelsToManholeLevels(string caption);
    }
}
