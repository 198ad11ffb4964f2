using System;

namespace FOG.Interfaces
{
    /// <summary>
    /// A flags enum, so Error and Warning can be combined. A value of 3 means both.
    /// </summary>
    [Flags]
    public enum FogObjectValidationResultTypes: int
    {
         None = 0,
         Error = 1,
         Warning = 2,
         // flag: a valid result was added
         ObjectValid = 4,
         // other spellings the callers use
         NoChanges = None,
    }
}
