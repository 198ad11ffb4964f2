/*
 * An exception type derived from FOGException, with constructors taking no arguments, a message,
 * or a message with an inner exception; it adds no data of its own.
 */
using System;
using FOG.Common;

namespace FOG.Project
{
    [Serializable]
    public class NotConnectedPathException : FOGException
    {
        public NotConnectedPathException()
        { }

        public NotConnectedPathException(string message)
            : base(message)
        { }

        public NotConnectedPathException(string message, Exception inner)
            : base(message, inner)
        { }
    }
}
