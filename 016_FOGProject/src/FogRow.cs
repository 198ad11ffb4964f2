using System;
using System.Globalization;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project
{
    /// <summary>
    /// Implementation of <see cref="IFogRow"/>.
    /// </summary>
    public class FogRow : IFogRow,
                          IFogRowOidEditing,
                          IFogRowInitialize
    {
        /// <summary>
        /// Row values.
        /// </summary>
        private object[] m_values;

        /// <summary>
        /// A value indicating whether internal update is performed (for example, reading persist).
        /// </summary>
        private bool m_internalUpdate;

        /// <summary>
        /// Handlers of the <see cref="RowValueChanged"/> event.
        /// </summary>
        private OnRowValueChanged RowValueChangedEvent;

        /// <summary>
        /// <para>Gets index of shape field withing the table.
        /// Index is equal to -1, if row element is non-spatial.</para>
        /// <para>Created in spatial/non-spatial side to avoid repeating the
        /// same operation above once again in every object instance.</para>
        /// </summary>
        private readonly int m_shapeFieldIndex = -1;

        /// <summary>
        /// Instantiates a new row based on existing row in database. OID setter (setting new row latter) is not 
        /// allowed for this case.
        /// </summary>
        internal FogRow(IFogDataLayerSet element) : this(element, -1)
        {
        }

        /// <summary>
        /// Instantiates a new row based on existing row in database.
        /// </summary>
        internal FogRow(IFogDataLayerSet element, int oid)
        {
            // Element must be set before the values array is sized, because the array length is
            // taken from the owning table's field count.
            Element = element;

            m_values = new object[element.ESRITable.Fields.FieldCount];
            OID = oid;
            // A non-negative OID means the row already exists in the database; -1 marks a row
            // still to be inserted.
            RowStatus = oid >= 0 ? FogRowStatuses.Persisted : FogRowStatuses.New;
            // The shape index is found once per row; -1 for non-spatial elements makes Shape
            // return null and ignore sets.
            m_shapeFieldIndex = element.ESRIFeatureClass == null ? -1 : element.ESRIFeatureClass.FindField(element.Fields.ShapeFieldName);
        }

        // ReSharper disable ImplicitlyCapturedClosure
        /// <summary>
        /// Used for ValueParser.
        /// </summary>
        public event OnRowValueChanged RowValueChanged
            // ReSharper restore ImplicitlyCapturedClosure
        {
            add
            {
                // Lock-free add: the handler list is rebuilt and swapped in with CompareExchange,
                // and the loop retries if another thread changed it in the meantime.
                OnRowValueChanged oldHandler, currentHandler = RowValueChangedEvent;
                do
                {
                    oldHandler = currentHandler;
                    var newHandler = (OnRowValueChanged)Delegate.Combine(oldHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref RowValueChangedEvent, newHandler, oldHandler);
                } while (currentHandler != oldHandler);
            }
            remove
            {
                // Same compare-and-swap loop as add, so concurrent subscribe and unsubscribe calls
                // do not lose a handler.
                OnRowValueChanged oldHandler, currentHandler = RowValueChangedEvent;
                do
                {
                    oldHandler = currentHandler;
                    var newHandler = (OnRowValueChanged)Delegate.Remove(oldHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref RowValueChangedEvent, newHandler, oldHandler);
                } while (currentHandler != oldHandler);
            }
        }

        /// <summary>
        /// Sends the event that indicates that row value had changed.
        /// </summary>
        /// <param name="valueIndex">Index of the value that has changed</param>
        /// <param name="previousValue">Previous value of given field</param>
        private void SendRowValueChangedEvent(int valueIndex, object previousValue)
        {
            // Listeners are not told about changes made inside an internal update session, which
            // stops the id index from calling back into itself.
            if (RowValueChangedEvent != null && !m_internalUpdate)
                RowValueChangedEvent(this, valueIndex, previousValue);
        }

        #region IFogRow Members

        /// <summary>
        /// Element owning the row.
        /// </summary>
        public IFogDataLayerSet Element { get; private set; }

        /// <summary>
        /// Gets the current value of the object corresponding to the
        /// <param name="index"></param> provided.
        /// </summary>
        public object GetValue(int index)
        {
            return this[index];
        }

        /// <summary>
        /// Geometry value of row (if it is index row). 
        /// Automatically returns <see langword="null"/> if row is non-spatial or row is attribute-only type.
        /// </summary>
        public IGeometry Shape
        {
            get
            {
                if (m_shapeFieldIndex < 0)
                    return null;

                return this[m_shapeFieldIndex] as IGeometry;
            }
            set
            {
                if (m_shapeFieldIndex >= 0)
                    this[m_shapeFieldIndex] = value;
            }
        }

        /// <summary>
        /// OID of the row (if exist)
        /// </summary>
        public int OID { get; private set; }

        /// <summary>
        /// Assigns the new OID to the row
        /// </summary>
        public void OnNewRowInserted(int oid)
        {
            OID = oid;
        }

        /// <summary>
        /// Gets the unique object identifier.
        /// </summary>
        public string ID
        {
            get
            {
                // The id is read from the FaceID field; tables without that field give a null id.
                int globalIdIndex = Element.Fields.FindESRIIndex(Element.Fields.FaceIDFieldName);
                if (globalIdIndex >= 0)
                {
                    object globalId = this[globalIdIndex];
                    return globalId == null ? null : globalId.ToString();
                }
                return null;
            }
        }

        /// <summary>
        /// Gets the strongly typed (override default <see langword="null"/>) nullable row value based on the field name. Reads a strongly typed value 
        /// (see http://article.gmane.org/gmane.comp.gis.arcgis.geodatabase.ned/7710/ for detailed information).
        /// </summary>
        public Nullable<T> GetNullableRowValue<T>(string internalFieldName) where T : struct
        {
            object value = this[internalFieldName];
            return FogValuesConverter.ToNullableType<T>(value);
        }

        /// <summary>
        /// Gets the strongly typed (override default <see langword="null"/>) row value based on the field name. Reads a strongly typed value 
        /// (see http://article.gmane.org/gmane.comp.gis.arcgis.geodatabase.ned/7710/ for detailed information).
        /// </summary>
        public T GetRowValue<T>(string internalFieldName) where T : class
        {
            object value = this[internalFieldName];
            return FogValuesConverter.ToType(value, default(T));
        }

        /// <summary>
        /// Status of the row (<see cref="FogRowStatuses.Modified"/>, <see cref="FogRowStatuses.New"/>, <see cref="FogRowStatuses.Persisted"/>)
        /// </summary>
        public FogRowStatuses RowStatus { get; set; }

        /// <summary>
        /// Copies data for the current record from the given row buffer.
        /// </summary>
        public void FromRowBuffer(IRowBuffer rowBuffer)
        {
            // copying with int type casting because IRowBuffer has 'shape' field at the end of the field list, 
            // while in Fog world (wrapper of the buffer) shape (if exist) should be at 0 index
            for (int index = 0; index < Math.Min(rowBuffer.Fields.FieldCount, m_values.Length); index++)
            {
                // Geometry is copied so this row never shares a mutable geometry object with the
                // cursor's buffer.
                var fieldType = rowBuffer.Fields.get_Field(index).Type;
                if (fieldType == esriFieldType.esriFieldTypeGeometry)
                    m_values[index] =
                        GeometryUtils.CreateCopy(GdbUtils.GetRowValue(rowBuffer, index) as IGeometry);
                else
                    m_values[index] = GetRowValue(rowBuffer, index);

            }

            // Only real rows carry an OID; for a plain buffer the current OID is kept.
            if (rowBuffer is IRow)
                OID = ((IRow)rowBuffer).HasOID ? ((IRow)rowBuffer).OID : -1;

            // A new row that has picked up a database OID becomes Persisted; Modified and Removed
            // rows keep their status.
            if (OID >= 0 && RowStatus == FogRowStatuses.New)
                RowStatus = FogRowStatuses.Persisted;
        }

        /// <summary>
        /// Copies data for the current record from the given row buffer, but ignores 
        /// geometry field (to save memory).
        /// </summary>
        public void FromRowBufferWithoutGeometry(IRowBuffer rowBuffer)
        {
            // copying with int type casting because IRowBuffer has 'shape' field at the end of the field list, 
            // while in Fog world (wrapper of the buffer) shape (if exist) should be at 0 index
            for (int index = 0; index < Math.Min(rowBuffer.Fields.FieldCount, m_values.Length); index++)
            {
                // The geometry slot is left untouched, so it keeps whatever value was held before.
                var fieldType = rowBuffer.Fields.get_Field(index).Type;
                if (fieldType != esriFieldType.esriFieldTypeGeometry)
                    m_values[index] = GetRowValue(rowBuffer, index);
            }

            if (rowBuffer is IRow)
                OID = ((IRow)rowBuffer).HasOID ? ((IRow)rowBuffer).OID : -1;

            if (OID >= 0 && RowStatus == FogRowStatuses.New)
                RowStatus = FogRowStatuses.Persisted;
        }

        /// <summary>
        /// C# specific implementation of GetRowValue retrieve operation, based on 
        /// field index (single memory access)
        /// </summary>
        private object GetRowValue(IRowBuffer rowBuffer, int fieldIndex)
        {
            // Blob fields are read through a separate helper from other field types.
            esriFieldType fieldType = rowBuffer.Fields.get_Field(fieldIndex).Type;
            if (fieldType == esriFieldType.esriFieldTypeBlob)
                return GdbUtils.GetRowBlobValue(rowBuffer, fieldIndex);
            else
                return GdbUtils.GetRowValue(rowBuffer, fieldIndex);
        }

        /// <summary>
        /// Copies data from the given row to the current row (not the whole fields list)
        /// </summary>
        public void FromFogRow(IFogRow row)
        {
            // Writing through the indexer marks a persisted row Modified and fires change events,
            // but the status copied just after overrides the status change.
            for (int index = 0; index < Math.Min(row.Element.ESRITable.Fields.FieldCount, m_values.Length); index++)
                this[index] = row[index];

            OID = row.OID;
            RowStatus = row.RowStatus;
        }

        /// <summary>
        /// Copies data from the given row to the current row (not the whole fields list),
        /// ignoring OID (asigned to -1)
        /// </summary>
        private void FromFogRowWithoutOid(IFogRow row)
        {
            // Only as many fields are copied as both tables have; any extra values in this row
            // stay as they were.
            for (int index = 0; index < Math.Min(row.Element.ESRITable.Fields.FieldCount, m_values.Length); index++)
                this[index] = row[index];

            // The copy becomes a new, unsaved row whatever the source row's status was.
            OID = -1;
            RowStatus = FogRowStatuses.New;
        }

        /// <summary>
        /// Updates values in this row by values of the other row.
        /// </summary>
        public void UpdateValuesByOtherFogRow(IFogRow row)
        {
            // Only differing values are written, so unchanged fields fire no change events.
            bool isModified = false;
            for (int index = 0; index < Math.Min(row.Element.ESRITable.Fields.FieldCount, m_values.Length); index++)
            {
                if (!AreEqualValues(this[index], row[index]))
                {
                    this[index] = row[index];
                    isModified = true;
                }
            }

            // changing new row status according to values changes (fix for invalid new status of merged rows)
            if (RowStatus == FogRowStatuses.Persisted)
            {
                // A persisted row is marked Modified only when a value actually changed; New rows
                // stay New.
                if (isModified)
                    RowStatus = FogRowStatuses.Modified;
            }

        }

        /// <summary>
        /// Copies data from the current row to the given row buffer.
        /// </summary>
        public void ToRowBuffer(IRowBuffer rowBuffer)
        {
            // copying with int type casting because IRowBuffer has 'shape' field at the end of the field list, 
            // while in Fog world (wrapper of the buffer) shape (if exist) should be at 0 index
            for (int index = 0; index < Math.Min(rowBuffer.Fields.FieldCount, m_values.Length); index++)
            {
                // Read-only fields are skipped, and a value is written only when it differs from
                // the buffer, so unchanged fields are never written back.
                IFields fieldsObject = rowBuffer.Fields;
                IField field = fieldsObject.get_Field(index);
                if (!field.Editable)
                    continue;

                object bufferValue = GetRowValue(rowBuffer, index);
                if (!CommonUtils.AreObjectsEqual(bufferValue, m_values[index]))
                {
                    // Blobs need their own setter, matching the separate reader used for them.
                    if (field.Type != esriFieldType.esriFieldTypeBlob)
                        GdbUtils.SetRowValue(rowBuffer, index, m_values[index]);
                    else
                        GdbUtils.SetRowBlobValue(rowBuffer, index, m_values[index]);
                }
            }
        }

        /// <summary>
        /// Releases the row values and the owning element reference.
        /// </summary>
        public void Dispose()
        {
            // After Dispose, any value access throws because the array and element are gone.
            m_values = null;
            Element = null;
        }

        #endregion

        /// <summary>
        /// Value of the required field by name.
        /// </summary>
        public object this[string fogFieldName]
        {
            get
            {
                // The name is mapped to its database field index; unknown names throw
                // ArgumentException.
                int index = Element.Fields.FindESRIIndex(fogFieldName);
                if (index < 0 || index >= m_values.Length)
                    throw new ArgumentException(string.Format("Field '{0}' is not found in the database", fogFieldName ?? string.Empty), "fogFieldName");

                return this[index];
            }
            set
            {
                int index = Element.Fields.FindESRIIndex(fogFieldName);
                if (index < 0 || index >= m_values.Length)
                    throw new ArgumentException(string.Format("Field '{0}' is not found in the database", fogFieldName ?? string.Empty), "fogFieldName");

                this[index] = value;
            }
        }

        /// <summary>
        /// Value of the field by index.
        /// </summary>
        public object this[int index]
        {
            get
            {
                return m_values[index];
            }
            set
            {
                // Values judged equal are ignored, so no status change or event happens. For
                // example, setting 5 (int) over 5.0 (double) counts as no change.
                if (AreEqualValues(m_values[index], value))
                    return;

                object previousValue = m_values[index];
                m_values[index] = value;

                // The status and event come after the store, so handlers see the new value already
                // in place and get the old one as an argument.
                if (RowStatus == FogRowStatuses.Persisted)
                    RowStatus = FogRowStatuses.Modified;

                SendRowValueChangedEvent(index, previousValue);
            }
        }

        /// <summary>
        /// Compares 2 values, controlling specific conversions (comparing doubles is too tricky)
        /// </summary>
        private bool AreEqualValues(object value1, object value2)
        {
            // first step: try without casts
            if ((value1 == null || value1.Equals(value2)) && value1 == value2)
                return true;
            // second step: try with casts (lowering performance)
            if (value1 == null || value2 == null || !(value1 is IConvertible) || !(value2 is IConvertible))
                return false;

            // here we know that booth values are not null and both are convertible.

            // one of values is Enum, while other isn't, so we can't use default comparison
            if (value1 is Enum && !(value2 is Enum))
                return AreEqualWithConversionToSecondType(value1, value2);
            if (value2 is Enum && !(value1 is Enum))
                return AreEqualWithConversionToSecondType(value2, value1);

            // Both directions must match, so a lossy conversion one way alone cannot make the
            // values equal, e.g. 1.5 versus 1.
            return AreEqualWithConversionToSecondType(value1, value2) &&
                   AreEqualWithConversionToSecondType(value2, value1);
        }

        /// <summary>
        /// Does comparison, based on <see cref="IConvertible.ToType"/>. Could be slrightly inaccurate because of doubles, but anyway, fast.
        /// </summary>
        private bool AreEqualWithConversionToSecondType(object value1, object value2)
        {
            try
            {
                // Any failed conversion counts as not equal instead of throwing.
                return ((IConvertible)value1).ToType(value2.GetType(), CultureInfo.CurrentCulture).Equals(value2);
            }
            catch (Exception)
            {
                return false;
            }
        }

        #region IFogRowOidEditing implementation

        /// <summary>
        /// Represents the update keeper instance.
        /// </summary>
        private class InternalUpdateKeeper : IDisposable, IFogRowIdenifiersUpdater
        {
            /// <summary>
            /// Original row.
            /// </summary>
            private FogRow m_row;

            /// <summary>Constructor</summary>
            public InternalUpdateKeeper(FogRow row)
            {
                m_row = row;
                // Change events are silenced from creation until Dispose; use it in a using block
                // so they come back on.
                m_row.m_internalUpdate = true;
            }

            /// <summary>
            /// Disposes the object.
            /// </summary>
            public void Dispose()
            {
                m_row.m_internalUpdate = false;
                m_row = null;
            }
            /// <summary>
            /// Sets new OID to the original row.
            /// </summary>
            /// <param name="oid"></param>
            void IFogRowIdenifiersUpdater.SetNewOid(int oid)
            {
                // Sets the OID directly, with no change to the row status and no event.
                m_row.OID = oid;
            }
        }

        /// <summary>
        /// Creates an update session for the OID and ID values.
        /// </summary>
        /// <returns>Session to change OID and Id values.</returns>
        public IDisposable CreateInternalUpdateSession()
        {
            return new InternalUpdateKeeper(this);
        }

        #endregion

        #region IFogRow Members

        /// <summary>
        /// Clones the row with OID
        /// </summary>
        public IFogRow Clone()
        {
            IFogRow clone = new FogRow(Element, OID);
            ((FogRow)clone).FromFogRow(this);

            return clone;
        }

        /// <summary>
        /// Clones the row WITHOUT OID
        /// </summary>
        public IFogRow CloneWithoutOid()
        {
            // The clone is built with this row's OID, then FromFogRowWithoutOid resets it to -1
            // and New.
            IFogRow clone = new FogRow(Element, OID);
            ((FogRow)clone).FromFogRowWithoutOid(this);

            return clone;
        }

        /// <summary>
        /// Gets the 'this row' property for
        /// <see cref="IFogRow"/>.
        /// </summary>
        public IFogRow Row
        {
            get { return this; }
        }

        #endregion

        #region IFogRowOidEditing Members

        /// <summary>
        /// Assigns new OID to the row
        /// </summary>
        public void AssignOid(int oid)
        {
            // Giving a row a new OID marks it Modified even when it was New; Removed and Modified
            // rows keep their status.
            OID = oid;
            if (Row.RowStatus == FogRowStatuses.New || Row.RowStatus == FogRowStatuses.Persisted)
                Row.RowStatus = FogRowStatuses.Modified;
        }

        #endregion

        #region IFogRowInitialize Members

        /// <summary>
        /// Initializes the row
        /// </summary>
        public IFogRowInitializer CreateInitializer()
        {
            return new Initializer(this);
        }

        /// <summary>
        /// Local class implementing <see cref="IFogRowInitializer"/>
        /// </summary>
        private class Initializer : IFogRowInitializer
        {
            /// <summary>
            /// Associated row
            /// </summary>
            private FogRow m_row;

            /// <summary>
            /// Constructor
            /// </summary>
            public Initializer(FogRow row)
            {
                m_row = row;
            }

            /// <summary>
            /// Destructor
            /// </summary>
            ~Initializer()
            {
                Dispose(false);
            }

            #region IFogRowInitializer Members

            /// <summary>
            /// Writes straight into the values array, with no equality check, status change or
            /// event, for filling a row as it is built.
            /// </summary>
            public new object this[int index]
            {
                get { return m_row.m_values[index]; }
                set { m_row.m_values[index] = value; }
            }

            /// <summary>
            /// OID of the row to initialize
            /// </summary>
            public int Oid
            {
                get { return m_row.OID; }
                set { m_row.OID = value; }
            }

            /// <summary>
            /// Shape of the row
            /// </summary>
            public IGeometry Shape
            {
                get { return m_row.Shape; }
                set { m_row.Shape = value; }
            }

            #endregion

            #region IDisposable Members

            /// <summary>
            /// Dispose this object
            /// </summary>
            public void Dispose()
            {
                Dispose(true);
            }

            /// <summary>
            /// Dispose the object
            /// </summary>
            /// <param name="disposing">true if resources should be disposed, false if not</param>
            private void Dispose(bool disposing)
            {
                // The finalizer only drops the row reference; SuppressFinalize skips it after an
                // explicit Dispose.
                if (disposing)
                    GC.SuppressFinalize(this);

                m_row = null;
            }

            #endregion
        }
        #endregion
    }
}
