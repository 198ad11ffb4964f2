/*
 * Negative codes that mark a progress run as completed, failed or aborted.
 */
namespace FOG.Interfaces
{
	public enum fogProgressStandardCodes
	{
		fpscCompleted = -1,
		fpscError = -2,
		fpscAborted = -3,
	}
}
