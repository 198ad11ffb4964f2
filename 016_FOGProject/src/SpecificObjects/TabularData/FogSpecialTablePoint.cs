using System;
using ESRI.ArcGIS.esriSystem;
using FOG.Interfaces;

namespace FOG.Project.SpecificObjects.TabularData
{
    /// <summary>
    /// Base of the points of a special object table; subclasses raise Changed through OnChanged
    /// when a value of the point changes.
    /// </summary>
    public abstract class FogSpecialTablePoint : IFogSpecialTablePoint
    {
        public event EventHandler Changed;

        protected void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public abstract IFogSpecialTablePoint Clone();

        public abstract IFogSpecialTablePoint CloneAndFormat(IFogDoubleFormater formatter);

        public abstract WKSPointZ ToEsriPoint();

        public abstract void FromEsriPoint(WKSPointZ point, IFogDoubleFormater formatter);
    }
}
