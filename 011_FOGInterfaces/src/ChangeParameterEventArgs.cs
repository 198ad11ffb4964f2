/*
 * Event data holding a settable action that takes an IFogGroupEditedObjectParameters.
 */
using System;

namespace FOG.Interfaces
{
    public class ChangeParameterEventArgs : EventArgs
    {
        public Action<IFogGroupEditedObjectParameters> Modifier { get; set; }
    }
}
