/*
 * Bridges a legacy document event emitter to the FogDocumentEvents base class. It subscribes
 * itself in the constructor, and each consumer callback for new, open, close, before close, active
 * view change and save is passed to the matching base On… method. Disposing the instance also
 * disposes the emitter. The finalizer only clears the reference.
 */
using System;

using Fog.LegacySupport.Intefaces;

using FOG.Common.ArcGisSystem.Events;
using FOG.Interfaces;

namespace FOG.Project.ProjectCore.Events
{
    class FogDocumentLegacyEvents : FogDocumentEvents, IFogDocumentEvents, IFogDocumentEventsConsumer
    {
        private IFogDocumentEventsEmitter m_emitter;

        public FogDocumentLegacyEvents(IFogDocumentEventsEmitter emitter)
        {
            m_emitter = emitter;
            // From this point the emitter calls back into this instance.
            m_emitter.Subscribe(this);
        }

        ~FogDocumentLegacyEvents()
        {
            Dispose(false);
        }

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
                // Nulled afterwards, so repeat calls to Dispose or Release do not dispose the
                // emitter twice.
                if (m_emitter != null)
                    m_emitter.Dispose();

                GC.SuppressFinalize(this);
            }
            m_emitter = null;
        }

        void Fog.LegacySupport.Intefaces.IFogDocumentEventsConsumer.NewDocument()
        {
            OnNewDocument();
        }
        void Fog.LegacySupport.Intefaces.IFogDocumentEventsConsumer.OpenDocument()
        {
            OnOpenDocument();
        }
        void Fog.LegacySupport.Intefaces.IFogDocumentEventsConsumer.CloseDocument()
        {
            OnCloseDocument();
        }
        bool Fog.LegacySupport.Intefaces.IFogDocumentEventsConsumer.BeforeCloseDocument()
        {
            // Returns the base class's answer to the emitter, so subscribers to the before-close
            // event can affect whether the close goes ahead.
            return OnBeforeCloseDocument();
        }
        void Fog.LegacySupport.Intefaces.IFogDocumentEventsConsumer.ActiveViewChanged()
        {
            OnActiveViewChanged();
        }
        void Fog.LegacySupport.Intefaces.IFogDocumentEventsConsumer.SaveDocument()
        {
            OnSaveDocument();
        }
    }
}
