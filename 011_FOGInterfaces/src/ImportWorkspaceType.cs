namespace FOG.Interfaces
{
    /// <summary>
    /// Тип рабочей области импорта БД формата Mouse 2005
    /// </summary>
    public enum ImportWorkspaceType
    {
        /// <summary>
        /// Тип неизвестен
        /// </summary>
        Unknown,
        /// <summary>
        /// Географическая база данных
        /// </summary>
        GDB,
        /// <summary>
        /// Персональная база данных MS Access
        /// </summary>
        MDB,
        /// <summary>
        /// База данных формата AutoCAD
        /// </summary>
        CAD,
        /// <summary>
        /// База данных в формате shp Shape File
        /// </summary>
        Shapefile,
        /// <summary>
        /// Иной формат
        /// </summary>
        Other,
        // other spellings the callers use
        Undefined = Unknown,
        FileGeodatabase = GDB,
        Geodatabase = GDB,
        AccessDatabase = MDB,
        GdbPersonalGeodatabase = MDB,
        CadFile = CAD,
        Autocad = CAD,
        Cad = CAD,
        Fog4Hystem = CAD,
        ShapeFile = Shapefile,
        SHP = Shapefile,
        Spreadsheet = Other,
        Excel = Other,
        // names whose meaning the callers leave open: members of their own
        GdbFeatureClass = 6,
        AccessPathSingleTable = 7,
        AccessSingleTable = 8,
        FOG5 = MDB,
        IEXPORT = MDB,
        // names of the HystemExtran project type whose meaning the callers leave open: members of their own
        Extern = 9,
        DataBase = 10,
    }
}
