/*
 * Builds the Thiessen polygons for one sub-boundary. It takes the task's lines that fall within
 * the sub-boundary, adds representation points to them, and turns them into raw polygon data. That
 * data is then passed to the shared aggregator together with the sub-boundary. Both collaborators
 * must be set before the call; TaskDefinition is not checked.
 */
using System;
using Thiessen.Construction.Components;
using System.Diagnostics;
using Thiessen.Core.Classic.Diagrams;

namespace Thiessen.Construction
{
    internal class ThiessenPolygonBuilderForLinesSubtask
    {
        #region Properties
        public IEngineThiessenTaskDefinition TaskDefinition { get; set; }
        public ThiessenPolygonsCollectionConstructor PolygonCollectionConstructor { get; set; }
        private IThiessenLineCollection ThiessenLineCollection => TaskDefinition.ThiessenLineCollection;

        public IRawThiessenDataAggregator RawDataAggregator { get; set; }
        
        #endregion

        #region Public Methods

        public void BuildPolygonsForSubBoundary(IThiessenBoundary subBoundary)
        {
            if (PolygonCollectionConstructor == null)
            {
                throw new InvalidOperationException("Polygon collection constructor is not initialized");
            }

            if (RawDataAggregator == null)
            {
                throw new InvalidOperationException("RawDataAggregator is not initialized");
            }

            // Only lines belonging to this sub-boundary take part, so each subtask works on a
            // smaller set than the whole task.
            IThiessenLineCollection subLines = ThiessenLineCollection.MakeSubcollectionByBoundary(subBoundary);
            // Representation points are added to the sub-collection before the diagram is built,
            // because the diagram construction consumes those points.
            subLines.AddComplexRepresentationPoints();
            Stopwatch buildingDiagramStopWatch = new Stopwatch();
            buildingDiagramStopWatch.Start();
            IThiessenResultPolygonRawDataCollection rawDataCollection = PolygonCollectionConstructor.MakeThiessenPolygons(subLines, subBoundary);
            buildingDiagramStopWatch.Stop();
            Stopwatch processResultCollectionStopWatch = new Stopwatch();
            processResultCollectionStopWatch.Start();
            // The sub-boundary is passed along so the aggregator can place this piece's data in
            // context with the other sub-boundaries.
            RawDataAggregator.AppendRawData(rawDataCollection, subBoundary);
            processResultCollectionStopWatch.Stop();
        }

        #endregion
    }
}
