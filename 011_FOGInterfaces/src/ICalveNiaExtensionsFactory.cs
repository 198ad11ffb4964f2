using System.Collections.Generic;

namespace FOG.Interfaces
{
    /// <summary>
    /// A project factory that adds application-level triggers for its project type.
    /// </summary>
    public interface ICalveNiaExtensionsFactory
    {
        IEnumerable<IFogApplicationTrigger> CreateProjectTriggers(IFogExtension extension);
    }
}
