/*
 * Reports whether a setting was modified, and lets callers clear that state.
 */
namespace FOG.Interfaces
{
  public interface IModifiableSetting
  {
    bool IsModified { get; }

    void SetUnmodified();
  }
}
