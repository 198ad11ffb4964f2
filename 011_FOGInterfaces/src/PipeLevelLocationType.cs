namespace FOG.Interfaces
{
    /// <summary>
    /// Расположение уровня сети относительно дна (в терминологии Galrovel-Mouse RsvLocationType)
    /// </summary>
    public enum PipeLevelLocationType : short
    {
        /// <summary>
        /// Вершина
        /// </summary>
        Top = 0,
        /// <summary>
        /// Дно
        /// </summary>
        Bottom = 1,
        /// <summary>
        /// Центр
        /// </summary>
        Center = 2,
        // other spellings the callers use
        TopLevel = Top,
        Crown = Top,
        Roof = Top,
        Outside = Top,
        BottomLevel = Bottom,
        Axis = Bottom,
        Inside = Bottom,
        PIPE_INVERT = Bottom,
        Middle = Center,
        CenterLevel = Center,
        BottomHalf = Center,
        Average = Center,
        // names whose meaning the callers leave open: members of their own
        DATUM = 3,
        none = 4,
    }
   
}
