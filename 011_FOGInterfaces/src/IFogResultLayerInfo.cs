/*
 * Result layer with its own Name and IsVisible, plus a read-only FullName that carries both as
 * well.
 */
using FOG.Interfaces;

namespace FOG.Interfaces
{
    public interface IFogResultLayerInfo
    {
        string Name { get; set; }
        bool IsVisible { get; set; }
        IFogResultLayerFullName FullName { get; }
        SimulationResultsValueType Type { get; set; }
        IFOGResultLayerLegend Legend { get; }
    }
}
