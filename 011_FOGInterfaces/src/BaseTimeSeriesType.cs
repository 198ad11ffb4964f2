/*
 * Lists time series kinds as short values starting at 1, so the default value 0 has no name.
 */
namespace FOG.Interfaces
{
    public enum BaseTimeSeriesType : short
    {
        Demand = 1,
        Simulation = 2,
        TimeSeries = 3,
        ReservoirHead = 4,
        Levels = 5,
        Flows = 6,
        Velocity = 7,
        Volume = 8,
        Temparature = 9,
        Rainfall = 10,
        Evaporation = 11
    }
}
