namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFOGItemEditorFilter.
  /// </summary>
  public interface IFogItemEditorFilter
  {
    string ElementName { get; set; }

    string Id { get; set; }

    /// <summary>
    /// Value of the filtering field used to choose the items to edit.
    /// </summary>
    object FilteringFieldValue { get; set; }
  }
}
