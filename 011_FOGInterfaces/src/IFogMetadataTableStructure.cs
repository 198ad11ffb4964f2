/*
 * Loads an XML configuration of metadata fields, lists all field keys and the keys to copy, and
 * returns field descriptions by index or name.
 */
namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFogMetadataTableStructure.
  /// </summary>
  public interface IFogMetadataTableStructure
  {
    void LoadXmlConfiguration();

    string[] GetAllFieldKeys();

    string[] GetFieldKeysToCopy();

    IMetadataFieldDescription GetFieldDescription(int index);

    IMetadataFieldDescription GetFieldDescription(string fogName);

    int FieldsCount { get; }
  }
}
