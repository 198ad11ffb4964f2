/*
 * Base for rules that decide whether a changed row of a dataset element needs work and then apply
 * it; a null batch applier means the rule runs row by row.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;

namespace FOG.Project.Objects.Synchronization
{
    public abstract class FogDatasetRowUpdateRule
    {
        public abstract bool IsApplicableTo(IRowBuffer row, IFogElement element);
        public abstract void Apply(IRowBuffer row, IFogElement element);

        public bool IsApplicableTo(IRow row, IFogElement element)
        {
            return IsApplicableTo((IRowBuffer)row, element);
        }

        public virtual FogDatasetRowUpdateRuleBatchApplier CreateBatchApplier()
        {
            return null;
        }
    }
}
