using System;

namespace FOG.Interfaces
{
    /// <summary>
    /// Registers the dockable window implementation for the type a window shows.
    /// </summary>
    public interface IDockableWindowImplementationsEdit
    {
        /// <summary>
        /// The implementing type must implement the window implementation interface; registering
        /// T again replaces the earlier type.
        /// </summary>
        void RegisterImplementation<T>(Type implementingType);
    }
}
