using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Carto;

namespace FOG.Interfaces
{
    /// <summary>
    /// This interface extends the IFieldMapping interface.
    /// It provides additional methods to map field converters to target fields
    /// and get the converters back.
    /// </summary>
    public interface IFieldMappingWithConverters : IFogFieldMapping
    {
        /// <summary>
        /// Binds a value converter to a target field by name; GetTargetConverter reads it back by
        /// the field's index.
        /// </summary>
        void MapConverterToTarget(string targetFieldName, IFogValueConverter converter);

        IFogValueConverter GetTargetConverter(int targetIndex);
    }
}
