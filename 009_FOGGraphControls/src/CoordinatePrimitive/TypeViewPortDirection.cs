namespace FOG.GraphControls.CoordinatePrimitive
{
    /// <summary>
    /// Направление отображения ViewPort (в данном контексте указывается направление 
    /// оси ординат.
    /// </summary>
    public enum TypeViewPortDirection
    {
        /// <summary>
        /// Прямое направление оси (y растет снизу вверх) 
        /// как в экранных координатах
        /// </summary>
        Forward,

        /// <summary>
        /// Обратное направление оси y (y растет сверху вниз, 
        /// как в указанном графическом устройстве)
        /// </summary>
        Reverse
    }
}
