using System;

namespace FOG.Project.ExportImport
{
    /// <summary>
    /// An exception type that is thrown on export/import errors.
    /// </summary>
    public class FogExportImportException : Exception
    {
        /// <summary>
        /// Carries export or import failures; the second constructor keeps the underlying cause.
        /// </summary>
        public FogExportImportException(string message)
            : base(message)
        { }

        public FogExportImportException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }
}
