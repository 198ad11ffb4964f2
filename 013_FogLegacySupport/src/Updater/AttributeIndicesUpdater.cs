/*
 * Rebuilds the attribute indexes of tables in a workspace. BatchUpdate walks the workspace's
 * datasets through SafeDatasetIterator and calls Update on each table. Update holds an exclusive
 * schema lock while it takes the list from CopyHandlableIndices, deletes the removable indexes and
 * adds that list back with AddIndex. An index stays in place only when it covers exactly one field
 * and that field is the OID field or, on a feature class, the shape field. SafeDatasetIterator
 * opens datasets lazily and skips those whose open throws SEHException, recording their names.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using Fog.LegacySupport.Intefaces;
using ESRI.ArcGIS.esriSystem;
using System;
using System.Runtime.InteropServices;
namespace Fog.LegacySupport.Updater
{
    partial class AttributeIndicesUpdater : IAttributeIndicesUpdater
    {
        public void BatchUpdate(IWorkspace workspace)
        {
            using (var iterator = new SafeDatasetIterator())
            {
                // esriDTAny lists datasets of every type; the ITable check below limits the work
                // to table-like datasets, and feature classes pass that check.
                iterator.Initalize(workspace, esriDatasetType.esriDTAny);

                foreach (var dataset in iterator)
                {
                    if (dataset is ITable)
                    {
                        Update(dataset);
                    }
                }
            }
        }

        public void Update(IDataset dataset)
        {
            // The lock returns to shared when the block exits, including when a step throws.
            using (var pdatasetLock = new DatasetSchemaLock(dataset))
            {
                var table = (ITable)dataset;
                // The list is taken before DeleteHandlableIndices runs, while the indexes are
                // still on the table.
                var indexCopies = CopyHandlableIndices(table);
                DeleteHandlableIndices(table);
                InsertCopiedIndices(table, indexCopies);
            }
        }

        /// <summary>
        /// Returns true only for a single-field index on the OID field or, for a feature class, on
        /// the shape field. For example, an index on the OID field alone gives true and is kept. An
        /// index on two fields gives false even if one of them is the OID field, because the
        /// field-count check returns early.
        /// </summary>
        private bool CanNotHandleIndex(IIndex index, ITable table)
        {
            if (index.Fields.FieldCount != 1)
            {
                return false;
            }

            var fieldName = index.Fields.get_Field(0).Name;

            if (fieldName == table.OIDFieldName)
            {
                return true;
            }

            if ( (table is IFeatureClass)
              && (fieldName == ((IFeatureClass)table).ShapeFieldName))
            {
                return true;
            }

            return false;
        }

        private bool CanHandleIndex(IIndex index, ITable table)
        {
            return !CanNotHandleIndex(index, table);
        }

        private void DeleteHandlableIndices(ITable table)
        {
            var indices = table.Indexes;
            var handlableIndices = new List<IIndex>();

            // Removable indexes are collected first and deleted in a second loop, so no deletion
            // happens while the IIndexes collection is still being read by position.
            for (int i = 0; i < indices.IndexCount; i++)
            {
                var index = indices.get_Index(i);
                if (CanHandleIndex(index, table))
                {
                    handlableIndices.Add(index);
                }
            }

            foreach (var handlableIndex in handlableIndices)
            {
                table.DeleteIndex(handlableIndex);
                if (Marshal.IsComObject(handlableIndex))
                {
                    Marshal.ReleaseComObject(handlableIndex);
                }
            }
        }

        private static void InsertCopiedIndices(ITable table, IEnumerable<IIndex> indexCopies)
        {
            foreach (var indexCopy in indexCopies)
            {
                table.AddIndex(indexCopy);
            }
        }
    }

    class DatasetSchemaLock : IDisposable
    {
        readonly ISchemaLock m_lock;

        public DatasetSchemaLock(IDataset dataset)
        {
            m_lock = (ISchemaLock)dataset;
            m_lock.ChangeSchemaLock(esriSchemaLock.esriExclusiveSchemaLock);
        }

        public void Dispose()
        {
            m_lock.ChangeSchemaLock(esriSchemaLock.esriSharedSchemaLock);
        }
    }

    class SafeDatasetIterator : IEnumerable<IDataset>, IDisposable
    {
        /// <summary>
        /// This limits SEHException retries within a single GetNextDataset call; the count starts
        /// again for each dataset fetched.
        /// </summary>
        private const int MAX_EXCEPTION_HANDLING_ATTEMPT = 10;

        public SafeDatasetIterator()
        {
            FailedDatasetNames = new List<string>();
        }

        public IWorkspace Workspace
        {
            get; private set;
        }

        public esriDatasetType DatasetType
        {
            get; private set;
        }

        ~SafeDatasetIterator()
        {
            Dispose(false);
        }

        public void Initalize(IWorkspace workspace, esriDatasetType datasetType)
        {
            this.Workspace = workspace;
            this.DatasetType = datasetType;
        }

        public IList<string> FailedDatasetNames
        {
            get; private set;
        }

        public IEnumerator<IDataset> GetEnumerator()
        {
            return GetEnumeratorViaDatasetNames();
        }

        private IEnumerator<IDataset> GetEnumeratorViaDatasetNames()
        {
            // The body of this iterator runs on the first MoveNext, not when Initalize runs.
            // Initalize must therefore be called before enumerating, or Workspace is null here.
            var names = Workspace.get_DatasetNames(DatasetType);

            try
            {
                names.Reset();

                IDataset dataset;
                while ((dataset = GetNextDataset(names)) != null)
                {
                    yield return dataset;
                }
            }
            finally
            {
                // This finally also runs when a foreach loop exits early, because disposing the
                // iterator executes it.
                if (Marshal.IsComObject(names))
                {
                    Marshal.ReleaseComObject(names);
                }
            }
        }

        private IDataset GetNextDataset(IEnumDatasetName enumDatasetName)
        {
            int failCount = 0;
            while (true)
            {
                IDatasetName datasetName = null;
                try
                {
                    datasetName = enumDatasetName.Next();
                    if (datasetName == null)
                    {
                        return null;
                    }

                    return (IDataset)((IName)datasetName).Open();
                }
                catch (SEHException)
                {
                    // The post-increment compares the old count, so failures 1 to 10 are skipped
                    // and the 11th rethrows. When Next itself throws, datasetName is still null,
                    // so no name is recorded and the enumeration is simply asked again.
                    if (failCount++ >= MAX_EXCEPTION_HANDLING_ATTEMPT)
                    {
                        throw;
                    }

                    if (datasetName != null)
                    {
                        FailedDatasetNames.Add(datasetName.Name);
                    }
                }
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// This only clears Workspace; the names enumerator is released by the iterator's finally
        /// block, not here.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                GC.SuppressFinalize(this);
            }

            Workspace = null;
        }
    }
}
