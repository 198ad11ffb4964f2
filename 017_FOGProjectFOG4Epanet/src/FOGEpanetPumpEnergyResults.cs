/*
 * Immutable record of one pump's energy summary: ID, utilization, efficiency, energy per unit
 * volume, average and peak power, and daily cost, all fixed by the constructor because every
 * setter is private.
 */
using System;

namespace FOG.Project.FOG4Epanet
{
    internal sealed class FOGEpanetPumpEnergyResults
    {
        /// <summary>
        /// Arguments are stored as given, with no checks or conversion.
        /// </summary>
        public FOGEpanetPumpEnergyResults(String pumpID,
                                          Single utilization, Single efficiency,
                                          Single kwattsPerMGalOrCuM, Single kwatts, Single peakKWatts, Single costPerDay)
        {
            ID = pumpID;
            Utilization = utilization;
            Efficiency = efficiency;
            AverageKWattsPerMGalOrCuM = kwattsPerMGalOrCuM;
            AverageKWatts = kwatts;
            PeakKWatts = peakKWatts;
            AverageCostPerDay = costPerDay;
        }

        public String ID
        { get; private set; }

        public Single Utilization
        { get; private set; }

        public Single Efficiency
        { get; private set; }

        public Single AverageKWattsPerMGalOrCuM
        { get; private set; }

        public Single AverageKWatts
        { get; private set; }
       
        public Single PeakKWatts
        { get; private set; }

        public Single AverageCostPerDay
        { get; private set; }
    }
}
