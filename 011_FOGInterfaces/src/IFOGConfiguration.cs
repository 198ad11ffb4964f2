namespace FOG.Interfaces
{
    /// <summary>
    /// Коллекция заданий для задач конфигурации
    /// </summary>
    public interface IFOGConfiguration : IFOGBaseProjectConfiguration
    {
        /// <summary>
        /// Identifier of the configuration.
        /// </summary>
        string ID { get; set; }
        string Caption { get; set; }
        IFOGTasks Tasks { get; }
    }
}
