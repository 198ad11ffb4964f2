using System.Collections.Generic;

namespace FOG.Interfaces
{
    /// <summary>
    /// Named parameter values handed to a calculation; Clone copies the entries.
    /// </summary>
    public interface ISimpleParametersDictionary : IDictionary<string, object>, IFogClone
    {
    }
}
