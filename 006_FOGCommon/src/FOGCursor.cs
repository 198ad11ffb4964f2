/*
 * Wraps one ArcGIS geodatabase cursor (search, update or insert) in a disposable object; instances
 * are created only through the static factory methods. Each Make* factory creates an empty
 * instance and calls the matching Init* method, which assigns the private Cursor property.
 * Assigning it first flushes and releases any cursor the instance already held. Callers then step
 * through rows with GetNext or the Features/Rows iterators, change rows with UpdateCurrent and
 * DeleteCurrent, or add rows with InsertRow, which flushes at a fixed row interval when buffering
 * is on. Dispose or the finalizer does the same flush and release and clears the row state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common.ArcGisSystem;
using static FOG.Common.ArcGisSystem.SimpleQueryFilterPool;
using FOG.Interfaces;

namespace FOG.Common {
    public sealed class FOGCursor : IDisposable {
        /// <summary>
        /// Lower bound for the flush interval. The int-based insert setup raises any smaller
        /// request to this value, and the bool-based setup uses it as is.
        /// </summary>
        private const int MIN_INSERTED_ROWS_FOR_FLUSH = 100;

        #region Init methods

        /// <summary>
        /// The wrapped COM cursor. It is null before any Init call and after DisposeInternal, and
        /// in that state FindField returns -1.
        /// </summary>
        private ICursor m_cursor;
        /// <summary>
        /// Set only when the layer-based search is given no filter. It is then disposed together
        /// with the cursor in DisposeInternal.
        /// </summary>
        private QueryFilterProvider m_filterProvider;
        private FOGCursor()
        {
            
        }

        /// <summary>
        /// Runs only when Dispose was never called. Dispose(false) skips GC.SuppressFinalize but
        /// still flushes a buffered insert cursor and releases the COM cursor and the filter
        /// provider.
        /// </summary>
        ~FOGCursor() {
            Dispose(false);
        }

        /// <summary>
        /// The field-list and comma-separated-list helpers pass their arguments unchanged to
        /// FogQueryConstructor and add no behaviour of their own.
        /// </summary>
        public static string MakeFieldsList(params String[] fieldNames) {
            return FogQueryConstructor.MakeFieldsList(fieldNames);
        }

        public static string MakeFieldsList(IFogDataLayerSet element, bool addOid, bool addShape,
                                            params string[] fogFieldNames) {
            return FogQueryConstructor.MakeFieldsList(element, addOid, addShape, fogFieldNames);
        }

        public static string CreateCommaSeparatedList<T>(IEnumerable<T> items, Converter<T, string> converter,
                                                         bool quoted) {
            return FogQueryConstructor.CreateCommaSeparatedList(items, converter, quoted);
        }

        public static string CreateCommaSeparatedList<T>(IEnumerable<T> items, Converter<T, string> converter) {
            return FogQueryConstructor.CreateCommaSeparatedList(items, converter);
        }

        public static string CreateCommaSeparatedList<T>(IEnumerable<T> items, bool quoted) {
            return FogQueryConstructor.CreateCommaSeparatedList(items, quoted);
        }

        public static string CreateCommaSeparatedList<T>(IEnumerable<T> items) {
            return FogQueryConstructor.CreateCommaSeparatedList(items);
        }

        #endregion

        #region Search cursors

        /// <summary>
        /// options picks the selected features, the unselected features, or the whole feature
        /// class. A null layer is rejected with ArgumentException before any instance is created.
        /// </summary>
        public static FOGCursor MakeSearchCursor(IFeatureLayer layer, IQueryFilter queryFilter, bool recycling,
                                                 CursorOptions options) {
            if (layer == null) {
                throw new ArgumentException("Feature layer can't be null", "layer");
            }
            var result = new FOGCursor();
            result.InitSearchCursor(layer, queryFilter, recycling, options);
            return result;
        }

        /// <summary>
        /// Searches within an existing selection set, optionally narrowed by queryFilter, through
        /// GdbUtils.
        /// </summary>
        public static FOGCursor MakeSearchCursor(ISelectionSet selectionSet, IQueryFilter queryFilter, bool recycling) {
            var result = new FOGCursor();
            result.InitSearchCursor(selectionSet, queryFilter, recycling);
            return result;
        }

        public static FOGCursor MakeSearchCursor(IFeatureClass featureClass, IQueryFilter queryFilter, bool recycling = false) {
            if (featureClass == null) {
                throw new ArgumentException("Feature class can't be null", "featureClass");
            }
            var result = new FOGCursor();
            result.InitSearchCursor(featureClass, queryFilter, recycling);
            return result;
        }

        /// <summary>
        /// The guard passes when either data source is set. IsFeatureClass then decides whether the
        /// feature class or the table is opened.
        /// </summary>
        public static FOGCursor MakeSearchCursor(IFogElement element, IQueryFilter queryFilter = null, bool recycling = false) {
            if (element.ESRIFeatureClass == null && element.ESRITable == null) {
                throw new ArgumentException("Element must be based on valid ESRI data source", "element");
            }
            var result = new FOGCursor();
            if (element.IsFeatureClass) {
                result.InitSearchCursor(element.ESRIFeatureClass, queryFilter, recycling);
            }
            else {
                result.InitSearchCursor(element.ESRITable, queryFilter, recycling);
            }
            return result;
        }

        public static FOGCursor MakeSearchCursor(ITable table, IQueryFilter queryFilter = null, bool recycling = false) {
            if (table == null) {
                throw new ArgumentException("Table can't be null", "table");
            }
            var result = new FOGCursor();
            result.InitSearchCursor(table, queryFilter, recycling);
            return result;
        }

        /// <summary>
        /// Takes over an already open cursor. Disposing this FOGCursor or reinitializing it
        /// releases the passed COM object as well.
        /// </summary>
        public static FOGCursor MakeSearchCursor(ICursor cursor) {
            var result = new FOGCursor();
            result.InitSearchCursor(cursor);
            return result;
        }

        public static FOGCursor MakeSearchCursor(IFeatureCursor featureCursor) {
            var result = new FOGCursor();
            result.InitSearchCursor(featureCursor);
            return result;
        }

        /// <summary>
        /// Opens rows by object ID. ToCursor covers the null or empty array case.
        /// </summary>
        public static FOGCursor MakeSearchCursor(ITable table, int[] oids) {
            var result = new FOGCursor();
            result.InitSearchCursor(table, oids);
            return result;
        }

        #endregion Search cursors

        #region Update cursors

        /// <summary>
        /// Update factories add no null checks of their own. With the default CursorOptions.All,
        /// InitUpdateCursor falls to its default branch and updates across the layer's whole
        /// feature class.
        /// </summary>
        public static FOGCursor MakeUpdateCursor(IFeatureLayer layer, IQueryFilter queryFilter, CursorOptions options = CursorOptions.All) {
            var result = new FOGCursor();
            result.InitUpdateCursor(layer, queryFilter, options);
            return result;
        }

        public static FOGCursor MakeUpdateCursor(IFeatureClass featureClass, IQueryFilter queryFilter) {
            var result = new FOGCursor();
            result.InitUpdateCursor(featureClass, queryFilter);
            return result;
        }

        public static FOGCursor MakeUpdateCursor(ITable table, IQueryFilter queryFilter = null) {
            var result = new FOGCursor();
            result.InitUpdateCursor(table, queryFilter);
            return result;
        }

        /// <summary>
        /// This is the only way to reach the private InitUpdateCursor overload for ISelectionSet2,
        /// so an update cursor over a selection set can be built only here.
        /// </summary>
        public static FOGCursor MakeUpdateCursor(ISelectionSet2 selectionSet, IQueryFilter queryFilter) {
            var result = new FOGCursor();
            result.InitUpdateCursor(selectionSet, queryFilter);
            return result;
        }

        #endregion Update cursors

        #region Insert cursors

        /// <summary>
        /// Insert factories without a buffering flag or row count open an unbuffered cursor. The
        /// layer overloads pass layer.FeatureClass down.
        /// </summary>
        public static FOGCursor MakeInsertCursor(IFeatureLayer layer) {
            return MakeInsertCursor(layer, false);
        }

        public static FOGCursor MakeInsertCursor(IFeatureLayer layer, bool useBuffering) {
            return MakeInsertCursor(layer.FeatureClass, useBuffering);
        }

        public static FOGCursor MakeInsertCursor(IFeatureLayer layer, int flushPerRows) {
            return MakeInsertCursor(layer.FeatureClass, flushPerRows);
        }

        public static FOGCursor MakeInsertCursor(IFeatureClass featureClass) {
            return MakeInsertCursor(featureClass, false);
        }

        public static FOGCursor MakeInsertCursor(IFeatureClass featureClass, bool useBuffering) {
            var result = new FOGCursor();
            result.InitInsertCursor(featureClass, useBuffering);
            return result;
        }

        /// <summary>
        /// Passing a row count always opens a buffered cursor. InitInsertCursor(ITable, int) raises
        /// counts below the minimum.
        /// </summary>
        public static FOGCursor MakeInsertCursor(IFeatureClass featureClass, int flushPerRows) {
            var result = new FOGCursor();
            result.InitInsertCursor(featureClass, flushPerRows);
            return result;
        }

        public static FOGCursor MakeInsertCursor(ITable table) {
            return MakeInsertCursor(table, false);
        }

        public static FOGCursor MakeInsertCursor(ITable table, bool useBuffering) {
            var result = new FOGCursor();
            result.InitInsertCursor(table, useBuffering);
            return result;
        }
        public static FOGCursor MakeInsertCursor(ITable table, int flushPerRows)
        {
            var result = new FOGCursor();
            result.InitInsertCursor(table, flushPerRows);
            return result;
        }
        

        #endregion Insert cursors
        #region Init methods implementation

        /// <summary>
        /// A missing filter is taken from the GdbUtils provider. The provider is stored in
        /// m_filterProvider only after Cursor is assigned, because the Cursor setter runs
        /// DisposeInternal, which disposes and clears m_filterProvider and would otherwise discard
        /// the new provider at once.
        /// </summary>
        public void InitSearchCursor(IFeatureLayer layer, IQueryFilter queryFilter, bool recycling, CursorOptions options) {
            QueryFilterProvider filterProvider = null;
            if (queryFilter == null) {
                filterProvider = GdbUtils.GetQueryFilterProvider();
                queryFilter = filterProvider.Filter;
            }
            switch (options) {
                case CursorOptions.Select:
                    Cursor = (ICursor)GdbUtils.GetSearchFeatureCursorForSelection(layer, queryFilter, recycling);
                    break;
                case CursorOptions.SelectInversion:
                    Cursor = (ICursor)GdbUtils.GetSearchFeatureCursorForUnselectedFeature(layer, queryFilter, recycling);
                    break;
                default:
                    Cursor = (ICursor)GdbUtils.GetSearchFeatureCursor(layer.FeatureClass, queryFilter, recycling);
                    break;
            }
            m_filterProvider = filterProvider;
            // Every Init method resets ReleaseRowAfterStep to false. A caller who wants rows
            // released on each step must set it after initialization.
            ReleaseRowAfterStep = false;
        }

        public void InitSearchCursor(ISelectionSet selectionSet, IQueryFilter queryFilter, bool recycling)
        {
            Cursor = (ICursor)GdbUtils.GetSearchFeatureCursor(selectionSet, queryFilter, recycling);
            ReleaseRowAfterStep = false;
        }

        public void InitSearchCursor(IFeatureClass featureClass, IQueryFilter queryFilter, bool recycling) {
            Cursor = (ICursor)GdbUtils.GetSearchFeatureCursor(featureClass, queryFilter, recycling);
            ReleaseRowAfterStep = false;
        }

        public void InitSearchCursor(ITable table, IQueryFilter queryFilter, bool recycling) {
            Cursor = GdbUtils.GetSearchCursor(table, queryFilter, recycling);
            ReleaseRowAfterStep = false;
        }

        /// <summary>
        /// Reinitializing an existing instance goes through the Cursor setter, so its previous
        /// cursor is flushed if buffered and released before the new one is stored.
        /// </summary>
        public void InitSearchCursor(ICursor cursor) {
            Cursor = cursor;
            ReleaseRowAfterStep = false;
        }

        public void InitSearchCursor(IFeatureCursor featureCursor) {
            Cursor = (ICursor)featureCursor;
            ReleaseRowAfterStep = false;
        }

        public void InitSearchCursor(ITable table, int[] oids) {
            Cursor = ToCursor(table, oids);
            ReleaseRowAfterStep = false;
        }

        /// <summary>
        /// GetRows is called with recycling on. A null or empty id list is replaced by a single id
        /// of -1, so GetRows always receives a non-empty array.
        /// </summary>
        private ICursor ToCursor(ITable table, int[] oids)
        {
            if (oids == null || oids.Length == 0) {
                oids = new[] {-1};
            }
            return table.GetRows(oids, true);
        }

        /// <summary>
        /// Same three-way choice as the layer search, but update cursors are always opened with
        /// recycling false.
        /// </summary>
        public void InitUpdateCursor(IFeatureLayer layer, IQueryFilter queryFilter, CursorOptions options) {
            switch (options) {
                case CursorOptions.Select:
                    Cursor = (ICursor)GdbUtils.GetUpdateFeatureCursor(layer, queryFilter, false);
                    break;
                case CursorOptions.SelectInversion:
                    Cursor = (ICursor)GdbUtils.GetUpdateFeatureCursorForUnselectedFeature(layer, queryFilter, false);
                    break;
                default:
                    Cursor = (ICursor)GdbUtils.GetUpdateFeatureCursor(layer.FeatureClass, queryFilter, false);
                    break;
            }
            ReleaseRowAfterStep = false;
        }

        public void InitUpdateCursor(IFeatureClass featureClass, IQueryFilter queryFilter) {
            Cursor = (ICursor)GdbUtils.GetUpdateFeatureCursor(featureClass, queryFilter, false);
            ReleaseRowAfterStep = false;
        }

        public void InitUpdateCursor(ITable table, IQueryFilter queryFilter) {
            Cursor = GdbUtils.GetUpdateCursor(table, queryFilter, false);
            ReleaseRowAfterStep = false;
        }

        private void InitUpdateCursor(ISelectionSet2 selectionSet, IQueryFilter queryFilter) {
            Cursor = (ICursor)GdbUtils.GetUpdateFeatureCursor(selectionSet, queryFilter, false);
            ReleaseRowAfterStep = false;
        }

        public void InitInsertCursor(IFeatureLayer layer) {
            InitInsertCursor(layer, false);
        }

        public void InitInsertCursor(IFeatureLayer layer, bool useBuffering) {
            InitInsertCursor(layer.FeatureClass, useBuffering);
        }

        public void InitInsertCursor(IFeatureLayer layer, int flushPerRows) {
            InitInsertCursor(layer.FeatureClass, flushPerRows);
        }

        public void InitInsertCursor(IFeatureClass featureClass) {
            InitInsertCursor(featureClass, false);
        }

        public void InitInsertCursor(IFeatureClass featureClass, bool useBuffering) {
            InitInsertCursor((ITable)featureClass, useBuffering);
        }

        public void InitInsertCursor(IFeatureClass featureClass, int flushPerRows) {
            InitInsertCursor((ITable)featureClass, flushPerRows);
        }

        public void InitInsertCursor(ITable table) {
            InitInsertCursor(table, false);
        }

        /// <summary>
        /// When useBuffering is false, MakeFlush is false too, so neither InsertRow nor
        /// DisposeInternal flushes. FlushPerRows is still set, but it is read only when MakeFlush
        /// is true.
        /// </summary>
        public void InitInsertCursor(ITable table, bool useBuffering) {
            Cursor = GdbUtils.GetInsertCursor(table, useBuffering);
            ReleaseRowAfterStep = false;
            MakeFlush = useBuffering;
            FlushPerRows = MIN_INSERTED_ROWS_FOR_FLUSH;
        }
        /// <summary>
        /// The cursor is always buffered here. The count is clamped: 20 becomes 100, 250 stays 250,
        /// and zero or a negative value becomes 100, which also keeps the modulo in InsertRow from
        /// dividing by zero.
        /// </summary>
        public void InitInsertCursor(ITable table, int flushPerRows)
        {
            Cursor = GdbUtils.GetInsertCursor(table, true);
            ReleaseRowAfterStep = false;
            MakeFlush = true;
            FlushPerRows = flushPerRows < MIN_INSERTED_ROWS_FOR_FLUSH ? MIN_INSERTED_ROWS_FOR_FLUSH : flushPerRows;
        }
        
        #endregion

        /// <summary>
        /// The setter runs DisposeInternal before storing the new value. Init methods set MakeFlush
        /// after assigning Cursor, so the old cursor's own MakeFlush decides whether it gets a
        /// final flush.
        /// </summary>
        private ICursor Cursor {
            get { return m_cursor; }
            set {
                DisposeInternal();
                m_cursor = value;
            }
        }

        private bool MakeFlush { get; set; }
        private int FlushPerRows { get; set; }

        #region Public outer methods

        /// <summary>
        /// When true, GetNext and the iterators release the previous row's COM object before
        /// fetching the next one. A reference kept from an earlier step must not be used after
        /// stepping.
        /// </summary>
        public bool ReleaseRowAfterStep { get; set; }

        /// <summary>
        /// Returns false once NextRow yields null, and CurrentRow is then null as well.
        /// </summary>
        public bool GetNext() {
            if (ReleaseRowAfterStep) {
                CommonUtils.ReleaseComObject(CurrentRow);
            }
            return (CurrentRow = Cursor.NextRow()) != null;
        }

        public IRow CurrentRow { get; private set; }

        /// <summary>
        /// Null when the current row is not a feature, for example on a cursor opened over a plain
        /// table.
        /// </summary>
        public IFeature CurrentFeature {
            get { return CurrentRow as IFeature; }
        }

        /// <summary>
        /// Writes CurrentRow back through the wrapped cursor. This needs an update cursor already
        /// positioned by GetNext or an iterator.
        /// </summary>
        public void UpdateCurrent() {
            Cursor.UpdateRow(CurrentRow);
        }

        /// <summary>
        /// DeleteRow acts on the row the cursor last returned, so it must follow a successful step.
        /// </summary>
        public void DeleteCurrent() {
            Cursor.DeleteRow();
        }

        public int FindField(string esriName) {
            if (m_cursor != null) {
                return m_cursor.FindField(esriName);
            }
            return -1;
        }

        /// <summary>
        /// Reset to zero in DisposeInternal, so the flush interval is counted afresh for each new
        /// cursor.
        /// </summary>
        private int m_insertedRowsCount;
        /// <summary>
        /// Every insert is counted. With buffering and FlushPerRows 100, the 100th, 200th and later
        /// multiples trigger a flush, and rows left over are flushed when the cursor is disposed or
        /// replaced. The returned object ID is converted to int, and the method returns -1 if
        /// Convert.ToInt32 throws.
        /// </summary>
        public int InsertRow(IRowBuffer rowBuffer) {
            object res = Cursor.InsertRow(rowBuffer);
            m_insertedRowsCount++;
            if (MakeFlush && (m_insertedRowsCount%FlushPerRows) ==0) {
                Flush();
            }
            try {
                return Convert.ToInt32(res);
            }
            catch {
                return -1;
            }
        }

        public int InsertFeature(IFeatureBuffer featureBuffer) {
            return InsertRow(featureBuffer);
        }

        private void Flush() {
            Cursor.Flush();
        }

        #endregion

        #region IDisposable inmplementation

        private bool IsDisposed { get; set; }

        /// <summary>
        /// IsDisposed makes repeated calls do nothing. Only the disposing path suppresses
        /// finalization, because the finalizer path is already running in the finalizer.
        /// </summary>
        private void Dispose(bool disposing) {
            if (!IsDisposed) {
                if (disposing) {
                    GC.SuppressFinalize(this);
                }
                DisposeInternal();
                IsDisposed = true;
            }
        }

        /// <summary>
        /// Each cleanup step runs even when an earlier one throws, because flush and provider
        /// errors are written to Trace instead of being rethrown. This method does not set
        /// IsDisposed, so after it runs, an Init call can make the instance usable again.
        /// </summary>
        private void DisposeInternal() {
            try {
                if (m_cursor != null && MakeFlush) {
                    Flush();
                }
            }
            catch (Exception e) {
                Trace.WriteLine(e.ToString());
            }
            CommonUtils.ReleaseComObject(m_cursor);
            try {
                if (m_filterProvider != null) {
                    m_filterProvider.Dispose();
                }
            }
            catch (Exception exception) {
                Trace.WriteLine(exception.ToString());
            }
            m_filterProvider = null;
            m_cursor = null;
            CurrentRow = null;
            ReleaseRowAfterStep = false;
            m_insertedRowsCount = 0;
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
        #region Support iterators

        /// <summary>
        /// Shared base of the Features and Rows iterators. Each iterator is its own enumerable and
        /// enumerator, so every property access gives one single-use forward pass over the parent's
        /// cursor. Each row it fetches is also copied into the parent's CurrentRow, so
        /// UpdateCurrent and DeleteCurrent work inside a loop.
        /// </summary>
        private class BaseIterator : IDisposable, System.Collections.IEnumerator,System.Collections.IEnumerable {
            private IRow m_row;

            private FOGCursor m_parent;

            public BaseIterator(FOGCursor cursor) {
                m_parent = cursor;
            }

            /// <summary>
            /// foreach calls this when the loop ends or breaks. It releases the parent's cursor
            /// through DisposeInternal, so the FOGCursor cannot be stepped again until it is
            /// reinitialized.
            /// </summary>
            public void Dispose() {
                m_row = null;
                if (m_parent != null) {
                    m_parent.DisposeInternal();
                }
                m_parent = null;
            }

            /// <summary>
            /// Follows the same release rule as GetNext. At end of data, unlike GetNext, it leaves
            /// the parent's CurrentRow holding the last row instead of null.
            /// </summary>
            public bool MoveNext() {
                if (m_parent.ReleaseRowAfterStep) {
                    CommonUtils.ReleaseComObject(m_row);
                }
                bool isNext;
                if (isNext = (m_row = m_parent.Cursor.NextRow()) != null) {
                    m_parent.CurrentRow = m_row;
                }
                return isNext;
            }

            public IRow CurrentRow { get { return m_row; } }

            object System.Collections.IEnumerator.Current {
                get { return CurrentRow; }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
                return this;
            }

            /// <summary>
            /// Throws because the wrapped cursor only moves forward through NextRow.
            /// </summary>
            public void Reset()
            {
                throw new NotSupportedException();
            }
        }


        /// <summary>
        /// Each access creates a new iterator that continues from the cursor's current position.
        /// Rows already consumed by GetNext or an earlier loop are not seen again.
        /// </summary>
        public IEnumerable<IFeature> Features { get { return new FeatureIterator(this); } }
        public IEnumerable<IRow> Rows { get { return new RowIterator(this); } }

        /// <summary>
        /// Current is null for rows that are not features, since it uses an as-cast on the fetched
        /// row.
        /// </summary>
        private sealed class FeatureIterator : BaseIterator, IEnumerator<IFeature>, IEnumerable<IFeature> {
            public FeatureIterator(FOGCursor cursor) : base(cursor) {
            }

            public IFeature Current {
                get { return CurrentRow as IFeature; }
            }

            public IEnumerator<IFeature> GetEnumerator() {
                return this;
            }
        }

        /// <summary>
        /// Gives every fetched row as IRow without a cast, over the same shared cursor as the
        /// feature iterator.
        /// </summary>
        private sealed class RowIterator : BaseIterator, IEnumerator<IRow>, IEnumerable<IRow>
        {
            public RowIterator(FOGCursor cursor) : base(cursor)
            {
            }

            public IRow Current
            {
                get { return CurrentRow; }
            }

            public IEnumerator<IRow> GetEnumerator()
            {
                return this;
            }
        }

        #endregion
    }
}
