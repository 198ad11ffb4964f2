using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Interfaces
{
    /// <summary>
    /// Converts the values of the source fields matching one target field while data is copied.
    /// </summary>
    public interface IFieldDataConverter
    {
        /// <summary>
        /// Names of the source fields that correspond to the target field.
        /// </summary>
        ICollection<string> CorrespondingFields { get; }

        object ConvertFieldValue(object value, IField sourceField, IField targetField, bool tryToConvertValues);

        /// <summary>
        /// Index of the source field that fits the target field best; -1 when none fits.
        /// </summary>
        int GetAppropriateFieldIndex(IFields fields);
        int GetAppropriateFieldIndex(IList<string> fields);

        void AddField(string fieldName, object rule);
        void AddField(string fieldName);
    }
}
