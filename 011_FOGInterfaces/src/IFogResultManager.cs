/*
 * Manages imported simulation results: a list of result names with a current one and a change
 * event, import by file name and extension, deletion or exclusion of names, and dialogs for
 * results and layers. It also loads time series and profile data by manhole and pipe IDs.
 */
using System;
using System.Collections.Generic;

namespace FOG.Interfaces
{
    public interface IFogResultManager
    {
        void UpdateResultsList();
        void RestoreLastCurrentResult();

        IFogResultName Current { get; set; }
        event EventHandler CurrentResultManagerObjectChanged;

        IEnumerable<IFogResultName> ResultManagerObjects { get; }

        string ResultFileExtension { get; }
        /// <summary>
        /// Extra accepted extensions besides ResultFileExtension.
        /// </summary>
        string[] AlternativeResultFileExtensions { get; }

        /// <summary>
        /// IsImportedResultCurrentByDefault is a separate flag that callers read alongside the
        /// import summary.
        /// </summary>
        IResultsImportOperationSummary ImportResult(string resultFileName, IResultImportOptions importOptions);
        bool IsImportedResultCurrentByDefault { get; }
        void Delete(IFogResultName resultName);
        void Exclude(IFogResultName resultName);
        void Clear();
        void Terminate();

        void ShowManagerDialog();
        IFOGResultLayerManager ResultLayerManager { get;}
        void ShowLayerManagerDialog();
        IFOGResultReportsManager ResultReportsManager { get;}
        bool SimulationResultExists { get; }
        bool CanShowTimeSeries { get; }
        ISimulationTimer SimulationTimer { get; }

        void LoadPermanentResultsToLPDataSet(ISimulationResultElementSet result, string[] manholeIds, string[] pipeIds);
        void LoadCurrentResultsToLPDataSet(ISimulationResultElementSet result, string[] manholeIds, string[] pipeIds);
        void ShowTimeSeries(IFogTimeSeriesDescription timeSeriesDescription, string id, ESRI.ArcGIS.Geometry.IPoint sourcePoint);
        void OpenTimeSeriesViewer();
        IFogPipeDirections PipeDirections { get; }
        /// <summary>
        /// Returns an IDisposable, so a batch session can be scoped with a using statement and
        /// closed by disposing it.
        /// </summary>
        IDisposable OpenBatchSession();
    }
}
