/*
 * Groups catchment editing under one object, with creator, disjoint creator, cutter, merger and
 * shape densifier as read-only properties, plus an Initialize method.
 */
using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
    public interface IFogCatchmentEditor
    {
        IFogCatchmentCreator Creator { get; }

        IFogDisjointCatchmentCreator DisjointCreator { get; }

        IFogCatchmentCutter Cutter { get; }

        IFogCatchmentMerger Merger { get; }

        IFogCatchmentShapeDensifier ShapeDensifier { get; }

        void Initialize();
    }
}
