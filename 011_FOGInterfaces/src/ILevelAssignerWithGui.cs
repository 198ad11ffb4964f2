/*
 * Six operations that adjust manhole and pipe levels to each other or to ground level; each one
 * takes a caption string.
 */
namespace FOG.Interfaces
{
	public interface ILevelAssignerWithGui
	{
    void AdjustManholeTopLevelToGroundLevel(string caption);

    void AdjustManholeBottomLevelToGroundLevel(string caption);

    void AdjustManholeTopLevelToBottomLevel(string caption);

    void AdjustManholeBottomLevelToTopLevel(string caption);

    void AdjustManholeLevelsToPipeLevels(string caption);

    void AdjustPipeLevelsToManholeLevels(string caption);
	}
}
