/*
 * Parameterless callback signature with no return value.
 */
namespace FOG.Interfaces
{
    public delegate void FinishSimulationEventHandler();
}
