/*
 * Defines a base for formats that show special objects as tables: subclasses register their
 * columns and implement typed value access, while the explicit IFogTableBasedSpecialObjectFormat
 * members accept any special object. Those members first cast it to IFogTableBasedSpecialItem,
 * then forward to the abstract GetValue and SetValue. Change detection reuses the same read path.
 */
using System;
using System.Collections.Generic;
using FOG.Interfaces;
using System.Windows.Forms;
using FOG.Common.Properties;
using FOG.Common;

namespace FOG.Project.HystemExtran7.SpecificObjects
{
    /// <summary>
    /// Basic class for open channel formats
    /// </summary>
    public abstract class FogTableBasedSpecialItemFormat : IFogTableBasedSpecialObjectFormat, IFogSpecialObjectVisualizationFormat, IFogColumnCollection
    {
        /// <summary>
        /// Columns exposes this list directly, so columns appear in the order subclasses called
        /// AddColumn.
        /// </summary>
        private readonly List<IFogSpecialObjectTableColumn> m_columns = new List<IFogSpecialObjectTableColumn>();
        
        public string UnitX { get; protected set; }

        public string UnitY { get; protected set; }


        protected FogTableBasedSpecialItemFormat()
        {
        }


        /// <summary>
        /// No duplicate check is made: a column added twice is listed twice in Columns.
        /// </summary>
        protected void AddColumn(IFogSpecialObjectTableColumn column)
        {
            m_columns.Add(column);
        }


        public abstract object GetValue(IFogTableBasedSpecialItem tabularItem, int index, IFogSpecialObjectTableColumn column);


        public abstract void SetValue(IFogTableBasedSpecialItem tabularItem, int index, IFogSpecialObjectTableColumn column, 
            object value);


        public IEnumerable<IFogSpecialObjectTableColumn> Columns
        {
            get { return m_columns; }
        }


        public abstract bool ContainsInterconnectedValues { get; }


        /// <summary>
        /// Reads the stored value through the interface GetValue, so a non-tabular object throws
        /// before any comparison. Returns true only when CommonUtils.AreObjectsEqual reports the
        /// stored and given values as different.
        /// </summary>
        bool IFogTableBasedSpecialObjectFormat.IsNewValue(IFogTableBasedSpecialObject specialObject, int index,
            IFogSpecialObjectTableColumn column, object value)
        {
            object oldValue = ((IFogTableBasedSpecialObjectFormat)this).GetValue(specialObject, index, column);

            return !CommonUtils.AreObjectsEqual(oldValue, value);
        }


        object IFogTableBasedSpecialObjectFormat.GetValue(IFogTableBasedSpecialObject specialObject, int index,
            IFogSpecialObjectTableColumn column)
        {
            IFogTableBasedSpecialItem tabularItem = AssignToNativeType(specialObject);
            return GetValue(tabularItem, index, column);
        }


        void IFogTableBasedSpecialObjectFormat.SetValue(IFogTableBasedSpecialObject specialObject, int index,
            IFogSpecialObjectTableColumn column, object value)
        {
            IFogTableBasedSpecialItem tabularItem = AssignToNativeType(specialObject);
            SetValue(tabularItem, index, column, value);
        }


        /// <summary>
        /// The is-check is false for null too, so a null argument also gets ArgumentException
        /// rather than reaching the subclass.
        /// </summary>
        private IFogTableBasedSpecialItem AssignToNativeType(IFogTableBasedSpecialObject specialObject)
        {
            if (!(specialObject is IFogTableBasedSpecialItem))
                throw new System.ArgumentException(
                    "Parameter must implement IHe7TabularDataItem", 
                    "specialObject");

            return (IFogTableBasedSpecialItem)specialObject;
        }
    }
}
