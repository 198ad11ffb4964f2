/*
 * Pairs fields of a target table with fields of a source table, by name through Map and TryMap or
 * by index through MapIndices; the mapping is read back as target and source indices.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFogFieldMapping.
  /// </summary>
  public interface IFogFieldMapping
  {
    ITable Source { get; set; }
    ITable Target { get; set; }
    void Map(string targetFieldName, string sourceFieldName);
    void MapIndices(int targetFieldIndex, int sourceFieldIndex);
    void TryMap(string targetFieldName, string sourceFieldName);
    int GetSourceIndex(int targetIndex);
    IEnumerable<int> MappedTargetIndices { get; }
    IEnumerable<int> GetMappedSourceIndices();
  }
}
