using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace FOG.Interfaces
{
    /// <summary>
    /// Тип объекта ("Auxiliary","Catchment", "CrossSection", "Parameter", "Simulation", "Site", "Structure", "TabularData", "TimeSeries", "Unknown"
    /// </summary>
    [DataContract(Name="ObjectClassType", Namespace="http://www.galrovel.no")]
    public enum ObjectClassType
    {
        /// <summary>
        /// Неизвестно
        /// </summary>
        [XmlEnum("Unknown")]
        [EnumMember(Value="Unknown")]
        Unknown = 0,
        /// <summary>
        /// Поперечное сечение
        /// </summary>
        [XmlEnum("CrossSection")]
        [EnumMember(Value="CrossSection")]
        CrossSection = 1,
        /// <summary>
        /// Табличные данные
        /// </summary>
        [XmlEnum("TabularData")]
        [EnumMember(Value="TabularData")]
        TabularData = 2,
        /// <summary>
        /// Временной ряд
        /// </summary>
        [XmlEnum("TimeSeries")]
        [EnumMember(Value="TimeSeries")]
        TimeSeries = 3,
        /// <summary>
        /// Гидравлический объект
        /// </summary>
        [XmlEnum("Structure")]
        [EnumMember(Value="Structure")]
        Structure = 4,
        /// <summary>
        /// Бассейн стока
        /// </summary>
        [XmlEnum("Catchment")]
        [EnumMember(Value="Catchment")]
        Catchment = 5,
        /// <summary>
        /// Объект-выпуск (Спецобъекты в терминологии Info Works)
        /// </summary>
        [XmlEnum("Site")]
        [EnumMember(Value="Site")]
        Site = 6,
        /// <summary>
        /// Результат расчета
        /// </summary>
        [XmlEnum("Simulation")]
        [EnumMember(Value="Simulation")]
        Simulation = 7,
        /// <summary>
        /// Параметр
        /// </summary>
        [XmlEnum("Parameter")]
        [EnumMember(Value="Parameter")]
        Parameter = 8,
        /// <summary>
        /// Вспомогательный объект расчета
        /// </summary>
        [XmlEnum("Auxiliary")]
        [EnumMember(Value="Auxiliary")]
        Auxiliary = 9,        
        // other spellings the callers use
        [XmlIgnore] None = Unknown,
        [XmlIgnore] NoneClass = Unknown,
        [XmlIgnore] StructureClass = Structure,
        [XmlIgnore] eCatchment = Catchment,
    }
}
