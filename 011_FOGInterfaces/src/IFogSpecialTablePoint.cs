using System;
using ESRI.ArcGIS.esriSystem;

namespace FOG.Interfaces
{
    /// <summary>
    /// Special table points are shared between different fog objects
    /// </summary>
    public interface IFogSpecialTablePoint
    {
        IFogSpecialTablePoint Clone();
        /// <summary>
        /// Returns a copy with values formatted by the formatter.
        /// </summary>
        IFogSpecialTablePoint CloneAndFormat(IFogDoubleFormater formatter);

        /// <summary>
        /// X, Y and Z packed in an ArcObjects WKSPointZ.
        /// </summary>
        WKSPointZ ToEsriPoint();
        void FromEsriPoint(WKSPointZ point, IFogDoubleFormater formatter);

        /// <summary>
        /// Raised when the point's values change.
        /// </summary>
        event EventHandler Changed;
    }
}
