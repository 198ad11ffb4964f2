/*
 * One field of a data layer set, linking its FOG internal name to the ESRI field, index, domain
 * and type. It also carries flags for the id, OID, shape, length and area roles.
 */
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Interfaces
{
    public interface IDbSetField
    {
        /// <summary>
        /// Fields points back to the collection that owns this field.
        /// </summary>
        IDbSetFields Fields { get; }

        string ESRIName { get; }

        string QualifiedESRIName { get; }

        string ESRILayerFieldName { get; }

        int ESRIIndex { get; }

        IField ESRIField { get; }

        IDomain ESRIDomain { get; }

        object DefaultValue { get; }

        esriFieldType ESRIFieldType { get; }

        string InternalName { get; } // FOG, eg INFOPOINTID

        StructureFieldType StructureFieldType { get; }

        bool IsDomain { get; }

        bool IsIDField { get; }

        bool IsOIDField { get; }

        bool IsShapeField { get; }

        bool IsLengthField { get; }

        bool IsAreaField { get; }
    }
}
