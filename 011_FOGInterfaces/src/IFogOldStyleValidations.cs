/*
 * Read access to layer validation definitions, with their count, is split from the interface that
 * adds them.
 */
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Interfaces
{
    public interface IFogOldStyleValidations
    {
        IEnumerable<IFogLayerValidationDefinition> Definitions { get; }

        int DefinitionsCount { get; }
    }

    public interface IFogOldStyleValidationsEdit
    {
        void Add(IFogLayerValidationDefinition validationDefinition);
    }
}
