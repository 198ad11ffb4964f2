/*
 * Replaces side-polygon joining with grouping. Each queued side polygon seeds an unresolved area
 * that gathers, through neighbouring rings, connected side polygons and the main polygons
 * bordering them. Main polygons pulled into an area leave the main map, so the collector returns
 * only untouched mains. Each area is then re-split by building new Thiessen polygons for the lines
 * of its parents inside its outline, and the pieces join the result. MainLineCollection and
 * Options must be set before RemoveOutsideGeometries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Thiessen.CommonCore.Components;
using Thiessen.Definition;
using Thiessen.Topology.TopologyTools;

namespace Thiessen.Topology.Construction
{
    public class UnresolvedAreaSeparator : SidePolygonMerger, IUnresolvedAreaSeparator
    {
        private IPartiallyResolvedMerge PartialMergeResults { get; set; }
        #region foreach task definition

        public IThiessenLineCollection MainLineCollection { get; set; }
        public ISimplifiedThiessenForLineConstructionOptions Options { get; set; }
        public bool ForceSimplifiedGeneralization { get; set; }
        #endregion

        public UnresolvedAreaSeparator()
        {
            AfterMergeCollector = new ModifiedPolygonsCollectorAfterMerge();
        }

        public override IThiessenResultPolygonsCollection RemoveOutsideGeometries(IThiessenLineBindingCollection bindingCollection)
        {
            Dictionary<int, ISimpleTopologyPolygon> polygonsOfSingleRing = TopologyContent.JoinEachSingleExternalRingWithContainedInternalRings();
            JoinTaskDescription = FindPrimaryPolygonsAndPartsToJoinWithThem(polygonsOfSingleRing, bindingCollection);

            m_polygonsByRingId = RegisterContainingPolygonsForEachContainedRing();
            // Must follow registration and precede collection, because building areas consumes
            // m_polygonsByRingId and removes absorbed mains from the map the collector reads.
            ConstructUnresolvedAreas();

            IThiessenResultPolygonsCollection commandCollection = CollectModifiedPolygons(JoinTaskDescription.MainPolygonsByParentId);

            //feed a resplitter at the end
            foreach (var integralPartialMergePolsys in PartialMergeResults.UnresolvedAreas)
            {
                ISimpleTopologyPolygon unresolvedPolygon = integralPartialMergePolsys.ResultantPolygon;
                // Parent ids become culture-invariant strings, the form passed to
                // MakeStrictlyFilteredSubcollection.
                IEnumerable<string> parentStringIdEnumerable = integralPartialMergePolsys.IncludedParentIds.Cast<int>().Select(parentId => parentId.ToString(System.Globalization.CultureInfo.InvariantCulture));
                var parentStringIdHashSet = new HashSet<string>(parentStringIdEnumerable);
                IThiessenResultPolygonsCollection integralPolygons = ResplitUnresolvedShape(unresolvedPolygon, parentStringIdHashSet);
                foreach (int oid in integralPolygons.Oids)
                {
                    // An oid already present in the result makes the method throw
                    // InvalidOperationException, so resplit pieces may only add new oids.
                    if (!commandCollection.ContainsPolygonOid(oid))
                    {
                        commandCollection.Add(integralPolygons[oid]);
                        continue;
                    }
                    throw new InvalidOperationException();
                }
                foreach (IThiessenResultantPolygon polygon in integralPolygons.UnassignedPolygons)
                    commandCollection.AddUnassignedPolygon(polygon);
            }
            return commandCollection;
        }

        /// <summary>
        /// With parent ids present, a new Thiessen task is built with the area geometry as
        /// catchment, options assigned from Options, and only those parents' lines that the area
        /// boundary admits. The builder always runs with its own ForceSimplifiedGeneralization on,
        /// while this class's flag only picks the generalization step that follows.
        /// </summary>
        private IThiessenResultPolygonsCollection ResplitUnresolvedShape(ISimpleTopologyPolygon unresolvedPolygon, HashSet<string> parentStringIdHashSet)
        {
            if (parentStringIdHashSet.Count == 0)
            {//unassigned in neighbor join polygon is a polygon contained entirely (excluded external ring) in the join polygon
                var unassignedResultPolygons = new ThiessenResultPolygonsCollection();
                unassignedResultPolygons.AddUnassignedPolygon(unresolvedPolygon.ToResultantPolygon());
                return unassignedResultPolygons;
            }

            var ttfhConstructor = new InternalThiessenTaskDefinitionConstructor()
            {
                CatchmentPolygon = unresolvedPolygon.Geometry,
                Options = new ExtendedThiessenForLineConstructionOptions()
            };
            ttfhConstructor.Options.AssignFrom(Options);
            var segmentCollection = MainLineCollection.MakeStrictlyFilteredSubcollection(parentStringIdHashSet, unresolvedPolygon.ToThiessenBoundary());
            ExternalThiessenTaskDefinition taskDefinition = ttfhConstructor.Construct(segmentCollection);
            var polygonBuilder = new ThiessenPolygonBuilderForLines { TaskDefinition = taskDefinition, ForceSimplifiedGeneralization = true };
            polygonBuilder.BuildPolygons();
            if (ForceSimplifiedGeneralization)
                polygonBuilder.GeneralizeRemovingOutsideGeometries();
            else
                polygonBuilder.GeneralizeWithRespliting();
            return polygonBuilder.PolygonCollection;
        }

        /// <summary>
        /// Seeds one area per side polygon still queued, dropping the seed's ring ids from the map
        /// first so its neighbours never lead back to it. Filling an area removes the absorbed side
        /// polygons from the queue and the map, so none of them seeds or joins a second area.
        /// </summary>
        private void ConstructUnresolvedAreas()
        {
            PartialMergeResults = InstantiatePartiallyResolvedMerge();
            ThiessenUnresolvedAreas unresolvedAreas = PartialMergeResults.UnresolvedAreas;

            IList<ISimpleTopologyPolygon> additionalPolygons = JoinTaskDescription.AdditionalPolygons;
            while (additionalPolygons.Count > 0)
            {
                ISimpleTopologyPolygon basePolygon = additionalPolygons[0];
                additionalPolygons.RemoveAt(0);
                foreach (int ringId in basePolygon.ContainedRingIDs.Keys)
                    m_polygonsByRingId.Remove(ringId);

                var unresolvedArea = new ThiessenUnresolvedArea(basePolygon);
                CompleteUnresolvedArea(unresolvedArea, basePolygon);
                unresolvedAreas.Add(unresolvedArea);
            }
        }

        private IPartiallyResolvedMerge InstantiatePartiallyResolvedMerge()
        {
            return new PartiallyResolvedMerge();
        }
        /// <summary>
        /// Walks NeighborRingIDs depth first, with recursion depth growing along the chain of
        /// neighbours. Only the ring id just followed is removed, so a polygon with several rings
        /// can be reached again through another ring, and ContainsPolygon then skips it. A main
        /// base skips main neighbours without removing them, so mains are linked only through side
        /// polygons.
        /// </summary>
        private void CompleteUnresolvedArea(ThiessenUnresolvedArea unresolvedArea, ISimpleTopologyPolygon basePolygon)
        {
            bool isMainPolygon = JoinTaskDescription.IsMainPolygon(basePolygon);
            var mainPolygonsByParentId = JoinTaskDescription.MainPolygonsByParentId;
            var additionalPolygons = JoinTaskDescription.AdditionalPolygons;

            foreach (int id in basePolygon.NeighborRingIDs.Keys)
            {
                if (m_polygonsByRingId.ContainsKey(id))
                {
                    ISimpleTopologyPolygon neighborPolygon = m_polygonsByRingId[id];
                    bool neighborIsOutsideted = JoinTaskDescription.IsMainPolygon(neighborPolygon);
                    if (isMainPolygon && neighborIsOutsideted)
                        continue;//nothing to add in such case
                    m_polygonsByRingId.Remove(id);

                    if (unresolvedArea.ContainsPolygon(neighborPolygon))
                        continue;//skip if child item has been already added to parent area

                    if (neighborIsOutsideted)
                    {
                        mainPolygonsByParentId.Remove(neighborPolygon.ParentId);
                        unresolvedArea.AddMainPolygon(neighborPolygon);
                    }
                    else
                    {
                        additionalPolygons.Remove(neighborPolygon);
                        unresolvedArea.AddAdditionalPolygon(neighborPolygon);
                    }
                    CompleteUnresolvedArea(unresolvedArea, neighborPolygon);
                }
            }
        }
    }
}
