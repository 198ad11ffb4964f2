/*
 * A Windows Forms drop-down list is filled from the rows of a geodatabase table, with one entry
 * per row that carries the row's OID, a text ID read from one column and a value read from
 * another. FillValues is the single reload path: it builds a where clause from the added field
 * filters, optionally sorts by one column through TableSortCallback, reads the rows, appends the
 * extra out-of-table entries and restores the previous selection by OID. Setting Table hooks the
 * table's change, create and delete events so that any edit reloads the list. The Selected*
 * properties read and set the current entry by OID, ID or value, and fall back to the null entry
 * when no match exists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using System.Collections;
using FOG.Interfaces;
using FOG.Common.ArcGisSystem.Events;
using FOG.Common.ArcGisSystem;
using System.Globalization;

namespace FOG.Common
{
    /// <summary>
    /// FogContextCombobox that automatically maintains its content.
    /// </summary>
    public class FOGTableFieldControl : FOGBaseCombobox
    {
        // display text of the null entry.
        private const string NULL_VALUE_TEXT = "<null>";

        #region Fields
        private ITable m_table = null;
        /// <summary>
        /// Emitter whose change, create and delete events each reload the list; it is replaced
        /// whenever Table is set.
        /// </summary>
        private IFogObjectClassEvents m_tableEvents;
        private bool m_canNull;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Stays -1 while no table is set; when the table has no OID field, every loaded item gets
        /// OID -1.
        /// </summary>
        private int m_oidFieldIndex = -1;
        /// <summary>
        /// -1 means the ID column is not read, so every table item shows an empty string.
        /// </summary>
        private int m_idFieldIndex = -1;
        private int m_valueFieldIndex = -1;
        private string m_nullValue = NULL_VALUE_TEXT;
        private int m_sortedColumn = -1;
        private IComparer comparer = null;
        /// <summary>
        /// Extra entries kept across reloads; FillValues appends them after the table rows each
        /// time.
        /// </summary>
        private readonly List<ComboBoxObject> m_outOfTableItems = new List<ComboBoxObject>();
        #endregion

        #region Helper classes
        /// <summary>
        /// Immutable list entry; the combobox displays it through ToString, so the ID is the
        /// visible text.
        /// </summary>
        private sealed class ComboBoxObject
        {
            /// <summary>
            /// Shared null entry, always inserted at index 0 when CanNullValue is true; its OID -1
            /// is also what SelectedOID returns when nothing is selected.
            /// </summary>
            public static readonly ComboBoxObject NullValue = new ComboBoxObject(-1, NULL_VALUE_TEXT, null);

            public ComboBoxObject(int oid, string id, object value)
            {
                this.OID = oid;
                this.ID = id;
                this.Value = value;
            }

            public int OID { get; private set; }

            public string ID { get; private set; }

            public object Value { get; private set; }

            public override string ToString()
            {
                return ID;
            }
        }
        #endregion

        #region ctors
        /// <summary>
        /// DropDownList lets the user pick only listed entries; Filters must exist before
        /// FillValues runs, because the where-clause build iterates it.
        /// </summary>
        public FOGTableFieldControl()
        {
            this.InitializeComponent();

            this.DropDownStyle = ComboBoxStyle.DropDownList;
            this.SortedColumn = -1;
            this.Filters = new List<IFieldFilter>();
        }

        /// <summary>
        /// Registering with the container makes the container dispose this control with it.
        /// </summary>
        public FOGTableFieldControl(System.ComponentModel.IContainer container)
            : this()
        {
            container.Add(this);
        }
        #endregion

        /// <summary>
        /// The entry shows at once and survives later reloads; its OID is -1, so a reload cannot
        /// restore a selection on it by OID.
        /// </summary>
        public void AddOutOfTableValue(string name, object value)
        {
            ComboBoxObject item = new ComboBoxObject(-1, name, value);
            m_outOfTableItems.Add(item);
            Items.Add(item);
        }

        public void FillValues()
        {
            // The whole reload is wrapped so that any failure, including one thrown by a filter or
            // the sort, is shown as an error message, leaves the list with whatever items were
            // added before the failure and still ends the update.
            BeginUpdate();
            try
            {
                // The selection is read before Items.Clear, which would lose it, and is reapplied
                // by OID at the end.
                int selectedOid = this.SelectedOID;
                Items.Clear();
                if (m_canNull)
                {
                    Items.Add(ComboBoxObject.NullValue);
                }
                if (this.Table != null)
                {
                    // Only allocated when UniqueValues is true; keyed by the ID column's text.
                    Dictionary<String, object> uniqueValues = UniqueValues ? new Dictionary<string, object>() : null;
                    // Filters are joined left to right, so filters A, B and C give And(And(A, B),
                    // C); with no filters the clause stays empty.
                    string queryFilter = this.Filters.Aggregate(string.Empty, (query, fieldFilter) => {
                        if (!string.IsNullOrEmpty(query)) 
                        {
                            return FogQueryConstructor.And(query, fieldFilter.BuildQuery(this.Table));
                        }
                        else
                        {
                            return fieldFilter.BuildQuery(this.Table);
                        }
                    });
                    IQueryFilter filter = GdbUtils.CreateQueryFilter(string.Empty, queryFilter);
                    ICursor sortedCursor = null;
                    // Column sorting is used only when SortedColumn is set and is below the field
                    // count; otherwise an unsorted search cursor is opened.
                    if (this.SortedColumn != -1 && this.SortedColumn < this.Table.Fields.FieldCount)
                    {
                        ITableSort tSort = new TableSortClass();
                        string tSortField = this.Table.Fields.get_Field(this.SortedColumn).Name;
                        tSort.Fields = tSortField;
                        tSort.set_Ascending(tSortField, true);
                        // TableSortCallback throws ArgumentNullException on a null comparer; that
                        // exception is shown by the catch below, leaving the list with only the
                        // null entry, if any.
                        tSort.Compare = new TableSortCallback(this.Comparer);
                        tSort.QueryFilter = filter;
                        tSort.Table = this.Table;
                        tSort.Sort(null);
                        // The sorted rows cursor is taken before the sort object is released.
                        sortedCursor = tSort.Rows;
                        CommonUtils.ReleaseComObject(tSort);
                    }

                    // Either a fresh search over the filtered table or a wrapper over the sorted
                    // cursor; the using block disposes it after the last row.
                    using (FOGCursor cursor = ((object)sortedCursor == null) ? FOGCursor.MakeSearchCursor(Table, filter, true) : FOGCursor.MakeSearchCursor(sortedCursor))
                    {
                        foreach (IRow row in cursor.Rows)
                        {
                            string id = string.Empty;
                            // Rows keep their OID only when the table has an OID field.
                            int oid = m_oidFieldIndex >= 0 ? row.OID : -1;
                            if (m_idFieldIndex >= 0)
                            {
                                object idValue = GdbUtils.GetRowValue(row, m_idFieldIndex);
                                /* If we need only unique values and the value was already added */
                                if (UniqueValues && uniqueValues.ContainsKey(Convert.ToString(idValue)))
                                {
                                    continue;
                                }
                                if (UniqueValues)
                                {
                                    uniqueValues.Add(Convert.ToString(idValue), null);
                                }
                                // Null ID values show as an empty string rather than failing on
                                // ToString.
                                id = (!CommonUtils.IsNull(idValue)) ? idValue.ToString() : string.Empty;
                            }
                            // With no value column, the item's value is null, so ValuesAndNames
                            // leaves it out.
                            object value = (m_valueFieldIndex >= 0) ? GdbUtils.GetRowValue(row, m_valueFieldIndex) : null;
                            Items.Add(new ComboBoxObject(oid, id, value));
                        }
                    }
                    CommonUtils.ReleaseComObject(filter);
                    AutoAdjustSizeToFit();
                }
                // Out-of-table entries always come after the table rows and the null entry.
                foreach (ComboBoxObject outOfTableItem in m_outOfTableItems)
                {
                    Items.Add(outOfTableItem);
                }
                // If the old OID is no longer present, the setter selects the null entry, or
                // nothing when CanNullValue is false.
                this.SelectedOID = selectedOid;
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.Message);
            }
            this.EndUpdate();
        }

        #region Item handlers
        /// <summary>
        /// Setting a table resolves its OID field, creates a new events emitter and hooks the
        /// reload handler, then reloads; the reload comes last so it uses the new OID index.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ITable Table
        {
            get { return m_table; }
            set
            {
                m_table = value;
                /* Always recreate table events emitter */
                if (m_tableEvents != null)
                {
                    m_tableEvents.Release();
                }
                /* If the value was set */
                if (m_table != null)
                {
                    /* Get OID field index */
                    m_oidFieldIndex = m_table.Fields.FindField(m_table.OIDFieldName);
                    /* Initialize context table events emitter */
                    m_tableEvents = FogContextEventFactoryProvider.Default.EventsFactory.CreateObjectClassEventsEmitter((IObjectClass)m_table);
                    /* Attach event handlers */
                    m_tableEvents.OnChange += OnChange;
                    m_tableEvents.OnCreate += OnChange;
                    m_tableEvents.OnDelete += OnChange;

                }
                FillValues();
            }
        }

        /// <summary>
        /// The changed object is ignored; any change to the table triggers a full reload.
        /// </summary>
        private void OnChange(IObject obj)
        {
            FillValues();
        }

        /// <summary>
        /// Reloads only when the value changes and the control has no Site and is not in design
        /// mode.
        /// </summary>
        [DefaultValue(-1)]
        public int IDFieldIndex
        {
            get { return m_idFieldIndex; }
            set
            {
                if (m_idFieldIndex != value)
                {
                    m_idFieldIndex = value;
                    if (Site == null && !DesignMode) { FillValues(); }
                }
            }
        }

        /// <summary>
        /// Same reload rule as IDFieldIndex.
        /// </summary>
        [DefaultValue(-1)]
        public int ValueFieldIndex
        {
            get { return m_valueFieldIndex; }
            set
            {
                if (m_valueFieldIndex != value)
                {
                    m_valueFieldIndex = value;
                    if (Site == null && !DesignMode) { FillValues(); }
                }
            }
        }

        /// <summary>
        /// Returns -1 when nothing is selected; setting a negative value or an unknown OID selects
        /// the null entry, or nothing when CanNullValue is false.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedOID
        {
            get
            {
                if (SelectedObject != null)
                {
                    return SelectedObject.OID;
                }
                return ComboBoxObject.NullValue.OID;
            }
            set
            {
                if (value < 0)
                {
                    SelectedIndex = m_canNull ? 0 : -1;
                }
                else
                {
                    // The first item with the OID wins; out-of-table entries and items from tables
                    // without an OID field all have -1 and are never reached here.
                    for (int i = 0; i < Items.Count; i++)
                    {
                        if (((ComboBoxObject)Items[i]).OID == value)
                        {
                            SelectedIndex = i;
                            return;
                        }
                    }
                    SelectedIndex = m_canNull ? 0 : -1;
                }
            }
        }

        /// <summary>
        /// Getter returns the null entry's text when nothing is selected; the setter matches IDs
        /// with exact, case-sensitive string equality and takes the first match.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SelectedID
        {
            get
            {
                if (SelectedObject != null)
                {
                    return SelectedObject.ID;
                }
                return ComboBoxObject.NullValue.ID;
            }
            set
            {
                if (CommonUtils.IsNull(value))
                {
                    SelectedIndex = m_canNull ? 0 : -1;
                }
                else
                {
                    for (int i = 0; i < Items.Count; i++)
                    {
                        if (string.Equals(((ComboBoxObject)Items[i]).ID, value))
                        {
                            SelectedIndex = i;
                            return;
                        }
                    }
                    SelectedIndex = m_canNull ? 0 : -1;
                }
            }
        }

        /// <summary>
        /// The getter returns null when nothing is selected; the setter matches values with
        /// object.Equals, so a boxed int 5 does not match a stored long 5.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedValue
        {
            get
            {
                if (SelectedObject != null)
                {
                    return SelectedObject.Value;
                }
                return ComboBoxObject.NullValue.Value;
            }
            set
            {
                if (CommonUtils.IsNull(value))
                {
                    SelectedIndex = m_canNull ? 0 : -1;
                }
                else
                {
                    for (int i = 0; i < Items.Count; i++)
                    {
                        if (object.Equals(((ComboBoxObject)Items[i]).Value, value))
                        {
                            SelectedIndex = i;
                            return;
                        }
                    }
                    SelectedIndex = m_canNull ? 0 : -1;
                }
            }
        }

        /// <summary>
        /// Turning the list's own alphabetical sort on resets SortedColumn to -1, so only one of
        /// the two orderings is ever active.
        /// </summary>
        [DefaultValue(false)]
        [RefreshPropertiesAttribute(RefreshProperties.All)]
        public new bool Sorted
        {
            get
            {
                return base.Sorted;
            }
            set
            {
                base.Sorted = value;
                if (base.Sorted)
                {
                    this.SortedColumn = -1;
                }
            }
        }
        /// <summary>
        /// Index of the column used to sort the rows. -1 means no column sorting.
        /// A value greater than -1 turns off the list's own sorting.
        /// </summary>
        [DefaultValue(-1)]
        [RefreshPropertiesAttribute(RefreshProperties.All)]
        public int SortedColumn
        {
            get
            {
                return m_sortedColumn;
            }
            set
            {
                m_sortedColumn = value;
                if (m_sortedColumn > -1)
                    base.Sorted = false;
            }
        }
        /// <summary>
        /// IComparer used to compare the values of the sorted column when FillValues loads the rows.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IComparer Comparer
        {
            get
            {
                return this.comparer;
            }
            set
            {
                this.comparer = value;
            }
        }
        /// <summary>
        /// If true, a null entry is added as the first item.
        /// </summary>
        [DefaultValue(false)]
        public bool CanNullValue
        {
            get
            {
                return m_canNull;
            }
            set
            {
                // Always reloads, whatever the Site or design mode.
                m_canNull = value;
                FillValues();
            }
        }

        [Localizable(true)]
        [DefaultValue(NULL_VALUE_TEXT)]
        public string NullValue
        {
            get
            {
                return m_nullValue;
            }
            set
            {
                m_nullValue = value;
                FillValues();
            }
        }

        /// <summary>
        /// Filters can only be added and are combined with AND; the list reloads only when the
        /// control is sited and not in design mode.
        /// </summary>
        public void AddSimpleFilter<T>(int fieldIndex, T filterValue) where T: IConvertible
        {
            Filters.Add( new FieldSimpleFilter<T>()
            {
                FieldIndex = fieldIndex,
                Value = filterValue
            });
            if ( this.Site != null && !DesignMode )
            {
                FillValues();
            }
        }

        /// <summary>
        /// Requires the first filter to be a FieldSimpleFilter of the same T; otherwise the cast
        /// throws and the list is not reloaded.
        /// </summary>
        public void UpdateFirstSimpleFilterValue<T>( T filterValue ) where T:IConvertible
        {
            ((FieldSimpleFilter<T>)Filters[0]).Value = filterValue;
            if ( this.Site != null && !DesignMode )
            {
                FillValues();
            }
        }

        /// <summary>
        /// Requires the first filter to be a FieldListFilter of the same T; the new values must not
        /// be empty, or the next reload shows an error.
        /// </summary>
        public void UpdateListFilterValue<T>( params T[] filterValues ) where T : IConvertible
        {
            ((FieldListFilter<T>)Filters[0]).Values = filterValues.ToList();
            if ( this.Site != null && !DesignMode )
            {
                FillValues();
            }
        }

        /// <summary>
        /// Same reload rule as AddSimpleFilter.
        /// </summary>
        public void AddListFilter<T>( int fieldIndex, IList<T> filterValues ) where T : IConvertible
        {
            Filters.Add(new FieldListFilter<T>()
            {
                FieldIndex = fieldIndex,
                Values = filterValues
            });
            if ( this.Site != null && !DesignMode )
            {
                FillValues();
            }
        }

        /// <summary>
        /// Private set keeps the list created by the constructor as the only instance.
        /// </summary>
        private IList<IFieldFilter> Filters { get; set; }

        /// <summary>
        /// Returns the value of the first simple filter of any type, or null when there is none.
        /// </summary>
        public object FilteringFieldValue
        {
            get 
            {
                if ( Filters.Count == 0 )
                {
                    return null;
                }
                IFieldSimpleFilter simpleFilter =
                    Filters.FirstOrDefault( filter => filter is IFieldSimpleFilter ) as IFieldSimpleFilter;
                if ( simpleFilter == null )
                {
                    return null;
                }
                return simpleFilter.Value;
            }
        }

        /// <summary>
        /// Matches only a simple filter of exactly T: a filter added with int is not found when
        /// asking for long, which returns null.
        /// </summary>
        public T? GetNullableFilteringValue<T>() where T : struct, IConvertible
        {
            if ( Filters.Count == 0 )
            {
                return null;
            }
            IFieldSimpleFilter<T> simpleFilter =
                Filters.FirstOrDefault( filter => filter is IFieldSimpleFilter<T> ) as IFieldSimpleFilter<T>;
            if ( simpleFilter == null )
            {
                return null;
            }
            return simpleFilter.Value;
        }

        /// <summary>
        /// Reference-type counterpart of GetNullableFilteringValue, with the same exact-type match.
        /// </summary>
        public T GetFilteringValue<T>() where T:class, IConvertible
        {
            if ( Filters.Count == 0 )
            {
                return null;
            }
            IFieldSimpleFilter<T> simpleFilter =
                Filters.FirstOrDefault( filter => filter is IFieldSimpleFilter<T> ) as IFieldSimpleFilter<T>;
            if ( simpleFilter == null )
            {
                return null;
            }
            return simpleFilter.Value;
        }

        /// <summary>
        /// Read only by FillValues; changing it does not reload, so it takes effect on the next
        /// reload.
        /// </summary>
        public bool UniqueValues { get; set; }
        /// <summary>
        /// Maps the value of each item that has a value to its ID.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IDictionary<object, string> ValuesAndNames
        {
            get
            {
                // ToDictionary throws when two items share the same value, for example two rows
                // with the same value column.
                return Items.Cast<ComboBoxObject>().Where(item => item.Value != null).ToDictionary(item => item.Value, item => item.ID);
            }
        }
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public object GetItemValue(int index)
        {
            // Indexes count the null entry and out-of-table entries as well as table rows.
            if (index < 0 || index >= Items.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }
            return ((ComboBoxObject)Items[index]).Value;
        }

        /// <summary>
        /// Null when nothing is selected, which each Selected* getter checks first.
        /// </summary>
        private ComboBoxObject SelectedObject
        {
            get
            {
                return ((ComboBoxObject)SelectedItem);
            }
        }
        #endregion

        /// <summary>
        /// Table is set last so that the reload from its setter uses the ID and value columns and
        /// the null entry set just before.
        /// </summary>
        public void InitializeForElementWithNullValues(IFogElement element)
        {
            ValueFieldIndex = element.Fields.IDField.ESRIIndex;
            IDFieldIndex = element.Fields.FaceIDField.ESRIIndex;
            CanNullValue = true;
            Table = element.ESRITable;
        }
        /// <summary>
        /// Handlers are removed and the emitter released before base disposal, so a table edit does
        /// not call FillValues on a disposed control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (m_tableEvents != null)
            {
                m_tableEvents.OnChange -= OnChange;
                m_tableEvents.OnCreate -= OnChange;
                m_tableEvents.OnDelete -= OnChange;
                m_tableEvents.Release();
            }
            m_tableEvents = null;
            m_table = null;
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager( typeof( FOGTableFieldControl ) );
            this.SuspendLayout();
            // 
            // FOGTableFieldControl
            // 
            resources.ApplyResources( this, "$this" );
            this.ResumeLayout( false );

        }

        #region Filters

        /// <summary>
        /// Each filter turns one field of the table into a where-clause fragment.
        /// </summary>
        private interface IFieldFilter
        {
            int FieldIndex { get; set; }
            String BuildQuery( ITable table );
        }

        private abstract class FieldFilter : IFieldFilter
        {
            public int FieldIndex { get; set; }

            /// <summary>
            /// The field is looked up by index in the given table, so FieldIndex must be valid for
            /// that table; -1 throws.
            /// </summary>
            public String BuildQuery( ITable table )
            {
                if ( FieldIndex < 0 )
                {
                    throw new InvalidOperationException( "FieldIndex is not specified" );
                }
                return BuildQuery( table.Fields.get_Field( FieldIndex ) );
            }

            protected abstract String BuildQuery( IField field );
        }

        private interface IFieldSimpleFilter : IFieldFilter{
            object Value { get; set; }
        }

        private interface IFieldSimpleFilter<T> : IFieldSimpleFilter where T : IConvertible{
            new T Value{ get; set; }
        }

        /// <summary>
        /// Builds an equality condition, converting Value to the field's type with the current
        /// culture: with T string and value "42" on an integer field, ToInt32 gives 42 and the
        /// clause compares the field with 42.
        /// </summary>
        private class FieldSimpleFilter<T> : FieldFilter, IFieldSimpleFilter<T> where T : IConvertible
        {
            public T Value { get; set; }

            protected override string BuildQuery( IField field )
            {
                string fieldName = field.Name;

                // A null Value becomes an IS NULL test, allowed only on nullable fields.
                if ( CommonUtils.IsNull( Value ) )
                {
                    if ( field.IsNullable )
                    {
                        return FogQueryConstructor.FieldIsNull( fieldName );
                    }
                    else
                    {
                        throw new InvalidOperationException( "Field is not nullable but null filter is applied" );
                    }
                }
                // Field types not listed, such as blob or geometry, throw.
                switch ( field.Type )
                {
                    case esriFieldType.esriFieldTypeDate:
                        {
                            return FogQueryConstructor.DateFieldIsEqualToDate( fieldName, Value.ToDateTime( CultureInfo.CurrentCulture ) );
                        }
                    case esriFieldType.esriFieldTypeInteger:
                    case esriFieldType.esriFieldTypeOID:
                    case esriFieldType.esriFieldTypeSmallInteger:
                        {
                            return FogQueryConstructor.FieldEquals( fieldName, Value.ToInt32( CultureInfo.CurrentCulture ) );
                        }
                    case esriFieldType.esriFieldTypeDouble:
                    case esriFieldType.esriFieldTypeSingle:
                        {
                            return FogQueryConstructor.FieldEquals( fieldName, Value.ToDouble( CultureInfo.CurrentCulture ) );
                        }
                    case esriFieldType.esriFieldTypeString:
                        {
                            return FogQueryConstructor.FieldEquals( fieldName, Value.ToString( CultureInfo.CurrentCulture ) );
                        }
                    default:
                        {
                            throw new InvalidOperationException( "Unexpected field type" );
                        }
                }

            }

            /// <summary>
            /// Untyped access used by FilteringFieldValue; setting a value of another type throws
            /// InvalidCastException.
            /// </summary>
            object IFieldSimpleFilter.Value
            {
                get
                {
                    return Value;
                }
                set
                {
                    Value = (T)value;
                }
            }
        }

        private interface IFieldListFilter : IFieldFilter
        {

        }

        /// <summary>
        /// Builds an IN-list condition; only integer, OID and string fields are handled, so a
        /// double or date field throws.
        /// </summary>
        private class FieldListFilter<T> : FieldFilter, IFieldListFilter where T: IConvertible
        {
            public IList<T> Values { get; set; }

            protected override string BuildQuery( IField field )
            {
                string fieldName = field.Name;
                // An empty or null list throws, and the reload shows this as an error.
                if ( (Values == null) || (Values.Count == 0) )
                {
                    throw new InvalidOperationException( "Empty list is used" );
                }
                switch ( field.Type )
                {
                    case esriFieldType.esriFieldTypeInteger:
                    case esriFieldType.esriFieldTypeOID:
                    case esriFieldType.esriFieldTypeSmallInteger:
                        {
                            return FogQueryConstructor.NumericFieldInList( fieldName, Values.Select( value => value.ToInt32( CultureInfo.CurrentCulture ) ) );
                        }
                    case esriFieldType.esriFieldTypeString:
                        {
                            return FogQueryConstructor.IdFieldInList( fieldName, Values.Select( value => value.ToString( CultureInfo.CurrentCulture ) ) );
                        }
                    default:
                        {
                            throw new InvalidOperationException( "Unexpected field type" );
                        }
                }
            }
        }
        #endregion
    }
}
