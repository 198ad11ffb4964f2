/*
 * Keeps one split naming strategy per element. Each strategy is created on first request and
 * seeded from the element's existing IDs.
 */
namespace FOG.Project.Catchment.Split {
    using System;
    using System.Collections.Generic;
    using FOG.Interfaces;

    public class FogSplitNamingStrategyCollection : IFogSplitNamingStrategyCollection {
        private readonly IFogNamingStrategyFactory m_namingStrategyFactory;
        private Dictionary<IFogElement, IFogSplitNamingStrategy> m_strategyForElement = new Dictionary<IFogElement, IFogSplitNamingStrategy>();

        public FogSplitNamingStrategyCollection(IFogNamingStrategyFactory namingStrategyFactory) {
            if (namingStrategyFactory == null) {
                throw new ArgumentNullException(nameof(namingStrategyFactory));
            }

            this.m_namingStrategyFactory = namingStrategyFactory;
        }

        /// <summary>
        /// Repeated calls for the same element return the same strategy, so its state carries over
        /// between uses.
        /// </summary>
        public IFogSplitNamingStrategy GetOrCreateForElement(IFogElement element) {
            IFogSplitNamingStrategy result;
            if (this.m_strategyForElement.TryGetValue(element, out result)) {
                return result;
            }

            this.m_strategyForElement[element] = result = new FogSplitNamingStrategy(this.m_namingStrategyFactory);
            // Seeding happens only when the strategy is created; this class does not reread IDs
            // added to the element later.
            result.InitializeWithExistingIds(element);
            return result;
        }
    }
}
