using System.Collections.Generic;

namespace FOG.Interfaces
{
    /// <summary>
    /// 2D extents keyed by name (e.g. by unit).
    /// </summary>
    public interface IDomain2dCollection : IDictionary<string, IDomain2D>
    {
    }
}
