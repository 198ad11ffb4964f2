/*
 * Declares change, create and delete events of an object class, plus a parameterless Release.
 */
namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFOGObjectClassEvents.
  /// </summary>
  public interface IFogObjectClassEvents
  {
    event IFOGObjectClassEvents_OnChangeEventHandler OnChange;
    event IFOGObjectClassEvents_OnCreateEventHandler OnCreate;
    event IFOGObjectClassEvents_OnDeleteEventHandler OnDelete;

    void Release();
  }
}
