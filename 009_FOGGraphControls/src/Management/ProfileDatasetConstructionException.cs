/*
 * Reports failures while building or updating a profile dataset, with a flag telling whether the
 * message should be shown without details; both report methods return only the message.
 */
using System;

namespace FOG.GraphControls.Management
{
    /// <summary>
    /// Exception thrown when something goes wrong when constructing profile dataset.
    /// </summary>
    [Serializable]
    public class ProfileDatasetConstructionException : Exception
    {
        #region Public

        public ProfileDatasetConstructionException(string message) : base(message) { }
        public ProfileDatasetConstructionException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// The two-argument constructors leave ShowWithoutDetails false, so only this overload can
        /// set it.
        /// </summary>
        public ProfileDatasetConstructionException(string message, Exception innerException, bool showWithoutDetails)
            : this(message, innerException)
        {
            ShowWithoutDetails = showWithoutDetails;
        }

        public bool ShowWithoutDetails {get; private set; }

        public string AsWarningReport()
        {
            return Message;
        }

        public string AsErrorReport()
        {
            // The error report is identical to the warning report: the message only, with no inner
            // exception text.
            return AsWarningReport();
        }

        #endregion Public
    }
}
