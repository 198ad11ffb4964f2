/*
 * Routes each changed geodatabase row to the update rules that apply to it, either running a rule
 * at once or queuing the row with that rule's batch applier. Batch appliers are created once per
 * rule in the constructor and, unless a rule flushes early, run only from Dispose, so the session
 * must be disposed after the last OnChangingRow for queued work to happen. The finalizer path
 * skips that flush and only drops references.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.Objects.Synchronization
{
    public class FogDatasetRowUpdateSesion : IFogDatasetRowUpdateSession
    {
        private FogDatasetRowUpdateRuleCollection m_updateRuleCollection;
        private Dictionary<FogDatasetRowUpdateRule, FogDatasetRowUpdateRuleBatchApplier> m_batchAppliersByRule = new Dictionary<FogDatasetRowUpdateRule, FogDatasetRowUpdateRuleBatchApplier>();
        private IFogStructure m_structure;

        public FogDatasetRowUpdateSesion(IFogStructure structure, FogDatasetRowUpdateRuleCollection updateRuleCollection)
        {
            if (structure == null)
                throw new ArgumentNullException("structure");
            if (updateRuleCollection == null)
                throw new ArgumentNullException("updateRuleCollection");

            m_updateRuleCollection = updateRuleCollection;

            // Appliers are keyed by their parent rule, so the same rule instance appearing twice
            // in the collection gives a duplicate key and ToDictionary throws.
            m_batchAppliersByRule = updateRuleCollection
                .Select(rule => rule.CreateBatchApplier())
                .Where(u => u != null)
                .ToDictionary(u => u.ParentRule);

            m_structure = structure;
        }

        ~FogDatasetRowUpdateSesion()
        {
            Dispose(false);
        }

        public void OnChangingRow(IRow row)
        {
            if (row == null)
                return;

            try
            {
                // The element is found by dataset name; rows from a table other than that
                // element's own table are then ignored.
                IFogElement element = m_structure.GetElementByDatabaseName(((IDataset)row.Table).Name);
                if (element == null || !GdbUtils.Equals(row.Table, ((IFogDataLayerSet)element).ESRITable))
                    return;

                foreach (FogDatasetRowUpdateRule rule in m_updateRuleCollection)
                {
                    if (rule.IsApplicableTo(row, element))
                    {
                        // Rules with a batch applier only queue the row here; their work normally
                        // runs when the session is disposed.
                        FogDatasetRowUpdateRuleBatchApplier batchApplier = TryGetBatchApplier(rule);
                        if (batchApplier != null)
                            batchApplier.AddToProcessingList(row, element);
                        else
                            rule.Apply(row, element);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are only traced: the remaining rules for this row are skipped, but the
                // caller's edit goes on.
                Trace.WriteLine(ex.ToString());
            }
        }

        private FogDatasetRowUpdateRuleBatchApplier TryGetBatchApplier(FogDatasetRowUpdateRule rule)
        {
            FogDatasetRowUpdateRuleBatchApplier result;
            m_batchAppliersByRule.TryGetValue(rule, out result);
            return result;
        }

        private void ApplyAllBatchAppliers()
        {
            foreach (FogDatasetRowUpdateRuleBatchApplier batchApplier in m_batchAppliersByRule.Values)
            {
                batchApplier.Apply();
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                GC.SuppressFinalize(this);
                // Unlike OnChangingRow, exceptions thrown by a batch applier are not caught here.
                ApplyAllBatchAppliers();
            }

            m_updateRuleCollection = null;
            m_batchAppliersByRule = null;
            m_structure = null;
        }
    }
}
