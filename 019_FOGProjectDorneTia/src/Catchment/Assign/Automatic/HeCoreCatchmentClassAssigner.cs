/*
 * Walks the catchment features of one element with an update cursor, covering either the layer's
 * selection or the whole feature class, and hands each feature to a single-catchment assigner
 * built by the derived class. For each catchment ID it finds that dataset's existing connections
 * and may break them. It then asks the assigner whether assignment is possible and, if so, assigns
 * and writes the feature back. New catchments produced along the way are gathered into Results.
 * Derived classes must supply the connection point set, the dataset factory and the assigner
 * before AssignCatchments runs.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Catchment;

namespace FOG.Project.DorneTia.Catchment.Assign.Automatic {
    public abstract class HeCoreCatchmentClassAssigner : IHeCatchmentClassAssigner {
        /// <summary>
        /// Dereferenced at the start of AssignCatchments, so a derived class must assign it first.
        /// </summary>
        protected IHeCoreAssignableConnectionPoints m_connectionPoints;

        /// <summary>
        /// Called once per run, after the results and dataset are reset; the same assigner instance
        /// is reused for every feature.
        /// </summary>
        protected abstract IHeSingleCatchmentAssigner CreateAssigner(IFogConnectionTableRowCollection connectionTableRowCollection);

        protected HeCoreCatchmentClassAssigner(IFogProgressBar progressBar) {
            ProgressDialog = progressBar;
        }

        public IFogElement CatchmentElement { get; set; }
        public bool IsSanitaryCatchment { get; set; }
        public IFogElement ConnectionPointElement { get; set; }
        public IAutomaticCatchmentAssigningOptions Options { get; set; }
        public IFogStructure Structure { get; set; }
        
        public double MaxDistance { get; set; }

        public IHeRunoffSourceClassAssignerResults Results { get; private set; }

        protected IFogProgressBar ProgressDialog { get; private set; }

        public IFogProgressBar AuxiliaryProgressBar { get; set; }

        protected IHeCatchmentAssignmentDatasetFactory CatchmentAssignmentDatasetFactory { get; set; }

        protected IHeCatchmentAssignmentDataset CatchmentDataset { get; private set; }

        public virtual void AssignCatchments(IFogConnectionTableRowCollection connectionTableRowCollection) {
            var stopwatch = new Stopwatch();
            stopwatch.Start();

            // Must come first: Results and CatchmentDataset are read by every later step,
            // including the ID field lookup per feature.
            InitializeAssignmentParameters();

            m_connectionPoints.Initialize(ConnectionPointElement);
            // Limits the connection point set to the connection point layer's selection when the
            // options ask for it.
            m_connectionPoints.UseSelectedConnectionPointsOnly = Options.SelectedConnectionPoints;

            var catchmentLayer = CatchmentElement.ESRIFeatureLayer;

            // In selection mode a missing layer ends the run with empty Results, since there is no
            // selection to read.
            if(Options.SelectedCatchments && catchmentLayer == null) {
                return;
            }

            // OIDs of the originally selected catchments; the set stays empty outside selection
            // mode, so the Thiessen flag is then false for every feature.
            var selectedCatchmentIDs = Options.SelectedCatchments ?
                new HashSet<int>(catchmentLayer.GetSelectedOids()) :
                new HashSet<int>();

            var catchmentQueryFilter = this.CatchmentDataset.CreateQueryForAll();
            // The progress range equals the number of features the cursor is expected to visit.
            int maxRange = Options.SelectedCatchments
                ? catchmentLayer.GetSelectedFeatureCount()
                : CatchmentElement.ESRIFeatureClass.GetFeatureCount();

            InitializeProgressor(maxRange);
            ProgressDialog.Message = string.Format(FOG.Common.Properties.Resources.MESSAGE_ELEMENT_WITH_NAME_PROCESSING_TEMPLATE, CatchmentElement.LayerName);

            IHeSingleCatchmentAssigner catchmentAssigner = CreateAssigner(connectionTableRowCollection);

            // Selection mode opens the cursor on the layer and skips geometry; otherwise it covers
            // the full feature class.
            using(var updateCursor = Options.SelectedCatchments
                ? FOGCursor.MakeUpdateCursor(catchmentLayer, catchmentQueryFilter, CursorOptions.SkipGeom)
                : FOGCursor.MakeUpdateCursor(CatchmentElement.ESRIFeatureClass, catchmentQueryFilter)) {
                // The collection must be a HeConnectionTableRowCollection or this cast throws;
                // pre-filtering to this dataset keeps the per-feature lookup narrow.
                var allConnectionsFromSituation = ((HeConnectionTableRowCollection)connectionTableRowCollection).FindItemsByDatasetName(CatchmentElement.DBName);
                foreach(IFeature catchmentFeature in updateCursor.Features) {
                    catchmentAssigner.CatchmentFeature = catchmentFeature;
                    if(catchmentAssigner is IHeThiessenSingleCatchmentAssigner) {
                        (catchmentAssigner as IHeThiessenSingleCatchmentAssigner).IsOrigiallySelected = selectedCatchmentIDs.Contains(catchmentFeature.OID);
                    }
                    // The ID field is read as a string; a null or empty ID only sets a flag, and
                    // the feature is left unchanged.
                    string catchmentID = (string)catchmentFeature.GetRowValue(this.CatchmentDataset.IdField.ESRIIndex);
                    if(string.IsNullOrEmpty(catchmentID)) {
                        Results.WereSourcesWithEmptyNamesFoundAndIgnored = true;
                    } else {
                        IFogConnectionTableRowCollection conflictingConnections = allConnectionsFromSituation.FindItemsByRunoffAreaID(catchmentID);
                        // Breaking happens before the possibility check, so that check sees the
                        // connections in their post-break state.
                        if(Options.BreakEachRunoffSourceConnectionsOfScope) {
                            BreakConnections(conflictingConnections);
                        }

                        bool isAssignmentPossible = catchmentAssigner.IsAssignmentPossible(conflictingConnections);

                        if(isAssignmentPossible) {
                            catchmentAssigner.Assign();
                            if(catchmentAssigner.NewCatchments != null && catchmentAssigner.NewCatchments.Any()) {
                                Results.NewlyCreatedSources.AddRange(catchmentAssigner.NewCatchments);
                            }
                            // Only features that were actually assigned are written back through
                            // the cursor.
                            updateCursor.UpdateCurrent();
                        }

                        ProgressDialog.Step();
                    }
                }
            }
            // The query filter is a COM object and is released once the cursor is disposed.
            CommonUtils.ReleaseComObject(catchmentQueryFilter);
            stopwatch.Stop();
        }

        protected void InitializeAssignmentParameters() {
            Results = new HeRunoffSourceClassAssignerResults();
            CatchmentDataset = CatchmentAssignmentDatasetFactory.CreateDataset(CatchmentElement);
        }

        /// <summary>
        /// Locked connections are broken only when the options allow overriding them; otherwise
        /// only unlocked ones go.
        /// </summary>
        protected void BreakConnections(IFogConnectionTableRowCollection rows) {
            if(Options.OverrideLockedConnections) {
                rows.BreakAllConnections();
            } else {
                rows.BreakUnlockedConnections();
            }
        }
        
        protected void InitializeProgressor(int maxRange) {
            ProgressDialog.Initialize(FOG.Common.Properties.Resources.ASSIGNING, maxRange);
        }
    }
}
