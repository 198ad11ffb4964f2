using ESRI.ArcGIS.Geodatabase;

namespace Fog.LegacySupport.Events
{
    internal sealed partial class FogObjectClassEventsEmitter
    {
        public FogObjectClassEventsEmitter(IObjectClass objectClass)
        {
            m_objectClass = objectClass;
            AddEvents();
        }

        /// <summary>
        /// Hooks the class's create, change and delete events to the forwarding handlers.
        /// </summary>
        private void AddEvents()
        {
            if (m_objectClass == null)
            {
                return;
            }

            var events = (IObjectClassEvents_Event)m_objectClass;
            events.OnCreate += OnEsriEventCreate;
            events.OnChange += OnEsriEventChange;
            events.OnDelete += OnEsriEventDelete;
        }

        private void Release()
        {
            if (m_objectClass == null)
            {
                return;
            }

            var events = (IObjectClassEvents_Event)m_objectClass;
            events.OnCreate -= OnEsriEventCreate;
            events.OnChange -= OnEsriEventChange;
            events.OnDelete -= OnEsriEventDelete;
        }
    }
}
