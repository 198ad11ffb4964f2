using System;
using ESRI.ArcGIS.esriSystem;

namespace FOG.Project.ProjectManagement.Update.Abstract
{
    /// <summary>
    /// Exception occurs when a field can't be accessed.
    /// </summary>
    public class CantAccessFieldException : Exception
    {
        /// <summary>
        /// Create exception
        /// </summary>
        public CantAccessFieldException()
        {
        }

        /// <summary>
        /// Create exception with inner exception
        /// </summary>
        /// <param name="innerEx"></param>
        public CantAccessFieldException(Exception innerEx)
            : base(string.Empty, innerEx)
        { }

        /// <summary>
        /// Get or sets affected dataset name.
        /// </summary>
        public string DatasetName { get; set; }

        /// <summary>
        /// Get or sets affected field name.
        /// </summary>
        public string FieldName { get; set; }
    }
}
