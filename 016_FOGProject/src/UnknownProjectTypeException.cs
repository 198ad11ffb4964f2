using System;

namespace FOG.Project
{
    /// <summary>
    /// This Exception is raised in case of project type could not be detected by the project.
    /// </summary>
    [Serializable]
    public class UnknownProjectTypeException : Exception
    {
        /// <summary>
        /// Thrown when the project type cannot be detected.
        /// </summary>
        public UnknownProjectTypeException()
        { }

        public UnknownProjectTypeException(string message)
            : base(message)
        { }
    }
}
