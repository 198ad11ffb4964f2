namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFOGGroupEditedObjectParameters.
  /// </summary>
  public interface IFogGroupEditedObjectParameters
  {
    /// <summary>
    /// True when the object was loaded from the current selection.
    /// </summary>
    bool IsFromSelection { get; set; }
    
    bool IsUsed { get; set; }
  }
}
