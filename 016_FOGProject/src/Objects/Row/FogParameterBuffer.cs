using System;
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;

namespace FOG.Project.Objects.Row
{
    /// <summary>
    /// A row provider whose values are set through SetRowValue, each change raising PropertyChanged.
    /// </summary>
    public abstract class FogParameterBuffer : FogRowProvider, IFogParameterBuffer
    {
        protected FogParameterBuffer(IFogRow row)
            : base(row)
        {
        }

        protected FogParameterBuffer(IRowBuffer esriRow, IFogElement element)
            : base(esriRow, element)
        {
        }

        public event EventHandler PropertyChanged;

        /// <summary>
        /// Writes the value to the row field of the given internal name and reports the change;
        /// a value the row keeps as equal to the one it holds is no change.
        /// </summary>
        protected void SetRowValue(string internalFieldName, object value)
        {
            object previous = Row[internalFieldName];
            Row[internalFieldName] = value;
            if (!ReferenceEquals(previous, Row[internalFieldName]))
            {
                OnPropertyChanged();
            }
        }

        protected void OnPropertyChanged()
        {
            EventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
