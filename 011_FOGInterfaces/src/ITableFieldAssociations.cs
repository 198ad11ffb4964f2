// The interface name is written with a Cyrillic "с" in "Assoсiations", as its implementer names it.
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Interfaces
{
    /// <summary>
    /// Field rules for copying the rows of one external table into one element.
    /// </summary>
    public interface ITableFieldAssoсiations
    {
        /// <summary>
        /// Internal names of the target fields that have a rule.
        /// </summary>
        IEnumerable<string> DefinedMappingTargets { get; }

        string ExternalTableName { get; }

        /// <summary>
        /// Copies the values of an external row into a new buffer; false when a value failed.
        /// </summary>
        bool CopyFeatureValues(IRow extFeature, IRowBuffer fogFBuffer, IFogFieldMapping fieldMapping, IFogImportOptions options);
    }
}
