namespace FOG.Interfaces
{
    /// <summary>
    /// Типы модулей лицензии
    /// </summary>
    public enum LicenseModuleType
    {
        /// <summary>
        /// Гидравлический расчет
        /// </summary>
        HystemExtran = 1,
        /// <summary>
        /// Нормативные расчеты
        /// </summary>
        Mouse = 2,
        /// <summary>
        /// Порезервуарный расчет
        /// </summary>
        Epanet = 3,
        /// <summary>
        /// Базовые модули
        /// </summary>
        Core = 4,
        /// <summary>
        /// Порезервуарный расчет
        /// </summary>
        MouseRunoff = 5,
        // other spellings the callers use
        Extran = HystemExtran,
        FileModel = HystemExtran,
        Model = Mouse,
        FogCore = Core,
        Modular = Core,
        DcfMapMaker = Core,
        // no module of its own (a project type without a factory): the core licence answers for it
        LicenseModuleNone = Core,
        BaseDevelop = Core,
        // a module that needs no licence
        Free = 6,
    }
}
