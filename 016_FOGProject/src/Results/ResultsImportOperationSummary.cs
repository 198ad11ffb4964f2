/*
 * Records the outcome of one results import: whether it succeeded, whether it created a new item,
 * and which messages to show the user. The Register methods set the status and the creation flag,
 * and failures and success-without-entry also append a message line. MessageToPublish returns the
 * collected messages or, if there are none, a default completed or not-completed text. A silent
 * failure sets a flag telling callers that no message is wanted.
 */
using System.Xml.Serialization;
using FOG.Interfaces;

namespace FOG.Project.Results
{
    public class ResultsImportOperationSummary : IResultsImportOperationSummary
    {
        #region Inner types

        /// <summary>
        /// Private, so the status is read only through IsSuccessful and IsFailure.
        /// </summary>
        private enum ImportStatuses
        {
            Successful,
            Failure
        }

        #endregion
        #region Constructors

        /// <summary>
        /// A new summary reads as a successful import that created an item until a Register method
        /// changes it.
        /// </summary>
        public ResultsImportOperationSummary()
        {
            this.Message = string.Empty;
            this.Status = ImportStatuses.Successful;
            this.IsNewItemCreated = true;

            this.IsNoMessageRequired = false;
        }

        #endregion
        #region Public methods

        public void RegisterSilentFailure()
        {
            this.Status = ImportStatuses.Failure;
            // Unlike the other failures it adds no message, so MessageToPublish falls back to the
            // default not-completed text.
            this.IsNewItemCreated = false;
            this.IsNoMessageRequired = true;
        }

        public void RegisterFailure(string message)
        {
            this.Status = ImportStatuses.Failure;
            this.IsNewItemCreated = false;
            RegisterMessage(message);
        }

        public void RegisterFailure(System.Exception ex)
        {
            this.Status = ImportStatuses.Failure;
            this.IsNewItemCreated = false;
            // Puts the standard not-completed text first and the exception message on the next
            // line.
            RegisterMessage(Common.Properties.Resources.IMPORT_IS_NOT_COMPLETED + System.Environment.NewLine + ex.Message);
        }

        public void RegisterSuccess()
        {
            // Earlier messages are kept, so a later success still publishes them instead of the
            // default completed text.
            this.Status = ImportStatuses.Successful;
            this.IsNewItemCreated = true;
        }

        public void RegisterSuccessWithoutNewEntry(string message)
        {
            this.Status = ImportStatuses.Successful;
            this.IsNewItemCreated = false;
            RegisterMessage(message);
        }

        #endregion
        #region Private methods and properties

        private ImportStatuses Status { get; set; }

        private void RegisterMessage(string message)
        {
            // Each message ends with a line break, so two calls give the first message, a break,
            // the second message and a final break; the text is only ever appended to.
            Message += message + System.Environment.NewLine;
        }


        private string Message { get; set; }

        #endregion
        #region IResultsImportOperationSummary Members

        public string MessageToPublish
        {
            get
            {
                // Any registered message takes precedence over the status defaults, even on
                // success.
                if (!string.IsNullOrEmpty(Message))
                {
                    return Message;
                }
                else if (IsSuccessful)
                {
                    return Common.Properties.Resources.IMPORT_IS_COMPLETED;
                }
                else
                {
                    return Common.Properties.Resources.IMPORT_IS_NOT_COMPLETED;
                }
            }
        }


        public bool IsSuccessful
        {
            get
            {
                return this.Status == ImportStatuses.Successful;
            }
        }


        public bool IsFailure
        {
            get
            {
                return this.Status == ImportStatuses.Failure;
            }
        }


        public bool IsNewItemCreated { get; set; }

        /// <summary>
        /// XmlSerializer skips this flag; Status and Message are private, so it does not write them
        /// either.
        /// </summary>
        [XmlIgnore]
        public bool IsNoMessageRequired { get; private set; }

        public IFogResultName ResultName { get; set; }

        #endregion
    }
}
