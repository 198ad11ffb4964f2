/*
 * Thrown to signal a user cancellation, with a fixed resource message.
 */
using System;

namespace FOG.Common
{
    public sealed class UserCanceledException : Exception
    {
        public UserCanceledException()
            : base(Properties.Resources.USER_CANCELED)
        {
        }
    }
}
