using System;

namespace FOG.Common
{
    /// <summary>
    /// An edit session was asked for a workspace that is not there.
    /// </summary>
    public class EditingOfMissingWorkspaceException : Exception
    {
        public EditingOfMissingWorkspaceException()
            : base("Can't start editing: the workspace is missing")
        {
        }
    }
}
