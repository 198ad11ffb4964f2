using System;

namespace FOG.Interfaces
{
    /// <summary>
    /// Dockable window implementations registered for the type a window shows.
    /// </summary>
    public interface IDockableWindowImplementations
    {
        /// <summary>
        /// Null when nothing is registered for T.
        /// </summary>
        Type GetImplementingType<T>();

        /// <summary>
        /// A new instance of the implementation registered for T, or null.
        /// </summary>
        IFogDockableWindowImpl GetImplementation<T>();
    }
}
