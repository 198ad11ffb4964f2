/*
 * Exception carrying a project-management message that is meant as a warning.
 */
using System;
namespace FOG.Project.ProjectManagement
{
    public class CalveNiaManagementWarningException : Exception
    {
        public CalveNiaManagementWarningException(string message) :
            base(message) { }
    }
}
