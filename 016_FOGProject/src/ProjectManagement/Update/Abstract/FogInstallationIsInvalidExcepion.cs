using System;

namespace FOG.Project.ProjectManagement.Update.Abstract
{
    /// <summary>
    /// Тhis exception must be thrown when for integrity needs work with data (when saving) must be prohibited.
    /// </summary>
    [Serializable]
    public class FogInstallationIsInvalidExcepion : Exception
    {
        /// <summary>
        /// Takes only a message. There is no constructor for an inner exception.
        /// </summary>
        public FogInstallationIsInvalidExcepion(string messsage)
            : base(messsage)
        {
        }
    }
}
