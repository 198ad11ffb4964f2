namespace FOG.Interfaces
{
    /// <summary>
    /// Application tool codes displayed in the chart.
    /// </summary>
    public enum FogChartToolCode : int
    {
        /// <summary>
        /// None is -1, so that 0 stays free for EditMode.
        /// </summary>
        None = -1,
        EditMode = 0,
        Select = 1,
        Pan = 2,
        ZoomIn = 3,
        ZoomOut = 4,
        Add = 5,
        Modify = 6,
        Delete = 7,
        // other spellings the callers use
        NONE = None,
            EditObject = EditMode, Identify = EditMode,
            Slider = None, Pointer = Select,
        // names whose meaning the callers leave open: members of their own
        TimeSlicer = 9,
    }
}
