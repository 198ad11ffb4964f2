namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFOGManualAssignmentNewTarget.
  /// </summary>
  public interface IFogManualAssignmentNewTarget
  {
    ISimplifiedRowName TargetName { get; set; }
    /// <summary>
    /// Class of the target that the new name belongs to.
    /// </summary>
    IFogAssignTargetClass TargetClass { get; set; }
  }
}
