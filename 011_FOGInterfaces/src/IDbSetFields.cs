/*
 * Field collection of a data layer set, enumerable and indexed by FOG name or ESRI index. Its
 * lookups translate FOG names into ESRI indexes, names and fields.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Interfaces
{
    public interface IDbSetFields : IEnumerable<IDbSetField>
    {
        IFogDataLayerSet Element { get; }

        bool IsExist(string fogName);

        int FindESRIIndex(string fogName);

        string FindESRIName(string fogName);

        IField FindESRIField(string fogName);

        /// <summary>
        /// The qualified and layer name lookups each have a FOG-name overload and an ESRI-index
        /// overload.
        /// </summary>
        string GetQualifiedESRIName(string fogName);

        string GetQualifiedESRIName(int esriIndex);

        string FindESRILayerFieldName(string fogName);

        string FindESRILayerFieldName(int esriIndex);

        
        string IDFieldName { get; }
        string FaceIDFieldName { get; }

        /// <summary>
        /// OID and shape names come in plain, qualified and layer forms.
        /// </summary>
        string OIDFieldName { get; }
        string QualifiedOIDFieldName { get; }
        string LayerOIDFieldName { get; }

        string ShapeFieldName { get; }
        string QualifiedShapeFieldName { get; }
        string LayerShapeFieldName { get; }

        string LengthFieldName { get; }

        string AreaFieldName { get; }

        IDbSetField this[string fogName] { get; }
        IDbSetField this[int esriIndex] { get; }
    }
}
