using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet
{
    /// <summary>
    /// Contract under which an EPANET time series is exported.
    /// </summary>
    internal interface IFOGEpanetTimeSeries : IFOGTimeSeries
    {
    }
}
