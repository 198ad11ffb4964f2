/*
 * Applies a value to a control identified by name.
 */
namespace FOG.Interfaces
{
  public interface IFogObjectControlImpl
  {
    void ApplyValueToControl(string sName, object value);
  }
}
