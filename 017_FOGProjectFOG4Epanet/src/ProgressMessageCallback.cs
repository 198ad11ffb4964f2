/*
 * Receives the text messages that an EPANET run passes back about simulation progress.
 */
namespace FOG.Project.FOG4Epanet
{
    internal delegate void ProgressMessageCallback(string message);
}
