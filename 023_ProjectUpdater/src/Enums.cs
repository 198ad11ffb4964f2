/*
 * Integer-valued option sets for headloss parameters: effective node area, loss limit, outlet
 * shape and coefficient units. The Mouse headloss task sets the first three on its seeded entries.
 */
namespace ProjectUpdater
{
    enum EffectiveNodeArea
    {
        Unknown = 0,
        Full = 1,
        Calculated = 2,
        Reduced = 3
    }

    enum MaxLossLimit
    {
        WaterDepth = 1,
        VelocityHead = 2
    }

    enum OutletShape
    {
        Classic = 1,
        NoHeadlosses = 2,
        MeanEnergyApproach = 3
    }

    enum CoefficientUnits
    {
        Km = 1,
        ContractionHlc = 2,
        TotalHlc = 3
    }
}
