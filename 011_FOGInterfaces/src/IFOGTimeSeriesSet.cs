/*
 * Specializes the typed specific-object collection for time series. It adds a simulation time step
 * and duration, lookup of the first OID of a type, and generation of a series from an origin and a
 * calibrating series under a mode. It also stores a series and hands out an empty set of 2D
 * tables.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
    public interface IFOGTimeSeriesSet : IFOGSpecificObjectTypedCollection<IFOGTimeSeries>
    {
        int FindFirstOIDByType(short type);

        double TimeStepSimulation { get; set; }
        double TimeDurationSimulation { get; set; }

        IFOGTimeSeries[] GetSpecialTimeSeries(IList<IFOGTimeSeries> seriesList);

        IFOGTimeSeries Generate(
            IFOGTimeSeries originSeries, 
            IFOGTimeSeries calibratingSeries,
            fogTimeSeriesGeneratingMode mode);

        void StoreTimeSerie(IFOGTimeSeries timeSerie);

        IFOGSetOfTabData2D GetEmptySetOfTabData2D();
    }
}
