namespace FOG.Interfaces
{
    /// <summary>
    /// Values after Unknown number implicitly from 1, so inserting a member shifts the later ones.
    /// </summary>
    public enum FogRowStatuses : int
    {
        Unknown = 0,
        Created,
        Deleted,
        Modified,
        Unchanged
    }
}
