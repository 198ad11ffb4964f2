/*
 * Exception for a missing object row, with a message and optionally the exception that caused it.
 */
using System;

namespace FOG.Project.Objects.Object
{
    class FogObjectRowDoesNotExistException : Exception
    {
        public FogObjectRowDoesNotExistException(string message, Exception innerException)
            :base(message, innerException)
        { }

        public FogObjectRowDoesNotExistException(string message)
            : base(message)
        { }
    }
}
