/*
 * Receives value-change notices: a property of the object itself with its new value, or a named
 * property of an external group.
 */
namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFOGObjectBroadcastableEvents.
  /// </summary>
  public interface IFogObjectBroadcastableEvents
  {
    void OnObjectValueChanged(string propertyName, object newValue);

    void OnExternalObjectValueChanged(string objectGroupName, string externalPropertyName);	
  }
}
