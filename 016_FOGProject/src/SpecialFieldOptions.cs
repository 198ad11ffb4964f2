using System;

namespace FOG.Project {

    /// <summary>
    /// Bit flags, so further options must use distinct powers of two.
    /// </summary>
    [Flags]
    public enum SpecialFieldOptions {
        Required = 0x0001
    }

    /// <summary>
    /// How a special field is shown and edited.
    /// </summary>
    public enum SpecialFieldValueType {
        Simple = 0,
        Readonly = 1,
        Information = 2,
        Hidden = 3,
        List = 4,
        Interval = 5,
        Options = 6,
        Value = Readonly,
        // names of the HystemExtran import wizard whose meaning the callers leave open: members of their own
        Required = 7,
        Link = 8
    }
}
