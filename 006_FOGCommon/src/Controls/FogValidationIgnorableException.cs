using System;

namespace FOG.Common.Controls
{
    /// <summary>
    /// Exception that could be ignored by form.
    /// It usually is thrown when an action has been cancelled by the user.
    /// </summary>
    public class FogValidationIgnorableException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FogValidationIgnorableException"/> class.
        /// </summary>
        /// <param name="message">
        /// The message that describes the error.
        /// </param>
        public FogValidationIgnorableException(string message)
            : base(message)
        {
        }
    }
}
