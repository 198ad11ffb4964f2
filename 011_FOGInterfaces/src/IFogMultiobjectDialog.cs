namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFOGMultiobjectDialog.
  /// </summary>
  public interface IFogMultiobjectDialog
  {
    /// <summary>
    /// Adds a new structure for the object group to the dialog.
    /// </summary>
    void AddNewStructure(IFogObjectGroup objectGroup);
  }
}
