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
        Inside = Top,
        BottomLevel = Bottom,
        Axis = Bottom,
        Outside = Bottom,
        PIPE_INVERT = Bottom,
        Middle = Center,
        CenterLevel = Center,
        BottomHalf = Center,
        Average = Center,
            // the callers leave its position open: a location of its own
            DATUM = 3,
    }
   
}
