/*
 * Two concrete boundary constructors: one whose rings have only non-absolute edges, and one that
 * passes AbsoluteBoundaryPolygon to its ring constructor so edges whose midpoint lies outside that
 * polygon become absolute.
 */
using Thiessen.CoreGeometry;

namespace Thiessen.Construction.Components
{
    internal class SimpleThiessenBoundaryConstructor : ThiessenBoundaryConstructor
    {
        protected override ThiessenBoundaryRingConstructor CreateRingConstructor()
        {
            return new SimpleThiessenBoundaryRingConstructor();
        }
    }

    internal class ThiessenBoundaryConstructorWithAbsoluteEdges : ThiessenBoundaryConstructor
    {
        public IEnginePolygon AbsoluteBoundaryPolygon { get; set; }
        protected override ThiessenBoundaryRingConstructor CreateRingConstructor()
        {
            return new ThiessenBoundaryRingConstructorWithAbsoluteEdges 
            { AbsoluteBoundaryPolygon = AbsoluteBoundaryPolygon};
        }
    }
}
