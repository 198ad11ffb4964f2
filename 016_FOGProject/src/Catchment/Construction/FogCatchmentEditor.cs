/*
 * Abstract base that bundles the catchment construction tools for one project. Only subclasses can
 * assign the tools, and Initialize is left for them to implement.
 */
using FOG.Interfaces;

namespace FOG.Project.Catchment.Construction
{
    public abstract class FogCatchmentEditor : IFogCatchmentEditor
    {
        public abstract void Initialize();

        public ICalveNia CurrentProject { get; set; }

        public IFogCatchmentCreator Creator { get; protected set; }
        public IFogDisjointCatchmentCreator DisjointCreator { get; protected set; }
        public IFogCatchmentCutter Cutter { get; protected set; }
        public IFogCatchmentMerger Merger { get; protected set; }
        public IFogCatchmentShapeDensifier ShapeDensifier { get; protected set; }
    }
}
