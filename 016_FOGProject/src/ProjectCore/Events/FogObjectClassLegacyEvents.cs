/*
 * Adapts a legacy emitter of object class events to the common object class events. The
 * constructor registers this object as the emitter's consumer. Each consumer callback then
 * re-raises the matching OnChange, OnCreate or OnDelete event with the same object. Release and
 * Dispose dispose the emitter, while the finalizer only drops the reference.
 */
using System;
using ESRI.ArcGIS.Geodatabase;
using Fog.LegacySupport.Intefaces;
using FOG.Interfaces;

namespace FOG.Project.ProjectCore.Events
{
    /// <summary>
    /// Relays the object class events of the legacy emitter as the common object class events.
    /// </summary>
    class FogObjectClassLegacyEvents : IFogObjectClassEvents, IFogObjectClassEventsConsumer
    {
        private IFogObjectClassEventsEmitter m_emitter;

        public FogObjectClassLegacyEvents(IFogObjectClassEventsEmitter emitter)
        {
            m_emitter = emitter;
            // The emitter keeps a reference to this object from here until it is disposed.
            m_emitter.Subscribe(this);
        }

        /// <summary>
        /// The finalizer passes false, so the emitter is not touched during finalization.
        /// </summary>
        ~FogObjectClassLegacyEvents()
        {
            Dispose(false);
        }

        public event IFOGObjectClassEvents_OnChangeEventHandler OnChange;
        public event IFOGObjectClassEvents_OnCreateEventHandler OnCreate;
        public event IFOGObjectClassEvents_OnDeleteEventHandler OnDelete;

        public void Release()
        {
            Dispose();
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_emitter != null)
                    m_emitter.Dispose();

                // After an explicit dispose, the finalizer is suppressed, and a second Dispose
                // finds m_emitter null and does not dispose the emitter again.
                GC.SuppressFinalize(this);
            }
            m_emitter = null;
        }

        void IFogObjectClassEventsConsumer.OnChange(IObject objectInvolved)
        {
            var handler = OnChange;
            // A local copy guards against a subscriber being removed between the check and the
            // call.
            if (handler != null) handler(objectInvolved);
        }

        void IFogObjectClassEventsConsumer.OnCreate(IObject objectInvolved)
        {
            var handler = OnCreate;
            if (handler != null) handler(objectInvolved);
        }

        void IFogObjectClassEventsConsumer.OnDelete(IObject objectInvolved)
        {
            var handler = OnDelete;
            if (handler != null) handler(objectInvolved);
        }
    }
}
