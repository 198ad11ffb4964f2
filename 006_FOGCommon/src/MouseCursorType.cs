namespace FOG.Common
{
    /// <summary>
    /// The system cursors ApplicationContext.GetMouseCursor sets (IMouseCursor.SetCursor ids).
    /// </summary>
    public enum MouseCursorType
    {
        /// <summary>The arrow.</summary>
        DefaultCursor = 0,

        /// <summary>The hourglass.</summary>
        Busy = 2,

        /// <summary>The hourglass, set by the code while it works.</summary>
        ProgrammedWait = Busy,
    }
}
