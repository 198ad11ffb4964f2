/*
 * Defines the severity levels of validation results and the merge options, where Full is an alias
 * of UpdateAppend.
 */
using Evdania.Extran.Database;

namespace Evdania.Business.Framework
{
    /// <summary>
    /// Validierungstype
    /// </summary>
    public enum ValidationType
    {
        Information = 0,
        Warning = 1,
        Error = 2,
        Fatal = 3
    }

    public enum EMergeOption
    {
        UpdateAppend = 0,   // default option!
        AppendOnly = 1,
        UpdateOnly = 2,
        Full = UpdateAppend   // append and update
    }
}
