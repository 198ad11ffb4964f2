using System.Collections.Generic;

namespace FOG.Interfaces
{
    /// <summary>
    /// Points of a cross section.
    /// </summary>
    public interface ICrossSectionValues : ITableValues<IFogCrossSectionTablePoint>, IEnumerable<IFogCrossSectionTablePoint>
    {
    }
}
