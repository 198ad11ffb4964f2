/*
 * Rebuilds the attribute indexes of a workspace. If the legacy updater factory yields an index
 * updater, the whole job goes to its batch update and nothing else runs. Otherwise each table
 * dataset is visited under an exclusive schema lock, and its indexes, except a single-field index
 * on the object ID or shape field, are copied, deleted and added back from the copies. Datasets
 * the iterator could not open are logged after the loop.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.esriSystem;
using Fog.LegacySupport.Intefaces;
using FOG.Common;
using FOG.Common.Properties;

namespace FOG.Project.ProjectManagement.Update.Subtasks {
    public class RecreateAttributeIndicesTask : ProjectUpdateSubTask {
        public RecreateAttributeIndicesTask() {
           
            IsIncluded = true;
        }

        protected override void DoPerform(ICalveNiaWorkspaceName workspaceName) {
            
            FogLegacyProjectUpdateFactory factory = FogLegacyProjectUpdateFactoryProvider.Default.UpdaterFactory;
            IAttributeIndicesUpdater indexUpdater = factory != null ? factory.CreateAttributeIndexUpdater() : null;
            if (indexUpdater != null)
            {
                indexUpdater.BatchUpdate(workspaceName.Workspace);
                return;
            }
            using (var datasets = new SafeDatasetIterator()) {
                datasets.Initalize(workspaceName.Workspace, esriDatasetType.esriDTAny);
                foreach (IDataset dataset in datasets) {
                    if (dataset is ITable) {
                        // The lock drops back to shared when the block ends, including when a step
                        // throws.
                        using (var lck = new DatasetSchemaLock(dataset))
                        {
                            var table = (ITable) dataset;
                            // The copy runs before the delete so the index definitions outlive the
                            // originals they are taken from.
                            IEnumerable<IIndex> indexCopies = CopyHandlableIndices(table);
                            DeleteHandlableIndices(table);
                            InsertCopiedIndices(table, indexCopies);
                        }
                    }
                        
                }
                LogUnopenedDatasets(datasets);
            }
        }

        private static void InsertCopiedIndices(ITable table, IEnumerable<IIndex> indexCopies) {
            foreach (var index in indexCopies) {
                table.AddIndex(index);
            }
        }

        private void DeleteHandlableIndices(ITable table) {
            IIndexes indexes = table.Indexes;
            // Matches are gathered first and deleted afterwards, so the index collection isn't
            // changed while it is walked by position.
            var handlableIndices = new List<IIndex>();
            for (var i = 0 ; i < indexes.IndexCount; ++i) {
                var index = indexes.Index[i];
                if (CanHandleIndex(index, table))
                    handlableIndices.Add(index);
            }
            foreach (var index in handlableIndices) {
                GdbUtils.DeleteIndex(table, index);
            }
        }

        private IEnumerable<IIndex> CopyHandlableIndices(ITable table) {
           // create list of handlable indices. Make the copies before deleting the originals because the
            // dataset tables may disappear after the indices are all deleted.

            IIndexes indexes = table.Indexes;
            IList<IIndex> indexCopies = new List<IIndex>();
            for (var i = 0 ; i < indexes.IndexCount; ++i) {
                var index = indexes.Index[i];
                if (CanHandleIndex(index, table)) {
                    // Each copy is a new index definition with a cloned field set, so it doesn't
                    // share fields with the index that is about to be deleted.
                    var indexDefinition = new IndexClass() {
                        Name = index.Name,
                        IsAscending = index.IsAscending,
                        IsUnique = index.IsUnique,
                        Fields = (IFields) ((IClone) index.Fields).Clone()
                    };
                    indexCopies.Add(indexDefinition);
                }
            }
            return indexCopies;
        }

        /// <summary>
        /// Returns true only for a single-field index on the OID field, or on the shape field of a
        /// feature class. Any index over several fields returns false and is rebuilt: an index on
        /// OBJECTID alone is skipped, but one on OBJECTID and NAME is rebuilt.
        /// </summary>
        private bool CanNotHandleIndex(IIndex index, ITable table) {
            //This indexes both shape and FID...ugh
            if (index.Fields.FieldCount != 1) return false;

            string fieldName = index.Fields.Field[0].Name;
            if (fieldName == table.OIDFieldName)
                return true;
            if (table is IFeatureClass && fieldName == ((IFeatureClass) table).ShapeFieldName)
                return true;
            return false;
        }

        private bool CanHandleIndex(IIndex index, ITable table) {
            return !CanNotHandleIndex(index, table);
        }

        public override string TaskName
        {
            get { return FOG.Common.Properties.Resources.UPDATE_ATTRIBUTE_INDICES_TASK_NAME; }
        }
    }
}
