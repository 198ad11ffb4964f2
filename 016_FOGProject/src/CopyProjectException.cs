/*
 * Serializable exception carrying an optional message and inner exception; it adds no data of its
 * own to the base Exception.
 */
using System;

namespace FOG.Project
{
    [Serializable]
    public class CopyProjectException : Exception
    {
        public CopyProjectException()
        {
        }

        public CopyProjectException(string message) : base(message)
        {
        }

        public CopyProjectException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
