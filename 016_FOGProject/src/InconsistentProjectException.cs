using System;

namespace FOG.Project
{
    /// <summary>
    /// This exception is raised if the project is not of the expected type.
    /// </summary>
    [Serializable]
    public class InconsistentProjectException : Exception
    {
        /// <summary>
        /// Thrown when a project is not of the expected type.
        /// </summary>
        public InconsistentProjectException()
        {}

        public InconsistentProjectException(string message):
            base(message)
        {}
    }
}
