using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet
{
    /// <summary>
    /// Contract under which the EPANET time series type is exported.
    /// </summary>
    internal interface IFOGEpanetTimeSeriesType : IFOGSpecificObjectType
    {
    }
}
