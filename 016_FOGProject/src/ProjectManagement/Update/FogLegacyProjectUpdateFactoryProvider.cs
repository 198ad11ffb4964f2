/*
 * Holds one shared FogLegacyProjectUpdateFactory for the process through a lazily created
 * singleton. UpdaterFactory stays null until InitializeUpdaterFactory is called, and a later call
 * replaces it.
 */
namespace FOG.Project.ProjectManagement.Update
{
    public class FogLegacyProjectUpdateFactoryProvider
    {
        private static FogLegacyProjectUpdateFactoryProvider m_default;
        public static FogLegacyProjectUpdateFactoryProvider Default
        {
            get
            {
                // The instance is created on first access to Default.
                if (m_default == null)
                {
                    m_default = new FogLegacyProjectUpdateFactoryProvider();
                }
                return m_default;
            }
        }

        private FogLegacyProjectUpdateFactoryProvider()
        {
            
        }
        
        public FogLegacyProjectUpdateFactory UpdaterFactory
        {
            get;
            private set;
        }

        public void InitializeUpdaterFactory(FogLegacyProjectUpdateFactory eventEmitterFactory)
        {
            UpdaterFactory = eventEmitterFactory;
        }
    }
}
