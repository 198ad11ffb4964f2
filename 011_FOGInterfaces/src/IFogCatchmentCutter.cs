/*
 * Declares a cut-out operation on a selection geometry within a settable structure, with a
 * CanCutOut check. The overload that takes area types carries an Obsolete attribute.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
    public interface IFogCatchmentCutter
    {
        IFogStructure Structure { get; set; }

        bool CanCutOut { get; }

        void CutOut(IGeometry selection);

        [Obsolete("Do not use!")]
        void CutOut(IGeometry selection, IEnumerable<IFogRunoffSourceAreaType> areaTypes);
    }
}
