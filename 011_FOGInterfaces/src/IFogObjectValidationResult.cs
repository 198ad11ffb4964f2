/*
 * Result of validating an object: a message, conflicting field results, a Validated flag and a
 * result type. All are settable, so one instance can be filled in step by step.
 */
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Interfaces
{
    public interface IFogObjectValidationResult
    {
        string Message { get; set; }
        IList<IFogValidationResult> ConflictValues { get; set; }
        
        bool Validated { get; set; }
        FogObjectValidationResultTypes ValidationResultType { get; set; }
    }
}
