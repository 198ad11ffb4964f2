/*
 * Exposes inlet-ID resetting and pipe structure-type lookup by casting the factory's
 * DatasetRowsUpdater to HeCoreDatasetRowsUpdater. An updater of any other type makes either call
 * throw InvalidCastException.
 */
using System.Collections.Generic;
using FOG.Interfaces;
using FOG.Project.Objects;
using FOG.Project.DorneTia.Objects;

namespace FOG.Project.DorneTia
{
    public abstract class HeCoreObjectGroupFactory : FogObjectGroupFactory
    {
        public void ResetInletIdsForAreas(IEnumerable<string> inletIds)
        {
            ((HeCoreDatasetRowsUpdater)DatasetRowsUpdater).ResetInletIdsForAreas(inletIds);
        }

        public HePipeStructureType GetStructureTypeForElement(IFogElement element)
        {
            return ((HeCoreDatasetRowsUpdater)DatasetRowsUpdater).GetStructureTypeForElement(element);
        }
    }
}
