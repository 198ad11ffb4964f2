/*
 * Exception for a project update that failed critically; without a message it uses the resource
 * text saying the update failed according to the log.
 */
using System;
using FOG.Common.Properties;

namespace FOG.Project.ProjectManagement.Update.Abstract
{
    [Serializable]
    public class CalveNiaUpdateCriticalException : Exception
    {
        public CalveNiaUpdateCriticalException() : base(Resources.PROJECT_UPDATE_HAS_FAILED_ACCORDING_TO_LOG)
        {
        }

        public CalveNiaUpdateCriticalException(string messsage)
            : base(messsage)
        {
        }

        public CalveNiaUpdateCriticalException(string messsage, Exception innerException)
            : base(messsage, innerException)
        {
        }
    }
}
