using System;

namespace FOG.Project.ProjectManagement.Update.Abstract
{
    /// <summary>
    /// Exception occurs when a dataset can't be accessed.
    /// </summary>
    public class CantAccessDatasetException : Exception
    {
        /// <summary>
        /// Create exception
        /// </summary>
        public CantAccessDatasetException()
        {
        }

        /// <summary>
        /// Create exception with inner exception
        /// </summary>
        /// <param name="innerEx"></param>
        public CantAccessDatasetException(Exception innerEx)
            : base(string.Empty, innerEx)
        { }

        /// <summary>
        /// Get or sets dataset name of dataset that can't be accessed.
        /// </summary>
        public string DatasetName { get; set; }
    }
}
