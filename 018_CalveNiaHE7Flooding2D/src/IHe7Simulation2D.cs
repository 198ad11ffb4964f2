/*
 * Declares a simulation record and a parameter set holding such records. The record holds names, a
 * result directory, a start time, exchange timestep bounds, flags and an output timestep.
 */
using System;
using FOG.Interfaces;

namespace CalveNia.HE7Flooding2D
{ 
  internal interface IHe7Simulation2D : IFogParameter
  {
    string Name { get; set; }

    string Model2DName { get; set; }

    string Result2DDirectory { get; set; }

    string ExtranParameterSet { get; set; }

    DateTime? SimulationStart { get; set; }

    double? MinimumExchangeTimestep { get; set; }

    double? MaximumExchangeTimestep { get; set; }

    string Comment { get; set; }

    bool? Start2DLater { get; set; }

    bool? OutputTimestepsActive { get; set; }

    /// <summary>
    /// Not nullable, unlike the other value members declared here.
    /// </summary>
    TimeSpan OutputTimestep { get; set; }

  }
  internal interface IHe7Simulation2DParameterSet : IFogParameterSet
  {
    IFogUniqueIdRowProviderDataset<IHe7Simulation2D> Dataset { get; }
  }
}
