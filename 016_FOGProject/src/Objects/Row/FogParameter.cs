/*
 * Abstract parameter row with a string ID, which also serves as its ToString text.
 */
using System;
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;

namespace FOG.Project.Objects.Row
{
    public abstract class FogParameter : FogParameterBuffer, IFogParameter
    {
        protected FogParameter(IFogRow row)
            : base(row)
        {
            Row = row;
        }

        protected FogParameter(IRowBuffer esriRow, IFogElement element)
            : base(esriRow, element)
        {
        }

        public abstract string ID { get; }

        public abstract void AssignId(string newId);
        
        /// <summary>
        /// Subparameters registered here forward their PropertyChanged to this parameter, so a
        /// change inside one is reported as a change of the whole parameter.
        /// </summary>
        protected void RegisterDependentSubparameter(IFogParameterBuffer subparameter)
        {
            subparameter.PropertyChanged += OnSubparameterPropertyChanged;
        }

        void OnSubparameterPropertyChanged(object sender, EventArgs e)
        {
            OnPropertyChanged();
        }

        public override string ToString()
        {
            return ID;
        }
    }
}
