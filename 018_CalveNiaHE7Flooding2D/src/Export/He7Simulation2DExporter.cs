/*
 * Turns one row of the 2D simulation parameter set into an Extran2DParametersatzDO entity. The
 * constructor picks the exported element from Structure by the set's element name. Assign, an
 * override of the base exporter, reads each column through that element. Missing numbers, flags
 * and the start time are replaced with fixed defaults.
 */
using FOG.Project.HystemExtran7.ExportImport.HeNative.Exporters;
using FOG.Interfaces;
using CalveNia.HE7Flooding2D.Structure;
using Evdania.Extran.Data.DataObjects;
using System;

namespace CalveNia.HE7Flooding2D.Export
{
  class He7Simulation2DExporter : He7IndependentElementExporter<Extran2DParametersatzDO>
  {
    /// <summary>
    /// ExportedElement must be set here because Assign reads every column through it.
    /// </summary>
    public He7Simulation2DExporter(ICalveNia project)
      : base(project)
    {
      // Set exported element
      ExportedElement = Structure[Flooding2DStructureConstants.Simulation2DParameterSet.ELEMENT_NAME];
    }

    protected override void Assign(Extran2DParametersatzDO entity, ESRI.ArcGIS.Geodatabase.IRowBuffer row)
    {
      entity.Name = this.ExportedElement.GetRowValue<string>(row, Flooding2DStructureConstants.Simulation2DParameterSet.NAME);
      entity.ModelName = this.ExportedElement.GetRowValue<string>(row, Flooding2DStructureConstants.Simulation2DParameterSet.MODEL_DIRECTORY);
      entity.ResultName = this.ExportedElement.GetRowValue<string>(row, Flooding2DStructureConstants.Simulation2DParameterSet.RESULT_DIRECTORY);
      entity.ExtranParametersatz = this.ExportedElement.GetRowValue<string>(row, Flooding2DStructureConstants.Simulation2DParameterSet.EXTRAN_PARAMETER_SET);
      // GetValueOrDefault turns a missing start time into default(DateTime), which is
      // DateTime.MinValue, instead of throwing.
      entity.SimulationAnfang = this.ExportedElement.GetNullableRowValue<DateTime>(row, Flooding2DStructureConstants.Simulation2DParameterSet.SIMULATION_2D_START).GetValueOrDefault();
      // A null maximum exchange timestep becomes 10 and a null minimum becomes 1.
      entity.TimeStepMax = this.ExportedElement.GetNullableRowValue<double>(row, Flooding2DStructureConstants.Simulation2DParameterSet.MAXIMUM_EXCHANGE_TIMESTEP) ?? 10d;
      entity.TimeStepMin = this.ExportedElement.GetNullableRowValue<double>(row, Flooding2DStructureConstants.Simulation2DParameterSet.MINIMUM_EXCHANGE_TIMESTEP) ?? 1d;
      entity.Kommentar = this.ExportedElement.GetRowValue<string>(row, Flooding2DStructureConstants.Simulation2DParameterSet.COMMENT);
      // Missing flags for a delayed 2D start and for timestep output both count as false.
      entity.Starte2DSpaeter =
        (this.ExportedElement.GetNullableRowValue<bool>(row, Flooding2DStructureConstants.Simulation2DParameterSet.START_2D_LATER) ??
         false);
      entity.Zeitschrittausgabe =
        (this.ExportedElement.GetNullableRowValue<bool>(row, Flooding2DStructureConstants.Simulation2DParameterSet.OUTPUT_TIMESTEPS_ACTIVE) ??
         false);
      // The stored output timestep is a count of minutes. A value of 15 becomes a 15-minute
      // TimeSpan, and null becomes 10 minutes.
      entity.Ausgabezeitschritt =
        TimeSpan.FromMinutes(
          this.ExportedElement.GetNullableRowValue<double>(row, Flooding2DStructureConstants.Simulation2DParameterSet.OUTPUT_TIMESTEP) ??
          10d);
    }
  }
}
