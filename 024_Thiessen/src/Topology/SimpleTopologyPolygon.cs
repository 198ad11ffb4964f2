using System.Collections.Generic;
using System.Linq;
using Thiessen.CommonCore.Components;
using Thiessen.Construction.Components;
using Thiessen.CoreGeometry;

namespace Thiessen.Topology
{
    /// <summary>
    /// Represents topology polygon based on shape in form of ring (clockwise polygons) that declares boundaries between adjacent polygons
    /// </summary>
    public class SimpleTopologyPolygon : ISimpleTopologyPolygon, ISimpleTopologyPolygonEdit
    {
        /// <summary>
        /// Creates new instance of topology polygon
        /// </summary>
        /// <param name="id">Internal ID</param>
        /// <param name="parentId">ID of an external polygon(e.g., in case of nested polygons)</param>
        /// <param name="externalRing">An initial ring in form of clockwise closed polygons</param>
        public SimpleTopologyPolygon(int id, int parentId, ISimpleTopologyRing externalRing)
        {
            ID = id;
            ParentId = parentId;
            Rings = new List<ISimpleTopologyRing>();
            ContainedRingIDs = new Dictionary<int, int>();
            NeighborRingIDs = new Dictionary<int, int>();
            PolygonType = TopologyPolygonType.Unchecked;
            Geometry = EngineGeometryFactory.Default.CreatePolygon();
            // The first ring added is the external one; Clone and GetFirstRingId depend on it
            // staying at index 0.
            AddRing(externalRing);
        }

        /// <summary>
        /// Internal ID
        /// </summary>
        public int ID { get; private set; }

        /// <summary>
        /// External ID
        /// </summary>
        public int ParentId { get; private set; }

        public void SetParentId(int parentId)
        {
            ParentId = parentId;
        }
        /// <summary>
        /// Collection containing all polygon rings: the first is usually exterior - clockwise ring polygon. Other possible rings are interior -  counter-clockwise ring polygons
        /// </summary>
        protected IList<ISimpleTopologyRing> Rings { get; private set; }

        /// <summary>
        /// Polygon 'State Machine' attribute that can be used if needed
        /// </summary>
        public TopologyPolygonType PolygonType { get; set; }

        /// <summary>
        /// Collection containing the internal ring IDs
        /// </summary>
        public IDictionary<int, int> ContainedRingIDs { get; private set; }
        
        /// <summary>
        /// Collection containing the neighbor rings that do not have common edges. 
        /// This atrribute is used for optimization internal rings joining process
        /// </summary>
        public IDictionary<int, int> NeighborRingIDs { get; private set; }

        /// <summary>
        /// The shape of this topology polygon
        /// </summary>
        public IEnginePolygon Geometry { get; set; }

        public virtual bool IsEmpty
        {
            get { return Geometry.IsEmpty; }
        }

        /// <summary>
        /// Clones the topoplogy polygon by creating new instance
        /// </summary>
        /// <returns>New clones topology polygon</returns>
        public ISimpleTopologyPolygon Clone()
        {
            ISimpleTopologyPolygon clone = InstatiateClone();
            // The clone constructor already adds ring 0, so copying starts at 1 to avoid adding it
            // twice.
            for (int i = 1; i < Rings.Count; i++)
            {
                clone.AddRing(Rings[i]);
            }
            return clone;
        }

        /// <summary>
        /// Adds ring to this polygon, similar to <code>AddPolygon</code>
        /// </summary>
        /// <param name="ring">New ring to add</param>
        public void AddRing(ISimpleTopologyRing ring)
        {
            AddRingNoGeometry(ring);
            AddRingGeometry(ring);
        }

        private void AddRingNoGeometry(ISimpleTopologyRing ring)
        {
            Rings.Add(ring);
            ContainedRingIDs[ring.ID] = ring.ID;
            // A ring that becomes part of this polygon is no longer a neighbour.
            NeighborRingIDs.Remove(ring.ID);
            foreach (var edge in ring.Edges)
            {
                // A ring's neighbour across an edge is the ID on the other side; a negative ID
                // means nothing is across the edge.
                var neighbor = edge.Left == ring.ID ? edge.Right : edge.Left;
                if (neighbor >= 0 && !NeighborRingIDs.ContainsKey(neighbor) && !ContainedRingIDs.ContainsKey(neighbor))
                {
                    NeighborRingIDs[neighbor] = neighbor;
                }
            }
        }

        /// <summary>
        /// Adds all the rings from the passed parameter to this polygon
        /// </summary>
        /// <param name="polygon">The other polygon to get the rings from</param>
        public void AddRings(ISimpleTopologyPolygon polygon)
        {
            // The cast throws for any other ISimpleTopologyPolygon type.
            var otherPolygon = (SimpleTopologyPolygon) polygon;
            foreach (var ring in otherPolygon.Rings)
            {
                AddRingNoGeometry(ring);
            }
            // All ring IDs are recorded first, then the other polygon's whole geometry is added in
            // one call.
            AddRingGeometries(polygon);
        }

        public bool HasCommonVertex(ISimpleTopologyPolygon polygon)
        {
            return Rings.Any(myRing => ((SimpleTopologyPolygon) polygon).Rings.Any(myRing.HasCommonVertex));
        }

        public int GetFirstRingId()
        {
            // Throws if the polygon has no rings; the constructor always adds one.
            return Rings[0].ID;
        }

        public virtual bool IsIntersectingBinding(IThiessenLineBinding binding)
        {
            return Geometry.IsAnyhowIntersecting(binding.Shape);
        }

        public virtual double GetArea()
        {
            return Geometry.Area;
        }

        protected virtual ISimpleTopologyPolygon InstatiateClone()
        {
            return new SimpleTopologyPolygon(ID, ParentId, Rings[0]);
        }

        protected virtual void AddRingGeometry(ISimpleTopologyRing ring)
        {
            Geometry.AddRing(ring.Geometry);
        }

		protected virtual void AddRingGeometries(ISimpleTopologyPolygon polygon)
        {
            Geometry.AppendPolygon(polygon.Geometry);
        }

        public virtual IThiessenBoundary ToThiessenBoundary()
        {
            return ThiessenBoundary.FromPolygon(Geometry);
        }

        public virtual IThiessenResultantPolygon ToResultantPolygon()
        {
			return new ThiessenResultantPolygon(ParentId) {Shape = Geometry};
        }
    }
}
