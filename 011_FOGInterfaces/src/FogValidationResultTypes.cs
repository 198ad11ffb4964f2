namespace FOG.Interfaces
{
    /// <summary>
    /// Types of the fog validation results.
    /// </summary>
    public enum FogValidationResultTypes : int
    {
        None = 0,

        /// <summary>
        /// Not a flags enum, so a result carries a single type.
        /// </summary>
        Critical = 1,

        /// <summary>
        /// Question with the possible answers Yes and No, default: Yes
        /// </summary>
        YesNoQuestion = 2,

        Warning = 3,
        // other spellings the callers use
        Nothing = None,
        OK = None,
        Valid = None,
        Error = Critical,
        ERROR = Critical,
        Notification = YesNoQuestion,
        WARNING = Warning,
    }
}
