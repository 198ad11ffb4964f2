/*
 * Wraps another naming-strategy factory and caches the strategies it returns, keyed by the
 * element's InternalName, with separate caches for sequence and single-item strategies. The first
 * request for a name goes to the parent factory and the result is stored. Later requests for the
 * same name get that same instance without calling the parent again. Derived classes can override
 * the Register hooks to store a strategy under further names.
 */
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project.Network.Construction.Naming
{
    public class FogIsolatedNamingFactory : IFogNamingStrategyFactory
    {
        public FogIsolatedNamingFactory(IFogNamingStrategyFactory parentFactory)
        {
            m_parentFactory = parentFactory;
        }

        private readonly IFogNamingStrategyFactory m_parentFactory;
        private readonly Dictionary<string, IFogNamingStrategy> m_sequenceNamingCache = new Dictionary<string, IFogNamingStrategy>();
        private readonly Dictionary<string, IFogNamingStrategy> m_singleNamingCache = new Dictionary<string, IFogNamingStrategy>();

        public IFogNamingStrategy CreateSequenceNamingStrategy(IFogElement element)
        {
            IFogNamingStrategy strategy;
            // Elements with equal InternalName share one cached strategy even when they are
            // different objects.
            if (m_sequenceNamingCache.TryGetValue(element.InternalName, out strategy))
                return strategy;

            strategy = m_parentFactory.CreateSequenceNamingStrategy(element);
            RegisterSequenceNamingStrategy(strategy, element);

            return strategy;
        }

        protected virtual void RegisterSequenceNamingStrategy(IFogNamingStrategy namingStrategy, IFogElement requestingElement)
        {
            RegisterSequenceNamingStrategy(namingStrategy, requestingElement.InternalName);
        }

        protected void RegisterSequenceNamingStrategy(IFogNamingStrategy namingStrategy, string requestingElementName)
        {
            // Indexer assignment replaces an existing entry for the name instead of throwing, so
            // re-registering overwrites the strategy.
            m_sequenceNamingCache[requestingElementName] = namingStrategy;
        }

        public IFogNamingStrategy CreateSingleItemNamingStrategy(IFogElement element)
        {
            IFogNamingStrategy strategy;
            // Single-item strategies use their own cache, so the same element name can hold one
            // strategy of each kind.
            if (m_singleNamingCache.TryGetValue(element.InternalName, out strategy))
                return strategy;

            strategy = m_parentFactory.CreateSingleItemNamingStrategy(element);
            RegisterSingleNamingStrategy(strategy, element);

            return strategy;
        }

        protected virtual void RegisterSingleNamingStrategy(IFogNamingStrategy namingStrategy, IFogElement requestingElement)
        {
            RegisterSingleNamingStrategy(namingStrategy, requestingElement.InternalName);
        }

        protected void RegisterSingleNamingStrategy(IFogNamingStrategy namingStrategy, string requestingElementName)
        {
            m_singleNamingCache[requestingElementName] = namingStrategy;
        }
    }
}
