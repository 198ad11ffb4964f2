/*
 * Moves the connection point tied to a feature when that feature belongs to the element named as
 * the catchment's connection point parent. A synchronizer is created lazily and cached on the
 * rule; the single-row path calls it directly, while the batch applier asks it for a batch
 * operation, adds features to it and applies that at the end.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;
using FOG.Project.Catchment;
using System.Diagnostics;
using System;

namespace FOG.Project.Objects.Synchronization.Rules
{
    public class UpdateConnectionPointPositionRule : FogDatasetRowUpdateRule
    {
        public override bool IsApplicableTo(IRowBuffer row, IFogElement element)
        {
            return row is IFeature && ((IFogDataLayerSet)element).InternalName == element.Structure.Catchment.ConnectionPointParent;
        }

        public override void Apply(IRowBuffer row, IFogElement element)
        {
            try
            {
                IConnectionPointGeometrySynchronizer synchronizer = GetGeometrySynchronizer(element.Structure);

                // Errors from moving a single point are traced rather than rethrown.
                synchronizer.MoveConnectionPoint(row as IFeature);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        private IConnectionPointGeometrySynchronizer GetGeometrySynchronizer(IFogStructure structure)
        {
            // The cached synchronizer is built from the structure passed on first use and reused
            // for every later call, whatever structure those calls pass.
            if (m_synchronizer == null)
            {
                m_synchronizer = InstantiateNewGeometrySynchronizer(structure);
            }
            return m_synchronizer;
        }

        /// <summary>
        /// Overriding this changes the synchronizer used by both the single-row path and the batch
        /// applier.
        /// </summary>
        protected virtual IConnectionPointGeometrySynchronizer InstantiateNewGeometrySynchronizer(IFogStructure structure)
        {
            return new ConnectionPointGeometrySynchronizer(structure);
        }

        public override FogDatasetRowUpdateRuleBatchApplier CreateBatchApplier()
        {
            return new BatchApplier(this);
        }

        private IConnectionPointGeometrySynchronizer m_synchronizer;

        class BatchApplier : FogDatasetRowUpdateRuleBatchApplier
        {
            public BatchApplier(UpdateConnectionPointPositionRule parentRule)
                : base(parentRule)
            {
                m_parentRule = parentRule;
            }

            public override void AddToProcessingList(IRowBuffer row, IFogElement element)
            {
                // The batch operation is created with the first queued row, so if no rows arrive,
                // Apply does nothing.
                if (m_batchSynchronizer == null)
                {
                    IConnectionPointGeometrySynchronizer basicSynchronizer = m_parentRule.GetGeometrySynchronizer(element.Structure);
                    m_batchSynchronizer = basicSynchronizer.CreateBatchOperation();
                }

                m_batchSynchronizer.Add((IFeature)row);
            }

            public override void Apply()
            {
                if (m_batchSynchronizer != null)
                {
                    m_batchSynchronizer.Apply();
                }
            }

            private UpdateConnectionPointPositionRule m_parentRule;
            private IBatchConnectionPointGeometrySynchronizer m_batchSynchronizer;
        }
    }
}
