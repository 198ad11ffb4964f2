using System;

namespace FOG.Common
{
    /// <summary>
    /// represents an exception for some message
    /// </summary>
    public class MessageException : Exception
    {
        /// <inheritdoc/>
        public MessageException(string message) : base(message)
        {
        }
    }
}
