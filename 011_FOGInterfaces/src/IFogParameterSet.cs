/*
 * One editable parameter set: initialized with a structure, then loaded, saved or aborted.
 * CreateControl returns a control whose Initialize in turn takes a set. Parent links the set to
 * its collection.
 */
using System;
using System.Collections.Generic;

namespace FOG.Interfaces
{
    public interface IFogParameterSet
    {
        string ElementName { get; }

        string Category { get; }
        string DisplayName { get; }

        void Initialize(IFogStructure structure);
        void Load();
        void Save();
        void Abort();

        IFogParameterControl CreateControl();

        IEnumerable<string> Ids { get; }
        IFogParameterSets Parent { get; }

        int MaxIdLength { get; }
    }
}
