/*
 * Describes a simulation module: its base table names, parameter dialogs grouped by name, a result
 * manager and time-series viewers. It can run, import and export a project, and raises events on
 * start and finish.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
    public interface IFogSimulation
    {
        IList<string> BaseSimulationTableNames { get; }
        IList<IParameterDialog> GetParameterDialogItems(string groupName);
        IFogResultManager ResultManager { get; }
        /// <summary>
        /// simulationType is a plain int whose values are defined by the implementation.
        /// </summary>
        void StartSimulation(ICalveNia project, int simulationType);
        void Import(ICalveNia project);
        void Export(ICalveNia project);

        IFOGWindowCollection TimeSeriesViewerWindows { get; }
        IFOGTimeSeriesViewer TimeSeriesViewer { get; }

        event StartSimulationEventHandler OnStartSimulation;
        event FinishSimulationEventHandler OnFinishSimulation;
    }
}
