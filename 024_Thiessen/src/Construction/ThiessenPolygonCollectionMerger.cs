/*
 * Merges the Voronoi diagram areas around each line's sample points into polygon point lists,
 * grouped by the line's parent id. For every segment of a line, the areas whose owner is one of
 * the segment's points are combined into rings by a fresh ThiessenPolygonMerger. The public entry
 * point uses the parallel path, which starts one task per line representation and locks the shared
 * result dictionary while adding to it. A sequential path computes the same grouping without
 * collecting area errors. ThiessenLineRepresentations must be set before either path runs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Thiessen.Construction.Components;
using Thiessen.Core.Classic.Diagrams;
using Thiessen.Core.Classic.Fortune;
using Thiessen.Utilities;

namespace Thiessen.Construction
{
    internal class ThiessenPolygonCollectionMerger
    {
        #region Auxiliary Classes
        /// <summary>
        /// Holds one segment's merged rings together with the combined error flags of the areas
        /// that went into them.
        /// </summary>
        private class ThiessenPolygonsMergingResult
        {
            public ThiessenPolygonsMergingResult()
            {
                Errors = new VoronoiDiagramAreaErrors();
            }
            public IEnumerable<IList<FortuneVector>> MergedPolygons { get; set; }
            public VoronoiDiagramAreaErrors Errors { get; set; }
        }

        /// <summary>
        /// State handed to one parallel task: its line, the shared diagram areas, the shared result
        /// dictionary and the shared countdown.
        /// </summary>
        private class ThiessenPolygonMergingTask
        {
            public string ParentLineId { get; set; }
            public VoronoiDiagramAreas VoronoiDiagramAreas { get; set; }
            public ThiessenLineApproximationGeometries LineApproximation { get; set; }
            public ThiessenResultPolygonNodes PolygonPoints { get; set; }
            public CountdownResetEvent Completed { get; set; }
        }
        
        #endregion

        #region Properties
        public IEnumerable<ThiessenLineApproximationGeometries> ThiessenLineRepresentations { get; set; }
        #endregion

        #region Public Methods
        /// <summary>
        /// Always takes the parallel path.
        /// </summary>
        public ThiessenResultPolygonNodes MergePolygonsWithoutArcObjects(VoronoiDiagramAreas voronoiDiagramAreas)
        {
            return MergePolygonsWithoutArcObjectsViaAsync(voronoiDiagramAreas);
        }

        /// <summary>
        /// Runs the lines and their segments in order. A line with several segments gets all their
        /// rings appended under its parent id.
        /// </summary>
        internal ThiessenResultPolygonNodes MergePolygonsWithoutArcObjectsViaSync(VoronoiDiagramAreas voronoiDiagramAreas)
        {
            var result = new ThiessenResultPolygonNodes();
            foreach (ThiessenLineApproximationGeometries polygonGeometries in ThiessenLineRepresentations)
            {
                string parentLineId = polygonGeometries.ParentLineId;
                foreach (List<FortuneVector> inputSegmentRepresentationPoints in polygonGeometries.GetSegmentRepresentationsFromStartToEnd())
                {
                    var mergedPolygonPoints = MergePolygonsForInputLine(voronoiDiagramAreas, inputSegmentRepresentationPoints);
                    List<IList<FortuneVector>> totalSinglePolygons;
                    // Creates the list for a parent id the first time that id appears, so lines
                    // sharing a parent id end up in one list.
                    if (!result.TryGetValue(parentLineId, out totalSinglePolygons))
                    {
                        result[parentLineId] = totalSinglePolygons = new List<IList<FortuneVector>>();
                    }
                    totalSinglePolygons.AddRange(mergedPolygonPoints);
                }
            }
            return result;
        }

        internal ThiessenResultPolygonNodes MergePolygonsWithoutArcObjectsViaAsync(VoronoiDiagramAreas voronoiDiagramAreas)
        {
            var result = new ThiessenResultPolygonNodes();
            // Count() enumerates the representations once before the tasks are created. With none,
            // an empty result is returned and no task starts.
            int tasksCount = ThiessenLineRepresentations.Count();
            if (tasksCount == 0)
            {
                return result;
            }

            // Counts down once for each task that finishes its line.
            var completed = new CountdownResetEvent(tasksCount);

            var tasks = new List<Task>();
            foreach (ThiessenLineApproximationGeometries polygonGeometries in ThiessenLineRepresentations)
            {
                var task = new ThiessenPolygonMergingTask
                {
                    ParentLineId = polygonGeometries.ParentLineId,
                    LineApproximation = polygonGeometries,
                    VoronoiDiagramAreas = voronoiDiagramAreas,
                    PolygonPoints = result,
                    Completed = completed
                };
                // Passing the task state picks the overload taking an object, which resolves to
                // the private merge method that accepts an object.
                tasks.Add(Task.Factory.StartNew(MergePolygonsForInputLine, task));
            }
            // Blocks until every task has finished. An exception thrown inside a task surfaces
            // here.
            Task.WaitAll(tasks.ToArray());
            return result;
        }
        #endregion
        
        #region Shared Methods

        #region Non-Multithreaded
        /// <summary>
        /// Only points that own an area in the diagram contribute, and areas are appended in the
        /// segment's point order. The merger unions each area with the last ring built.
        /// </summary>
        private IEnumerable<IList<FortuneVector>> MergePolygonsForInputLine(VoronoiDiagramAreas voronoiDiagramAreas, IEnumerable<FortuneVector> segmentPoints)
        {
            var result = new ThiessenPolygonMerger();

            foreach (FortuneVector point in segmentPoints)
            {
                if (voronoiDiagramAreas.ContainsOwner(point))
                {
                    VoronoiDiagramArea current = voronoiDiagramAreas[point];
                    result.AppendDiagramArea(current);
                }
            }
            return result.MergeResult();
        }

        #endregion

        #region Multithreaded
        /// <summary>
        /// Body of one parallel task. It merges every segment of its line and appends the rings to
        /// the shared dictionary under that line's parent id.
        /// </summary>
        private void MergePolygonsForInputLine(object status)
        {
            var task = (ThiessenPolygonMergingTask)status;
            string parentLineId = task.ParentLineId;

            foreach (List<FortuneVector> inputSegmentRepresentationPoints in task.LineApproximation.GetSegmentRepresentationsFromStartToEnd())
            {
                ThiessenPolygonsMergingResult mergingResult = MergePolygonsForInputLineNoProgress(task.VoronoiDiagramAreas, inputSegmentRepresentationPoints);
                if (mergingResult.Errors.IsConstructedWithError)
                {
                    // no process for this so far
                }
                if (mergingResult.Errors.SomePolygonsHadNoIntersections)
                {
                    // no process for this so far
                }
                if (mergingResult.Errors.SomePolygonsHadSeveralIntersections)
                {
                    // no process for this so far
                }
                if (mergingResult.Errors.SomePolygonsWereFlattened)
                {
                    // no process for this so far
                }
                
                int mergedCount = mergingResult.MergedPolygons.Count();
                
                // The dictionary is shared by all tasks, so the lookup, the creation of a missing
                // list and the append all happen under one lock.
                lock (task.PolygonPoints)
                {
                    List<IList<FortuneVector>> totalSinglePolygons;
                    if (!task.PolygonPoints.TryGetValue(parentLineId, out totalSinglePolygons))
                    {
                        task.PolygonPoints[parentLineId] = totalSinglePolygons = new List<IList<FortuneVector>>();
                    }
                    totalSinglePolygons.AddRange(mergingResult.MergedPolygons);                   
                }
            }
            // Reached only when every segment has been processed without an exception.
            task.Completed.Decrement();
        }

        /// <summary>
        /// Same merge as the sequential overload, but it also collects each contributing area's
        /// error flags into the returned result.
        /// </summary>
        private ThiessenPolygonsMergingResult MergePolygonsForInputLineNoProgress(VoronoiDiagramAreas voronoiDiagramAreas, List<FortuneVector> segmentPoints)
        {
            var result = new ThiessenPolygonsMergingResult();
            var merger = new ThiessenPolygonMerger();

            for (int pointCode = 0; pointCode < segmentPoints.Count; pointCode++)
            {
                FortuneVector point = segmentPoints[pointCode];
                if (voronoiDiagramAreas.ContainsOwner(point))
                {
                    VoronoiDiagramArea current = voronoiDiagramAreas[point];
                    // Flags are merged before the area is appended, so flags that this append sets
                    // on the area are not included in this merge.
                    result.Errors.Merge(current.Errors);
                    merger.AppendDiagramArea(current);
                }	
            }
            result.MergedPolygons = merger.MergeResult();
            return result;
        }

        #endregion
        #endregion
    }
}
