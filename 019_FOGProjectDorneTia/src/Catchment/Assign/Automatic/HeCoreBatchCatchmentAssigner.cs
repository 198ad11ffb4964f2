using System.Linq;
using FOG.Common.ProgressBars;
using FOG.Interfaces;
using FOG.Project.Catchment;

namespace FOG.Project.DorneTia.Catchment.Assign.Automatic
{
    public abstract class HeCoreBatchCatchmentAssigner
            : IHeBatchCatchmentAssigner, IHeBatchRunoffSourceAssigner
    {
        #region Fields

        protected double m_distance;

        protected IFogElement m_connectionPointElement;

        #endregion

        protected HeCoreBatchCatchmentAssigner(IFogStructure structure)
        {
            Structure = structure;
        }

        #region IHeBatchCatchmentAssigner Members

        public IAutomaticCatchmentAssigningOptions Options
        {
            get;
            set;
        }

        public IFogProgressBar ProgressBar
        {
            get;
            set;
        }

        public IFogProgressBar AuxiliaryProgressBar
        {
            get;
            set;
        }

        public IHeBatchRunoffSourceAssignerResults Results
        {
            get;
            protected set;
        }

        protected IFogStructure Structure
        {
            get;
            private set;
        }

        protected IFogSourceOrConsumerAreasEngine CatchmentEngine
        {
            get
            {
                return Structure.Catchment;
            }
        }

        private IFogSiteAreasConnectionBreakingStrategy CreateSiteAreasConnectionBreakingStrategy()
        {
            return ((HeCoreCatchmentEngine)CatchmentEngine).CreateSiteAreasConnectionBreakingStrategy();
        }

        public void Assign()
        {
            Results = new HeBatchRunoffSourceAssignerResults();
            SetDistanceToValidValue();
            InitDatabaseMembers();

            if (ProgressBar == null)
            {
                ProgressBar = new DummyProgressBar();
            }
            if (AuxiliaryProgressBar == null)
            {
                AuxiliaryProgressBar = new DummyProgressBar();
            }
            IFogConnectionRowEditingSession connectionEditSession = ConnectionRowDataset.EditAllConnections();
            if (Options.RemoveExistingConnections)
            {
                BreakAllConnectionsToConnectionPoints(connectionEditSession.Connections);
            }

            IHeRunoffSourceClassAssignerResults assignerResults = AssignCatchments(
                connectionEditSession.Connections
            );
            ((HeBatchRunoffSourceAssignerResults)Results).WereSourcesWithEmptyNamesFoundAndIgnored |= assignerResults.WereSourcesWithEmptyNamesFoundAndIgnored;

            StoreCatchmentsCreatedDuringAssignments(assignerResults);
            BreakSiteDataConnections(connectionEditSession.Connections);

            connectionEditSession.SaveChanges();
        }

        protected abstract IHeRunoffSourceClassAssignerResults AssignCatchments(
            IFogConnectionTableRowCollection connectionTableRowCollection
        );


        private IFogConnectionRowDataset ConnectionRowDataset
        {
            get
            {
                return CatchmentEngine.GetConnectionRowDataset();
            }
        }

        private void BreakAllConnectionsToConnectionPoints(
            IFogConnectionTableRowCollection connectionTableRowCollection
        )
        {
            var connectionBreakEngine = new HeConnectionPointConnectionBreakingStrategy
            {
                Structure = Structure,
                IsConnectionPointSelection = Options.SelectedConnectionPoints,
                IsAreaSelection = Options.SelectedCatchments,
                OverrideLockedConnections = Options.OverrideLockedConnections,
                BreakCatchments = true,
                BreakRunoffAreas = false
            };
            connectionBreakEngine.BreakConnections(connectionTableRowCollection);
        }

        protected abstract IHeCatchmentClassAssigner
            InstantiateCatchmentClassAssigner(IFogProgressBar progressBar);

        protected virtual void InitDatabaseMembers()
        {
            m_connectionPointElement = Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
        }

        protected abstract EditedCatchmentsUpdater CreatedEditedCatchmentsUpdater();

        private void StoreCatchmentsCreatedDuringAssignments(
            IHeRunoffSourceClassAssignerResults catchmentAssignmentResults
        )
        {
            EditedCatchmentsUpdater editedCatchmentsUpdater = CreatedEditedCatchmentsUpdater();
            editedCatchmentsUpdater.ProgressBar = AuxiliaryProgressBar;
            editedCatchmentsUpdater.StoreAreasCreatedDuringAssignments(
                catchmentAssignmentResults.NewlyCreatedSources.Cast<FogCatchmentDescription>().ToList());
            Results.AddNewlyCreatedOids(editedCatchmentsUpdater.NewlyCreatedOids);
        }

        private void SetDistanceToValidValue()
        {
            m_distance = Options.MaximumDistance;
            if ((double.IsNaN(m_distance)) || (double.IsInfinity(m_distance)) || (m_distance < 0.0))
            {
                m_distance = 0.0;
            }
        }

        private void BreakSiteDataConnections(
            IFogConnectionTableRowCollection connectionTableRows
        )
        {
            IFogSiteAreasConnectionBreakingStrategy strategy = CreateSiteAreasConnectionBreakingStrategy();
            strategy.ProgressBar = ProgressBar;
            strategy.ConnectionTableRows = connectionTableRows;
            strategy.BreakSiteDataConnections();
        }

        #endregion
    }
}
