/*
 * Bridges a legacy active-view event emitter to the FogActiveViewEvents base class. The
 * constructor subscribes the instance to the emitter. Each consumer callback (after draw, view
 * refreshed, focus map changed, selection changed) is passed to the matching base On… method, and
 * ChangeDocument goes the other way, to the emitter. Disposing the instance also disposes the
 * emitter, and Release does the same as Dispose.
 */
using System;
using Fog.LegacySupport.Intefaces;
using FOG.Common.ArcGisSystem.Events;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;
using ESRI.ArcGIS.Display;

namespace FOG.Project.ProjectCore.Events
{
    class FogActiveViewLegacyEvents : FogActiveViewEvents, IFogActiveViewEvents, IFogActiveViewEventsConsumer
    {
        /// <summary>
        /// Set to null on disposal, so a second Dispose skips disposing the emitter again.
        /// </summary>
        private IFogActiveViewEventsEmitter m_emitter;

        public FogActiveViewLegacyEvents(IFogActiveViewEventsEmitter emitter)
        {
            m_emitter = emitter;
            // Subscription happens here, so the instance receives callbacks as soon as it is
            // built.
            m_emitter.Subscribe(this);
        }

        ~FogActiveViewLegacyEvents()
        {
            // The finalizer path only drops the reference and does not touch the emitter.
            Dispose(false);
        }

        public void Release()
        {
            Dispose();
        }

        void IFogActiveViewEvents.ChangeDocument(IDocument document)
        {
            m_emitter.ChangeDocument(document);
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

                // Finalization is suppressed only on explicit disposal, after the emitter has been
                // disposed.
                GC.SuppressFinalize(this);
            }
            m_emitter = null;
        }

        void Fog.LegacySupport.Intefaces.IFogActiveViewEventsConsumer.AfterDraw(IDisplay display, esriViewDrawPhase phase)
        {
            OnAfterDraw(display, phase);
        }
        void Fog.LegacySupport.Intefaces.IFogActiveViewEventsConsumer.ViewRefreshed(IActiveView view, esriViewDrawPhase phase, object data, IEnvelope envelope)
        {
            OnViewRefreshed(view, phase, data, envelope);
        }
        void Fog.LegacySupport.Intefaces.IFogActiveViewEventsConsumer.FocusMapChanged()
        {
            OnFocusMapChanged();
        }
        void Fog.LegacySupport.Intefaces.IFogActiveViewEventsConsumer.SelectionChanged()
        {
            OnActiveViewSelectionChanged();
        }
    }
}
