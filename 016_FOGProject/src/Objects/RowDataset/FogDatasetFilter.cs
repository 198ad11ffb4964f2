/*
 * Builds geodatabase query filters that choose which rows of an element belong to a dataset: every
 * row, rows with an id, rows of one subtype, or rows matching both. Each filter reads field names
 * from its Element, which must be set before any filter is created, and writes the database-side
 * field name into the where clause. The id filters can also select a single item or a list of
 * items by id.
 */
using System;
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;

namespace FOG.Project.Objects.RowDataset
{
    /// <summary>
    /// Base for every filter; it holds the element whose fields supply the names used in the
    /// clauses.
    /// </summary>
    public abstract class FogDatasetFilter : IFogDatasetFilter
    {
        #region IFogDatasetFilter Members

        public abstract IQueryFilter CreateFilterForDatasetItems();

        public IFogElement Element { get; set; }

        #endregion
    }

    public class WholeDatasetWithIdFieldFilter : FogDatasetFilter, IFogIdDatasetFilter
    {
        public override IQueryFilter CreateFilterForDatasetItems()
        {
            // Rows whose id field is null are left out, so only rows with an id are selected.
            var idField = Element.Fields[Element.Fields.IDFieldName];
            return Common.GdbUtils.CreateQueryFilter(
                string.Empty,
                string.Format("{0} IS NOT NULL", idField.ESRIName));
        }
        #region IFogIdDatasetFilter Members

        public virtual IQueryFilter CreateFilterForSingleDatasetItem(string id)
        {
            var idField = Element.Fields[Element.Fields.IDFieldName];
            // Single quotes are doubled so the id stays one literal, so a'b becomes 'a''b'; a null
            // id formats as the empty literal ''.
            var escapedId = id == null ? null : id.Replace("'", "''");
            return Common.GdbUtils.CreateQueryFilter(
                string.Empty,
                string.Format("{0} = '{1}'", idField.ESRIName, escapedId));
        }

        public virtual IQueryFilter CreateFilterForDatasetItems(System.Collections.Generic.IEnumerable<string> ids)
        {
            // The id list text comes from FOGCursor.CreateCommaSeparatedList and is placed
            // unchanged between the parentheses of IN.
            var idsString = Common.FOGCursor.CreateCommaSeparatedList(ids, true);
            var idField = Element.Fields[Element.Fields.IDFieldName];
            return Common.GdbUtils.CreateQueryFilter(
                string.Empty,
                string.Format("{0} IN ({1})", idField.ESRIName, idsString));
        }

        #endregion
    }

    /// <summary>
    /// Adds a subtype condition to every id filter; SubtypeValue must convert to Int32, so enum and
    /// numeric values work and other values throw from Convert.ToInt32.
    /// </summary>
    public class IdSubtypeBasedDatasetFilter : WholeDatasetWithIdFieldFilter, IFogSubtypeDatasetFilter
    {
        #region IFogSubtypeDatasetFilter Members

        public object SubtypeValue { get; set; }

        public string SubtypeFieldName { get; set; }

        #endregion

        public override IQueryFilter CreateFilterForDatasetItems()
        {
            var idField = Element.Fields[Element.Fields.IDFieldName];
            // The subtype field is looked up by the configured name, and the ESRIName it returns
            // is what goes into the clause.
            var subtypeField = Element.Fields[SubtypeFieldName];
            return Common.GdbUtils.CreateQueryFilter(
                string.Empty,
                Common.ArcGisSystem.FogQueryConstructor.And(
                    Common.ArcGisSystem.FogQueryConstructor.FieldIsNotNull(idField.ESRIName),
                        Common.ArcGisSystem.FogQueryConstructor.FieldEquals(subtypeField.ESRIName,
                            Convert.ToInt32(SubtypeValue))));
        }

        public override IQueryFilter CreateFilterForSingleDatasetItem(string id)
        {
            var idField = Element.Fields[Element.Fields.IDFieldName];
            var subtypeField = Element.Fields[SubtypeFieldName];
            var escapedId = id == null ? null : id.Replace("'", "''");
            // With field names ID and KIND, id a1 and subtype 3, this gives (ID = 'a1') AND (KIND
            // = 3).
            return Common.GdbUtils.CreateQueryFilter(
                string.Empty,
                string.Format("({0} = '{1}') AND ({2} = {3})", idField.ESRIName, escapedId, subtypeField.ESRIName, Convert.ToInt32(SubtypeValue)));
        }

        public override IQueryFilter CreateFilterForDatasetItems(System.Collections.Generic.IEnumerable<string> ids)
        {
            var idsString = Common.FOGCursor.CreateCommaSeparatedList(ids, true);
            var idField = Element.Fields[Element.Fields.IDFieldName];
            var subtypeField = Element.Fields[SubtypeFieldName];
            return Common.GdbUtils.CreateQueryFilter(
                string.Empty,
                string.Format("({0} IN ({1})) AND ({2} = {3})", idField.ESRIName, idsString, subtypeField.ESRIName, Convert.ToInt32(SubtypeValue)));
        }
    }

    public class WholeDatasetFilter : FogDatasetFilter
    {
        public override IQueryFilter CreateFilterForDatasetItems()
        {
            // An empty where clause excludes no row.
            return Common.GdbUtils.CreateQueryFilter(string.Empty, string.Empty);
        }
    }

    public class SimpleSubtypeDatasetFilter : FogDatasetFilter, IFogSubtypeDatasetFilter
    {
        public object SubtypeValue { get; set; }

        public string SubtypeFieldName { get; set; }

        #region IFogDatasetFilter Members

        public override IQueryFilter CreateFilterForDatasetItems()
        {
            var subtypeField = Element.Fields[SubtypeFieldName];
            return Common.GdbUtils.CreateQueryFilter(
                string.Empty,
                string.Format("({0} = {1})", subtypeField.ESRIName, Convert.ToInt32(SubtypeValue)));
        }

        #endregion
    }
}
