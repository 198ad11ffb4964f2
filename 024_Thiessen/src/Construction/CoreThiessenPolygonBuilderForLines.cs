/*
 * Builds Thiessen polygons for lines over a task's main boundary. BuildPolygons validates the
 * setup and splits the boundary into sub-boundaries. It then runs one subtask per sub-boundary,
 * and every subtask feeds the same raw-data aggregator, while a progress bar and a cancellation
 * check run per step. The two Generalize methods work on a finished polygon collection afterwards.
 * Each builds a topology, simplifies it at half the tolerance, and then either drops geometries
 * that lie outside the lines or re-splits them. Boundary, lines and options all come from
 * TaskDefinition, so it must be set before any other member is used.
 */
using System;
using System.Collections.Generic;
using Thiessen.CoreGeometry;
using Thiessen.Definition;
using Thiessen.Utilities;
using Thiessen.Construction.Components;
using System.Diagnostics;
using Thiessen.Topology;
using FOG.Interfaces;

namespace Thiessen.Construction
{
    public class CoreThiessenPolygonBuilderForLines
    {
        #region Properties

        public IEngineThiessenTaskDefinition TaskDefinition { get; set; }
        public IThiessenLineBindingCollection RepresentingGeometries { get; set; }
        /// <summary>
        /// Returns the task definition's own set, so changes made through either property affect
        /// both.
        /// </summary>
        public HashSet<int> ExcludedOids => TaskDefinition.ExcludedOids;
        public IThiessenSubBoundaryConstructor PolygonSplitter { get; set; }
        public IRawThiessenDataAggregator RawDataAggregator { get; set; }
        private IThiessenBoundary MainBoundary => TaskDefinition.Boundary;
        private IThiessenLineCollection ThiessenLineCollection => TaskDefinition.ThiessenLineCollection;
        private IThiessenForLineConstructionOptions Options => TaskDefinition.Options;
        private IUserCancelValidator UserCancelValidator => Options.UserCancelValidator;
        private IThiessenProgressBar AuxiliaryProgressBar => Options.AuxiliaryProgressBar;
        private double Tolerance => Options.Tolerance;
        private string ProgressTemplateMessage => Options.ProgressTemplateMessage;

        /// <summary>
        /// Only passed on to the topology's re-splitting step in GeneralizeWithRespliting.
        /// </summary>
        public bool ForceSimplifiedGeneralization { get; set; }

        /// <summary>
        /// Not checked by Validate, so it must be set before either Generalize method is called.
        /// </summary>
        public TopologyFactory TopologyFactory { get; set; }
        #endregion

        #region Private Methods

        /// <summary>
        /// Checks the task definition first and then the three collaborators that BuildPolygons
        /// needs. TopologyFactory is not checked here.
        /// </summary>
        private void Validate()
        {
            TaskDefinition.Validate();

            if (RepresentingGeometries == null)
            {
                throw new InvalidOperationException("RepresentingGeometries is not initialized");
            }

            if (PolygonSplitter == null)
            {
                throw new InvalidOperationException("PolygonSplitter is not initialized");
            }

            if (RawDataAggregator == null)
            {
                throw new InvalidOperationException("RawDataAggregator is not initialized");
            }
        }
        
        public void BuildPolygons()
        {
            Validate();

            #region stopwatch init
            var stopWatch = new Stopwatch();
            stopWatch.Start();
            #endregion

            // Must run before the progress bar and cancel validator are used below, because it
            // replaces missing ones with defaults.
            Options.InitializeMissingItemsWithDefaults();
            // If there are no lines at all, the whole main boundary becomes a single raw result
            // and no splitting or subtasks run.
            if (ThiessenLineCollection.TotalLength == 0)
            {
                RawDataAggregator.AppendRawData(new[] { MainBoundary.ToRawData() }, MainBoundary);
                return;
            }
            IList<IThiessenBoundary> subBoundaries = SplitMainBoundaryToSubBoundaries();
            // The tolerance is set and the aggregation reset before the loop, so every
            // sub-boundary's data goes into one fresh aggregation.
            RawDataAggregator.SetTolerance(Tolerance);
            RawDataAggregator.ResetAggregation();

            try
            {
                // The template gets a 1-based index and the count as format arguments. With 3
                // sub-boundaries it is first formatted with 1 and 3, and the loop later formats 2
                // and 3, then 3 and 3.
                AuxiliaryProgressBar.Initialize(string.Format(ProgressTemplateMessage, 1, subBoundaries.Count), subBoundaries.Count);
                for (int subBoundaryCode = 0; subBoundaryCode < subBoundaries.Count; subBoundaryCode++)
                {
                    // Checked before each sub-boundary, so a cancel request takes effect between
                    // sub-boundaries and not during one.
                    UserCancelValidator.ValidateCanceled();
                    AuxiliaryProgressBar.Message = string.Format(ProgressTemplateMessage, subBoundaryCode + 1, subBoundaries.Count);
                    // A new subtask and polygon constructor are made for each sub-boundary, while
                    // the aggregator is shared so that their results add up.
                    var polygonBuilder = new ThiessenPolygonBuilderForLinesSubtask
                                                                   {
                                                                       RawDataAggregator = RawDataAggregator,
                                                                       TaskDefinition = TaskDefinition,
                                                                       PolygonCollectionConstructor = new ThiessenPolygonsCollectionConstructor()
                                                                   };
                    polygonBuilder.BuildPolygonsForSubBoundary(subBoundaries[subBoundaryCode]);
                    AuxiliaryProgressBar.Step();
                }
            }
            finally
            {
                // Runs even when the loop exits through an exception, including one raised by the
                // cancel check.
                AuxiliaryProgressBar.Hide();
            }

            #region stopwatch stop
            stopWatch.Stop();
            #endregion

        }
        #endregion

        /// <summary>
        /// Generalizes the collection, then keeps only the geometries that relate to the
        /// representing line geometries, as decided by the topology.
        /// </summary>
        public IThiessenResultPolygonsCollection GeneralizeRemovingOutsideGeometries(IThiessenResultPolygonsCollection polygonCollection)
        {
            var topology = CreateGeneralizedTopology(polygonCollection);

            IThiessenResultPolygonsCollection resultPolygons = topology.RemoveOutsideGeometries(RepresentingGeometries);
            return resultPolygons;
        }

        /// <summary>
        /// Same generalization as above, but geometries outside the lines are re-split using the
        /// line collection and the given options instead of being dropped.
        /// </summary>
        public IThiessenResultPolygonsCollection GeneralizeWithRespliting(IThiessenResultPolygonsCollection polygonCollection, ISimplifiedThiessenForLineConstructionOptions resplittingOptions)
        {
            var topology = CreateGeneralizedTopology(polygonCollection);

            return topology.ResplitOutsideGeometries(RepresentingGeometries, ThiessenLineCollection, resplittingOptions, ForceSimplifiedGeneralization);
        }

        private SimplePolygonTopology CreateGeneralizedTopology(IThiessenResultPolygonsCollection polygonCollection)
        {
            var topology = TopologyFactory.CreateTopology();
            topology.BuildTopology(polygonCollection);
            // Generalization uses half the tolerance. A tolerance of 0.2 gives a generalization
            // distance of 0.1.
            topology.Generalize(0.5*Options.Tolerance);
            return topology;
        }

        /// <summary>
        /// The splitter's lines and tolerance are set on each call, so whatever values it held
        /// before are replaced.
        /// </summary>
        private IList<IThiessenBoundary> SplitMainBoundaryToSubBoundaries()
        {
            PolygonSplitter.ThiessenLines = ThiessenLineCollection;
            PolygonSplitter.Tolerance = Tolerance;
            return PolygonSplitter.SplitToSubBoundaries(MainBoundary);
        }
    }
}
