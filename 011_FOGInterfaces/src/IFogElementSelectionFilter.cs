namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFogElementSelectionFilter.
  /// </summary>
  public interface IFogElementSelectionFilter
  {
    /// <summary>
    /// Call before IsInvalidId so the filter knows which element to check ids against.
    /// </summary>
    void InitializeForElement(IFogElement element);

    /// <summary>
    /// True when the id must be rejected for the initialized element.
    /// </summary>
    bool IsInvalidId(string id);
  }
}
