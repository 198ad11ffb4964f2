using System.Diagnostics;
using System.Collections.Generic;
using Thiessen.Core.Classic.Diagrams;
using Thiessen.Topology.Construction;

namespace Thiessen.Topology
{
    /// <summary>
    /// Represents topology construction based on input polygons in form of clockwise rings
    /// </summary>
    public class SimplePolygonTopology
    {
        //tha main goal of topology is to avoid fake generalization asymmetry
        //when generalization causes, e.g., 0.0005 offset not in one place but in two joinign polygons that means they have different lnegths and come closer
        //to each other 
        //so topogy lets us to move both, so like 0.0005 * 2. Because we can avoid gaps related to this fake generalization offset (that causes 1 pixel gap)
        public const int ROUNDING_PRECISION = 3;// 0.001;
        /// <summary>
        /// PRECISION is the distance form of ROUNDING_PRECISION: rounding to 3 decimals equals
        /// snapping to 0.001 units.
        /// </summary>
        public const double PRECISION = 0.001;

        private readonly IFakeVerticesHandler m_fakeVerticesHandler;

        /// <summary>
        /// Creates new instance of <see cref="SimplePolygonTopology"/>
        /// </summary>
        public SimplePolygonTopology()
        {
            // All collaborators are built here and share one topology content, which BuildTopology
            // sets and later operations hand on to them.
            m_topologyConstructor = new SimplePolygonTopologyConstructor();
            m_oscilationCursor = new OscilationCursor();
            m_fakeVerticesHandler = new FakeVerticesHandler();
            m_sidePolygonMerger = new SidePolygonsToClosestMerger();
            m_resplitPolygonMerger = new UnresolvedAreaSeparator();
        }

        /// <summary>
        /// Builds the topology based on beforehand extracted polygons. It is critical for topology to avoid missing vertecies along common polygon boundaries.
        /// </summary>
        /// <param name="members">объект Members</param>
        public void BuildTopology(IThiessenResultPolygonsCollection members)
        {
            // The stopwatch is stopped and reset after each stage, but its readings are never
            // used.
            var stopWatch = new Stopwatch();
            stopWatch.Start();
            m_topologyContent = m_topologyConstructor.BuildTopology(members);
            stopWatch.Stop();
            stopWatch.Reset();

            stopWatch.Start();
            
            // Fake-vertex removal runs on the content just built, so it must follow the
            // constructor call, and a rebuild replaces what it sees.
            m_fakeVerticesHandler.TopologyContent = m_topologyContent;
            m_fakeVerticesHandler.RemoveFakeVertices();
            stopWatch.Stop();
            
        }
        
        /// <summary>
        /// Performs cyclical generalization based on builded topology
        /// </summary>
        /// <param name="maxOffset">Max offset is absolute user chosen plus display resolution plus half pixel</param>
        public void Generalize(double maxOffset)
        {
            // Generalize, ConstructUpdatedPolygons and the merge methods need BuildTopology first;
            // before that m_topologyContent is null and these calls throw.
            foreach (ISimpleTopologyEdge edge in m_topologyContent.Edges)
            {
                // Only live edges with a ring on both sides are simplified. Edges with -1 on a
                // side lie on the outer boundary and keep their shape.
                if (!edge.IsRemoved && edge.Left >= 0 && edge.Right >= 0)
                {
                    m_oscilationCursor.Edge = edge;
                    // Oscillation tolerance is four times the generalization tolerance; for
                    // maxOffset 0.5 the cursor uses 2.0 and 0.5.
                    m_oscilationCursor.OscilationTolerance = maxOffset * 4;
                    m_oscilationCursor.GeneralizationTolerance = maxOffset;
                    m_oscilationCursor.EliminateOscilation();
                }
            }
            // Edge changes do not reach ring shapes until every ring rebuilds its geometry from
            // its edges.
            m_topologyContent.RefreshPolygonRings();
        }

        /// <summary>
        /// Constructs new result polygons that are displaced from original polygons.
        /// Can be called after Generalize.
        /// </summary>
        /// <returns>New polygons</returns>
        public IThiessenResultPolygonsCollection ConstructUpdatedPolygons()
        {
            //represents the final part of D2G when the modified polygons are created to replace the initial input polygons.
            return m_topologyContent.ConstructUpdatedPolygons();
        }

        /// <summary>
        /// Merges Polygons marked as outside to adjacent polygons that are not marked as outsides.
        /// </summary>
        /// <param name="binding">Mainline</param>
        /// <returns>Resulted merged polygons</returns>
        public IThiessenResultPolygonsCollection RemoveOutsideGeometries(IThiessenLineBindingCollection binding)
        {
            // The merger reads the current topology content, so it must be set again before each
            // call in case the topology was rebuilt.
            m_sidePolygonMerger.TopologyContent = m_topologyContent;
            return m_sidePolygonMerger.RemoveOutsideGeometries(binding);
        }

        /// <summary>
        /// Separates merged polygons that are heterogeneous to the line they intersect with.
        /// </summary>
        /// <param name="binding">Mainline</param>
        /// <param name="lineCollection">Line collection</param>
        /// <param name="constructOptions">Processign options</param>
        /// <param name="forceSimplefiedGeneralization">Use simplest gnenralization</param>
        /// <returns>Resulted collection</returns>
        public IThiessenResultPolygonsCollection ResplitOutsideGeometries(IThiessenLineBindingCollection binding,
                                                                          IThiessenLineCollection lineCollection,
                                                                         ISimplifiedThiessenForLineConstructionOptions constructOptions, bool forceSimplefiedGeneralization)
        {
            // All four settings are written before each run, so values from an earlier call never
            // carry over.
            m_resplitPolygonMerger.TopologyContent = m_topologyContent;
            m_resplitPolygonMerger.MainLineCollection = lineCollection;
            m_resplitPolygonMerger.Options = constructOptions;
            m_resplitPolygonMerger.ForceSimplifiedGeneralization = forceSimplefiedGeneralization;
            return m_resplitPolygonMerger.RemoveOutsideGeometries(binding);
        }

        internal IList<ISimpleTopologyRing> TopologyPolygonsForTesting {
            get { return m_topologyContent.TopologyRings; }
        }

        protected ISimplePolygonTopologyConstructor m_topologyConstructor;
        protected ISimplePolygonTopologyContent m_topologyContent;
        protected ISidePolygonMerger m_sidePolygonMerger;
        protected IUnresolvedAreaSeparator m_resplitPolygonMerger;
        protected IOscilationCursor m_oscilationCursor;      
    }
}
