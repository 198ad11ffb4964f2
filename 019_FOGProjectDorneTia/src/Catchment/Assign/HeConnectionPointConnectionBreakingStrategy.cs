/*
 * Breaks connections between connection points and area features, and then clears the connection
 * point references in the affected area datasets. The elements to clean are the catchment elements
 * and/or the site layer elements, depending on BreakCatchments and BreakRunoffAreas. A
 * TargetSelection records, per dataset, whether all of its items count or only a set of IDs read
 * from its layer. A row is broken when both its connection point and its area match, and locked
 * rows are included only with OverrideLockedConnections. The broken rows are then passed to each
 * element's runoff source dataset, which nullifies their references. Structure must be set before
 * BreakConnections is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using FOG.Interfaces;
using FOG.Common;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Project.DorneTia.Catchment.Assign {
    /// <summary>
    /// Объект, который будет разрывать связи определенного типа
    /// </summary>
    public class HeConnectionPointConnectionBreakingStrategy {
        /// <summary>
        /// Rebuilt by each CreateIsBreakableExpression call; the returned predicate reads this
        /// field when it runs, so it must not be replaced while rows are being tested.
        /// </summary>
        private TargetSelection m_targetSelection;

        /// <summary>
        /// Структура расчетной схемы, в которой находятся разрываемые элементы
        /// </summary>
        public IFogStructure Structure { get; set; }

        /// <summary>
        /// Разрывать связи только для выделенных объектов в коллекции точек присоединения
        /// </summary>
        public bool IsConnectionPointSelection { get; set; }

        /// <summary>
        /// Разрывать связи только для выделенных объектов коллекций участков как поверхности, так и водосбросных
        /// </summary>
        public bool IsAreaSelection { get; set; }

        /// <summary>
        /// Разрывать жесткие связи
        /// </summary>
        public bool OverrideLockedConnections { get; set; }

        /// <summary>
        /// Includes the catchment elements named by the structure among the elements to clean and
        /// break.
        /// </summary>
        public bool BreakCatchments { get; set; }

        /// <summary>
        /// Includes the element of each runoff dataset site layer among the elements to clean and
        /// break.
        /// </summary>
        public bool BreakRunoffAreas { get; set; }

        /// <summary>
        /// Разорвать связи в коллекции
        /// </summary>
        /// <param name="connectionTableRowCollection"></param>
        public void BreakConnections(IFogConnectionTableRowCollection connectionTableRowCollection) {
            // Progress here runs on a local DummyProgressBar; no bar is passed in by the caller.
            IFogProgressBar progressBar = new FOG.Common.ProgressBars.DummyProgressBar();
            IEnumerable<IFogElement> elementsRequishingConnectionClean =
                ElementsRequiringConnectionCleaning().Where(e => !e.IsEmpty).ToList();
            // One share goes to marking rows broken and one to each element; e.g. two catchment
            // elements and one site layer give four shares.
            progressBar.PrepareSimpleTaskSharing(elementsRequishingConnectionClean.Count() + 1);

            IEnumerable<HeConnectionVisualizationRow> brokenConnections;
            using(progressBar.CreateShareCoverer()) {
                // ToList fixes the set of broken rows so that the same list is reused for every
                // element below.
                brokenConnections = MarkConnectionsInvolvedAsBroken(connectionTableRowCollection,
                    elementsRequishingConnectionClean)
                    .Cast<HeConnectionVisualizationRow>().ToList();
            }

            // Each element gets its own share while its dataset clears references for the broken
            // rows.
            foreach(IFogElement element in elementsRequishingConnectionClean) {
                using(var sharedProgressBar = progressBar.CreateShareCoverer()) {
                    // The cast assumes the catchment model returns datasets that also implement
                    // IHeAssignableDataset.
                    var assignableDataset = (IHeAssignableDataset)
                        Structure.Catchment.CatchmentModel.CreateRunoffSourceDataset(element);
                    assignableDataset.NullifyConnectionPointReferencesForConnections(brokenConnections,
                        sharedProgressBar);
                }
            }
        }

        private IEnumerable<IFogConnectionTableRow> MarkConnectionsInvolvedAsBroken(
            IFogConnectionTableRowCollection connectionTableRowCollection,
            IEnumerable<IFogElement> elementsToCleanReferencesIn) {
            // The predicate is compiled once and then applied to every row in the collection.
            var isBreakable = CreateIsBreakableExpression(elementsToCleanReferencesIn).Compile();
            // With the override on, locked rows that match are broken too; otherwise only unlocked
            // ones are.
            if(OverrideLockedConnections) {
                return connectionTableRowCollection
                    .BreakAllConnectionsWhere(r => isBreakable((HeConnectionVisualizationRow)r));
            }
            return connectionTableRowCollection
                .BreakUnlockedConnectionsWhere(r => isBreakable((HeConnectionVisualizationRow)r));
        }

        private Expression<Predicate<HeConnectionVisualizationRow>> CreateIsBreakableExpression(IEnumerable<IFogElement> elementsToCleanReferencesIn) {
            // The connection point element is always registered, either through its layer IDs or
            // as all items, so IsValidConnectionPoint has an entry to check against.
            m_targetSelection = new TargetSelection {
                ConnectionPointElement = Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME],
            };
            if(IsConnectionPointSelection) {
                m_targetSelection.AddConnectionPointSelection();
            } else {
                m_targetSelection.AddAllConnectionPoints();
            }

            // Elements whose internal name is a catchment element name count as catchments; every
            // other element counts as a runoff area.
            var catchmentElementsSet = new HashSet<string>(Structure.Catchment.FOGCatchmentElementNames);
            foreach(IFogElement element in elementsToCleanReferencesIn) {
                bool isCatchmentDataset = catchmentElementsSet.Contains(element.InternalName);
                // An element is registered only if its kind is being broken; e.g. with only
                // BreakCatchments set, a site element is skipped and its rows then fail
                // IsValidArea.
                if((BreakCatchments && isCatchmentDataset) || (BreakRunoffAreas && !isCatchmentDataset)) {
                    if(IsAreaSelection) {
                        m_targetSelection.AddAreaElementSelection(element);
                    } else {
                        m_targetSelection.AddAllElementItems(element);
                    }
                }
            }

            return
                (Expression<Predicate<HeConnectionVisualizationRow>>)(r => m_targetSelection.IsValidConnectionPoint(r.ConnectionPointID) && m_targetSelection.IsValidArea(r.AreaDatasetName, r.CatchmentID));
        }

        /// <summary>
        /// Per-dataset filter: a dataset either counts with all of its items or only with a set of
        /// IDs read from its layer.
        /// </summary>
        private class TargetSelection {
            /// <summary>
            /// Maps a dataset DB name to the ID values read from its layer; a later registration of
            /// the same name replaces the earlier set.
            /// </summary>
            private readonly Dictionary<string, HashSet<string>> m_selectedIdsByDatasetName = new Dictionary<string, HashSet<string>>();
            /// <summary>
            /// DB names of datasets for which every item counts, whatever its ID.
            /// </summary>
            private readonly HashSet<string> m_allElementDatasetNames = new HashSet<string>();

            public IFogElement ConnectionPointElement { get; set; }

            public void AddAreaElementSelection(IFogElement element) {
                AddElementSelection(element);
            }

            public void AddAllElementItems(IFogElement element) {
                m_allElementDatasetNames.Add(element.DBName);
            }

            public void AddConnectionPointSelection() {
                AddElementSelection(ConnectionPointElement);
            }

            public void AddAllConnectionPoints() {
                m_allElementDatasetNames.Add(ConnectionPointElement.DBName);
            }

            private void AddElementSelection(IFogElement element) {
                var selectedIds = CollectSelectedIds(element);
                m_selectedIdsByDatasetName[element.DBName] = selectedIds;
            }

            /// <summary>
            /// Without a feature layer this returns an empty set, so no row of that dataset is
            /// treated as registered by ID.
            /// </summary>
            private static HashSet<string> CollectSelectedIds(IFogElement element) {
                var selectedIds = new HashSet<string>();
                if(element.ESRIFeatureLayer == null) {
                    return selectedIds;
                }
                // Geometry is skipped because only the ID field is read.
                using(var cursor = FOGCursor.MakeSearchCursor(element.ESRIFeatureLayer, null, true, CursorOptions.SkipGeom)) {
                    foreach(IRow row in cursor.Rows) {
                        string id = element.
                            GetRowValue<string>(row, element.Fields.IDFieldName);
                        if(!selectedIds.Contains(id)) {
                            selectedIds.Add(id);
                        }
                    }
                }
                return selectedIds;
            }

            /// <summary>
            /// Registration with all items wins; a dataset registered neither way is never valid.
            /// </summary>
            public bool IsValidArea(string datasetName, string id) {
                return IsAllElementItem(datasetName) ||
                    IsRegisteredInSelection(datasetName, id);
            }

            /// <summary>
            /// Checks the ID against the connection point element's registration, following the
            /// same rules as for areas.
            /// </summary>
            public bool IsValidConnectionPoint(string id) {
                return IsAllElementItem(ConnectionPointElement.DBName) ||
                    IsRegisteredInSelection(ConnectionPointElement.DBName, id);
            }

            private bool IsAllElementItem(string datasetName) {
                return m_allElementDatasetNames.Contains(datasetName);
            }

            private bool IsRegisteredInSelection(string datasetName, string id) {
                HashSet<string> selectedIds;
                // Datasets that were never registered by ID give false here rather than throwing.
                if(!m_selectedIdsByDatasetName.TryGetValue(datasetName, out selectedIds)) {
                    return false;
                }

                return selectedIds.Contains(id);
            }
        }

        /// <summary>
        /// Lazy iterator: it yields catchment elements first, then site layer elements, and reads
        /// Structure only while it is being enumerated.
        /// </summary>
        private IEnumerable<IFogElement> ElementsRequiringConnectionCleaning() {
            if(BreakCatchments) {
                foreach(var catchmentElementName in Structure.Catchment.FOGCatchmentElementNames) {
                    yield return Structure[catchmentElementName];
                }
            }

            if(BreakRunoffAreas) {
                foreach(var siteLayer in Structure.RunoffDataset.Layers) {
                    yield return siteLayer.Element;
                }
            }
        }
    }
}
