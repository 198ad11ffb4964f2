namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFOGInsertUpdateSortingFilter.
  /// </summary>
  public interface IFogInsertUpdateSortingFilter
  {
    /// <summary>
    /// True when the entity with this id may not be inserted.
    /// </summary>
    bool CantInsertEntity(IFogUniqueRowId rowId);
    /// <summary>
    /// True when the entity with this id may not be updated.
    /// </summary>
    bool CantUpdateEntity(IFogUniqueRowId id);
  }
}
