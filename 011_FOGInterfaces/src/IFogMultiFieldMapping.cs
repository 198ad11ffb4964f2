using ESRI.ArcGIS.Geodatabase;

namespace FOG.Interfaces
{
  /// <summary>
  /// Maps field to collection of fields.
  /// Makes sense in the case of one-field-to-many, as no
  /// reverse operation can be done well
  /// </summary>
  public interface IFogMultiFieldMapping
  {
    ITable Source { get; set; }
    ITable Target { get; set; }

    /// <summary>
    /// One target field takes several source fields.
    /// </summary>
    void Map(string targetFieldName, params string[] sourceFieldNames);

    /// <summary>
    /// All source indices for the target index.
    /// </summary>
    int[] GetSourceIndices(int targetIndex);
  }
}
