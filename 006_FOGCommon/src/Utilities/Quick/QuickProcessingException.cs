/*
 * Exception for failures in the quick processing utilities, following the standard serializable
 * exception pattern.
 */
using System;
using System.Runtime.Serialization;

namespace FOG.Common.Utilities.Quick
{
    [Serializable]
    public class QuickProcessingException : Exception
    {
        public QuickProcessingException() {}

        public QuickProcessingException(string message) : base(message)
        {
        }

        public QuickProcessingException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Needed to rebuild the exception when it is deserialized.
        /// </summary>
        protected QuickProcessingException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
