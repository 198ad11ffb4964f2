/*
 * Callback signature that passes the new current time step as a long.
 */
namespace FOG.Interfaces
{
    public delegate void ChangeCurrentTimeStep(long currentTimeStep);
}
