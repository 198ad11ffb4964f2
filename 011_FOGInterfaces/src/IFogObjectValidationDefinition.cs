/*
 * Adds object-editing warning flags and a validator list to IFogAnyValidationDefinition. The list
 * is get-only but can still be changed through IList.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
    public interface IFogObjectValidationDefinition : IFogAnyValidationDefinition
    {
        bool IsObjectEditingWarningConfigurable { get; set; }
        bool IsObjectEditingWarningsOn { get; set; }

        IList<IFogObjectValidator> Validators { get; }
    }
}
