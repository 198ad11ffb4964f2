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
        // names whose meaning the callers leave open: members of their own
        [XmlEnum("Model")]
        [EnumMember(Value="Model")]
        Model = 10,
        [XmlEnum("Misc")]
        [EnumMember(Value="Misc")]
        Misc = 11,
        [XmlEnum("Mo")]
        [EnumMember(Value="Mo")]
        Mo = 12,
        [XmlEnum("Object")]
        [EnumMember(Value="Object")]
        Object = 13,
        [XmlEnum("ConcreteElementClass")]
        [EnumMember(Value="ConcreteElementClass")]
        ConcreteElementClass = 14,
        [XmlEnum("VWSCollections")]
        [EnumMember(Value="VWSCollections")]
        VWSCollections = 15,
        [XmlEnum("Continuity")]
        [EnumMember(Value="Continuity")]
        Continuity = 16,
        [XmlEnum("Special")]
        [EnumMember(Value="Special")]
        Special = 17,
        [XmlEnum("Reference")]
        [EnumMember(Value="Reference")]
        Reference = 18,
        [XmlEnum("FeatureClassType")]
        [EnumMember(Value="FeatureClassType")]
        FeatureClassType = 19,
        [XmlEnum("ConnectionPointClass")]
        [EnumMember(Value="ConnectionPointClass")]
        ConnectionPointClass = 20,
        [XmlEnum("PowerAdditionClass")]
        [EnumMember(Value="PowerAdditionClass")]
        PowerAdditionClass = 21,
        [XmlEnum("BackupPowerGeneratorClass")]
        [EnumMember(Value="BackupPowerGeneratorClass")]
        BackupPowerGeneratorClass = 22,
        [XmlEnum("Catchments")]
        [EnumMember(Value="Catchments")]
        Catchments = 25,
        // other spellings the callers use
        [XmlIgnore] None = Unknown,
        [XmlIgnore] NoneClass = Unknown,
        [XmlIgnore] StructureClass = Structure,
        [XmlIgnore] eCatchment = Catchment,
        [XmlIgnore] Table = Simulation,
        // spellings of the EPANET project type: its network elements, and its consumer datasets
        [XmlIgnore] DirectConnect = Structure,
        [XmlIgnore] Dataset = Site,
        [XmlIgnore] PrimitiveObject = Structure,
        // names of the HystemExtran project type whose meaning the callers leave open: members of their own
        [XmlEnum("Measurement")]
        [EnumMember(Value="Measurement")]
        Measurement = 23,
        [XmlEnum("ElementEditor")]
        [EnumMember(Value="ElementEditor")]
        ElementEditor = 24,
    }
}
