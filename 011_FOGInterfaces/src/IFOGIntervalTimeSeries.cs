/*
 * Reduces step or duration patterns given a new time step or duration, each returning a bool.
 */
namespace FOG.Interfaces
{
	public interface IFOGIntervalTimeSeries
	{
		bool ReduceStepPattern(double newTimeStep);
		bool ReduceDurationPattern(double newTimeDuration);
	}
}
