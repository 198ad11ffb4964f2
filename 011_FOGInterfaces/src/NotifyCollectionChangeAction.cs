namespace FOG.Interfaces
{
    /// <summary>
    /// Kind of change made to a collection.
    /// </summary>
    public enum NotifyCollectionChangeAction
    {
        AddSingle,
        AddRange,
        Remove,
        Replace,
        Reset,
        // other spellings the callers use
        Add = AddSingle,
        Clear = Reset,
    }
}
