/*
 * Base for source connection strategies. It keeps the structure given at construction, lets
 * subclasses set the row dataset, and leaves both deletion handlers to them.
 */
using FOG.Interfaces;

namespace FOG.Project.Catchment.Connection
{
    /// <summary>
    /// Provides basic implementation of <see cref="IFogSourceConnectionStrategy"/>.
    /// </summary>
    public abstract class FogSourceConnectionStrategy : IFogSourceConnectionStrategy
    {
        protected FogSourceConnectionStrategy(IFogStructure structure)
        {
            Structure = structure;
        }

        protected IFogStructure Structure { get; private set; }

        /// <summary>
        /// Stays null until a subclass assigns it.
        /// </summary>
        public IFogConnectionRowDataset ConnectionRowDataset { get; protected set; }

        public abstract void OnSourcesDeleted(IFOGGroupObjectNamesList deletedNames);
        public abstract void DeleteConnectionPointConnectionsIfAny(IFOGGroupObjectNamesList names);
    }
}
