/*
 * Carries a database failure message with an integer error number; the one-argument constructor
 * sets that number to DB_UNKNOWN, and the other constructors store the number the caller passes.
 */
using System;

namespace Evdania.Extran.Database
{
    /// <summary>
    /// A failure of a database operation; ErrorNumber holds an EvdaniaDatabaseExceptionCode.
    /// </summary>
    [Serializable]
    public class EvdaniaDatabaseException : Exception
    {
        /// <summary>
        /// ErrorNumber becomes 0, the value of DB_UNKNOWN.
        /// </summary>
        public EvdaniaDatabaseException(string message)
            : this(message, (int)EvdaniaDatabaseExceptionCode.DB_UNKNOWN)
        {
        }

        public EvdaniaDatabaseException(string message, int errorNumber)
            : base(message)
        {
            ErrorNumber = errorNumber;
        }

        public EvdaniaDatabaseException(string message, int errorNumber, Exception innerException)
            : base(message, innerException)
        {
            ErrorNumber = errorNumber;
        }

        public int ErrorNumber { get; }
    }
}
