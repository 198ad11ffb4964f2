/*
 * Declares the pipe calls that locate valve links and set each end's elevation.
 */
namespace FOG.Project.FOG4Epanet
{
    internal interface IEpanetPipeObject
    {
        void LocateValveLinks();

        void UpdateFromElevation(double? value);

        void UpdateToElevation(double? value);
    }
}
