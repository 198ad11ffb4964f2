/*
 * Base class that forwards view-drawing, focus-map and selection notifications to the single
 * consumer held in m_consumer. Derived emitters set m_consumer and call the On* methods when their
 * source raises an event. Each method does nothing until a consumer is set. Each one runs the
 * consumer call inside a try/catch that writes the exception to Trace, so a failing consumer never
 * throws back into the code that raised the event.
 */
using System;
using System.Diagnostics;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geometry;
using Fog.LegacySupport.Intefaces;

namespace Fog.LegacySupport.Events
{
    /// <summary>
    /// Has the same parameters as OnViewRefreshed, one view, draw phase, data object and envelope
    /// per notification.
    /// </summary>
    internal delegate void ViewRefreshedEventHandler(IActiveView view,
        esriViewDrawPhase phase,
        object data,
        IEnvelope envelope);

    internal delegate void AfterDrawEventHandler(
        IDisplay display,
        esriViewDrawPhase phase);

    abstract internal class FogActiveViewEventsEmitter
    {
        /// <summary>
        /// Derived classes set this field; while it is null every forward is skipped without any
        /// error.
        /// </summary>
        protected IFogActiveViewEventsConsumer m_consumer;

        virtual protected void OnViewRefreshed(IActiveView view,
            esriViewDrawPhase phase, object data, IEnvelope envelope)
        {
            try
            {
                if (m_consumer != null)
                {
                    m_consumer.ViewRefreshed(view, phase, data, envelope);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        virtual protected void OnAfterDraw(IDisplay display, esriViewDrawPhase phase)
        {
            try
            {
                if (m_consumer != null)
                {
                    m_consumer.AfterDraw(display, phase);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        virtual protected void OnFocusMapChanged()
        {
            try
            {
                if (m_consumer != null)
                {
                    m_consumer.FocusMapChanged();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        virtual protected void OnActiveViewSelectionChanged()
        {
            try
            {
                if (m_consumer != null)
                {
                    m_consumer.SelectionChanged();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }
    }
}
