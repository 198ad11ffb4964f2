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
        Center = 2
    }
   
}
