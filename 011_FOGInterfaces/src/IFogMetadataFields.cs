/*
 * Gets and sets metadata values by property name, tests whether a value differs, initializes
 * defaults, and has hooks around serialization.
 */
namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFogMetadataFields.
  /// </summary>
  public interface IFogMetadataFields
  {
    void InitializeByDefault();


    bool IsDifferentValue(string propertyName, object propertyValue);

    void SetValue(string propertyName, object propertyValue);

    object GetValue(string propertyName);

    void OnAfterDeserialize();

    void OnBeforeSerialize();
  }
}
