namespace Evdania.Extran.Database
{
    /// <summary>
    /// Error numbers carried by EvdaniaDatabaseException.
    /// </summary>
    public enum EvdaniaDatabaseExceptionCode
    {
        /// <summary>No number given.</summary>
        DB_UNKNOWN = 0,

        /// <summary>The database file could not be opened or read (e.g. locked by another process).</summary>
        DB_READERROR = 1,

        /// <summary>The file is no model database.</summary>
        DB_NOMODELDB = 2,

        /// <summary>The database file does not exist and may not be created.</summary>
        DB_NOTFOUND = 3
    }
}
