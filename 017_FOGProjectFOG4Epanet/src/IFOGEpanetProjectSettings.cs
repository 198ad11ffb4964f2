/*
 * Adds zone and node demand precision to the general EPANET project settings.
 */
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet
{

    internal interface IFOGEpanetProjectSettings : IGeneralProjectSettings, IFogSettings
    {
        int ZoneDemandPrecision { get; set; }
        int NodeDemandPrecision { get; set; }
    }
}
