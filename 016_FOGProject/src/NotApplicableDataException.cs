/*
 * An exception type with a default constructor and one that takes a message; it adds no data of
 * its own.
 */
using System;

namespace FOG.Project
{
    [Serializable]
    public class NotApplicableDataException : Exception
    {
        public NotApplicableDataException()
            : base()
        { }

        public NotApplicableDataException(string message)
            : base(message)
        { }
    }
}
