/*
 * Base for assigning site areas from one site layer to connection points. Assign checks the
 * required inputs, builds the runoff source dataset for the layer through a derived factory,
 * resets the results and then hands control to the derived DoAssign. Derived classes do the actual
 * matching and can use BreakConnections, SourceDataset and Results.
 */
using System;
using FOG.Interfaces;

namespace FOG.Project.DorneTia.Catchment.Assign.Automatic {
    /// <summary>
    /// Создает сущность, которая автоматически назначает сущностям <see cref="HeCoreCatchmentDescription"/>, содержащимся в слое
    /// объектов участков <see cref="SiteLayer"/>, соответствующие бассейны
    /// </summary>
    public abstract class HeCoreSiteAreaClassAssigner {

        /// <summary>
        /// Called once per Assign; the factory it returns builds the dataset for SiteLayer.
        /// </summary>
        protected abstract IHeRunoffSourceAssignmentDatasetFactory InstantiateRunoffSourceDatasetFactory();

        public IFogSiteLayer SiteLayer { get; set; }

        /// <summary>
        /// Rebuilt on every Assign, so DoAssign always works on the current SiteLayer.
        /// </summary>
        protected IHeRunoffSourceAssignmentDataset SourceDataset { get; private set; }

        public IHeCoreAutomaticSiteAssigningOptions Options { get; set; }
        
        public HeConnectionTableRowCollection ConnectionTableRows { get; set; }

        public IFogProgressBar ProgressBar { get; set; }

        public IFogProgressBar AuxiliaryProgressBar { get; set; }

        public IFogAreaIntersectingCatchmentIndicator CatchmentIntersectionIndicator { get; set; }

        /// <summary>
        /// Определяет, на какой максимальной дистанции будет осуществляться соединение участка с точкой присоединения
        /// </summary>
        public double MaxDistance { get; set; }
        
        /// <summary>
        /// Replaced with a fresh object on every Assign; results from earlier runs are not kept.
        /// </summary>
        public IHeBatchRunoffSourceAssignerResults Results { get; private set; }

        /// <summary>
        /// Запускает процесс назначения бассейнов
        /// </summary>
        public void Assign() {
            // Validation runs before anything else, so a missing SiteLayer, Options or
            // ConnectionTableRows throws InvalidOperationException before any dataset is built.
            Validate();
            SourceDataset = InstantiateRunoffSourceDatasetFactory().CreateDataset(SiteLayer);
            Results = new HeBatchRunoffSourceAssignerResults();
            DoAssign();
        }

        protected abstract void DoAssign();

        /// <summary>
        /// Derived classes can add checks, but they should keep these, since Assign and
        /// BreakConnections read all three values.
        /// </summary>
        protected virtual void Validate() {
            if(SiteLayer == null) {
                throw new InvalidOperationException("SiteLayer can't be null for this object");
            }
            if(Options == null) {
                throw new InvalidOperationException("Options can't be null for this object");
            }
            if(ConnectionTableRows == null) {
                throw new InvalidOperationException("AllExistingRows can't be null for this object");
            }
        }

        /// <summary>
        /// OverrideLockedConnections chooses between breaking every row and breaking only unlocked
        /// rows.
        /// </summary>
        protected void BreakConnections(IFogConnectionTableRowCollection rows) {
            if(Options.OverrideLockedConnections) {
                rows.BreakAllConnections();
            } else {
                rows.BreakUnlockedConnections();
            }
        }
    }
}
