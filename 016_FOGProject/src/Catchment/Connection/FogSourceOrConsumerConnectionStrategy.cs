/*
 * Base for strategies that run automatic assignment against a settable project structure.
 */
using FOG.Interfaces;

namespace FOG.Project.Catchment.Connection
{
    public abstract class FogSourceOrConsumerConnectionStrategy
    {
        public IFogStructure Structure { get; set; }

        protected FogSourceOrConsumerConnectionStrategy() { }

        public abstract void AutomaticAssign();
    }
}
