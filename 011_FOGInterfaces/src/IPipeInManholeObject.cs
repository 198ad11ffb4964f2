/*
 * One pipe's ID and angle within its parent manhole, all read-only.
 */
namespace FOG.Interfaces
{
	public interface IPipeInManholeObject
	{
		IManholeObject ParentManhole { get; }

		string PipeId { get; }

		double PipeAngle { get; }
	}
}
