using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet
{
    /// <summary>
    /// Contract under which the EPANET time series set is exported.
    /// </summary>
    internal interface IFOGEpanetTimeSeriesSet : IFOGTimeSeriesSet
    {
    }
}
