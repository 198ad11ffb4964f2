/*
 * Sorts the per-ring topology polygons of each input parent into main and side polygons and then
 * folds side polygons into other polygons, keeping a map from each ring id to the polygon that now
 * holds it. FindPrimaryPolygonsAndPartsToJoinWithThem builds the task, and
 * RegisterContainingPolygonsForEachContainedRing fills m_polygonsByRingId from it. The join
 * methods then update both the task and the map as polygons are absorbed, so the map must exist
 * before any JoinPolygons call. SidePolygonsToClosestMerger places each leftover side polygon
 * either in its parent's main polygon or in the largest neighbouring polygon, and the collector
 * turns the remaining main polygons into the result.
 */
using System;
using System.Collections.Generic;
using Thiessen.CommonCore.Components;
using Thiessen.Topology.TopologyTools;

namespace Thiessen.Topology.Construction
{
    public abstract class SidePolygonMerger : ISidePolygonMerger
    {
        public abstract IThiessenResultPolygonsCollection RemoveOutsideGeometries(IThiessenLineBindingCollection binding);

        public ISimplePolygonTopologyContent TopologyContent { get; set; }

        protected JoinSidePolygonsTask JoinTaskDescription { get; set; }
        protected IModifiedPolygonsCollectorAfterMerge AfterMergeCollector { get; set; }
        /// <summary>
        /// Maps a ring id to the polygon that currently contains that ring; JoinPolygons repoints
        /// the ids of an absorbed polygon to the one absorbing it.
        /// </summary>
        protected Dictionary<int, ISimpleTopologyPolygon> m_polygonsByRingId;

        /// <summary>
        /// Makes a single pass with a manual index. A joined polygon is removed and the same index
        /// is read again, while a polygon that cannot join stays and is stepped over. Stepped-over
        /// polygons are not rechecked after later joins.
        /// </summary>
        protected void JoinAdditionalPolygonsToMainsHavingCommonVertex()
        {
            var mainPolygonsByParentId = JoinTaskDescription.MainPolygonsByParentId;
            IList<ISimpleTopologyPolygon> additionalPolygons = JoinTaskDescription.AdditionalPolygons;
            int index = 0;
            while (index < additionalPolygons.Count)
            {
                ISimpleTopologyPolygon singleRingPolygon = additionalPolygons[index];
                if (CanJoinPolygonToMain(singleRingPolygon))
                {
                    JoinPolygons(mainPolygonsByParentId[singleRingPolygon.ParentId], singleRingPolygon);
                    additionalPolygons.RemoveAt(index);
                }
                else
                    index++;
            }
        }

        /// <summary>
        /// Returns true when the parent has a main polygon and the candidate is that very instance
        /// or shares a vertex with it; a parent without a main entry never matches.
        /// </summary>
        protected bool CanJoinPolygonToMain(ISimpleTopologyPolygon singleRingPolygon)
        {
            var mainPolygonsByParentId = JoinTaskDescription.MainPolygonsByParentId;
            ISimpleTopologyPolygon matchingMainPolygon;
            if (mainPolygonsByParentId.TryGetValue(singleRingPolygon.ParentId, out matchingMainPolygon))
            {
                if (ReferenceEquals(singleRingPolygon, matchingMainPolygon))
                    return true;
                if (singleRingPolygon.HasCommonVertex(matchingMainPolygon))//single Ring may be main as derived from primary (incorrect in the context of multiline) or non main easily
                    return true;
            }
            return false;
        }
        protected void JoinPolygons(ISimpleTopologyPolygon mainPolygon, ISimpleTopologyPolygon additionalPolygon)
        {
            // The same instance can arrive here because CanJoinPolygonToMain accepts a polygon
            // that already is its parent's main; that case changes nothing.
            if (ReferenceEquals(mainPolygon, additionalPolygon))
                return;
            mainPolygon.AddRings(additionalPolygon);
            // Every ring of the absorbed polygon now maps to the main polygon, so later neighbour
            // lookups land on the merged polygon.
            foreach (int id in additionalPolygon.ContainedRingIDs.Keys)
                m_polygonsByRingId[id] = mainPolygon;
        }

        /// <summary>
        /// Puts each polygon either in the task's main map or in its side list by ParentId, and
        /// sets its PolygonType to match.
        /// </summary>
        protected static JoinSidePolygonsTask FindPrimaryPolygonsAndPartsToJoinWithThem(Dictionary<int, ISimpleTopologyPolygon> topologyPolygonsByExternalRing, IThiessenLineBindingCollection bindingCollection)
        {
            var taskDescription = new JoinSidePolygonsTask();
            var mainPolygonsByParentId = taskDescription.MainPolygonsByParentId;
            var additionalPolygons = taskDescription.AdditionalPolygons;
            foreach (ISimpleTopologyPolygon singleRingPolygon in topologyPolygonsByExternalRing.Values)
            {
                // With bindings, crossing the parent's binding decides the type. Several crossing
                // polygons of one parent are merged into the first one found, and a parent none of
                // whose polygons cross gets no main entry.
                if (bindingCollection != null)
                {
                    IThiessenLineBinding binding = bindingCollection[singleRingPolygon.ParentId];
                    if (singleRingPolygon.IsIntersectingBinding(binding))
                    {///all polygons intersecting line are primary since they includes the line itself
                        singleRingPolygon.PolygonType = TopologyPolygonType.Main;
                        ISimpleTopologyPolygon correspondingPolygon;
                        if (mainPolygonsByParentId.TryGetValue(singleRingPolygon.ParentId, out correspondingPolygon))
                            correspondingPolygon.AddRings(singleRingPolygon);
                        else
                            mainPolygonsByParentId[singleRingPolygon.ParentId] = singleRingPolygon;
                    }
                    else
                    {
                        additionalPolygons.Add(singleRingPolygon);
                        singleRingPolygon.PolygonType = TopologyPolygonType.Side;
                    }
                    continue;
                }

                // Without bindings, the first polygon met for a parent, in dictionary enumeration
                // order, becomes Main and later ones become Side; e.g. rings A then B of parent 7
                // give A Main and B Side.
                if (!mainPolygonsByParentId.ContainsKey(singleRingPolygon.ParentId))
                {
                    singleRingPolygon.PolygonType = TopologyPolygonType.Main;
                    mainPolygonsByParentId[singleRingPolygon.ParentId] = singleRingPolygon;
                }
                else
                {
                    singleRingPolygon.PolygonType = TopologyPolygonType.Side;
                    additionalPolygons.Add(singleRingPolygon);
                }
            }

            return taskDescription;
        }

        /// <summary>
        /// Work list shared by the join steps: main polygons keyed by parent id, plus the side
        /// polygons still waiting to be placed.
        /// </summary>
        protected class JoinSidePolygonsTask
        {
            public JoinSidePolygonsTask()
            {
                AdditionalPolygons = new List<ISimpleTopologyPolygon>();
                MainPolygonsByParentId = new Dictionary<int, ISimpleTopologyPolygon>();
            }

            public List<ISimpleTopologyPolygon> AdditionalPolygons { get; private set; }
            public Dictionary<int, ISimpleTopologyPolygon> MainPolygonsByParentId { get; private set; }

            public bool IsMainPolygon(ISimpleTopologyPolygon polygon)
            {
                return polygon.PolygonType == TopologyPolygonType.Main;
            }
        }


        /// <summary>
        /// Main polygons are registered first and side polygons after, so a ring id held by both
        /// maps to the side polygon.
        /// </summary>
        protected Dictionary<int, ISimpleTopologyPolygon> RegisterContainingPolygonsForEachContainedRing()
        {
            var polygonByRingId = new Dictionary<int, ISimpleTopologyPolygon>();
            foreach (ISimpleTopologyPolygon polygon in JoinTaskDescription.MainPolygonsByParentId.Values)
            {
                foreach (int ringId in polygon.ContainedRingIDs.Keys)
                    polygonByRingId[ringId] = polygon;
            }
            foreach (ISimpleTopologyPolygon polygon in JoinTaskDescription.AdditionalPolygons)
            {
                foreach (int ringId in polygon.ContainedRingIDs.Keys)
                    polygonByRingId[ringId] = polygon;
            }
            return polygonByRingId;
        }


        protected IThiessenResultPolygonsCollection CollectModifiedPolygons(Dictionary<int, ISimpleTopologyPolygon> mainPolygonsByParentId)
        {
            return AfterMergeCollector.CollectModifiedPolygons(mainPolygonsByParentId);
        }
    }

    public class SidePolygonsToClosestMerger : SidePolygonMerger
    {
        public SidePolygonsToClosestMerger()
        {
            AfterMergeCollector = new ModifiedPolygonsCollectorAfterMerge();
        }

        /// <summary>
        /// The order matters: the ring map must exist before the joins, and the collector sees only
        /// the main polygons as they stand after the joins.
        /// </summary>
        public override IThiessenResultPolygonsCollection RemoveOutsideGeometries(IThiessenLineBindingCollection bindingCollection)
        {
            Dictionary<int, ISimpleTopologyPolygon> polygonsOfSingleRing = TopologyContent.JoinEachSingleExternalRingWithContainedInternalRings();
            JoinTaskDescription = FindPrimaryPolygonsAndPartsToJoinWithThem(polygonsOfSingleRing, bindingCollection);

            m_polygonsByRingId = RegisterContainingPolygonsForEachContainedRing();

            JoinAdditionalPolygonsWithPrimaryOnes();

            IThiessenResultPolygonsCollection commandCollection = CollectModifiedPolygons(JoinTaskDescription.MainPolygonsByParentId);

            return commandCollection;
        }

        /// <summary>
        /// Takes side polygons from the front of the list until it is empty. Nothing is added back,
        /// so the loop ends after as many steps as the list first held.
        /// </summary>
        private void JoinAdditionalPolygonsWithPrimaryOnes()
        {
            var mainPolygonsByParentId = JoinTaskDescription.MainPolygonsByParentId;
            IList<ISimpleTopologyPolygon> additionalPolygons = JoinTaskDescription.AdditionalPolygons;
            /// It is not evaluated yet if additional polygon has common vertices with main ones, so we can not just use
            /// polygons as they are. They may need to be merged in an iterational manner.
            while (additionalPolygons.Count > 0)
            {
                ISimpleTopologyPolygon singleRingPolygon = additionalPolygons[0];
                additionalPolygons.RemoveAt(0);
                if (CanJoinPolygonToMain(singleRingPolygon))
                    JoinPolygons(mainPolygonsByParentId[singleRingPolygon.ParentId], singleRingPolygon);
                else
                {
                    // Picks the neighbour ring whose containing polygon has the largest area,
                    // measured on the whole polygon rather than the ring; with areas 5 and 12, the
                    // 12 one wins.
                    double maxRingArea = double.MinValue;
                    int selectedRingId = -1;
                    foreach (int neighborRingId in singleRingPolygon.NeighborRingIDs.Keys)
                    {
                        // Every neighbour ring id must be in m_polygonsByRingId, since the indexer
                        // throws KeyNotFoundException otherwise. The chosen polygon may itself be
                        // a side polygon still queued; it then carries the absorbed rings when its
                        // turn comes.
                        ISimpleTopologyPolygon polygon = m_polygonsByRingId[neighborRingId];
                        double ringArea = polygon.GetArea();
                        if (ringArea > maxRingArea)
                        {
                            maxRingArea = ringArea;
                            selectedRingId = neighborRingId;
                        }
                    }

                    // With no neighbour rings, the polygon joins its parent's main polygon or
                    // becomes the main entry for its parent, while its PolygonType stays Side.
                    if (selectedRingId == -1)
                    {
                        ISimpleTopologyPolygon polygon;
                        if (mainPolygonsByParentId.TryGetValue(singleRingPolygon.ParentId, out polygon))
                            JoinPolygons(polygon, singleRingPolygon);
                        else
                            mainPolygonsByParentId[singleRingPolygon.ParentId] = singleRingPolygon;
                    }
                    else
                        JoinPolygons(m_polygonsByRingId[selectedRingId], singleRingPolygon);
                }
            }
        }
    }

}
