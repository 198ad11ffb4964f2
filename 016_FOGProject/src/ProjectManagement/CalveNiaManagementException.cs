/*
 * Exceptions for project management. CalveNiaLoadingException derives from
 * CalveNiaManagementException, so a handler that catches the base type also catches loading
 * failures.
 */
namespace FOG.Project.ProjectManagement
{
    using System;

    public class CalveNiaManagementException : Exception
    {
        public CalveNiaManagementException(string message) : base(message) { }

        public CalveNiaManagementException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class CalveNiaLoadingException : CalveNiaManagementException
    {
        public CalveNiaLoadingException(string message) : base(message) { }

        public CalveNiaLoadingException(string message, Exception innerException) : base(message, innerException) { }
    }
}
