using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.GraphControls.CoordinatePrimitive
{
    /// <summary>
    /// its all Domain2D Collection class.
    /// </summary>
    public class Domain2dCollection : Dictionary<string, IDomain2D>, IDomain2dCollection
    {
    }
}
