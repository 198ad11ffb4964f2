using ESRI.ArcGIS.Geodatabase;

namespace FOG.Common
{
    public sealed partial class FogObjectClassEvents
    {
        /// <summary>
        /// Follows the create, change and delete events of the given object class.
        /// </summary>
        public FogObjectClassEvents(IObjectClass objectClass)
        {
            m_objectClass = objectClass;
            AddEvents();
        }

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

        /// <summary>
        /// Detaches the handlers from the object class; a second call does nothing.
        /// </summary>
        public void Release()
        {
            if (m_objectClass == null)
            {
                return;
            }

            var events = (IObjectClassEvents_Event)m_objectClass;
            events.OnCreate -= OnEsriEventCreate;
            events.OnChange -= OnEsriEventChange;
            events.OnDelete -= OnEsriEventDelete;
            m_objectClass = null;
        }
    }
}
