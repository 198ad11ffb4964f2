/*
 * Pairs an event with a public raiser, since a C# event can only be invoked inside its declaring
 * class.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
    public interface IFogObjectGroupFactoryEvents
    {
        event FOGObjectsChanged OnFogObjectsChanged;
        void FireOnFogObjectsChanged(List<IFogObject> fogObjects);
    }
}
