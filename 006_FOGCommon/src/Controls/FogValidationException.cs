using System;

namespace FOG.Common.Controls
{
    /// <summary>
    /// The exception that is thrown when semantical 
    /// processing error occurs.
    /// </summary>
    public class FogValidationException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FogValidationException"/> class.
        /// </summary>
        /// <param name="message">
        /// Exception message.
        /// </param>
        public FogValidationException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FogValidationException"/> class.
        /// </summary>
        /// <param name="format">
        /// Format of exception message.
        /// </param>
        /// <param name="parameters">
        /// Parameters of exception message.
        /// </param>
        public FogValidationException(string format, params object[] parameters)
            :
            base(string.Format(format, parameters))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FogValidationException"/> class.
        /// </summary>
        /// <param name="message">
        /// Exception message.
        /// </param>
        /// <param name="innerEx">
        /// Inner exception.
        /// </param>
        public FogValidationException(string message, Exception innerEx)
            : base(message, innerEx)
        {
        }
    }
}
