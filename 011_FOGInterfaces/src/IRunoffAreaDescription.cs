/*
 * Describes a runoff area through its assignment, element name, connection point geometry, ID and
 * OID, parent area, selection state and row. GetAdditionalValuesFromRowBuffer reads further values
 * from a geodatabase row buffer for the given area element.
 */
using System;

namespace FOG.Interfaces
{
    public interface IRunoffAreaDescription
    {
        IFogRunoffAreaAssignment Assignment { get; }

        String ElementName { set; get; }

        ESRI.ArcGIS.Geometry.IGeometry GeometryForConnectionPoint { set; get; }

        void GetAdditionalValuesFromRowBuffer(ESRI.ArcGIS.Geodatabase.IRowBuffer rowBuffer, IFogElement areaElement);
        String ID { get; }

        Int32 OID { set; get; }

        IRunoffAreaDescription ParentArea { set; get; }

        Boolean Selected { set; get; }

        IFogRow Row { get; }
    }
}
