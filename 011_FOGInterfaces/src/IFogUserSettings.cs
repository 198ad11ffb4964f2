/*
 * Exposes a user's settings as one read-only collection of tasks.
 */
namespace FOG.Interfaces
{
	public interface IFogUserSettings
	{
		IFOGTasks Tasks { get; }
	}
}
