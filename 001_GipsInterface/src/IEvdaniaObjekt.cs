using System;

namespace Gips.Interface
{
    /// <summary>
    /// This is a named, database-backed object. Id holds the database key, and LastModified records
    /// the last change.
    /// </summary>
    public interface IEvdaniaObjekt
    {
        /// <summary>
        /// Eindeutiger Bezeichner 
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// ID aus Datenbank 
        /// </summary>
        int Id { get; set; }

        /// <summary>
        /// Kommentar 
        /// </summary>
        string Kommentar { get; set; }

        /// <summary>
        /// Zeitpunkt der letzten Änderung 
        /// </summary>
        DateTime LastModified { get; set; }
    }
}
