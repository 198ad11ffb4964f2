/*
 * Time axis of a simulation: start and end times, an implied step and a step count. Lookups
 * convert between indices and times and give the next, previous or nearest time, and times are
 * formatted through ToString or the default converter.
 */
using System;

namespace FOG.Interfaces
{
    public interface ISimulationTimingData
    {
        Int64 StartTime { set; get; }

        Int64 EndTime { set; get; }

        Int32 StepCount { get; }

        Int64 ImpliedStep { set; get; }

        Int64 GetNextTime(Int64 time);

        Int64 GetPreviousTime(Int64 time);

        Int64 GetTime(Int32 index);

        Int32 GetNearestIndex(Int64 time);

        String ToString(Int64 time);

        IFogTimeInfoConverter DefaultConverter { get; }
    }
}
