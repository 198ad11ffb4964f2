/*
 * Exception for input-file parsing failures; section line parsing throws it with the original
 * error as the inner exception.
 */
using System;

namespace FOG.Project.FOG4Epanet.ExportImport.InpFile
{
    internal class InpFileParsingException : Exception
    {
        public InpFileParsingException(string message) : base(message)
        {
        }

        public InpFileParsingException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
