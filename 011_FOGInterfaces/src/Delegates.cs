/*
 * Callback signatures; the first two take no arguments, and TimeMomentModified passes the new
 * moment as a long.
 */
namespace FOG.Interfaces
{
    public delegate void SpecificObjectChanged();

    public delegate void StartSimulationEventHandler();

    public delegate void TimeMomentModified(long newTimeMoment);
}
