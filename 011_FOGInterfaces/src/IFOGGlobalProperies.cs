namespace FOG.Interfaces
{
    /// <summary>
    /// Доступ к глобальным переменным
    /// </summary>
    public interface IFOGGlobalProperies
    {
        /// <summary>
        /// Получить объект глобальных свойств
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        object Get(string propertyName);

        /// <summary>
        /// Установить объект глобальных свойств
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        void Set(string propertyName, object value);
    }
}
