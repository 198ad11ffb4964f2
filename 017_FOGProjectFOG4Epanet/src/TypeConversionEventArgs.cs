using System;

namespace FOG.Project.FOG4Epanet
{
    /// <summary>
    /// Data of a control's request to be converted to another type.
    /// </summary>
    internal sealed class TypeConversionEventArgs : EventArgs
    {
    }
}
