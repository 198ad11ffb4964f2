/*
 * Collects rows for one rule through AddToProcessingList and processes them together in Apply;
 * ParentRule lets a session look the applier up by its rule.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;

namespace FOG.Project.Objects.Synchronization
{
    public abstract class FogDatasetRowUpdateRuleBatchApplier
    {
        public FogDatasetRowUpdateRule ParentRule { get; private set; }

        protected FogDatasetRowUpdateRuleBatchApplier(FogDatasetRowUpdateRule parentRule)
        {
            ParentRule = parentRule;
        }

        public abstract void AddToProcessingList(IRowBuffer row, IFogElement element);
        public abstract void Apply();
    }
}
