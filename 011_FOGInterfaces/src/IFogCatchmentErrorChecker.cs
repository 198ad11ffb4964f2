/*
 * Runs a check and exposes its layer validation definitions as items.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
    public interface IFogCatchmentErrorChecker
    {
        IEnumerable<IFogLayerValidationDefinition> Items { get; }

        void Check();
    }
}
