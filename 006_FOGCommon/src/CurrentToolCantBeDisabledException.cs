/*
 * Exception with a fixed resource message, for refusing to disable the current tool.
 */
using System;

namespace FOG.Common
{
    [Serializable]
    public sealed class CurrentToolCantBeDisabledException : Exception
    {
        public CurrentToolCantBeDisabledException()
            :base(Properties.Resources.CANT_DISABLE_CURRENT_TOOL) { }
    }
}
