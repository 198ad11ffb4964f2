/*
 * Selects rows of an element for reading or updating through FOGCursor, in three ways. The choices
 * are the whole table, only the features selected in the element's feature layer, or the rows
 * whose ID field is in a given list. Each subclass supplies filtered search and update cursors and
 * a feature count, and the parameterless Search and Update pass a null filter. GetSelectedIds
 * reads the element's ID field through a search cursor, except in the ID-list selector, which
 * returns its list directly.
 */
using System;
using System.Collections.Generic;

using ESRI.ArcGIS.Geodatabase;

using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;

namespace FOG.Project.Structure.Core
{
    public abstract class FogElementSelector
    {
        #region Constructor
        protected FogElementSelector(IFogElement element)
        {
            this.Element = element;
        }
        #endregion

        #region Fields
        public IFogElement Element { get; private set; }
        #endregion

        #region Implementation
        public abstract FOGCursor Search(IQueryFilter filter);
        public FOGCursor Search()
        {
            return this.Search(null);
        }

        public abstract FOGCursor Update(IQueryFilter filter);
        public FOGCursor Update()
        {
            return this.Update(null);
        }

        /// <summary>
        /// Only FogElementAsIsSelector overrides this to return true; the other selectors keep
        /// false.
        /// </summary>
        public virtual bool SelectsEntireElement
        {
            get
            {
                return false;
            }
        }

        public abstract int FeatureCount { get; }

        public virtual IEnumerable<string> GetSelectedIds()
        {
            // The HashSet drops duplicate IDs, so each ID appears once however many rows carry it.
            // Null and empty IDs are skipped.
            var resultList = new HashSet<string>();
            // The using block disposes the search cursor once all rows have been read.
            using (var cursorForSearch = this.Search())
            {
                foreach (var rowForSearch in cursorForSearch.Rows)
                {
                    string rowGuid = this.Element.GetRowValue<string>(rowForSearch, this.Element.Fields.IDFieldName);
                    if (!String.IsNullOrEmpty(rowGuid) && !resultList.Contains(rowGuid))
                    {
                        resultList.Add(rowGuid);
                    }
                }
            }

            return resultList;
        }
        #endregion
    }

    public class FogElementAsIsSelector : FogElementSelector
    {
        #region Constructor
        public FogElementAsIsSelector(IFogElement element)
            : base(element)
        {

        }
        #endregion

        #region Overrides
        /// <summary>
        /// Reads the element's table directly, with no selection applied.
        /// </summary>
        public override FOGCursor Search(IQueryFilter filter)
        {
            return FOGCursor.MakeSearchCursor(this.Element.ESRITable, filter, true);
        }

        public override FOGCursor Update(IQueryFilter filter)
        {
            return FOGCursor.MakeUpdateCursor(this.Element.ESRITable, filter);
        }

        public override int FeatureCount
        {
            get
            {
                return this.Element.FeatureCount;
            }
        }

        public override bool SelectsEntireElement
        {
            get
            {
                return true;
            }
        }
        #endregion
    }

    public class FogElementSelectedFeaturesSelector : FogElementSelector
    {
        #region Constructor
        public FogElementSelectedFeaturesSelector(IFogElement element)
            : base(element)
        {

        }
        #endregion

        #region Overrides
        /// <summary>
        /// CursorOptions.OnlySelected limits both the search and update cursors to the feature
        /// layer's current selection.
        /// </summary>
        public override FOGCursor Search(IQueryFilter filter)
        {
            return FOGCursor.MakeSearchCursor(this.Element.ESRIFeatureLayer, filter, true, CursorOptions.OnlySelected);
        }

        public override FOGCursor Update(IQueryFilter filter)
        {
            return FOGCursor.MakeUpdateCursor(this.Element.ESRIFeatureLayer, filter, CursorOptions.OnlySelected);
        }

        public override int FeatureCount
        {
            get
            {
                return this.Element.FeatureCount;
            }
        }
        #endregion
    }

    public class FogElementIdListSelector : FogElementSelector
    {
        #region Constructor
        /// <summary>
        /// Because the parameter is params, callers can pass IDs one by one or as an array. Passing
        /// none gives an empty array.
        /// </summary>
        public FogElementIdListSelector(IFogElement element, params string[] itemIds)
            : base(element)
        {
            this.ItemIds = itemIds;
        }
        #endregion

        #region Fields
        string[] ItemIds { get; set; }
        #endregion

        #region Overrides
        public override FOGCursor Search(IQueryFilter filter)
        {
            filter = this.UpdateFilter(filter);

            return FOGCursor.MakeSearchCursor(this.Element.ESRIFeatureClass, filter, true);
        }

        public override FOGCursor Update(IQueryFilter filter)
        {
            filter = this.UpdateFilter(filter);

            return FOGCursor.MakeUpdateCursor(this.Element.ESRIFeatureClass, filter);
        }

        public override int FeatureCount
        {
            get
            {
                // Counts the requested IDs rather than the rows found, so IDs with no matching row
                // are still counted.
                return this.ItemIds.Length;
            }
        }

        /// <summary>
        /// Changes the WhereClause of the filter object passed in, so the caller's filter keeps the
        /// ID condition after the call. A null filter is replaced with a new one. An existing
        /// clause is combined with the ID condition, so clause A becomes And(A, ID-in-list).
        /// </summary>
        private IQueryFilter UpdateFilter(IQueryFilter filter)
        {
            if (filter == null)
            {
                filter = GdbUtils.CreateQueryFilter();
            }
            string whereClauseForIdFilter = FogQueryConstructor.IdFieldInList(this.Element, this.Element.Fields.IDFieldName, this.ItemIds);
            filter.WhereClause = String.IsNullOrEmpty(filter.WhereClause) ? whereClauseForIdFilter :
                FogQueryConstructor.And(filter.WhereClause, whereClauseForIdFilter);
            return filter;
        }

        public override IEnumerable<string> GetSelectedIds()
        {
            // Returns the constructor's IDs as given, without querying, so duplicates and IDs
            // absent from the table are included.
            return this.ItemIds;
        }
        #endregion
    }
}
