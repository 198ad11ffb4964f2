/*
 * Exception that requires a message and optionally takes an inner exception; there is no
 * parameterless constructor.
 */
using System;

namespace FOG.Project.ProjectManagement
{
    public class FogIncorrectInstallationException : Exception
    {
        public FogIncorrectInstallationException(string message) : base(message)
        {
        }

        public FogIncorrectInstallationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
