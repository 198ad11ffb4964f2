using System;

namespace Evdania.Business.Framework
{
    /// <summary>
    /// Klasse zur Speicherung der Argumente im RaiseValidationFailed-Event.
    /// </summary>
    public sealed class ValidationFailedEventArgs : System.EventArgs
    {
        /// <summary>
        /// Ergebnis der fehlgeschlagenen Validierung
        /// </summary>
        public ValidateResult Result { get; internal set; }
    }
}
