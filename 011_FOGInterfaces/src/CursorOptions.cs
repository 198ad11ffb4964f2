namespace FOG.Interfaces
{
    /// <summary>
    /// Picks which rows a cursor returns, relative to the current selection.
    /// </summary>
    public enum CursorOptions : int
    {
        All = 0,
        Selected = 1,
        Unselected = 2,
    }
}
