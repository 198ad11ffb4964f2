/*
 * Builds a ThiessenBoundary from BoundaryPolygon by cloning that polygon into BoundaryAsPolygon
 * and converting each non-empty exterior ring through a ring constructor. Construct uses the
 * subclass ring constructor, created on the first call and reused afterwards. ConstructAsAbsolute
 * uses a ring constructor that marks every edge absolute. BoundaryPolygon is read by both calls,
 * so it is set first.
 */
using System;
using Thiessen.CoreGeometry;

namespace Thiessen.Construction.Components
{
    abstract class ThiessenBoundaryConstructor
    {
        public IEnginePolygon BoundaryPolygon 
        { get; set; }

        protected ThiessenBoundaryRingConstructor RingConstructor
        { get; set; }

        ThiessenBoundaryRingConstructor AbsoluteRingConstructor
        { get; set; }

        protected ThiessenBoundaryConstructor()
        {
            AbsoluteRingConstructor = new AbsoluteThiessenBoundaryRingConstructor();
        }

        protected abstract ThiessenBoundaryRingConstructor CreateRingConstructor();

        public IThiessenBoundary Construct()
        {
            if( RingConstructor == null )
            {
                RingConstructor = CreateRingConstructor();
            }

            // A subclass may return null from CreateRingConstructor; that case fails here with a
            // clear message instead of inside ring conversion.
            if( RingConstructor == null )
            {
                throw new InvalidOperationException("RingConstructor is not specified");
            }

            return Construct( RingConstructor );
        }

        public IThiessenBoundary ConstructAsAbsolute()
        {
            return Construct( AbsoluteRingConstructor );
        }

        IThiessenBoundary Construct( ThiessenBoundaryRingConstructor ringConstructor )
        {
            var thiessenBoundary = new ThiessenBoundary
                {
                    BoundaryAsPolygon = BoundaryPolygon.CreateClone<IEnginePolygon>()
                };

            // Only exterior rings are converted, and empty ones are skipped so they add no ring to
            // the boundary.
            foreach( IEngineRing ring in BoundaryPolygon.GetExteriorRings())
            {
                if (ring.IsEmpty)
                {
                    continue;
                }
                
                IThiessenRing thiessenRing = ringConstructor.ConstructBoundaryRing( ring );
                thiessenBoundary.Add( thiessenRing );
            }
            return thiessenBoundary;
        }
    }

}
