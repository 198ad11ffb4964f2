/*
 * Collection of parameter sets, indexed by element name or by set type. It has the same
 * Initialize, Load, Save and Abort steps as each set, and a ParametersModified event.
 */
using System;
using System.Collections.Generic;

namespace FOG.Interfaces
{
    public interface IFogParameterSets : IEnumerable<IFogParameterSet>
    {
        IFogParameterSet this[string elementName] { get;}
        IFogParameterSet this[Type parameterSetType] { get;}
        void Initialize(IFogStructure structure);
        void Load();
        void Save();
        void Abort();
        event EventHandler ParametersModified;
        IEnumerable<string> GetElementIds(string elementName);
    }
}
