/*
 * Callback signature that passes a List of IFogObject instances.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
    public delegate void FOGObjectsChanged(List<IFogObject> fogObjects);
}
