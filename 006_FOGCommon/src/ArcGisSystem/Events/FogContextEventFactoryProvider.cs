/*
 * Holds a single shared IFogContextEventFactory that other code reads through
 * Default.EventsFactory once InitializeEmitterFactory has supplied it.
 */
using FOG.Interfaces;

namespace FOG.Common.ArcGisSystem.Events
{
    public class FogContextEventFactoryProvider
    {
        private static FogContextEventFactoryProvider m_default;

        public static FogContextEventFactoryProvider Default
        {
            get
            {
                // The instance is created lazily on first access, without any locking.
                if (m_default == null)
                {
                    m_default = new FogContextEventFactoryProvider();
                }

                return m_default;
            }
        }

        /// <summary>
        /// The constructor is private, so Default is the only way to get an instance.
        /// </summary>
        private FogContextEventFactoryProvider()
        {

        }

        /// <summary>
        /// This stays null until InitializeEmitterFactory runs, and each later call replaces the
        /// stored factory.
        /// </summary>
        public IFogContextEventFactory EventsFactory { get; private set; }

        public void InitializeEmitterFactory(IFogContextEventFactory eventEmitterFactory)
        {
            EventsFactory = eventEmitterFactory;
        }
    }
}
